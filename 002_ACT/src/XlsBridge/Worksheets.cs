/*
 * Wraps a workbook's worksheet collection. It counts the sheets, fetches one through Item by
 * 1-based position or by name, lists all names in order, and adds a sheet after the last one. Each
 * Worksheet is created with the collection's ComObject as its parent. GetItem and Add give the
 * caller a wrapper to dispose, while GetSheetNames disposes each sheet as soon as its name is
 * read.
 */
using System;
using System.Reflection;

namespace ACT.XlsBridge
{
    /// <summary>
    /// Worksheets コレクションへの非管理オブジェクトへのポインターをラップします。
    /// </summary>
    internal sealed class Worksheets : ComObjectContainer
    {
        /// <summary>
        /// ワークシートのコレクションを生成します。
        /// </summary>
        /// <param name="comObject">ワークシートのコレクションを表すCOMオブジェクト。</param>
        /// <returns>ワークシートのコレクション。</returns>
        public static Worksheets Create(ComObject comObject)
        {
            try
            {
                return new Worksheets(comObject);
            }
            catch
            {
                comObject.Dispose();
                throw;
            }
        }

        /// <summary>
        /// シート名の一覧を並び順に取得します。
        /// </summary>
        /// <returns>シート名の一覧。</returns>
        public string[] GetSheetNames()
        {
            // The array is sized from Count before the loop, so a collection with no sheets gives
            // an empty array.
            var names = new string[GetCount()];
            for (int i = 0; i < names.Length; i++)
            {
                // コレクションのインデックスは1から始まる。
                using (Worksheet sheet = GetItem(i + 1))
                {
                    names[i] = sheet.GetName();
                }
            }
            return names;
        }

        /// <summary>
        /// ワークシートの数を取得します。
        /// </summary>
        /// <returns>ワークシートの数。</returns>
        public int GetCount()
        {
            return Convert.ToInt32(ComObject.GetProperty("Count"));
        }

        /// <summary>
        /// 指定したワークシートを取得します。
        /// </summary>
        /// <param name="index">1から始まるインデックス、またはシート名。</param>
        /// <returns>ワークシート。</returns>
        public Worksheet GetItem(object index)
        {
            // The index is passed on as is: an int picks a sheet by position and a string picks it
            // by sheet name.
            return Worksheet.Create(ComObject.Create(ComObject.GetProperty("Item", new object[] { index }), ComObject));
        }

        /// <summary>
        /// 最後のワークシートの後ろに新しいワークシートを追加します。
        /// </summary>
        /// <returns>追加したワークシート。</returns>
        public Worksheet Add()
        {
            // GetItem(GetCount()) is the last sheet. It is passed as After with Before omitted, so
            // the new sheet lands at the end. The temporary wrapper for the last sheet is disposed
            // once Add has returned.
            using (Worksheet last = GetItem(GetCount()))
            {
                return Worksheet.Create(
                    ComObject.Create(
                        ComObject.InvokeMethod(
                            "Add",
                            new object[]
                            {
                                Missing.Value,          //Before{Optional; Variant}
                                last.ComObject.Object   //After{Optional; Variant}
                            }),
                        ComObject));
            }
        }

        private Worksheets(ComObject comObject)
            : base(comObject)
        {
        }
    }
}
