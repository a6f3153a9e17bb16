/*
 * Reports whether an integer lies in the inclusive range 0 to 8; values below or above it return
 * false.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// ObjectPositionの拡張メソッド群です。
    /// </summary>
    internal static class ObjectPositionUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 8 < value)
            {
                return false;
            }
            return true;
        }
    }
}
