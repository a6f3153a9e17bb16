/*
 * Wraps unmanaged printer-settings memory so managed code can edit it and pass it to Win32
 * printing calls. PrinterHandle owns a printer handle from OpenPrinter and closes it through
 * SafeHandle. DevMode keeps a DEVMODE block in unmanaged memory plus a cached managed copy; its
 * setters write changed fields back and then call DocumentProperties through MergeDevMode, which
 * replaces the block with the driver's merged result. DevNames builds or adopts a DEVNAMES block,
 * and Win32ApiHelper supplies the struct, string, color and base64 marshalling the other classes
 * and callers use.
 */
namespace ACT.Win32Api;

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Win32.SafeHandles;

#region ApiClasses
internal sealed class PrinterHandle : System.Runtime.InteropServices.SafeHandle
{
    /// <summary>
    /// A failed OpenPrinter still returns an object, wrapping a zero handle; callers must check
    /// IsInvalid before use, as MergeDevMode does.
    /// </summary>
    public static PrinterHandle OpenPrinter(string printerName)
    {
        IntPtr handle;
        if (ApiPrinter.OpenPrinter(printerName, out handle, IntPtr.Zero)) {
            return new PrinterHandle(handle);
        }
        else {
            return new PrinterHandle(IntPtr.Zero);
        }
    }

    /// <summary>
    /// Passes zero as the invalid value and owns the handle, so SafeHandle calls ReleaseHandle, and
    /// thus ClosePrinter, only for a non-zero handle on dispose or finalization.
    /// </summary>
    public PrinterHandle(IntPtr handle) : base(IntPtr.Zero, true)
    {
        this.handle = handle;
    }

    public override bool IsInvalid
    {
        get { return IsClosed || handle == IntPtr.Zero; }
    }

    protected override bool ReleaseHandle()
    {
        return ApiPrinter.ClosePrinter(handle);
    }
}

internal sealed class DevMode : IDisposable
{
    /// <summary>
    /// Start of the unmanaged DEVMODE block this object owns and frees; MergeDevMode may swap it
    /// for a new block.
    /// </summary>
    private IntPtr handle_;

    // プリンタのDEVMODE初期化時と更新時(DocumentProperties実行時)にセットされる。
    private DEVMODE devMode_;
    private readonly string printerName_;
    private bool disposed_;

    public DevMode(PRINTER_INFO_2 info)
    {
        var sourceDevMode =
            (DEVMODE)Marshal.PtrToStructure(info.pDevMode, typeof(DEVMODE))!;
        // The buffer holds the public part, the driver-private tail (dmDriverExtra) and 100 spare
        // bytes; the first two are copied, so driver data survives the copy.
        var length = sourceDevMode.dmSize + sourceDevMode.dmDriverExtra + 100;
        handle_ = Marshal.AllocHGlobal(length);

        var p = ApiMethods.GlobalLock(handle_);
        try {
            ApiMethods.CopyMemory(p, info.pDevMode, new IntPtr(sourceDevMode.dmSize + sourceDevMode.dmDriverExtra));
        }
        finally {
            ApiMethods.GlobalUnlock(handle_);
        }

        // The cached copy is the source's public part; later edits are compared against it to
        // decide whether a merge is needed.
        devMode_ = sourceDevMode;
        printerName_ = info.pPrinterName;
    }

    /// <param name="devMode">
    /// <see cref="Marshal.AllocHGlobal(int)"/>でメモリを確保しておくこと
    /// </param>
    public DevMode(string printerName, IntPtr devMode)
    {
        printerName_ = printerName;
        // Takes ownership of the pointer: Dispose frees it with FreeHGlobal, and a later
        // successful merge also frees it when replacing it.
        handle_ = devMode;
        devMode_ = (DEVMODE)Marshal.PtrToStructure(handle_, typeof(DEVMODE))!;
    }

