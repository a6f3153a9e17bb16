/*
 * Win32 window message numbers, named without their WM_ prefix.
 */
namespace ACT.Win32Api
{
internal static class WM
{
public const int COMMAND = 0x111;
/// <summary>
/// Start of the range set aside for application-defined messages.
/// </summary>
public const int APP = 0x8000;
public const int NOTIFY = 0x4E;
public const int VSCROLL = 0x115;
public const int SETFOCUS = 7;
public const int SYSCOMMAND = 274;
public const int SETICON = 0x80;
public const int KEYDOWN = 0x100;
}
}
