/*
 * List view notification codes; end-of-scroll works out to -181 from the -100 base.
 */
namespace ACT.Win32Api;
internal static class LVN
{
    public const int FIRST = (0 - 100);
    public const int ENDSCROLL = (LVN.FIRST - 81);
}
