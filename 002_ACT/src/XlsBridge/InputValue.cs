/*
 * Pairs a target cell range with the text to place there.
 */
using System;

namespace ACT.XlsBridge
{
	/// <summary>シートに入力する値を定義します。</summary>
	public class InputValue
	{
		public CellRange Range { get; set; }

		public string Value { get; set; }
	}
}
