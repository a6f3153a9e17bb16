/*
 * Makes every layer visible through the main view model's layer manager. The command is always
 * enabled and ignores its parameter.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MeltaRio.ViewModels;

namespace MeltaRio.Commands
{
    /// <summary>標示中レイヤー表示コマンド</summary>
    class ShowAllLayersCommand : ICommand
    {
        #region パブリックメソッド

        /// <summary>
        /// 指定したコマンドパラメータはこのコマンドを実行するのに適切な状態かを示す値を返します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // No condition applies, so buttons bound to this command are never disabled.
            return true;
        }

        /// <summary>
        /// 指定したコマンドパラメータを使用して現在のコマンドを実行します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        public void Execute(object parameter)
        {
            MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;

            // No DrawMap call follows here, unlike in the layer move command.
            viewModel.LayerManager.ShowAllLayers();
        }

        #endregion パブリックメソッド

        /// <summary>
        /// イベントハンドラ
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on
                // its own input events.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }
}
