/*
 * Window message identifiers, including the base value for application-defined messages.
 */
namespace ACT.Win32Api;
/// <summary>
/// ウィンドウのメッセージです。
/// </summary>
internal static class WM
{
	public const int COMMAND = 0x0111;
	public const int APP = 0x8000;
	public const int NOTIFY = 0x4E;
	public const int VSCROLL = 0x115;
	public const int SETFOCUS = 7;
}
