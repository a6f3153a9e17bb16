/*
 * Accepts only integers from 0 to 19 inclusive; for example, 19 passes and 20 fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// Patternの拡張メソッド群です。
    /// </summary>
    internal static class PatternUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 19 < value)
            {
                return false;
            }
            return true;
        }
    }
}
