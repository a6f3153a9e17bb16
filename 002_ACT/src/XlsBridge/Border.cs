/*
 * Wraps a COM Border object and sets its line style, weight and color by property name through
 * ComObject.SetProperty, passing each value as a one-element argument array. Instances can only
 * come from Create, since the constructor is private.
 */
using System.Drawing;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Border オブジェクトへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Border : ComObjectContainer
    {
        /// <summary>
        /// 罫線を生成します。
        /// </summary>
        /// <param name="comObject">罫線を表すCOMオブジェクト。</param>
        /// <returns>罫線。</returns>
        public static Border Create(ComObject comObject)
        {
            // If construction throws, the passed COM object is disposed before the exception is
            // rethrown, so it is not left unreleased.
            try
            {
                return new Border(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 線の種類を設定します。
        /// </summary>
        /// <param name="lineStyle">線の種類。</param>
        public void SetLineStyle(XlLineStyle lineStyle)
        {
            ComObject.SetProperty("LineStyle", new object[] { lineStyle });
        }

        /// <summary>
        /// 線の太さを設定します。
        /// </summary>
        /// <param name="weight">線の太さ。</param>
        public void SetWeight(XlLineWeight weight)
        {
            ComObject.SetProperty("Weight", new object[] { weight });
        }

        /// <summary>
        /// 線の色を設定します。
        /// </summary>
        /// <param name="color">色。</param>
        public void SetColor(System.Drawing.Color color)
        {
            // ToOle packs an RGB color as 0x00BBGGRR, so Color.Red becomes 255.
            ComObject.SetProperty("Color", new object[] { ColorTranslator.ToOle(color) });
        }

        private Border(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
