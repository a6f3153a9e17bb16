/*
 * Mask bit telling the header control that an item's format field is valid.
 */
namespace ACT.Win32Api;
internal static class HDI
{
    public const int FORMAT = 0x0004;
}
