/*
 * Bit flags for the Win32 SetWindowPos family of calls, combined with bitwise OR into a single
 * flags argument.
 */
namespace ACT.Win32Api
{
internal static class SWP
{
public const int NOSIZE = 0x1;
public const int NOMOVE = 0x2;
public const int NOZORDER = 0x4;
public const int NOREDRAW = 0x8;
public const int NOACTIVATE = 0x10;
public const int FRAMECHANGED = 0x20;
public const int SHOWWINDOW = 0x40;
public const int HIDEWINDOW = 0x80;
public const int NOCOPYBITS = 0x100;
public const int NOOWNERZORDER = 0x200;
public const int NOSENDCHANGING = 0x400;
/// <summary>
/// Same bit as FRAMECHANGED (0x20), written in decimal.
/// </summary>
public const int DRAWFRAME = 32;
/// <summary>
/// Same bit as NOOWNERZORDER (0x200).
/// </summary>
public const int NOREPOSITION = 512;
public const int DEFERERASE = 0x2000;
public const int ASYNCWINDOWPOS = 0x4000;
}
}
