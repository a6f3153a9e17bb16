/*
 * Wraps the font COM object of a cell range and writes its formatting one property at a time. Each
 * setter passes its value to SetProperty as a single-element argument array under the property's
 * name, and colors are first turned into OLE color integers. Instances come only from Create,
 * which takes ownership of the passed ComObject and disposes it if construction throws; after
 * that, disposal follows the container's reference count.
 */
using System.Drawing;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Font オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Font : ComObjectContainer
    {
        /// <summary>
        /// フォントを生成します。
        /// </summary>
        /// <param name="comObject">フォントを表すCOMオブジェクト。</param>
        /// <returns>フォント。</returns>
        public static Font Create(ComObject comObject)
        {
            // The catch disposes the ComObject before rethrowing because the caller has already
            // handed it over and gets no wrapper back to dispose.
            try
            {
                return new Font(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>フォント名を設定します。</summary>
        /// <param name="name">フォント名。</param>
        public void SetName(string name)
        {
            ComObject.SetProperty("Name", new object[] { name });
        }

        /// <summary>文字の色を設定します。</summary>
        /// <param name="color">色。</param>
        public void SetColor(System.Drawing.Color color)
        {
            // ColorTranslator.ToOle puts red in the low byte, then green, then blue, and drops
            // alpha: pure red (255, 0, 0) becomes 255 and pure blue (0, 0, 255) becomes 16711680.
            ComObject.SetProperty("Color", new object[] { ColorTranslator.ToOle(color) });
        }

        /// <summary>フォントサイズを設定します。</summary>
        /// <param name="size">フォントサイズ。</param>
        public void SetSize(int size)
        {
            // The size is an int, so this method cannot set a fractional point size.
            ComObject.SetProperty("Size", new object[] { size });
        }

        /// <summary>太字を設定します。</summary>
        /// <param name="value">新しい状態。</param>
        public void SetBold(bool value)
        {
            ComObject.SetProperty("Bold", new object[] { value });
        }

        /// <summary>斜体を設定します。</summary>
        /// <param name="value">新しい状態。</param>
        public void SetItalic(bool value)
        {
            ComObject.SetProperty("Italic", new object[] { value });
        }

        /// <summary>取り消し線を設定します。</summary>
        /// <param name="value">新しい状態。</param>
        public void SetStrikethrough(bool value)
        {
            ComObject.SetProperty("Strikethrough", new object[] { value });
        }

        /// <summary>下付きを設定します。</summary>
        /// <param name="value">新しい状態。</param>
        public void SetSubscript(bool value)
        {
            ComObject.SetProperty("Subscript", new object[] { value });
        }

        /// <summary>上付きを設定します。</summary>
        /// <param name="value">新しい状態。</param>
        public void SetSuperscript(bool value)
        {
            ComObject.SetProperty("Superscript", new object[] { value });
        }

        /// <summary>影付きを設定します。</summary>
        /// <param name="value">新しい状態。</param>
        public void SetShadow(bool value)
        {
            ComObject.SetProperty("Shadow", new object[] { value });
        }

        /// <summary>下線の種類を設定します。</summary>
        /// <param name="style">下線の種類。</param>
        public void SetUnderline(XlUnderlineStyle style)
        {
            ComObject.SetProperty("Underline", new object[] { style });
        }

        private Font(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
