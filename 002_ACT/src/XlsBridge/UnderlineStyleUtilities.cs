/*
 * Reports whether an integer lies in the inclusive range 0 to 5, so 5 passes and 6 fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// UnderlineStyleの拡張メソッド群です。
    /// </summary>
    internal static class UnderlineStyleUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 5 < value)
            {
                return false;
            }
            return true;
        }
    }
}
