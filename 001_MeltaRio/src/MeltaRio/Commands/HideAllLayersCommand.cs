/*
 * Provides a WPF command that hides every layer. It fetches the main view model from the
 * application properties and hands the work to its layer manager. The command can always run.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MeltaRio.Models;
using MeltaRio.SerializeData;
using MeltaRio.ViewModels;
using ActUtility = ACT.Utilities;

namespace MeltaRio.Commands
{
    class HideAllLayersCommand
        : ICommand
    {
        #region メンバ

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        #endregion

        #region I/F実装

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The view model is looked up by its type name in Application.Current.Properties, so
            // it must be stored there before this runs.
            MainViewModel viewModel = Application.Current.Properties[nameof(MainViewModel)] as MainViewModel;

            viewModel.LayerManager.HideAllLayers();
        }

        #endregion
    }
}
