/*
 * Static helpers shared by the application: Japanese width conversion that falls back to the
 * input, datum conversion handed to the map library, window bounds restore, label length limiting,
 * Excel access through XlsBridge and JSON persistence with optional ZIP packing. Each Excel helper
 * opens and disposes its own Excel instance per call. The JSON read and write pair agree on a
 * single entry named data.json inside the archive, so a file written with zip true must be read
 * with zip true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using ACT.ActMapIxtador;
using MeltaRio.Models;
using ACT.Utilities;
using ACT.XlsBridge;
using XlsBridge = ACT.XlsBridge;
using Microsoft.VisualBasic;
using Datum = MeltaRio.Models.Datum;
using Int32 = System.Int32;
using Path = System.IO.Path;

namespace MeltaRio {
    /// <summary>
    /// ユーティリティクラス
    /// </summary>
    static class Utilities {
        /// <summary>
        /// 空文字の文字列リストを作成する
        /// </summary>
        /// <param name="size">文字列リストのサイズ</param>
        /// <returns>作成した文字列リスト</returns>
        public static List<string> CreateEmptyStringList(int size) {
            // The list holds size null entries, not empty strings, so callers can index 0..size-1
            // at once; a negative size throws from the List constructor.
            var list = new List<string>(size);
            for (int i = 0; i < size; i++) {
                // null で初期化
                list.Add(null);
            }
            return list;
        }

        /// <summary>
        /// 文字列を半角に変換する
        /// </summary>
        /// <param name="src">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        public static string TryToNarrow(string src) {
            try {
                // Any exception thrown by StrConv is swallowed and src is returned unchanged, so
                // width conversion never throws to the caller; the third argument is the locale ID
                // for the conversion.
                return Strings.StrConv(src, VbStrConv.Narrow, 0x411);
            } catch {
                return src;
            }
        }

        /// <summary>
        /// 文字列を全角に変換する
        /// </summary>
        /// <param name="src">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        public static string TryToWide(string src) {
            try {
                return Strings.StrConv(src, VbStrConv.Wide, 0x411);
            } catch {
                return src;
            }
        }

        /// <summary>
        /// 文字列を全角大文字に変換する
        /// </summary>
        /// <param name="src">変換元文字列</param>
        /// <returns>変換後文字列</returns>
        public static string TryToWideUpper(string src) {
            try {
                // Uppercase and Wide are combined as flags, so one call yields full-width upper
                // case; a failure falls back to src as in the other two helpers.
                return Strings.StrConv(src, VbStrConv.Uppercase | VbStrConv.Wide, 0x411);
            } catch {
                return src;
            }
        }

        /// <summary>
        /// 緯度経度座標系を変換する
        /// </summary>
        /// <param name="itrfObj">ITRF変換オブジェクト</param>
        /// <param name="nowDatum">変換元座標系</param>
        /// <param name="lon">経度(変換元)</param>
        /// <param name="lat">緯度(変換元)</param>
        /// <param name="newDatum">変換先座標系</param>
        /// <param name="newLon">経度(変換後)</param>
        /// <param name="newLat">緯度(変換後)</param>
        /// <returns>変換結果</returns>
        public static ConvertResult ConvertDatum(IntPtr itrfObj, Datum nowDatum, double lon, double lat, Datum newDatum, out double newLon, out double newLat) {
            // Same-datum pairs copy the input and report FourMesh without calling the map library;
            // every other pair goes to Global.ActMapIxtador with the matching library datum. An
            // unknown value on either side throws NotImplementedException.
            switch (nowDatum) {
                case Datum.Tokyo:
                    switch (newDatum) {
                        case Datum.Tokyo:
                            newLon = lon;
                            newLat= lat;
                            return ConvertResult.FourMesh;
                        case Datum.Jgd2000:
                            // The application's Datum values are translated to the library's own
                            // Datum enum; the result code and both output coordinates come
                            // straight from the library.
                            return Global.ActMapIxtador.ConvertDatum(itrfObj, ACT.ActMapIxtador.Datum.Tokyo, lon,  lat, ACT.ActMapIxtador.Datum.Jgd2000, out newLon, out newLat);
                        case Datum.Jgd2011:
                            return Global.ActMapIxtador.ConvertDatum(itrfObj, ACT.ActMapIxtador.Datum.Tokyo, lon,  lat, ACT.ActMapIxtador.Datum.Jgd2011, out newLon, out newLat);
                        default:
                            throw new NotImplementedException();
                    }
                case Datum.Jgd2000:
                    switch (newDatum) {
                        case Datum.Tokyo:
                            return Global.ActMapIxtador.ConvertDatum(itrfObj, ACT.ActMapIxtador.Datum.Jgd2000, lon,  lat, ACT.ActMapIxtador.Datum.Tokyo, out newLon, out newLat);
                        case Datum.Jgd2000:
                            newLon = lon;
                            newLat = lat;
                            return ConvertResult.FourMesh;
                        case Datum.Jgd2011:
                            return Global.ActMapIxtador.ConvertDatum(itrfObj, ACT.ActMapIxtador.Datum.Jgd2000, lon, lat, ACT.ActMapIxtador.Datum.Jgd2011, out newLon, out newLat);
                        default:
                            throw new NotImplementedException();
                    }
                case Datum.Jgd2011:
                    switch (newDatum) {
                        case Datum.Tokyo:
                            return Global.ActMapIxtador.ConvertDatum(itrfObj, ACT.ActMapIxtador.Datum.Jgd2011, lon,  lat, ACT.ActMapIxtador.Datum.Tokyo, out newLon, out newLat);
                        case Datum.Jgd2000:
                            return Global.ActMapIxtador.ConvertDatum(itrfObj, ACT.ActMapIxtador.Datum.Jgd2011, lon,  lat, ACT.ActMapIxtador.Datum.Jgd2000, out newLon, out newLat);
                        case Datum.Jgd2011:
                            newLon = lon;
                            newLat = lat;
                            return ConvertResult.FourMesh;
                        default:
                            throw new NotImplementedException();
                    }
                default:
                    throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// ウィンドウの位置やサイズを復元する
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        /// <param name="rect">位置やサイズ</param>
        public static void RestoreWindowBounds(System.Windows.Window window, MeltaRio.SerializeData.RectExp rect) {
            // ウィンドウの位置を設定する
            if (0.0 <= rect.Left && 0.0 <= rect.Top) {
                // Manual is needed for Left and Top to take effect; a negative coordinate skips
                // positioning and keeps whatever startup location the window already had.
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                window.Left = rect.Left;
                window.Top = rect.Top;
            }
            // ウィンドウのサイズを設定する
            window.Width = rect.Width;
            // Size is set before the working-area test below, which measures Left + Width and Top
            // + Height.
            window.Height = rect.Height;
            // ウィンドウが画面外ならば、初期表示位置を画面中央にする
            if (!WpfUtilities.IsInWorkingArea(window)) {
                // CenterScreen replaces the restored Left and Top only at first display; Width and
                // Height stay as restored.
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
        }

        /// <summary>
        /// ラベルの文字列を切り取る
        /// </summary>
        /// <param name="str">切り取り対象の文字列</param>
        /// <returns>切り取り後の文字列</returns>
        public static string TrimLabelString(string str) {
            return StringUtility.GetLimitString(str, 255, Encoding.GetEncoding(932));
        }

        /// <summary>
        /// エクセルのバージョンを取得する
        /// </summary>
        /// <returns>エクセルのバージョン</returns>
        public static double GetExcelVersion() {
            try {
                using (Excel excel = new XlsBridge.Excel()) {
                    // The using block disposes the Excel instance even when GetExcelInfo throws;
                    // callers see 0.0 rather than an exception when Excel cannot be started or
                    // queried.
                    return excel.GetExcelInfo().Version;
                }
            } catch (Exception e) {
                Logger.Write(LogEntryType.Error, 2, "エクセルの起動に失敗しました。", e);
                return 0.0;
            }
        }

        /// <summary>
        /// エクセルのシート名一覧を取得する
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>シート名一覧</returns>
        public static List<string> GetWorksheetNames(string path) {
            List<string> sheetNames = new List<string>();
            try {
                // A missing file, or any exception while opening or reading the book, returns the
                // list as filled so far: empty for a missing file, possibly partial if reading
                // fails midway.
                if (File.Exists(path)) {
                    using (Excel excel = new XlsBridge.Excel()) {
                        using (Book book = excel.OpenBook(path)) {
                            foreach (var sheetName in book.GetBookInfo().SheetNames) {
                                sheetNames.Add(sheetName);
                            }
                        }
                    }
                }
            } catch {
            }
            return sheetNames;
        }

        /// <summary>
        /// 既定のエクセルシートを作成する
        /// </summary>
        /// <param name="book">ブック</param>
        /// <returns>シート名</returns>
        public static string CreateDefaultSheet(XlsBridge.Book book) {
            string sheetName = null;
            // Names are captured before creating the sheet so the set difference below isolates
            // the name the workbook gave the new sheet; null is returned if no new name appears.
            SheetNameCollection oldSheetNames = book.GetBookInfo().SheetNames;
            book.CreateSheet(null);
            string defaultSheetName = book.GetBookInfo().SheetNames.Except(oldSheetNames).FirstOrDefault<string>();
            if (defaultSheetName != null) {
                sheetName = defaultSheetName;
            }
            return sheetName;
        }

        /// <summary>
        /// ZIP圧縮されているJSONファイルを読み込む
        /// </summary>
        /// <typeparam name="T">データの型</typeparam>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="zip">ZIP圧縮の有無</param>
        /// <returns>読み込んだデータ</returns>
        public static T ReadZipJson<T>(string filePath, bool zip) {
            // The local function reads the whole file as UTF-8 text and deserializes it with
            // default options; FileMode.Open throws if the path does not exist.
            T ReadJson(string path) {
                //読み込んで逆シリアル化する
                using (var fs = new FileStream(path, FileMode.Open))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8)) {
                    return JsonSerializer.Deserialize<T>(sr.ReadToEnd());
                }
            }
            T data;
            if (zip) {
                // With zip true the archive is extracted into a TempDirectory that is disposed
                // once data.json has been read; any other entries are ignored.
                using (var tempDir = new TempDirectory(Path.GetTempPath())) {
                    ZipFile.ExtractToDirectory(filePath, tempDir.DirInfo.FullName);
                    data = ReadJson(Path.Combine(tempDir.DirInfo.FullName, "data.json"));
                }
            } else {
                data = ReadJson(filePath);
            }
            return data;
        }

        /// <summary>
        /// ZIP圧縮されているJSONファイルを書き込む
        /// </summary>
        /// <typeparam name="T">データの型</typeparam>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="data">データ</param>
        /// <param name="zip">ZIP圧縮の有無</param>
        public static void WriteZipJson<T>(string filePath, T data, bool zip) {
            // Serializes with Global.JsonOption and appends a newline; Encoding.UTF8 makes the
            // writer emit a byte order mark, which the StreamReader in ReadZipJson detects and
            // skips.
            void WriteJson(string path) {
                using (var fs = new FileStream(path, FileMode.Create))
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8)) {
                    //データをシリアル化して書き込む
                    sw.WriteLine(JsonSerializer.Serialize(data, Global.JsonOption));
                }
            }
            if (zip) {
                using (var srcTempDir = new TempDirectory(Path.GetTempPath())) {
                    // A second temporary directory holds the archive so that it is not written
                    // into the directory being compressed.
                    using (var zipTempDir = new TempDirectory(Path.GetTempPath())) {
                        WriteJson(Path.Combine(srcTempDir.DirInfo.FullName, "data.json"));
                        string zipPath = Path.Combine(zipTempDir.DirInfo.FullName, "data.zip");
                        // The archive contains only data.json at its root, the name ReadZipJson
                        // looks for; the finished zip is then copied over filePath, replacing any
                        // existing file.
                        ZipFile.CreateFromDirectory(srcTempDir.DirInfo.FullName, zipPath);
                        //圧縮ファイルを上書きコピーする
                        File.Copy(zipPath, filePath, true);
                    }
                }
            } else {
                // Without zip, FileMode.Create creates or truncates filePath and the JSON is
                // written to it directly.
                WriteJson(filePath);
            }
        }
    }
}
