namespace MeltaRio.Models
{
    /// <summary>
    /// ヘッダー
    /// </summary>
    class Header
    {
        /// <summary>
        /// ヘッダー名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// クオートするかどうか
        /// </summary>
        public bool Quote { get; set; }
        /// <summary>
        /// ラベルに表示して良いかどうか
        /// </summary>
        public bool ShowLabel { get; set; }
        /// <summary>
        /// 表示状態
        /// </summary>
        public bool ShowColumn { get; set; }
    }
}
