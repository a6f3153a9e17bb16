/*
 * Win32 header-control format flags that show an ascending or descending sort arrow.
 */
namespace ACT.Win32Api;
internal static class HDF
{
    public const int SORTUP = 0x0400;
    public const int SORTDOWN = 0x0200;
}
