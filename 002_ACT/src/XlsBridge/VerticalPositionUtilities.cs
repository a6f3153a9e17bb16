/*
 * Reports whether an integer lies in the inclusive range 0 to 6, so 6 passes and 7 fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// VerticalPositionの拡張メソッド群です。
    /// </summary>
    internal static class VerticalPositionUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 6 < value)
            {
                return false;
            }
            return true;
        }
    }
}
