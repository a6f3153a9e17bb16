/*
 * Accepts only integers from 0 to 2 inclusive; for example, 2 passes and 3 fails.
 */
namespace ACT.XlsBridge
{
    /// <summary>
    /// Placementの拡張メソッド群です。
    /// </summary>
    internal static class PlacementUtilities
    {
        public static bool Validate(int value)
        {
            if (value < 0 || 2 < value)
            {
                return false;
            }
            return true;
        }
    }
}
