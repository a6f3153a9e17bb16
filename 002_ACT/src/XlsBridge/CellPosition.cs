/*
 * Holds a row and column pair in which special values from CellPositionValues mark a coordinate as
 * unspecified, automatic or maximum, and its predicates compare each coordinate against those
 * values. Only the constructor sets the coordinates, so an instance never changes after it is
 * built.
 */
namespace ACT.XlsBridge
{
    /// <summary>セルの位置を定義したクラスです。</summary>
    public sealed class CellPosition
    {
        /// <summary>
        /// CellPositionのコンストラクタです。
        /// 0 は指定なし、-1 は自動(値の入っている範囲)、-2 は最大を表します(CellPositionValues)。
        /// </summary>
        /// <param name="row">1から始まる行番号を指定します。</param>
        /// <param name="column">1から始まる列番号を指定します。</param>
        public CellPosition(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }

        /// <summary>行番号を取得します。</summary>
        public int Row { get; private set; }

        /// <summary>列番号を取得します。</summary>
        public int Column { get; private set; }

        /// <summary>A1形式の文字列を取得します。</summary>
        public string Address
        {
            // The conversion is left to Functions.ConvertToA1Format and runs even when a
            // coordinate holds a special value.
            get { return Functions.ConvertToA1Format(this.Row, this.Column); }
        }

        /// <summary>行位置が自動かどうかを返します。</summary>
        public bool IsAutoRow()
        {
            return this.Row == CellPositionValues.Auto;
        }

        /// <summary>列位置が自動かどうかを返します。</summary>
        public bool IsAutoColumn()
        {
            return this.Column == CellPositionValues.Auto;
        }

        /// <summary>行位置が最大かどうかを返します。</summary>
        public bool IsMaxRow()
        {
            return this.Row == CellPositionValues.Max;
        }

        /// <summary>列位置が最大かどうかを返します。</summary>
        public bool IsMaxColumn()
        {
            return this.Column == CellPositionValues.Max;
        }

        /// <summary>行だけを指定した位置(列の指定なし)かどうかを返します。</summary>
        public bool IsOnlyRow()
        {
            // An unspecified column means the position names a whole row. With None as 0,
            // CellPosition(5, 0) returns true here and false from IsOnlyColumn.
            return this.Column == CellPositionValues.None;
        }

        /// <summary>列だけを指定した位置(行の指定なし)かどうかを返します。</summary>
        public bool IsOnlyColumn()
        {
            return this.Row == CellPositionValues.None;
        }
    }
}
