/*
 * Managed layout of the Win32 header item record exchanged through the header get-item and
 * set-item messages; its mask says which fields are read or written.
 */
using System.Runtime.InteropServices;

namespace ACT.Win32Api;
internal struct HDITEM
{
    public int mask;
    public int cxy;

    [MarshalAs(UnmanagedType.LPTStr)]
    public string? pszText;
    public nint hbm;
    public int cchTextMax;
    public int fmt;
    public int lParam;
    public int iImage;
    public int iOrder;
    public uint type;
    public nint pvFilter;
    public uint state;
}
