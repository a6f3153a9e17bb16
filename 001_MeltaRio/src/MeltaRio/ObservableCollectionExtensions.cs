using System;
using System.Collections.ObjectModel;

namespace MeltaRio
{
    /// <summary>
    /// ObservableCollectionクラスの拡張クラス
    /// </summary>
    /// <remarks>
    /// .NetFramwork3.5まで提供されていた便利メソッドを
    /// .NetFramwork4.0オブジェクトに対して、使用する為の拡張メソッド
    /// </remarks>
    internal static class ObservableCollectionExtensions
    {
        /// <summary>
        /// 指定した条件を使用して、<see cref="ObservableCollection{T}"/> が 1 つまたは複数の要素を持っているかどうかを判断する
        /// </summary>
        /// <typeparam name="T">ObservableCollectionの要素の型</typeparam>
        /// <param name="x">ObservableCollection</param>
        /// <param name="match">条件</param>
        /// <returns>true 条件に一致する要素が <see cref="ObservableCollection{T}"/> に存在する場合、false それ以外の場合</returns>
        public static bool Exists<T>(this ObservableCollection<T> x, Predicate<T> match)
        {
            // Exists and Find both use the linear FindIndex below.
            return x.FindIndex(match) >= 0;
        }

        /// <summary>
        /// 要素が指定した条件と一致する <see cref="ObservableCollection{T}"/>.instance の最初の出現位置を検索
        /// </summary>
        /// <typeparam name="T">ObservableCollectionの要素の型</typeparam>
        /// <param name="x">ObservableCollection</param>
        /// <param name="match">検索する要素の条件</param>
        /// <returns>見つかった場合はそのココレクション内の最初の要素。見つからなかった場合には、型 T に対して既定値</returns>
        public static T Find<T>(this ObservableCollection<T> x, Predicate<T> match)
            where T : class
        {
            int index = x.FindIndex(match);
            // Returns null when nothing matches, because T is limited to reference types.
            return index >= 0 ? x[index] : default;
        }

        /// <summary>
        /// 要素が指定した条件と一致する <see cref="ObservableCollection{T}"/> の最初の出現位置を検索
        /// </summary>
        /// <typeparam name="T">ObservableCollectionの要素の型</typeparam>
        /// <param name="x">ObservableCollection</param>
        /// <param name="match">検索する要素の条件</param>
        /// <returns>
        /// 要素の 0 から始まるインデックス (見つかった場合)。見つからなかった場合は -1
        /// </returns>
        public static int FindIndex<T>(this ObservableCollection<T> x, Predicate<T> match)
        {
            // Scans from the front and stops at the first match, so duplicates after it are never
            // reached.
            for (int i = 0; i < x.Count; i++)
            {
                if (match(x[i]))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
