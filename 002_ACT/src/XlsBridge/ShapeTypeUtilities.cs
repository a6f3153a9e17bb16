/*
 * Accepts only integers from 0 to 25 inclusive; for example, 25 passes and 26 fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// ShapeTypeの拡張メソッド群です。
    /// </summary>
    internal static class ShapeTypeUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 25 < value)
            {
                return false;
            }
            return true;
        }
    }
}
