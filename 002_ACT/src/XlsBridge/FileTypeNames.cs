/*
 * Japanese display labels for spreadsheet, text and fixed-layout document formats, with one string
 * constant per format.
 */
namespace ACT.XlsBridge;

public static class FileTypeNames
{
    public const string Csv  = "CSV(カンマ区切り)";
    public const string Tsv  = "テキスト(タブ区切り)";
    public const string Xls  = "Excel 97-2003 ブック";
    public const string Xlsx = "Excel ブック";
    public const string Xlsm = "Excel マクロ有効ブック";
    public const string Xlsb = "Excel バイナリ ブック";
    public const string Ods  = "OpenDocument スプレッドシート";
    public const string Pdf  = "PDF";
    public const string Xps  = "XPS ドキュメント";
}
