/*
 * One-way WPF value converters for binding: null checks in both directions, boolean inversion, and
 * a boolean to "○"/"×" mark. Also a lookup from numeric address levels to Japanese level names.
 * Every ConvertBack throws, so these converters can only be used in bindings that never write back
 * to the source.
 */
using System.Globalization;
using System.Windows.Data;

namespace MeltaRio
{
    /// <summary>
    /// 符号変換クラス(null時はfalseとしてみる)
    /// </summary>
    class IsNotNullConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Gives true for any non-null value, including false or an empty string.
            return value != null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// 符号変換クラス(null時はtrueとしてみる)
    /// </summary>
    class IsNullConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// 0:なし,1:都道府県,2:市区町村,8:大字・丁目,16:街区,32:号
    /// </summary>
    static class AddressLevelName
    {
        public const string None = "なし";
        public const string Unknown = "不明";
        public const string Pref = "都道府県";
        public const string City = "市区町村";
        public const string Street = "大字・丁目";
        public const string Block = "街区";
        public const string House = "号";
        public const string Zip = "郵便番号";

        /// <summary>
        /// Only 0, 1, 2, 8, 16 and 32 have names. Any other value, such as 4 or a combination like
        /// 3, gives Unknown. The Zip constant is never returned from here.
        /// </summary>
        public static string GetName(int addressLevel)
        {
            switch (addressLevel)
            {
                case 0: return None;
                case 1: return Pref;
                case 2: return City;
                case 8: return Street;
                case 16: return Block;
                case 32: return House;
                default: return Unknown;
            }
        }
    }

    /// <summary>
    /// Flips a boolean for binding, for example to disable a control while a flag is true.
    /// </summary>
    class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean gives false for null, so a null value converts to true. A string
            // such as "True" is parsed, while a string that is not a boolean throws a
            // FormatException.
            return !System.Convert.ToBoolean(value);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    class MaruBatsuConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // True gives "○". False and null give "×", since Convert.ToBoolean treats null as
            // false.
            return System.Convert.ToBoolean(value) ? "○" : "×";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
