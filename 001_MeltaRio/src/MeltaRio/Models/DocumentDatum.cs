namespace MeltaRio.Models
{
    /// <summary>
    /// 測地系ユーティリティ
    /// </summary>
    public static class DatumUtilities
    {
        /// <summary>
        /// 有効かどうか
        /// </summary>
        /// <param name="datum"></param>
        /// <returns></returns>
        public static bool IsValid(Datum datum)
        {
            // Only these three datum values count as valid; any other value is rejected.
            return datum == Datum.Ignore 
                || datum == Datum.Jgd2000 
                || datum == Datum.Jgd2011;
        }
    }

    /// <summary>
    /// 測地系データ
    /// </summary>
    public class DatumData
    {
        /// <summary>
        /// 測地系ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public string Name { get; set; }
    }
}
