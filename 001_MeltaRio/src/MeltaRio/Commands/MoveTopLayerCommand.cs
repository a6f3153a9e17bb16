/*
 * Moves the selected layers to the top of the layer order one at a time, working through them by
 * their current ZOrder, and then redraws the map. CanExecute accepts only a non-empty IList, and
 * Execute expects each item to be a Layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using MeltaRio.Models;
using MeltaRio.ViewModels;

namespace MeltaRio.Commands
{
    /// <summary>レイヤー最前面コマンド</summary>
    class MoveTopLayerCommand : ICommand
    {
        #region パブリックメソッド

        /// <summary>
        /// 指定したコマンドパラメータはこのコマンドを実行するのに適切な状態かを示す値を返します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // Disables the command for null, non-list or empty selections, so Execute can assume
            // at least one item.
            return (parameter != null) && (parameter is IList) && ((parameter as IList).Count > 0);
        }

        /// <summary>
        /// 指定したコマンドパラメータを使用して現在のコマンドを実行します。
        /// </summary>
        /// <param name="parameter">このコマンドによって使用されるデータ。</param>
        public void Execute(object parameter)
        {
            MainViewModel viewModel = Application.Current.Properties["MainViewModel"] as MainViewModel;
            IList layers = parameter as IList;

            List<Layer> selectedLayers = new List<Layer>();
            // Copies the items into a typed list so they can be sorted without reordering the
            // caller's selection collection.
            foreach (Layer layer in layers)
            {
                selectedLayers.Add(layer);
            }

            // Sorting ascending and walking from the end moves the highest ZOrder first. For
            // example, layers with ZOrder 2, 5 and 7 are moved in the order 7, 5, 2.
            selectedLayers.Sort((x, y) => x.ZOrder.CompareTo(y.ZOrder));

            for (int i = selectedLayers.Count - 1; i >= 0; i--)
            {
                viewModel.LayerManager.MoveTop(selectedLayers[i].Id);
            }

            // A single redraw after all moves, rather than one per layer.
            viewModel.DrawMap();
        }

        #endregion パブリックメソッド

        /// <summary>
        /// イベントハンドラ
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }
}
