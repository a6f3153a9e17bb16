/*
 * Static helpers shared by the rest of the program. ActUtilities rewrites URLs, copies connection
 * settings between service environment types, maps region codes to levels and lengths, and
 * converts coordinate strings through MeltaRio.Utilities.ConvertDatum when the global datum
 * setting is 2. FileUtility copies directory trees, finds free file names and deletes files
 * without throwing. GregorianConverter fixes the calendar used for date text. Logger uses both
 * FileUtility and GregorianConverter to append daily log files, optionally write the Windows event
 * log and prune old files. Logger keeps process-wide static state, so Initialize must run before
 * any Write call.
 */
namespace ACT.Utilities;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Documents;

internal static class ActUtilities
{
    /// <summary>
    /// URL内のプロトコルを変更する。
    /// </summary>
    /// <param name="url">URL</param>
    /// <param name="sslMode">https？</param>
    public static string? ChangeProtocol(this string? url, bool sslMode)
    {
        // A null URL passes straight through; any other value must be an absolute URI or the Uri
        // constructor throws.
        if (url == null) return null;

        var uri = new Uri(url);
        var protocol = sslMode ? "https" : "http";
        // Only the scheme, host and path survive: the port, user info, query and fragment of the
        // input are dropped, so a URL on a non-default port comes back pointing at the default
        // port of the chosen scheme.
        return $"{protocol}://{uri.Host}{uri.AbsolutePath}";
    }

    /// <summary>
    /// 住民合意形成支援サービス用の実行環境情報を取得する。
    /// </summary>
    /// <param name="adminEnviron">指定された管理サービスの実行環境情報</param>
    /// <returns>住民合意形成支援サービス用の実行環境情報</returns>
    public static MeltaRio.DcService.Environ GetDCServiceEnviron(MeltaRio.AdminService.Environ adminEnviron)
    {
        // Copies only the user ID, UUID, host and port; any other members of the returned Environ
        // keep their defaults.
        return new MeltaRio.DcService.Environ
        {
            UserID = adminEnviron.UserID,
            UUID = adminEnviron.UUID,
            Host = adminEnviron.Host,
            Port = adminEnviron.Port
        };
    }

    /// <summary>
    /// 地理院地図用の実行環境情報を取得する。
    /// </summary>
    /// <param name="adminEnviron">指定された管理サービスの実行環境情報</param>
    /// <returns>地理院地図用の実行環境情報</returns>
    public static MeltaRio.GeoService.Environ GetGCServiceEnviron(MeltaRio.AdminService.Environ adminEnviron)
    {
        // Same four-field copy as GetDCServiceEnviron, into the GeoService type.
        return new MeltaRio.GeoService.Environ
        {
            UserID = adminEnviron.UserID,
            UUID = adminEnviron.UUID,
            Host = adminEnviron.Host,
            Port = adminEnviron.Port
        };
    }

