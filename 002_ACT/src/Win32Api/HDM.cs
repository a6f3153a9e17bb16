/*
 * Header control messages that read or write one item's HDITEM fields.
 */
namespace ACT.Win32Api;
internal static class HDM
{
    public const int GETITEM = 0x1203;
    public const int SETITEM = 0x1204;
}
