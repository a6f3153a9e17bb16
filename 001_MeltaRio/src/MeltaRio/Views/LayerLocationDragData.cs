using ACT.ActMapIxtador;
using MeltaRio.Models;
using ACT.Win32Api;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace MeltaRio.Views
{
    /// <summary>
    /// Recordデータのドラッグ情報を扱うクラス。
    /// </summary>
    internal class LocationDragData
    {
        /// <summary>
        /// 選択中の震度データのリストを返す。
        /// </summary>
        public List<Record> Records
        {
            // Drag payload listing the Record rows taken from SourceView.
            get => records_;
            set => records_ = value;
        }
        /// <summary>
        /// ドラッグのもととなるDataGridコントロールを返す。
        /// </summary>
        public DataGrid SourceView { get; set; } = null;
        //--------------------------------------------------
        // 内部変数

        /// <summary>
        /// 内部レコードリスト
        /// </summary>
        private List<Record> records_ = new List<Record>();
    }

    /// <summary>
    /// ラベル名データのドラッグ情報を扱うクラス。
    /// </summary>
    internal class LabelItemDragData
    {
        /// <summary>
        /// 選択中のデータのリストを返す。
        /// </summary>
        public List<LabelItem> Items
        {
            // Drag payload for label rows; the window fills it in Index order and checks
            // SourceView to tell an in-grid move from a copy.
            get => items_;
            set => items_ = value;
        }
        /// <summary>
        /// ドラッグのもととなるDataGridコントロールを返す。
        /// </summary>
        public DataGrid SourceView { get; set; } = null;
        //--------------------------------------------------
        // 内部変数

        /// <summary>
        /// 内部レコードリスト
        /// </summary>
        private List<LabelItem> items_ = new List<LabelItem>();
    }

    /// <summary>
    /// ViewColumnデータのドラッグ情報を扱うクラス。
    /// </summary>
    internal class ViewColumnDragData
    {
        /// <summary>
        /// 選択中のデータのリストを返す。
        /// </summary>
        public List<ViewColumnData> Items
        {
            // Drag payload listing ViewColumnData rows taken from SourceView.
            get => items_;
            set => items_ = value;
        }
        /// <summary>
        /// ドラッグのもととなるDataGridコントロールを返す。
        /// </summary>
        public DataGrid SourceView { get; set; } = null;
        //--------------------------------------------------
        // 内部変数

        /// <summary>
        /// 内部レコードリスト
        /// </summary>
        private List<ViewColumnData> items_ = new List<ViewColumnData>();
    }

    /// <summary>
    /// マーカーのドラッグ情報を扱うクラス。
    /// </summary>
    internal class MarkerDragData
    {
        /// <summary>
        /// ドラッグ開始時のマウスポインタ位置。
        /// </summary>
        public POINT PtStart { get; set; }
        /// <summary>
        /// 選択中のレコードIDのリストを返す。
        /// </summary>
        public List<string> Ids
        {
            // Holds the record IDs and records picked up with Marker, starting from PtStart.
            get => ids_;
            set => ids_ = value;
        }
        /// <summary>
        /// 選択中の震度データのリストを返す。
        /// </summary>
        public List<Record> Records
        {
            get => records_;
            set => records_ = value;
        }
        /// <summary>
        /// ドラッグのもととなったGsiMarker。
        /// </summary>
        public IxtadorMarker? Marker { get; set; } = null;
        //--------------------------------------------------
        // 内部変数

        /// <summary>
        /// 内部レコードIDリスト
        /// </summary>
        private List<string> ids_ = new List<string>();
        /// <summary>
        /// 内部レコードリスト
        /// </summary>
        private List<Record> records_ = new List<Record>();
    }

    /// <summary>
    /// 選択中のレイヤのドラッグ情報を扱うクラス。
    /// </summary>
    internal class LayerDragData
    {
        /// <summary>
        /// 選択中のレイヤのリストを返す。
        /// </summary>
        public List<Layer> Layers
        {
            // Drag payload listing the layers taken from SourceControl.
            get => records_;
            set => records_ = value;
        }
        /// <summary>
        /// ドラッグのもととなるListViewコントロールを返す。
        /// </summary>
        public ListView SourceControl { get; set; } = null;
        //--------------------------------------------------
        // 内部変数

        /// <summary>
        /// 内部レイヤリスト
        /// </summary>
        private List<Layer> records_ = new List<Layer>();
    }
}
