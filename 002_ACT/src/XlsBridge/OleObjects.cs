/*
 * Wraps a sheet's collection of embedded objects: Add embeds or links a file, GetCount reports how
 * many exist, and Item fetches one by index. Each object result comes back as a new OleObject
 * wrapper, built from the COM value together with this collection's COM object.
 */
using System;
using System.Reflection;

namespace ACT.XlsBridge
{
    /// <summary>
    /// 組み込みオブジェクトのコレクションを表します。
    /// </summary>
    internal sealed class OleObjects : ComObjectContainer
    {
        /// <summary>
        /// 組み込みオブジェクトのコレクションを生成します。
        /// </summary>
        /// <param name="comObject">組み込みオブジェクトのコレクションを表すCOMオブジェクト。</param>
        /// <returns>組み込みオブジェクトのコレクション。</returns>
        public static OleObjects Create(ComObject comObject)
        {
            // On a constructor failure the COM object is disposed and the exception rethrown, so
            // the caller never releases it.
            try
            {
                return new OleObjects(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 組み込みオブジェクトを追加します。
        /// </summary>
        /// <param name="path">組み込むファイルの絶対パス。</param>
        /// <param name="link">画像へのパスをリンクとして保存するかどうか。</param>
        /// <returns>組み込みオブジェクト。</returns>
        public OleObject Add(string path, bool link)
        {
            // Arguments are positional, so their order must match the Add signature. Missing.Value
            // leaves an optional argument to Excel's default, DisplayAsIcon is fixed to false, and
            // only the file path and the link flag come from the caller. Position and size are
            // left unset here and can be changed later through the returned object's ShapeRange.
            return OleObject.Create(
                ComObject.Create(
                    ComObject.InvokeMethod(
                        "Add",
                        new object[]
                        {
                            Missing.Value,              //ClassType{Optional; Object}
                            path,                       //Filename{Optional; Variant}
                            link,                       //Link{Optional; Variant}
                            false,                      //DisplayAsIcon{Optional; Variant}
                            Missing.Value,              //IconFileName{Optional; Variant}
                            Missing.Value,              //IconIndex{Optional; Variant}
                            Missing.Value,              //IconLabel{Optional; String}
                            Missing.Value,              //Left{Optional; Variant}
                            Missing.Value,              //Top{Optional; Variant}
                            Missing.Value,              //Width{Optional; Variant}
                            Missing.Value			    //Height{Optional; Variant}
                        }),
                    ComObject));
        }

        /// <summary>
        /// 組み込みオブジェクトの数を取得します。
        /// </summary>
        /// <returns>組み込みオブジェクトの数。</returns>
        public int GetCount()
        {
            // Convert.ToInt32 accepts whatever numeric type the COM call boxes, instead of needing
            // an exact int unbox.
            return Convert.ToInt32(ComObject.GetProperty("Count"));
        }

        /// <summary>
        /// 指定したインデックスの組み込みオブジェクトを取得します。
        /// </summary>
        /// <param name="index">組み込みオブジェクトのインデックス。</param>
        /// <returns>組み込みオブジェクト。</returns>
        public OleObject Item(int index)
        {
            // Item is called as a method with the index as its only argument, and each call wraps
            // the result in a new OleObject.
            return OleObject.Create(
                ComObject.Create(
                    ComObject.InvokeMethod(
                        "Item",
                        new object[] { index }),
                    ComObject));
        }

        private OleObjects(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
