namespace MeltaRio.ViewModels
{
    /// <summary>
    /// アイテム取得方法選択画面のアイテム
    /// </summary>
    internal class ItemData
    {
        /// <summary>
        /// ID（元の並び順）
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 表示名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 並び順
        /// </summary>
        public double Index { get; set; }

        /// <summary>
        /// 選択されているか（左側のリストにあるか）
        /// </summary>
        public bool Selected { get; set; }
    }
}
