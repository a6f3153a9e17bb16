/*
 * Resets the workspace to a single empty location document. When data exists, the user is first
 * asked to confirm. The command then closes the calculation-target window and every document, adds
 * and selects a fresh default location document, restores the styles of the five calculation
 * target documents and redraws the map. Failures are logged under event 2011 and reported to the
 * user.
 */
using ACT.Utilities;
using System;
using System.Windows;
using System.Windows.Input;

namespace MeltaRio.Commands
{
    internal class ClearWorkspaceCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            // Always enabled, because an empty workspace can still be reset.
            return true;
        }

        public void Execute(object parameter)
        {
            var viewModel = Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

            try
            {
                // No warning is shown when IsNoData is true. Otherwise only Cancel aborts, and OK
                // carries on with the reset.
                if (!viewModel.IsNoData &&
                    WpfUtilities.ShowWarningOkCancelMessage(
                        viewModel.Window,
                        Message.Ask,
                        Caption.Clear) == MessageBoxResult.Cancel)
                {
                    return;
                }

                viewModel.CloseCalcTargetWindow();
                viewModel.CloseDocuments();
                var doc = viewModel.DocumentManager.CreateDefaultLocationDocument();
                viewModel.AddDocument(doc);
                // The selection takes index 0 of Documents, which is the new default document only
                // if nothing sits before it in the list.
                viewModel.SelectedDocument = viewModel.DocumentManager.Documents[0];
                // The target documents are not closed; only their styles are restored, so all five
                // remain available after the clear.
                viewModel.CalcAreaTarget.RestoreStyle();
                viewModel.CalcCircleTarget.RestoreStyle();
                viewModel.CalcMatrixTarget.RestoreStyle();
                viewModel.CalcOptPointTarget.RestoreStyle();
                viewModel.CalcRouteTarget.RestoreStyle();
                viewModel.DrawMap();
            }
            catch (Exception ex)
            {
                Logger.Write(
                    LogEntryType.Error,
                    2011,
                    Message.ClearFailed,
                    ex);
                WpfUtilities.ShowErrorMessage(viewModel.Window, Message.ClearFailed, Caption.Clear);
            }
        }

        private static class Caption
        {
            public const string Clear = "ワークスペースのクリア";
            public static readonly string Warning = "警告";
        }

        private static class Message
        {
            public const string Ask =
                "現在の登録地点、計算結果をすべて消去します。\r\n\r\n" +
                "データを保存したい場合は「キャンセル」をクリックしてから「保存」ボタンをクリックして、ワークスペースを保存してください。";
            public const string ClearFailed = "ワークスペースのクリア中にエラーが発生しました。";
        }
    }
}
