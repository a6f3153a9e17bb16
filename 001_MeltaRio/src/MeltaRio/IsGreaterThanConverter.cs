using System;
using System.Globalization;
using System.Windows.Data;

namespace MeltaRio
{
    /// <summary>
    ///  比較括弧（<，>）演算子を使用して、2 つの浮動小数点値を比較する
    /// </summary>
    internal class IsGreaterThanConverter : IValueConverter
    {
        /// <summary>
        /// バインディングエンジンがバインディング先プロパティのソースの値を伝達する前にその値の修正に使用する、値変換子の convert メソッド
        /// </summary>
        /// <param name="value">XAML のバインディング先プロパティのソース値</param>
        /// <param name="targetType">バインディング先プロパティの型</param>
        /// <param name="parameter">変換子に渡す param</param>
        /// <param name="culture">変換で使用するカルチャ</param>
        /// <returns>ソース値ともソース値とは異なり targetType と互換性がある変換済みの新しい値</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws if value cannot be converted to a number, for example null-like or
            // non-numeric input from the binding.
            var number = System.Convert.ToDouble(value);
            // The threshold comes from ConverterParameter as a string and is parsed with the
            // current culture, not the culture argument; a missing parameter throws.
            var target = double.Parse(parameter as string);
            // Strictly greater: a value equal to the threshold gives false.
            return number > target;
        }

        /// <summary>
        /// 操作はサポートされていません。
        /// </summary>
        /// <param name="value">未使用</param>
        /// <param name="targetType">未使用</param>
        /// <param name="parameter">未使用</param>
        /// <param name="culture">未使用</param>
        /// <returns>なし</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