    /// <summary>
    /// nullのものは現在の値を使う
    /// </summary>
    public void SetPaperSettings(short? paperSize, short? defaultSource, DMORIENT? orientation)
    {
        // Works on a fresh read of the unmanaged block. A field changes only when a value is given
        // and dmFields has the matching flag set, so a request for a field the block doesn't
        // declare is silently ignored.
        var devMode = (DEVMODE)Marshal.PtrToStructure(handle_, typeof(DEVMODE))!;
        var fields = devMode.dmFields;

        if (paperSize != null && (fields & (uint)DM.PAPERSIZE) != 0u) {
            devMode.dmPaperSize = paperSize.Value;
        }
        if (defaultSource != null && (fields & (uint)DM.DEFAULTSOURCE) != 0u) {
            devMode.dmDefaultSource = defaultSource.Value;
        }
        if (orientation != null && (fields & (uint)DM.ORIENTATION) != 0u) {
            devMode.dmOrientation = (short)orientation.Value;
        }

        // Writes back and merges only if one of the three values now differs from the cached copy;
        // CopyStruct writes only the struct's own size, so the driver-private tail after it stays
        // in place.
        if (
            devMode.dmPaperSize != devMode_.dmPaperSize ||
            devMode.dmDefaultSource != devMode_.dmDefaultSource ||
            devMode.dmOrientation != devMode_.dmOrientation
        ) {
            Win32ApiHelper.CopyStruct(devMode, handle_);
            this.MergeDevMode();
        }
    }

    /// <summary>
    /// Same flag check and write-back rule as SetPaperSettings, for orientation alone.
    /// </summary>
    public void SetOrientation(DMORIENT orientation)
    {
        var devMode = (DEVMODE)Marshal.PtrToStructure(handle_, typeof(DEVMODE))!;
        if ((devMode.dmFields & (uint)DM.ORIENTATION) != 0u) {
            devMode.dmOrientation = (short)orientation;
        }

        if (devMode.dmOrientation != devMode_.dmOrientation) {
            Win32ApiHelper.CopyStruct(devMode, handle_);
            this.MergeDevMode();
        }
    }

    public IntPtr Raw
    {
        get { return handle_; }
    }

    public short PaperSize
    {
        get
        {
            // The getters return the cached copy, which is refreshed at construction and after a
            // successful merge, not by every write to the block.
            if (handle_ == IntPtr.Zero) throw new Exception("DEVMODEが読み込まれていません。");
            return devMode_.dmPaperSize;
        }
    }

    public short DefaultSource
    {
        get
        {
            if (handle_ == IntPtr.Zero) throw new Exception("DEVMODEが読み込まれていません。");
            return devMode_.dmDefaultSource;
        }
    }

    public short Orientation
    {
        get
        {
            if (handle_ == IntPtr.Zero) throw new Exception("DEVMODEが読み込まれていません。");
            return devMode_.dmOrientation;
        }
    }

    /// <summary>
    /// プリンタードライバーが持つ印刷設定情報と、Win32APIが自動で持つ印刷設定情報(dmDriverExtra領域)
    /// とのマージを行う
    /// </summary>
    private bool MergeDevMode()
    {
        var mergeFailed = false;

        using var printer = PrinterHandle.OpenPrinter(printerName_);
        if (printer.IsInvalid) return mergeFailed;

        // 必要なバッファサイズを取得して確保する
        var buffer = Marshal.AllocHGlobal(ApiPrinter.DocumentProperties(
            IntPtr.Zero,
            printer,
            printerName_,
            IntPtr.Zero,
            handle_,
            (DM)0
        ));

        try {
            // On IDOK the new buffer becomes the owned block, the old one is freed, the cache is
            // re-read and true is returned. On any other result the new buffer is freed in finally
            // and false is returned, while handle_ keeps the values already written to it.
            if (ApiPrinter.DocumentProperties(
                IntPtr.Zero,
                printer,
                printerName_,
                buffer,
                handle_,
                DM.COPY | DM.MODIFY
            ) == ApiGdi.IDOK) {
                if (handle_ != IntPtr.Zero) Marshal.FreeHGlobal(handle_);
                handle_ = buffer;
                devMode_ = (DEVMODE)Marshal.PtrToStructure(handle_, typeof(DEVMODE))!;
                mergeFailed = true;
            }
        }
        finally {
            if (!mergeFailed) Marshal.FreeHGlobal(buffer);
        }

        return mergeFailed;
    }

