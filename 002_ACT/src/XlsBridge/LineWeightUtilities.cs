/*
 * Accepts only integers from 0 to 4 inclusive; for example, 4 passes and 5 fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// LineWeightの拡張メソッド群です。
    /// </summary>
    internal static class LineWeightUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 4 < value)
            {
                return false;
            }
            return true;
        }
    }
}
