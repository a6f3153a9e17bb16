using System.Collections.Generic;
using System.Windows.Controls;
using MeltaRio.Models;
using MeltaRio.Views;

namespace MeltaRio.Commands
{
    /// <summary>
    /// 住所検索要求のExecute実行に渡したいパラメータをまとめたクラス
    /// </summary>
    internal class SearchAddressCommandParam
    {
        /// <summary>
        /// 住所検索要求ドキュメントオブジェクト
        /// </summary>
        public LocationDocument Doc { get; set; }

        /// <summary>
        /// データビューオブジェクト
        /// </summary>
        public DataGrid View { get; set; }

        /// <summary>
        /// 表記ゆれモード
        /// </summary>
        public SearchMode SearchMode { get; set; }

        /// <summary>
        /// 住所解釈一括実行時に実行しているかどうか
        /// </summary>
        public bool Batch { get; set; }

        /// <summary>
        /// レコード：住所検索要求バッチ処理の被処理アイテムを含めるときに指定
        /// </summary>
        public List<Record> Records { get; set; } = new List<Record>();
    }
}
