/*
 * Header carried by WM_NOTIFY payloads: the sender handle, the control id and the notification
 * code.
 */
#pragma warning disable CS0649, CS0169

namespace ACT.Win32Api;
internal struct NMHDR
{
	public nint hwndFrom;
	public int idFrom;
	public int code;
}
