namespace MeltaRio.Models
{
    /// <summary>
    /// 測地系
    /// </summary>
    /// <remarks>Tokyo・Jgd2000・Jgd2011 は ACT.ActMapIxtador.Datum と同じ値です。</remarks>
    public enum Datum
    {
        /// <summary>未指定</summary>
        None = -2,
        /// <summary>変換しない</summary>
        Ignore = -1,
        /// <summary>日本測地系（旧日本測地系）</summary>
        Tokyo = 0,
        /// <summary>世界測地系（JGD2000）</summary>
        Jgd2000 = 1,
        /// <summary>世界測地系（JGD2011）</summary>
        Jgd2011 = 2,
    }
}
