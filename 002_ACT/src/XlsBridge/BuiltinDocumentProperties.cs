/*
 * Wraps the COM collection of a workbook's built-in document properties and hands out one
 * DocumentProperty wrapper for each key looked up. The factory takes ownership of the COM object
 * it is given.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// 組み込み文書のプロパティのコレクションを表します。
    /// </summary>
    internal sealed class BuiltinDocumentProperties : ComObjectContainer
    {
        /// <summary>
        /// 組み込み文書のプロパティのコレクションを生成します。
        /// </summary>
        /// <param name="comObject">組み込み文書のプロパティのコレクションを表すCOMオブジェクト。</param>
        /// <returns>組み込み文書のプロパティのコレクション。</returns>
        public static BuiltinDocumentProperties Create(ComObject comObject)
        {
            // If construction throws, the passed COM object is disposed before the exception is
            // rethrown, so the caller never has to release it.
            try
            {
                return new BuiltinDocumentProperties(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 指定したキーの組み込み文書のプロパティを取得します。
        /// </summary>
        /// <param name="key">組み込み文書のプロパティのキー。</param>
        /// <returns>指定したキーの組み込み文書のプロパティ。</returns>
        public DocumentProperty GetItem(string key)
        {
            // Reads the Item property with the key as its only argument and wraps the result in a
            // new DocumentProperty on every call; Workbook disposes these wrappers with using
            // blocks.
            return DocumentProperty.Create(
                ComObject.Create(
                    ComObject.GetProperty("Item", new object[] { key }),
                    ComObject));
        }

        private BuiltinDocumentProperties(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
