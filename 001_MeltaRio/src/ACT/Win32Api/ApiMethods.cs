/*
 * Declares P/Invoke entry points into GDI+, user32, gdi32, kernel32 and winspool, plus the dialog
 * result value IDOK. Calls that pair up must stay paired: the token from GdiplusStartup goes to
 * GdiplusShutdown, each GlobalLock needs a GlobalUnlock, and each OpenPrinter handle needs a
 * ClosePrinter. The 32-bit and 64-bit window-long pairs bind to different user32 exports, so the
 * caller picks one by IntPtr.Size.
 */
namespace ACT.Win32Api;

using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

#region ApiMethods
/// <summary>
/// user32 / gdi32 / kernel32 / gdiplus の関数宣言です。
/// </summary>
internal static class ApiMethods
{
    /// <summary>
    /// Returns a GDI+ Status, where 0 means Ok. On success the token is written, and it must later
    /// be passed to GdiplusShutdown.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    public static extern int GdiplusStartup(ref IntPtr token, ref GdiplusStartupInput input, ref GdiplusStartupOutput output);

    /// <summary>
    /// Call once for each successful startup, after every GDI+ object has been released.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    public static extern void GdiplusShutdown(IntPtr token);

    /// <summary>
    /// 32ビット版のuser32にはGetWindowLongPtrが無いため、GetWindowLongを呼びます。
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
    public static extern IntPtr GetWindowLongPtr32(IntPtr hWnd, int nIndex);

    /// <summary>
    /// Only 64-bit user32 exports this entry point, so a 32-bit process gets
    /// EntryPointNotFoundException and must use GetWindowLongPtr32 instead.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
    public static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

    /// <summary>
    /// Returns the previous value, so 0 can mean either a failure or a previous value of 0.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
    public static extern IntPtr SetWindowLongPtr32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

    [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
    public static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

    /// <summary>
    /// With MF_BYCOMMAND, uIDEnableItem is a command such as SC.CLOSE (0xF060). The call returns
    /// the previous state, or -1 if no such item exists.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

    /// <summary>
    /// dwFlags chooses the result when the rectangle touches no monitor: 0 gives null, 1 gives the
    /// primary monitor and 2 gives the nearest one.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern IntPtr MonitorFromRect(ref RECT lprc, uint dwFlags);

    /// <summary>
    /// lpmi.cbSize must be set to the structure size (40 bytes) before the call, or the call fails.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

    [DllImport("user32.dll")]
    public static extern int GetSystemMetrics(int nIndex);

    [DllImport("user32.dll")]
    public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);

    /// <summary>
    /// The color is a COLORREF laid out as 0x00BBGGRR. The return value is the previous color.
    /// </summary>
    [DllImport("gdi32.dll")]
    public static extern uint SetBkColor(IntPtr hdc, uint color);

    [DllImport("gdi32.dll")]
    public static extern bool DeleteObject(IntPtr ho);

    /// <summary>
    /// Each successful lock must be matched by GlobalUnlock on the same handle.
    /// </summary>
    [DllImport("kernel32.dll")]
    public static extern IntPtr GlobalLock(IntPtr hMem);

    [DllImport("kernel32.dll")]
    public static extern bool GlobalUnlock(IntPtr hMem);

    [DllImport("kernel32.dll")]
    public static extern IntPtr GlobalSize(IntPtr hMem);

    /// <summary>
    /// CopyMemoryはマクロのため、kernel32のRtlMoveMemoryを呼びます。
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
    public static extern void CopyMemory(IntPtr dest, IntPtr src, IntPtr count);

    /// <summary>
    /// SetLastError lets Marshal.GetLastWin32Error report the failure reason.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern bool FreeLibrary(IntPtr hModule);
}

/// <summary>
/// winspool の関数宣言です。
/// </summary>
internal static class ApiPrinter
{
    /// <summary>
    /// Passing IntPtr.Zero for pDefault opens the printer with default access. The returned handle
    /// must be closed with ClosePrinter.
    /// </summary>
    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

    [DllImport("winspool.drv", SetLastError = true)]
    public static extern bool ClosePrinter(IntPtr hPrinter);

    /// <summary>
    /// With fMode 0 and no output buffer, returns the byte size needed for the full DEVMODE
    /// including driver data. With DM.COPY it fills the output buffer and returns IDOK; a negative
    /// value means failure.
    /// </summary>
    [DllImport("winspool.drv", CharSet = CharSet.Unicode)]
    public static extern int DocumentProperties(IntPtr hWnd, PrinterHandle hPrinter, string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, DM fMode);

    /// <summary>
    /// Call it first with cbBuf 0 to learn pcbNeeded, then allocate that many bytes and call it
    /// again.
    /// </summary>
    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool GetPrinter(PrinterHandle hPrinter, uint Level, IntPtr pPrinter, uint cbBuf, ref uint pcbNeeded);

    /// <summary>
    /// With pOutput IntPtr.Zero it returns the entry count, and -1 means error. For example, 5
    /// paper names need 5 × 64 chars × 2 bytes = 640 bytes.
    /// </summary>
    [DllImport("winspool.drv", CharSet = CharSet.Unicode)]
    public static extern int DeviceCapabilities(string pDevice, string pPort, ushort fwCapability, IntPtr pOutput, IntPtr pDevMode);
}

/// <summary>
/// ダイアログの戻り値です。
/// </summary>
internal static class ApiGdi
{
    /// <summary>
    /// DocumentProperties also returns this value on success when fMode is nonzero.
    /// </summary>
    public const int IDOK = 1;
}
#endregion
