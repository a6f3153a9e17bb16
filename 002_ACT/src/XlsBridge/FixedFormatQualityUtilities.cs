/*
 * Reports whether an integer is 0 or 1; any other number, negative ones included, gives false.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// FixedFormatQualityの拡張メソッド群です。
    /// </summary>
    internal static class FixedFormatQualityUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 1 < value)
            {
                return false;
            }
            return true;
        }
    }
}
