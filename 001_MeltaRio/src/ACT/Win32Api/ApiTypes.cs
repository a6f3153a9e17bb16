/*
 * Declares the managed layouts of the Win32 structures and constant sets used with the
 * declarations in ApiMethods. Structs use sequential layout, so field order and field types must
 * match the native definitions exactly; reordering a field shifts every later offset. The string
 * fields of the printer structures marshal as UTF-16 through CharSet.Unicode, and the fixed-length
 * ones are embedded inline with ByValTStr.
 */
namespace ACT.Win32Api;

using System;
using System.Runtime.InteropServices;

#region ApiTypes
/// <summary>
/// GdiplusStartupの入力です。
/// </summary>
internal struct GdiplusStartupInput
{
    /// <summary>
    /// Must be 1 for GdiplusStartup to succeed.
    /// </summary>
    public uint GdiplusVersion;
    public IntPtr DebugEventCallback;
    /// <summary>
    /// A bool marshals as a 4-byte BOOL by default, which matches the native field.
    /// </summary>
    public bool SuppressBackgroundThread;
    public bool SuppressExternalCodecs;
}

/// <summary>
/// GdiplusStartupの出力です。
/// </summary>
internal struct GdiplusStartupOutput
{
    /// <summary>
    /// These are filled only when SuppressBackgroundThread is true.
    /// </summary>
    public IntPtr NotificationHook;
    public IntPtr NotificationUnhook;
}

/// <summary>
/// モニターの領域と作業領域です。cbSizeに構造体のサイズを設定して渡します。
/// </summary>
internal struct MONITORINFO
{
    /// <summary>
    /// The size is 40 bytes: 4 + 16 (RECT) + 16 (RECT) + 4.
    /// </summary>
    public int cbSize;
    public RECT rcMonitor;
    public RECT rcWork;
    /// <summary>
    /// Bit 1 is set for the primary monitor.
    /// </summary>
    public uint dwFlags;
}

/// <summary>
/// Two 32-bit ints, 8 bytes, matching the native POINT.
/// </summary>
internal struct POINT
{
    public int x;
    public int y;
}

/// <summary>
/// プリンターの印刷設定(DEVMODEW)です。ドライバー固有の領域(dmDriverExtra)はこの後ろに続きます。
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct DEVMODE
{
    /// <summary>
    /// SizeConst 32 embeds 32 UTF-16 chars (64 bytes) inline, so longer names are truncated.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string dmDeviceName;
    public ushort dmSpecVersion;
    public ushort dmDriverVersion;
    /// <summary>
    /// dmSize covers only the public part. A complete buffer is dmSize + dmDriverExtra bytes.
    /// </summary>
    public ushort dmSize;
    public ushort dmDriverExtra;
    /// <summary>
    /// Set the matching DM bit, such as ORIENTATION or PAPERSIZE, whenever that member is changed,
    /// or the driver may ignore the change.
    /// </summary>
    public uint dmFields;
    public short dmOrientation;
    public short dmPaperSize;
    public short dmPaperLength;
    public short dmPaperWidth;
    public short dmScale;
    public short dmCopies;
    public short dmDefaultSource;
    public short dmPrintQuality;
    public short dmColor;
    public short dmDuplex;
    public short dmYResolution;
    public short dmTTOption;
    public short dmCollate;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string dmFormName;
    public ushort dmLogPixels;
    public uint dmBitsPerPel;
    public uint dmPelsWidth;
    public uint dmPelsHeight;
    public uint dmDisplayFlags;
    public uint dmDisplayFrequency;
    public uint dmICMMethod;
    public uint dmICMIntent;
    public uint dmMediaType;
    public uint dmDitherType;
    public uint dmReserved1;
    public uint dmReserved2;
    public uint dmPanningWidth;
    public uint dmPanningHeight;
}

/// <summary>
/// ドライバー名・デバイス名・出力ポート名の位置です。オフセットは先頭からの文字数です。
/// </summary>
internal struct DEVNAMES
{
    /// <summary>
    /// The offsets count characters from the start of the block, so with Unicode the byte position
    /// is base + offset × 2; for example, offset 10 is byte 20.
    /// </summary>
    public ushort wDriverOffset;
    public ushort wDeviceOffset;
    public ushort wOutputOffset;
    public ushort wDefault;
}