    ~DevMode()
    {
        this.Dispose(false);
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (disposed_) return;

        // Disposing is not checked, so both the Dispose and finalizer paths free the block.
        if (handle_ != IntPtr.Zero) {
            Marshal.FreeHGlobal(handle_);
            handle_ = IntPtr.Zero;
        }

        disposed_ = true;
    }
}

internal sealed class DevNames : IDisposable
{
    private bool disposed_;

    private IntPtr devNames_;

    public DevNames(PRINTER_INFO_2 info)
    {
        // Each length counts the terminating null of its string, in UTF-16 characters.
        var driverNameLength = info.pDriverName.Length + 1;
        var deviceNameLength = info.pPrinterName.Length + 1;
        var outputNameLength = info.pPortName.Length + 1;

        var structLength = Marshal.SizeOf(typeof(DEVNAMES));
        // Room for the header plus three UTF-16 strings at two bytes per character, with 64 spare
        // bytes.
        devNames_ = Marshal.AllocHGlobal(structLength + ((driverNameLength + deviceNameLength + outputNameLength) * 2) + 64);

        var names = new DEVNAMES();
        // DEVNAMES offsets are in characters from the start of the block, hence the halving here
        // and the doubling below. With an 8-byte header and the driver name abc, the driver name
        // starts at character 4 and the device name at character 8.
        names.wDriverOffset = (ushort)(structLength / 2);
        names.wDeviceOffset = (ushort)(names.wDriverOffset + driverNameLength);
        names.wOutputOffset = (ushort)(names.wDeviceOffset + deviceNameLength);
        names.wDefault = 0;

        Win32ApiHelper.CopyStruct(names, devNames_);
        Win32ApiHelper.CopyUniString(info.pDriverName, devNames_ + names.wDriverOffset * 2);
        Win32ApiHelper.CopyUniString(info.pPrinterName, devNames_ + names.wDeviceOffset * 2);
        Win32ApiHelper.CopyUniString(info.pPortName, devNames_ + names.wOutputOffset * 2);
    }

    public DevNames(IntPtr devNames)
    {
        // Adopts an existing block, which Dispose frees with FreeHGlobal.
        devNames_ = devNames;
    }

    public IntPtr Raw
    {
        get { return devNames_; }
    }

    public string? DriverName
    {
        get
        {
            if (devNames_ == IntPtr.Zero) return null;
            var names = (DEVNAMES)Marshal.PtrToStructure(devNames_, typeof(DEVNAMES))!;
            // Each getter re-reads the header, so it reflects the block's current offsets.
            return Marshal.PtrToStringUni(devNames_ + names.wDriverOffset * 2);
        }
    }

    public string? DeviceName
    {
        get
        {
            if (devNames_ == IntPtr.Zero) return null;
            var names = (DEVNAMES)Marshal.PtrToStructure(devNames_, typeof(DEVNAMES))!;
            return Marshal.PtrToStringUni(devNames_ + names.wDeviceOffset * 2);
        }
    }

    public string? OutputName
    {
        get
        {
            if (devNames_ == IntPtr.Zero) return null;
            var names = (DEVNAMES)Marshal.PtrToStructure(devNames_, typeof(DEVNAMES))!;
            return Marshal.PtrToStringUni(devNames_ + names.wOutputOffset * 2);
        }
    }

    ~DevNames()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (disposed_) return;

        if (devNames_ != IntPtr.Zero) {
            Marshal.FreeHGlobal(devNames_);
            devNames_ = IntPtr.Zero;
        }
        disposed_ = true;
    }
}

