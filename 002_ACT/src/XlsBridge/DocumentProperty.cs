/*
 * Wraps a single built-in document property and reads or writes its Value as text through the held
 * COM object.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// 組み込みプロパティの Value プロパティが返すコレクション内の個々のオブジェクト（プロパティ）を表します。
    /// </summary>
    internal sealed class DocumentProperty : ComObjectContainer
    {
        /// <summary>
        /// 組み込み文書のプロパティを生成します。
        /// </summary>
        /// <param name="comObject">組み込み文書のプロパティを表すCOMオブジェクト。</param>
        /// <returns>組み込み文書のプロパティ。</returns>
        public static DocumentProperty Create(ComObject comObject)
        {
            // On a constructor failure the COM object is disposed and the exception rethrown, so
            // ownership passes here only on success.
            try
            {
                return new DocumentProperty(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 組み込み文書のプロパティの値を取得します。
        /// </summary>
        /// <returns>プロパティの値。</returns>
        public string GetValue()
        {
            // The as cast yields null instead of throwing when the property holds a value that is
            // not a string, such as a number or a date.
            return ComObject.GetProperty("Value", null) as string;
        }

        /// <summary>
        /// 組み込み文書のプロパティの値を設定します。
        /// </summary>
        /// <param name="value">新しい値。</param>
        public void SetValue(string value)
        {
            // The new value goes in as the single argument of the property put, and a null string
            // is passed on as it is.
            ComObject.SetProperty("Value", new object[] { value });
        }

        private DocumentProperty(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
