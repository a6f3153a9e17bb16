/*
 * Wraps the fill (interior) COM object of a cell range and sets its color, pattern and pattern
 * color by property name through the held ComObject. Create takes ownership of the passed
 * ComObject and disposes it if construction throws.
 */
using System.Drawing;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Interior オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Interior : ComObjectContainer
    {
        /// <summary>
        /// 塗りつぶしを生成します。
        /// </summary>
        /// <param name="comObject">塗りつぶしを表すCOMオブジェクト。</param>
        /// <returns>塗りつぶし。</returns>
        public static Interior Create(ComObject comObject)
        {
            try
            {
                return new Interior(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 背景色を設定します。
        /// </summary>
        /// <param name="color">色。</param>
        public void SetColor(System.Drawing.Color color)
        {
            // Both colors go through ColorTranslator.ToOle, which drops alpha. For example,
            // Color.FromArgb(128, 0, 255, 0) is written as 65280, the same value as opaque green.
            ComObject.SetProperty("Color", new object[] { ColorTranslator.ToOle(color) });
        }

        /// <summary>
        /// パターンを設定します。
        /// </summary>
        /// <param name="pattern">パターン。</param>
        public void SetPattern(XlPattern pattern)
        {
            ComObject.SetProperty("Pattern", new object[] { pattern });
        }

        /// <summary>
        /// パターンの色を設定します。
        /// </summary>
        /// <param name="color">色。</param>
        public void SetPatternColor(System.Drawing.Color color)
        {
            ComObject.SetProperty("PatternColor", new object[] { ColorTranslator.ToOle(color) });
        }

        private Interior(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
