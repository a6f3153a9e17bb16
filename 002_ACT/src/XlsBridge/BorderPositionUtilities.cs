/*
 * Accepts an integer only when every set bit lies in the low eight bits, so 0 to 255 pass and 256
 * or any negative number fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// BorderPositionの拡張メソッド群です。
    /// </summary>
    internal static class BorderPositionUtilities
    {
        public static bool Validate(int value)
        {
            int all = 255;
            if ((value | all) != all)
            {
                return false;
            }
            return true;
        }
    }
}
