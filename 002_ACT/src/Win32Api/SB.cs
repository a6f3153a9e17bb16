/*
 * Scroll bar request code that comes with scroll messages when scrolling ends.
 */
namespace ACT.Win32Api;
internal static class SB
{
    public const int ENDSCROLL = 8;
}
