/*
 * Closes the document passed as the command parameter. CanExecute accepts only a BaseDocument
 * whose CanClose is true. Execute removes that document's layer and then the document itself, both
 * by its Id, and redraws the map; any other parameter does nothing, and errors are logged under
 * event 2201 and shown.
 */
using ACT.Utilities;
using System;
using System.Windows;
using System.Windows.Input;

namespace MeltaRio.Commands
{
    internal class CloseDocumentCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            if (!(parameter is Models.BaseDocument target))
            {
                return false;
            }

            return target.CanClose;
        }

        public void Execute(object parameter)
        {
            var viewModel = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

            try
            {
                if (!(parameter is Models.BaseDocument target))
                {
                    return;
                }

                // CanClose is checked again because Execute can be called without a prior
                // CanExecute.
                if (target.CanClose)
                {
                    viewModel.LayerManager.Remove(target.Id);
                    viewModel.DocumentManager.Remove(target.Id);
                    viewModel.DrawMap();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(
                    LogEntryType.Error,
                    2201,
                    Message.CloseDocumentFailed,
                    ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.CloseDocumentFailed, "エラー");
            }
        }

        private static class Message
        {
            public const string CloseDocumentFailed = "タブを閉じている途中でエラーが発生しました。";
        }
    }
}
