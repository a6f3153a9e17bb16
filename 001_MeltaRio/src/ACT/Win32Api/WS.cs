/*
 * Win32 window style bits; the EX_ entry is an extended-style flag.
 */
namespace ACT.Win32Api
{
internal static class WS
{
public const int MINIMIZEBOX = 0x20000;
public const int MAXIMIZEBOX = 0x10000;
public const int SYSMENU = 0x80000;
public const int EX_DLGMODALFRAME = 1;
}
}
