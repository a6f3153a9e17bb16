namespace MeltaRio.Models
{
    /// <summary>
    /// 荷量の種別
    /// </summary>
    public enum LoadKind
    {
        /// <summary>平均</summary>
        Average,
        /// <summary>固定</summary>
        Fixed,
    }
}
