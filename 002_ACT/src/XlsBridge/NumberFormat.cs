/*
 * Holds a number format string for a range. Apply passes it to the range's SetNumberFormatLocal,
 * and a null or blank format leaves the range unchanged.
 */
using System;

namespace ACT.XlsBridge
{
	/// <summary>数値書式を定義したクラスです。</summary>
	public sealed class NumberFormat : CellFormat
	{
		/// <summary>コンストラクタです。</summary>
		public NumberFormat()
		{
			this.Format = null;
		}

		/// <summary>数値書式を設定または取得します。</summary>
		public String Format { get; set; }

		/// <summary>数値書式を適用します。</summary>
		/// <param name="sheet">シートのインスタンスです。</param>
		internal override void Apply(Worksheet sheet)
		{
			using (var range = sheet.GetRange(this.Range))
			{
				if (!String.IsNullOrWhiteSpace(this.Format))
				{
					range.SetNumberFormatLocal(this.Format);
				}
			}
		}
	}
}