    /// <summary>
    /// 指定されたジオコードから地域コードのレベルを取得する。
    /// </summary>
    /// <param name="geoCode">ジオコード</param>
    /// <returns>地域レベル</returns>
    public static int GetGeoLevel(this string geoCode)
    {
        // Only five exact lengths are recognised, mapping 2, 5, 11, 16 and 20 characters to 1, 2,
        // 8, 16 and 32; any other length, including an empty string, yields 0. A 16-character code
        // therefore returns 16. A null string throws, since Length is read directly.
        switch (geoCode.Length)
        {
            case 2:
                return 1;
            case 5:
                return 2;
            case 11:
                return 8;
            case 16:
                return 16;
            case 20:
                return 32;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 指定された地域レベルに対応する地域コードの長さを取得する。
    /// </summary>
    /// <param name="addressLevel">地域レベル</param>
    /// <returns>地域コードの長さ</returns>
    public static int GetAddressCodeLength(Act.Dcws.AddressLevel addressLevel)
    {
        // Uses the same five lengths as GetGeoLevel, keyed by the AddressLevel enum instead; an
        // unlisted level gives 0.
        switch (addressLevel)
        {
            case Act.Dcws.AddressLevel.Prefecture:
                return 2;
            case Act.Dcws.AddressLevel.MunicipalitiesSummarize:
                return 5;
            case Act.Dcws.AddressLevel.Csaz:
                return 11;
            case Act.Dcws.AddressLevel.Gaiku:
                return 16;
            case Act.Dcws.AddressLevel.GaikuChome:
                return 20;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 指定された地域レベルに対応する地域コードを取得する。
    /// </summary>
    /// <param name="addressCode">地域コード</param>
    /// <param name="addressLevel">地域レベル</param>
    /// <returns>レベルに変換された地域コード</returns>
    public static string? GetAddressCode(this string? addressCode, Act.Dcws.AddressLevel addressLevel)
    {
        // Null or empty codes are returned unchanged.
        if (!string.IsNullOrEmpty(addressCode))
        {
            // Truncates the code to the prefix length of the requested level; a 16-character code
            // with MunicipalitiesSummarize becomes its first 5 characters. When the code is
            // shorter than that length the case breaks out and the original code is returned as it
            // is, not padded.
            switch (addressLevel)
            {
                case Act.Dcws.AddressLevel.Prefecture:
                    if (addressCode.Length >= 2) return addressCode.Substring(0, 2);
                    break;
                case Act.Dcws.AddressLevel.MunicipalitiesSummarize:
                    if (addressCode.Length >= 5) return addressCode.Substring(0, 5);
                    break;
                case Act.Dcws.AddressLevel.Csaz:
                    if (addressCode.Length >= 11) return addressCode.Substring(0, 11);
                    break;
                case Act.Dcws.AddressLevel.Gaiku:
                    if (addressCode.Length >= 16) return addressCode.Substring(0, 16);
                    break;
                case Act.Dcws.AddressLevel.GaikuChome:
                    if (addressCode.Length >= 20) return addressCode.Substring(0, 20);
                    break;
                default:
                    // An unlisted level leaves the code untouched.
                    return addressCode;
            }
        }
        return addressCode;
    }

    /// <summary>
    /// 旧測地系から新測地系へ、一時変換する
    /// </summary>
    /// <param name="datum">測地法</param>
    /// <returns>新測地系に変換した値</returns>
    public static int ConvertDatum(int datum)
    {
        // Both 1 and 2 collapse to 1 and every other value becomes 0, so a caller cannot tell 1
        // and 2 apart from the result.
        switch (datum)
        {
            case 1:
                return 1;
            case 2:
                return 1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 旧測地系から新測地系へ、一時変換する
    /// 変換の必要はJGD2000-ITRF2011のときだけ。
    /// 緯度経度を戻していることに注意。
    /// </summary>
    /// <param name="lon">経度</param>
    /// <param name="lat">緯度</param>
    /// <returns>新測地系に変換した座標</returns>
    public static Tuple<string, string> ConvertTempJgd2000(string lon, string lat)
    {
        // Conversion happens only when the global datum setting is 2. With any other setting, or
        // whenever either string fails to parse as a double under the current culture, the inputs
        // come back unchanged.
        if (MeltaRio.Global.Settings.Datum == 2)
        {   // JGD2000-ITRF2011ならば
            if (double.TryParse(lon, out double lonDouble)
                && double.TryParse(lat, out double latDouble)
            )
            {
                // Passes Jgd2011 and then Jgd2000 around the coordinates; RestoreTempJgd2000
                // passes the same pair in the reverse order to undo this step. The returned tuple
                // holds longitude first and latitude second.
                MeltaRio.Utilities.ConvertDatum(
                    MeltaRio.Global.ItrfObj,
                    MeltaRio.Models.Datum.Jgd2011,
                    lonDouble,
                    latDouble,
                    MeltaRio.Models.Datum.Jgd2000,
                    out double lonITRF2011,
                    out double latITRF2011
                );
                // Formatted with the default ToString, so the full precision and the current
                // culture's decimal separator are kept, unlike the six-decimal output of
                // RestoreTempJgd2000.
                return new Tuple<string, string>(lonITRF2011.ToString(), latITRF2011.ToString());
            }
            return new Tuple<string, string>(lon, lat);
        }
        else
        {
            return new Tuple<string, string>(lon, lat);
        }
    }

    /// <summary>
    /// 旧測地系から新測地系に一時変換した値を元に戻す
    /// 変換の必要はJGD2000-ITRF2011のときだけ。
    /// 緯度経度を戻していることに注意。
    /// </summary>
    /// <param name="lon">経度</param>
    /// <param name="lat">緯度</param>
    /// <returns>新測地系に変換した座標</returns>
    public static Tuple<string, string> RestoreTempJgd2000(string lon, string lat)
    {
        // Same datum-setting gate as ConvertTempJgd2000; inputs that don't parse, or where either
        // coordinate is exactly zero, come back unchanged.
        if (MeltaRio.Global.Settings.Datum == 2)
        {   // JGD2000-ITRF2011ならば
            // 新・旧測地系座標費計算で経度、緯度0の座標でエラーになるため一時対処
            if (double.TryParse(lon, out double lonDouble)
                && double.TryParse(lat, out double latDouble)
                && lonDouble != 0
                && latDouble != 0
            )
            {
                MeltaRio.Utilities.ConvertDatum(
                    MeltaRio.Global.ItrfObj,
                    MeltaRio.Models.Datum.Jgd2000,
                    lonDouble,
                    latDouble,
                    MeltaRio.Models.Datum.Jgd2011,
                    out double lonJgd2000,
                    out double latJgd2000
                );
                // Rounded to six decimals, so a converted value such as 139.7671234 is written as
                // 139.767123.
                return new Tuple<string, string>(lonJgd2000.ToString("0.000000"), latJgd2000.ToString("0.000000"));
            }
            return new Tuple<string, string>(lon, lat);
        }
        else
        {
            return new Tuple<string, string>(lon, lat);
        }
    }
}

/// <summary>
/// File-system helpers; each works only on the paths it is given and holds no state.
/// </summary>
internal static class FileUtility
{
    /// <summary>
    /// ディレクトリごとコピーする。
    /// </summary>
    /// <param name="srcPath">コピー元のパス</param>
    /// <param name="destPath">コピー先のパス</param>
    public static void CopyDirectory(string srcPath, string destPath)
    {
        // コピー先のディレクトリがなければ作成する
        Directory.CreateDirectory(destPath);

        // 元のファイルをコピー
        string[] files = Directory.GetFiles(srcPath);
        if (files != null)
        {
            foreach (string filePath in files)
            {
                // A destination file with the same name is overwritten, because the overwrite flag
                // is true.
                File.Copy(filePath, Path.Combine(destPath, Path.GetFileName(filePath)), true);
            }
        }

        // 下層ディレクトリもコピー
        var folders = Directory.GetDirectories(srcPath);
        if (folders != null)
        {
            foreach (string folderPath in folders)
            {
                // Recurses depth-first, rebuilding each subfolder under the destination by its own
                // name. Any IO exception stops the copy part-way, leaving the files already
                // written in place.
                CopyDirectory(folderPath, Path.Combine(destPath, Path.GetFileName(folderPath)));
            }
        }
    }

    /// <summary>
    /// アプリケーションの実行パスを返す。
    /// </summary>
    public static string GetAssemblyDirectoryPath()
    {
        // Uses the directory of the entry assembly's file. The null-forgiving operator means that
        // when there is no entry assembly, a NullReferenceException is thrown instead of null
        // being returned.
        return Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!;
    }

    /// <summary>
    /// 一意のパスを返す。
    /// </summary>
    /// <param name="basePath">ベースパス</param>
    /// <param name="beforeExtension">拡張子を除くパスを元にするか</param>
    /// <returns>一意のパス</returns>
    public static string GetUniquePath(string basePath, bool beforeExtension)
    {
        var path = basePath;
        int i = 2;
        // Existing files and existing directories both count as taken. Numbering starts at 2: if
        // report.txt exists the candidates are report (2).txt, report (3).txt and so on until one
        // is free, or report.txt (2) and onward when beforeExtension is false.
        while (Directory.Exists(path) || File.Exists(path))
        {
            string filename;
            if (beforeExtension)
            {
                filename = $"{Path.GetFileNameWithoutExtension(basePath)} ({i}){Path.GetExtension(basePath)}";
            }
            else
            {
                filename = $"{Path.GetFileName(basePath)} ({i})";
            }
            // Each candidate is rebuilt from basePath rather than from the previous candidate, so
            // suffixes never stack up as (2) (3).
            path = Path.Combine(Path.GetDirectoryName(basePath)!, filename);
            i++;
        }
        return path;
    }

    /// <summary>
    /// 例外スローせずにファイルを削除する。
    /// </summary>
    /// <param name="path">ファイルのパス</param>
    /// <returns>削除できたか</returns>
    public static bool DeleteFileNoThrow(string path)
    {
        var result = false;
        try
        {
            // Every exception is swallowed and turned into false; File.Delete does not throw for a
            // file that is already gone, so that case returns true.
            File.Delete(path);
            result = true;
        }
        catch { }
        return result;
    }
}

/// <summary>
/// Formats and parses dates with a copy of the current culture whose calendar is forced to
/// Gregorian, so years come out as Gregorian years even when the user's culture defaults to another
/// calendar.
/// </summary>
internal static class GregorianConverter
{
    private static readonly CultureInfo culture;

    static GregorianConverter()
    {
        // Built once, in the static constructor, from the culture name with user overrides
        // enabled; later changes to CurrentCulture are not picked up.
        culture = new CultureInfo(CultureInfo.CurrentCulture.Name, true);
        culture.DateTimeFormat.Calendar = new GregorianCalendar();
    }

    internal static string ToString(DateTime date)
    {
        return date.ToString(culture);
    }

    internal static string ToString(DateTime date, string format)
    {
        return date.ToString(format, culture);
    }

    internal static DateTime ToDateTime(string date, string format)
    {
        // Throws FormatException when the text doesn't match the format exactly; Validate is the
        // non-throwing check.
        return DateTime.ParseExact(date, format, culture);
    }

    /// <summary>
    /// Reports whether ParseExact accepts the text under the same Gregorian culture; any exception,
    /// including one from a null argument, yields false.
    /// </summary>
    internal static bool Validate(string date, string format)
    {
        try
        {
            DateTime.ParseExact(date, format, culture);
            return true;
        }
        catch
        {
            return false;
        }
    }
}

/// <summary>
/// Static logger whose settings are fixed by Initialize. Every Write variant formats one entry and
/// sends it to the daily file and to the event log, each only when that target is configured.
/// </summary>
internal static class Logger
{
    private static class Message
    {
        public const string CreateDirectoryFailed = "ログ出力先ディレクトリーを作成できませんでした。";
        public const string NotInitialized = "初期化されていません。";
    }

    private const string FileExtension = ".log";
    private const string TimeFormat = "yyyy/MM/dd HH:mm:ss.fff";
    /// <summary>
    /// The doubled braces survive string.Format as a literal {8}, giving a pattern for an
    /// eight-digit name followed by the log extension; group 1 captures the digits, which cleanup
    /// parses as yyyyMMdd.
    /// </summary>
    private const string FilenameFormat = @"^(\d{{8}}){0}$";
    private static bool initialized_ = false;
    private static bool multiLine_ = false;
#nullable disable
    private static string dirPath_;
    private static string sourceName_;
#nullable restore
    /// <summary>
    /// An unnamed mutex, so it serialises Initialize and file writes only among threads of this
    /// process.
    /// </summary>
    private static readonly System.Threading.Mutex mutex_ = new System.Threading.Mutex(false);

    // log file
    private static int maxFileNum_ = 0;
    /// <summary>
    /// A negative lifeTime_ or maxFileNum_ switches off that cleanup rule; before Initialize the
    /// values are 0 files and -1 days.
    /// </summary>
    private static int lifeTime_ = -1;

    public static void Initialize(string sourceName, string dirPath, bool multiLine, int maxFileNum, int lifeTime)
    {
        // At least one target must be given: a blank dirPath disables file output and a blank
        // sourceName disables event-log output, but both blank throws.
        if (string.IsNullOrWhiteSpace(dirPath) && string.IsNullOrWhiteSpace(sourceName)) throw new ArgumentException();

        // Held across setting the fields and the cleanup, so a concurrent WriteFile waits and
        // cannot append while old files are being pruned.
        mutex_.WaitOne();
        try
        {
            if (!string.IsNullOrWhiteSpace(dirPath) && !Directory.Exists(dirPath))
            {
                try
                {
                    Directory.CreateDirectory(dirPath);
                }
                catch
                {
                    // A directory that cannot be created is reported as an ArgumentException, and
                    // the finally block still releases the mutex.
                    throw new ArgumentException(Message.CreateDirectoryFailed, nameof(dirPath));
                }
            }
            dirPath_ = dirPath;
            sourceName_ = sourceName;
            multiLine_ = multiLine;
            maxFileNum_ = maxFileNum;
            lifeTime_ = lifeTime;
            initialized_ = true;

            // log options
            DeleteOldLogFiles();
        }
        finally
        {
            mutex_.ReleaseMutex();
        }
    }

    public static void Write(LogEntryType type, int eventId, string ip, string message)
    {
        // Only the uninitialised case throws to the caller; every failure during formatting or
        // output is swallowed, so logging never breaks the calling code.
        if (!initialized_) throw new InvalidOperationException(Message.NotInitialized);

        try
        {
            WriteSub(type, eventId, ip, message);
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    public static void Write(LogEntryType type, int eventId, string message)
    {
        if (!initialized_) throw new InvalidOperationException(Message.NotInitialized);

        try
        {
            WriteSub(type, eventId, message);
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    public static void Write(LogEntryType type, int eventId, string ip, string message, Exception ex)
    {
        if (!initialized_) throw new InvalidOperationException(Message.NotInitialized);

        try
        {
            // The message and the exception's full ToString, stack trace included, go on separate
            // lines; unless multiLine was requested, these newlines become spaces in the file
            // entry.
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(message);
            sb.AppendLine(ex.ToString());
            WriteSub(type, eventId, ip, sb.ToString());
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    public static void Write(LogEntryType type, int eventId, string message, Exception ex)
    {
        if (!initialized_) throw new InvalidOperationException(Message.NotInitialized);

        try
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(message);
            sb.AppendLine(ex.ToString());
            WriteSub(type, eventId, sb.ToString());
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    /// <summary>
    /// Conditional on DEBUG: in other builds the compiler drops calls to these methods entirely,
    /// including evaluation of their arguments.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    public static void WriteDebug(LogEntryType type, int eventId, string ip, string message)
    {
        Write(type, eventId, ip, message);
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void WriteDebug(LogEntryType type, int eventId, string message)
    {
        Write(type, eventId, message);
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void WriteDebug(LogEntryType type, int eventId, string ip, string message, Exception ex)
    {
        Write(type, eventId, ip, message, ex);
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void WriteDebug(LogEntryType type, int eventId, string message, Exception ex)
    {
        Write(type, eventId, message, ex);
    }

    private static void WriteSub(LogEntryType type, int eventId, string message)
    {
        // Each file line is tab-separated: a timestamp with milliseconds, the entry type, the
        // event ID and the message. The text is built inside a lambda, so it is formatted only
        // after a directory is found configured and the mutex is held.
        WriteFile(() => string.Format("{0}\t{1}\t{2}\t{3}", GregorianConverter.ToString(DateTime.Now, TimeFormat), type, eventId, multiLine_ ? message : message.Replace(Environment.NewLine, " ")));
        WriteEventLog(type, eventId, () => message);
    }

    private static void WriteSub(LogEntryType type, int eventId, string ip, string message)
    {
        WriteFile(() => string.Format("{0}\t{1}\t{2}\t{3} {4}", GregorianConverter.ToString(DateTime.Now, TimeFormat), type, eventId, ip, multiLine_ ? message : message.Replace(Environment.NewLine, " ")));
        // The IP joins the message column, separated by a space, in the file, but sits on its own
        // line before the message in the event log entry.
        WriteEventLog(type, eventId, () => string.Format("{0}" + Environment.NewLine + "{1}", ip, message));
    }

    private static void WriteFile(Func<string> createMessage)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(dirPath_))
            {
                mutex_.WaitOne();
                try
                {
                    // One file per day, named yyyyMMdd.log from the local date at write time,
                    // opened in append mode and closed after every line.
                    string path = Path.Combine(dirPath_, string.Format("{0}{1}", GregorianConverter.ToString(DateTime.Now, "yyyyMMdd"), FileExtension));
                    using (var sw = new StreamWriter(path, true, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(createMessage.Invoke());
                    }
                }
                finally
                {
                    mutex_.ReleaseMutex();
                }
            }
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    private static void WriteEventLog(LogEntryType type, int eventId, Func<string> createMessage)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(sourceName_))
            {
                System.Diagnostics.EventLogEntryType entryType;
                switch (type)
                {
                    case LogEntryType.Information:
                        entryType = System.Diagnostics.EventLogEntryType.Information;
                        break;
                    case LogEntryType.Warning:
                        entryType = System.Diagnostics.EventLogEntryType.Warning;
                        break;
                    case LogEntryType.Error:
                        entryType = System.Diagnostics.EventLogEntryType.Error;
                        break;
                    default:
                        // Any other entry type throws here and the surrounding catch swallows it,
                        // so such entries reach the file, which is written first, but never the
                        // event log.
                        throw new ArgumentException();
                }
                // Failures, such as a source that is not registered and cannot be created, are
                // swallowed like every other.
                System.Diagnostics.EventLog.WriteEntry(sourceName_, createMessage.Invoke(), entryType, eventId);
            }
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    #region ログファイル管理

    private static void DeleteOldLogFiles()
    {
        // Runs only when there is a file directory and at least one non-negative limit.
        if (string.IsNullOrWhiteSpace(dirPath_) || (maxFileNum_ < 0 && lifeTime_ < 0)) return;

        try
        {
            var regex = new System.Text.RegularExpressions.Regex(string.Format(FilenameFormat, FileExtension));
            var files = new List<string>();
            var paths = Directory.GetFiles(dirPath_, "*.*", SearchOption.TopDirectoryOnly);
            for (int i = 0; i < paths.Length; i++)
            {
                var filename = Path.GetFileName(paths[i]);
                var match = regex.Match(filename);
                if (match.Success)
                {
                    if (lifeTime_ >= 0)
                    {
                        // Age is measured from midnight of the date in the name: with lifeTime_ 7,
                        // a file is deleted once more than seven days have passed since that
                        // midnight. An eight-digit name that is not a real date throws, and the
                        // outer catch then ends the whole cleanup pass.
                        var fileDate = GregorianConverter.ToDateTime(match.Groups[1].Value, "yyyyMMdd");
                        if ((DateTime.Now - fileDate).TotalDays > lifeTime_)
                        {
                            FileUtility.DeleteFileNoThrow(paths[i]); // 古いファイルは削除
                        }
                        else
                        {
                            files.Add(paths[i]);
                        }
                    }
                    else
                    {
                        files.Add(paths[i]);
                    }
                }
            }

            // ファイル数を超えたら古い順に削除
            if (maxFileNum_ >= 0 && files.Count > maxFileNum_)
            {
                // Names are yyyyMMdd, so sorting the names also sorts them oldest-first. With
                // maxFileNum_ 3 and five surviving files, the loop deletes the first two.
                files.Sort();
                for (int i = 0; i < files.Count - maxFileNum_; i++)
                {
                    FileUtility.DeleteFileNoThrow(files[i]);
                }
            }
        }
        catch
        {
            // ignore exception. 例外は外に伝播させない
        }
    }

    #endregion
}
