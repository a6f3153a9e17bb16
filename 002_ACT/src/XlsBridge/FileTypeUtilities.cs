/*
 * Reports whether an integer lies in the inclusive range 0 to 9; for example, 9 passes and 10
 * fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// FileTypeの拡張メソッド群です。
    /// </summary>
    internal static class FileTypeUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 9 < value)
            {
                return false;
            }
            return true;
        }
    }
}
