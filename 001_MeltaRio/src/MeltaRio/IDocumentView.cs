using System.Collections.Generic;
using MeltaRio.Models;

namespace MeltaRio
{
    /// <summary>
    /// ドキュメントを表示するビュー
    /// </summary>
    internal interface IDocumentView
    {
        /// <summary>
        /// 選択アイテムを設定
        /// </summary>
        /// <param name="records">レコードリスト</param>
        void SelectViewItems(List<Record> records);

        /// <summary>
        /// 表示を更新
        /// </summary>
        void UpdateDataGridView();
    }
}
