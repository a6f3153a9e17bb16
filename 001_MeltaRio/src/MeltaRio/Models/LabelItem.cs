namespace MeltaRio.Models
{
    /// <summary>
    /// ラベル表示項目
    /// </summary>
    public class LabelItem
    {
        /// <summary>
        /// ID
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// フィールド種別
        /// </summary>
        public string FieldType { get; set; }

        /// <summary>
        /// チェック状態
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
