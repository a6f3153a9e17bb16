namespace MeltaRio.Models
{
    /// <summary>
    /// ラベル設定
    /// </summary>
    internal class LabelTextSetting
    {
        /// <summary>
        /// 表示項目の名前
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// フィールド種別
        /// </summary>
        public FieldType FieldType { get; set; }

        /// <summary>
        /// チェック状態
        /// </summary>
        public bool Show { get; set; }
    }
}
