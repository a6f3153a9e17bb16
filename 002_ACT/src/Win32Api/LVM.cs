/*
 * List view message that returns the handle of the view's column header control.
 */
namespace ACT.Win32Api;
internal static class LVM
{
    public const int GETHEADER = 0x101F;
}
