/*
 * Collects optional font settings for a cell range and applies only the ones that were set. The
 * constructor puts every property into an unset state: null name and color, size -1, and Ignore
 * for each flag and for the underline style. Apply opens the range and its font, then writes each
 * property only when it differs from that state. Properties left unset keep whatever the sheet
 * already has.
 */
using System;

namespace ACT.XlsBridge
{
	/// <summary>フォント書式を定義したクラスです。</summary>
	public sealed class FontFormat : CellFormat
	{
		/// <summary>コンストラクタです。</summary>
		public FontFormat()
		{
			this.FontName = null;
			this.Size = -1;
			this.Color = null;
			this.Bold = BoolState.Ignore;
			this.Italic = BoolState.Ignore;
			this.Strikethrough = BoolState.Ignore;
			this.Subscript = BoolState.Ignore;
			this.Superscript = BoolState.Ignore;
			this.Shadow = BoolState.Ignore;
			this.UnderlineStyle = UnderlineStyle.Ignore;
		}

		/// <summary>フォント名を設定または取得します。</summary>
		public string FontName { get; set; }

		/// <summary>フォントサイズを設定または取得します。</summary>
		public int Size { get; set; }

		/// <summary>フォントの色を設定または取得します。</summary>
		public Color Color { get; set; }

		/// <summary>文字を太字で表示するかどうかを設定または取得します。</summary>
		public BoolState Bold { get; set; }

		/// <summary>文字を斜体で表示するかどうかを設定または取得します。</summary>
		public BoolState Italic { get; set; }

		/// <summary>文字を横棒付きで表示するかどうかを設定または取得します。</summary>
		public BoolState Strikethrough { get; set; }

		/// <summary>文字を下付きで表示するかどうかを設定または取得します。</summary>
		public BoolState Subscript { get; set; }

		/// <summary>文字を上付きで表示するかどうかを設定または取得します。</summary>
		public BoolState Superscript { get; set; }

		/// <summary>文字に影を付けて表示するかどうかを設定または取得します。</summary>
		public BoolState Shadow { get; set; }

		/// <summary>文字に下線を付けて表示するかどうかを設定または取得します。</summary>
		public UnderlineStyle UnderlineStyle { get; set; }

		/// <summary>
		/// Both wrappers are disposed by the using blocks once all setters have run. A blank font
		/// name and a size of zero or less count as unset, so a size parsed as -1 from bad text is
		/// skipped.
		/// </summary>
		internal override void Apply(Worksheet sheet)
		{
			using (var range = sheet.GetRange(this.Range))
			using (var font = range.GetFont())
			{
				if (!String.IsNullOrWhiteSpace(this.FontName))
				{
					font.SetName(this.FontName);
				}
				if (this.Color != null)
				{
					font.SetColor(this.Color.CreateColorStructure());
				}
				if (this.Size > 0)
				{
					font.SetSize(this.Size);
				}
				if (this.Bold != BoolState.Ignore)
				{
					// Each BoolState other than Ignore is converted to a plain bool before it is
					// passed to the setter.
					font.SetBold(ConstantsConverter.GetBool(this.Bold));
				}
				if (this.Italic != BoolState.Ignore)
				{
					font.SetItalic(ConstantsConverter.GetBool(this.Italic));
				}
				if (this.Strikethrough != BoolState.Ignore)
				{
					font.SetStrikethrough(ConstantsConverter.GetBool(this.Strikethrough));
				}
				if (this.Subscript != BoolState.Ignore)
				{
					font.SetSubscript(ConstantsConverter.GetBool(this.Subscript));
				}
				if (this.Superscript != BoolState.Ignore)
				{
					font.SetSuperscript(ConstantsConverter.GetBool(this.Superscript));
				}
				if (this.Shadow != BoolState.Ignore)
				{
					font.SetShadow(ConstantsConverter.GetBool(this.Shadow));
				}
				if (this.UnderlineStyle != UnderlineStyle.Ignore)
				{
					font.SetUnderline(ConstantsConverter.GetXlUnderlineStyle(this.UnderlineStyle));
				}
			}
		}
	}
}
