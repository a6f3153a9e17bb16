/*
 * Holds one name and value pair of calculation information for export; both start as empty strings
 * rather than null.
 */
namespace ACT.DCWS.Client
{
    /// <summary>計算情報エクスポート用のデータクラス</summary>
    public class CalcInfo
    {
        /// <summary>名前のGetter/Setterメソッド</summary>
        public string Name { get; set; }

        /// <summary>値のGetter/Setterメソッド</summary>
        public string Value { get; set; }

        /// <summary>CalcInfoクラスのコンストラクタ</summary>
        public CalcInfo()
        {
            Name = "";
            Value = "";
        }
    }
}