/// <summary>
/// GetPrinterのレベル2の情報です。
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct PRINTER_INFO_2
{
    /// <summary>
    /// These strings point into the same buffer that GetPrinter filled, so the buffer must stay
    /// allocated until the structure has been marshaled.
    /// </summary>
    public string pServerName;
    public string pPrinterName;
    public string pShareName;
    public string pPortName;
    public string pDriverName;
    public string pComment;
    public string pLocation;
    /// <summary>
    /// This also points into that buffer, and it holds a DEVMODE.
    /// </summary>
    public IntPtr pDevMode;
    public string pSepFile;
    public string pPrintProcessor;
    public string pDatatype;
    public string pParameters;
    public IntPtr pSecurityDescriptor;
    public uint Attributes;
    public uint Priority;
    public uint DefaultPriority;
    public uint StartTime;
    public uint UntilTime;
    /// <summary>
    /// Test this value against PRINTER_STATUS bits with a bitwise AND.
    /// </summary>
    public uint Status;
    public uint cJobs;
    public uint AveragePPM;
}

/// <summary>
/// DeviceCapabilities(DC_PAPERNAMES)が返す用紙名です。1件64文字です。
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct PaperName
{
    /// <summary>
    /// Each entry is 128 bytes. A name that fills all 64 chars has no terminating null, and
    /// ByValTStr still reads it correctly.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string str;
}

/// <summary>
/// DeviceCapabilities(DC_BINNAMES)が返すトレイ名です。1件24文字です。
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct BinName
{
    /// <summary>
    /// Each entry is 24 chars, which is 48 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
    public string str;
}

/// <summary>
/// DEVMODEのdmFieldsのビット(DM_ORIENTATION など)と、DocumentPropertiesのモード(DM_COPY など)です。
/// </summary>
[Flags]
internal enum DM : uint
{
    /// <summary>
    /// The first three members are dmFields bits, while COPY, PROMPT and MODIFY are
    /// DocumentProperties modes. COPY (2) equals PAPERSIZE, so values from the two groups must not
    /// be combined.
    /// </summary>
    ORIENTATION = 0x00000001,
    PAPERSIZE = 0x00000002,
    DEFAULTSOURCE = 0x00000200,
    /// <summary>
    /// Modes combine: COPY | MODIFY = 10 merges the input DEVMODE into the output one.
    /// </summary>
    COPY = 2,
    PROMPT = 4,
    MODIFY = 8,
}

/// <summary>
/// These are the values stored in dmOrientation.
/// </summary>
internal enum DMORIENT
{
    PORTRAIT = 1,
    LANDSCAPE = 2,
}

/// <summary>
/// PRINTER_INFO_2.Statusの値です。
/// </summary>
internal enum PRINTER_STATUS : uint
{
    /// <summary>
    /// These are bit flags. For example, a Status of 0x88 means both PAPER_JAM and OFFLINE.
    /// </summary>
    ERROR = 0x00000002,
    PAPER_JAM = 0x00000008,
    PAPER_OUT = 0x00000010,
    OFFLINE = 0x00000080,
    BUSY = 0x00000200,
    NOT_AVAILABLE = 0x00001000,
    INITIALIZING = 0x00008000,
    TONER_LOW = 0x00020000,
}

/// <summary>
/// DeviceCapabilitiesで取得する項目(DC_PAPERS など)です。
/// </summary>
internal enum DeviceCap
{
    /// <summary>
    /// PAPERS and BINS return 2-byte ids, BINNAMES returns BinName entries and PAPERNAMES returns
    /// PaperName entries.
    /// </summary>
    PAPERS = 2,
    BINS = 6,
    BINNAMES = 12,
    PAPERNAMES = 16,
}

/// <summary>
/// システムメニューのコマンドです。
/// </summary>
internal enum SC
{
    /// <summary>
    /// This command id identifies the Close item for EnableMenuItem with MF_BYCOMMAND.
    /// </summary>
    CLOSE = 0xF060,
}

/// <summary>
/// Get/SetWindowLongPtrのインデックスです。
/// </summary>
internal enum WindowExStyle
{
    /// <summary>
    /// Negative indices select the style DWORDs rather than the window's extra memory.
    /// </summary>
    GWL_STYLE = -16,
    GWL_EXSTYLE = -20,
}

/// <summary>
/// WM_SETICONのアイコンの種類です。
/// </summary>
internal enum WindowIconInfo
{
    /// <summary>
    /// These go in wParam of WM_SETICON.
    /// </summary>
    ICON_SMALL = 0,
    ICON_BIG = 1,
}
#endregion