/// <summary>
/// ReleaseHandle calls FreeLibrary, and the parameterless constructor lets P/Invoke create the
/// handle when a native call returns one; both zero and -1 count as invalid.
/// </summary>
[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
internal sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    public SafeLibraryHandle()
        : base(true)
    {
    }

    protected override bool ReleaseHandle()
    {
        return ApiMethods.FreeLibrary(handle);
    }
}

internal static class Win32ApiHelper
{
    public static uint ToColorRef(this System.Windows.Media.Color color)
    {
        // Packs into COLORREF order 0x00BBGGRR and drops alpha: R 0x12, G 0x34, B 0x56 give
        // 0x00563412.
        return ((uint)color.B << 16) | ((uint)color.G << 8) | color.R;
    }

    public static uint ToColorRef(System.Drawing.Color color)
    {
        return ((uint)color.B << 16) | ((uint)color.G << 8) | color.R;
    }

    public static bool ValidateStringByteSize(string value, int maxSize)
    {
        // Counts bytes in Shift_JIS (code page 932) and demands strictly fewer than maxSize; a
        // single full-width kana takes two bytes, so it passes with maxSize 3 but not with 2.
        var sjisEncode = Encoding.GetEncoding(932);
        return sjisEncode.GetByteCount(value) < maxSize;
    }

    public static void CopyStruct<T>(T src, IntPtr dest)
        where T : struct
    {
        // dest must already hold at least Marshal.SizeOf(src) bytes; the struct is marshalled into
        // a temporary block first and then copied over.
        var length = Marshal.SizeOf(src);
        var p = Marshal.AllocHGlobal(length);
        try {
            Marshal.StructureToPtr(src, p, false);
            ApiMethods.CopyMemory(dest, p, new IntPtr(length));
        }
        finally {
            Marshal.FreeHGlobal(p);
        }
    }

    public static void CopyUniString(string src, IntPtr dest)
    {
        // Copies Length + 1 UTF-16 units, so the terminating null is written too; dest needs 2 *
        // (Length + 1) bytes.
        var length = src.Length + 1;
        var temp = Marshal.StringToHGlobalUni(src);
        try {
            ApiMethods.CopyMemory(dest, temp, new IntPtr(length * 2));
        }
        finally {
            Marshal.FreeHGlobal(temp);
        }
    }

    /// <summary>
    /// base64文字列からグローバルメモリへデータをコピー
    /// </summary>
    /// <param name="src">base64文字列</param>
    /// <returns>グローバルメモリ</returns>
    public static IntPtr ConvertFromBase64(string src)
    {
        var bytes = Convert.FromBase64String(src);
        // The caller owns the returned block and must free it with FreeHGlobal.
        var p = Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, p, bytes.Length);
        return p;
    }

    /// <summary>
    /// IntPtrからbase64文字列へデータをコピー
    /// </summary>
    /// <param name="src">グローバルメモリ</param>
    /// <returns>base64文字列</returns>
    public static string ConvertToBase64(IntPtr src)
    {
        // The byte count comes from GlobalSize of src, so src must be a block GlobalSize accepts,
        // and the whole size it reports is encoded.
        var buffer = new byte[(int)ApiMethods.GlobalSize(src)];
        Marshal.Copy(src, buffer, 0, buffer.Length);
        return Convert.ToBase64String(buffer);
    }
}

/// <summary>
/// Holds a raw pointer; Handle exposes it and IsNull tests it for zero.
/// </summary>
internal sealed class MemoryHandle : IDisposable
{
    private IntPtr handle_;
    private bool disposed_ = true;

    public MemoryHandle(IntPtr handle)
    {
        handle_ = handle;
    }

    public IntPtr Handle
    {
        get { return handle_; }
    }

    public bool IsNull
    {
        get { return handle_ == IntPtr.Zero; }
    }

    ~MemoryHandle()
    {
        this.Dispose(false);
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (disposed_) return;

        if (handle_ != IntPtr.Zero) {
            Marshal.FreeHGlobal(handle_);
            handle_ = IntPtr.Zero;
        }

        disposed_ = true;
    }
}
#endregion
