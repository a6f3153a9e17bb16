/*
 * Persists the application's settings. LoadXml reads an XML file in code page 932 and LoadJson
 * reads a UTF-8 JSON file; both fill in missing parts, rebuild the column-display lists through
 * InitializeShowColumns and decrypt the user and proxy passwords. Save always writes JSON. Any
 * exception during a load discards the file and returns a fresh object filled by Initialize.
 * Encrypt and Decrypt share the static Key, and Encrypt checks its own output by decrypting it
 * again.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.IO;
using System.Linq;
using System.Text;
using ACT.ActMapIxtador;
using ACT.Win32Api;
using MeltaRio.Models;
using MeltaRio.SerializeData;
using MeltaRio.Views;
using ACT.Utilities;
using ACT.Utilities.Crypto;
using System.Printing;

namespace MeltaRio
{
    /// <summary>
    /// アプリケーション設定情報
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// 設定ファイルバージョン
        /// </summary>
        public const int SettingsVersion = 1;

        /// <summary>
        /// 共通鍵暗号用の鍵
        /// </summary>
        private static readonly byte[] Key = {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Settings()
        {
        }

        /// <summary>
        /// 設定のロード(Xml)
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>設定</returns>
        public static Settings LoadXml(string path)
        {
            // Every failure inside this block lands in the catch and yields defaults instead of a
            // partly loaded object. This covers a missing file, malformed XML, a null result from
            // the cast, and a null User or Proxy.
            try
            {
                // The XML is decoded with code page 932. Save never writes this format, so XML is
                // only ever read here.
                using (StreamReader sr = new StreamReader(path, Encoding.GetEncoding(932)))
                {
                    var serializer = new XmlSerializer(typeof(Settings));
                    var settings = serializer.Deserialize(sr) as Settings;

                    // A file that lacks this element gets a fresh parameter object, so the
                    // returned settings never carry a null CalcOptPointParam.
                    if (settings.CalcOptPointParam == null)
                    {
                        settings.CalcOptPointParam = new CalcOptPointParam();
                    }
                    // Repairs or rebuilds every column-display list against the current headers. A
                    // list stored in the file is kept only if it passes renumbering and
                    // validation.
                    settings.InitializeShowColumns();
                    // The file holds the passwords in encrypted form. Decrypt turns them back into
                    // plain text, and a value that cannot be decrypted becomes an empty string
                    // rather than an exception.
                    settings.User.Password = Decrypt(settings.User.Password);
                    settings.Proxy.Password = Decrypt(settings.Proxy.Password);
                    // OutputCalcParam is nullable, so an element missing from the file can be told
                    // apart from false. A missing value becomes true, matching Initialize.
                    if (settings.OutputCalcParam == null)
                    {
                        settings.OutputCalcParam = true;
                    }

                    // Builds the combined polygon style from the two separate line and fill
                    // properties, which JSON ignores. Any DefaultPolygonStyle read from the XML is
                    // therefore replaced.
                    settings.DefaultPolygonStyle = new PolygonStyleHolder()
                    {
                        LineStyle = settings.DefaultPolygonLineStyle,
                        FillStyle = settings.DefaultPolygonFillStyle,
                    };
                    return settings;
                }
            }
            catch
            {
                // Fallback: a new object with the Initialize defaults, so callers always receive a
                // usable Settings and never see the exception.
                var settings = new Settings();
                settings.Initialize();
                return settings;
            }
        }

        /// <summary>
        /// 設定のロード(Json)
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>設定</returns>
        public static Settings LoadJson(string path)
        {
            try
            {
                // JSON is read as UTF-8, the same encoding Save writes.
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    // Unlike LoadXml, this path leaves OutputCalcParam as read (null if it is
                    // absent) and takes DefaultPolygonStyle straight from the JSON.
                    var settings = JsonSerializer.Deserialize<Settings>(sr.ReadToEnd(), Global.JsonOption);
                    if (settings.CalcOptPointParam == null)
                    {
                        settings.CalcOptPointParam = new CalcOptPointParam();
                    }
                    // Same post-processing as LoadXml: column repair, then password decryption.
                    settings.InitializeShowColumns();
                    settings.User.Password = Decrypt(settings.User.Password);
                    settings.Proxy.Password = Decrypt(settings.Proxy.Password);
                    return settings;
                }
            }
            catch
            {
                // Same fallback as LoadXml: any exception returns Initialize defaults.
                var settings = new Settings();
                settings.Initialize();
                return settings;
            }
        }

        /// <summary>
        /// 設定の保存
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool Save(string path)
        {
            // ret becomes true only after the JSON text has been written. Any exception while
            // opening the file or serializing leaves it false.
            bool ret = false;
            try
            {
                // append is false, so an existing file is overwritten rather than extended.
                using (StreamWriter sr = new StreamWriter(path, false, UTF8Encoding.UTF8))
                {
                    // The plain-text passwords are kept so the finally block can put them back
                    // after serialization. This object then holds plain text again, as the loaders
                    // produce it.
                    string userPassword = User.Password;
                    string proxyPassword = Proxy.Password;
                    try
                    {
                        // The passwords are encrypted in place because serialization reads the
                        // properties. An empty password, or one that fails Encrypt's round-trip
                        // check, is written as an empty string.
                        User.Password = Encrypt(User.Password);
                        Proxy.Password = Encrypt(Proxy.Password);
                        // Stamps the current format number into the object on every save, so it
                        // goes into the output.
                        Version = SettingsVersion;

                        // Serializes the whole object with Global.JsonOption, the same options
                        // LoadJson reads with. Properties marked JsonIgnore, such as the two
                        // separate polygon styles, are left out.
                        var json = JsonSerializer.Serialize(this, Global.JsonOption);
                        sr.Write(json);
                        ret = true;
                    }
                    finally
                    {
                        // Restores the plain passwords even when serialization throws, so a failed
                        // save does not leave encrypted text in memory.
                        User.Password = userPassword;
                        Proxy.Password = proxyPassword;
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// 設定ファイルバージョン
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// ユーザ情報
        /// </summary>
        public User User { get; set; }

        /// <summary>
        /// Proxy情報
        /// </summary>
        public Proxy Proxy { get; set; }
        /// <summary>
        /// 経路探索のDialogパラメータ
        /// </summary>
        public CalcRouteParam CalcRouteParam { get; set; }

        /// <summary>
        /// エリア探索のDialogパラメータ
        /// </summary>
        public CalcAreaParam CalcAreaParam { get; set; }

        /// <summary>
        /// 範囲探索のDialogパラメータ
        /// </summary>
        public CalcCircleParam CalcCircleParam { get; set; }

        /// <summary>
        /// 表形式探索のDialogパラメータ
        /// </summary>
        public CalcMatrixParam CalcMatrixParam { get; set; }

        /// <summary>
        /// 最適地探索のDialogパラメータ
        /// </summary>
        public CalcOptPointParam CalcOptPointParam { get; set; }

        /// <summary>
        /// 住所検索のDialogパラメータ
        /// </summary>
        public AddressSearchParam AddressSearchParam { get; set; }

        /// <summary>
        /// メインウィンドウ
        /// </summary>
        public RectExp RectMainWindow { get; set; }

        /// <summary>
        /// 経路探索の目的地選択ウィンドウ
        /// </summary>
        public RectExp RectCalcRouteTargetWindow { get; set; }

        /// <summary>
        /// エリア探索の目的地選択ウィンドウ
        /// </summary>
        public RectExp RectCalcAreaTargetWindow { get; set; }

        /// <summary>
        /// 表形式探索の目的地範囲選択ウィンドウ
        /// </summary>
        public RectExp RectCalcMatrixTargetWindow { get; set; }

        /// <summary>
        /// エリア探索の目的地範囲選択ウィンドウ
        /// </summary>
        public RectExp RectCalcCircleTargetWindow { get; set; }

        /// <summary>
        /// 方向探索の目的地選択ウィンドウ
        /// </summary>
        public RectExp RectCalcOptPointTargetWindow { get; set; }
        /// <summary>
        /// ラベル項目設定ウィンドウ
        /// </summary>
        public RectExp RectLabelItemSelectWindow { get; set; }
        /// <summary>
        /// 表示列選択ウィンドウ
        /// </summary>
        public RectExp RectColumnSelectWindow { get; set; }
        /// <summary>
        /// 表形式探索のDialogの幅
        /// </summary>
        public double WidthCalcMatrixParamWindow { get; set; }
        /// <summary>
        /// ファイル出力設定のDialogの幅(以前のバージョンでは未使用)
        /// </summary>
        public double WidthExportSettingsWindow { get; set; }
        /// <summary>
        /// メインウィンドウが最大化されているかどうか
        /// </summary>
        public bool MainWindowMaximized { get; set; }

        /// <summary>
        /// Layerビューの幅
        /// </summary>
        public double LayerViewWidth { get; set; }

        /// <summary>
        /// Mapビューの幅
        /// </summary>
        public double MapViewWidth { get; set; }

        /// <summary>
        /// Documentビューの幅
        /// </summary>
        public double DocumentViewWidth { get; set; }

        /// <summary>
        /// 地図の地図スタイルID
        /// </summary>
        public int MapStyleId { get; set; }

        /// <summary>
        /// 地図のズームレベル
        /// </summary>
        public int ZoomLevel { get; set; }

        /// <summary>
        /// 地図の中心経度
        /// </summary>
        public double CenterLon { get; set; }

        /// <summary>
        /// 地図の中心緯度
        /// </summary>
        public double CenterLat { get; set; }

        /// <summary>
        /// デフォルトアイコン情報
        /// </summary>
        public IconStyleHolder DefaultIconStyle { get; set; }

        /// <summary>
        /// デフォルトラベル情報
        /// </summary>
        public LabelStyleHolder DefaultLabelStyle { get; set; }

        /// <summary>
        /// デフォルト線情報
        /// </summary>
        public PolylineStyleHolder DefaultPolylineStyle { get; set; }

        /// <summary>
        /// 使用しない
        /// </summary>
        [JsonIgnore]
        public LineStyle DefaultPolygonLineStyle { get; set; }

        /// <summary>
        /// 使用しない
        /// </summary>
        [JsonIgnore]
        public FillStyle DefaultPolygonFillStyle { get; set; }

        /// <summary>
        /// デフォルト面情報(線 + 塗りつぶし)
        /// </summary>
        public PolygonStyleHolder DefaultPolygonStyle { get; set; }

        /// <summary>
        /// サーバ呼出時のタイムアウト時間
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// 探索開始時のリトライ回数
        /// </summary>
        public int CalcRetryNum { get; set; }

        /// <summary>
        /// 地点設定ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowLocationColumns { get; set; }

        /// <summary>
        /// 探索目的地設定ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowTrdColumns { get; set; }

        /// <summary>
        /// 探索ルート結果ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowRnColumns { get; set; }

        /// <summary>
        /// エリア探索の結果ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowDistColumns { get; set; }

        /// <summary>
        /// 最適地探索の結果ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowOptPointColumns { get; set; }

        /// <summary>
        /// エリア探索の中心地設定ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCenterColumns { get; set; }

        /// <summary>
        /// 経路探索の目的地選択ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcRouteTargetColumns { get; set; }

        /// <summary>
        /// エリア探索の中心地選択ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcAreaCenterColumns { get; set; }

        /// <summary>
        /// エリア探索の目的地選択ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcAreaTargetColumns { get; set; }

        /// <summary>
        /// 表形式探索の起点選択ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcMatrixStartColumns { get; set; }

        /// <summary>
        /// 表形式探索の終点選択ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcMatrixEndColumns { get; set; }

        /// <summary>
        /// 範囲探索の中心地点設定ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcCircleCenterColumns { get; set; }

        /// <summary>
        /// 範囲探索の総リンク距離設定ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcCircleTargetColumns { get; set; }

        /// <summary>
        /// 方向探索の出発地点設定ウィンドウの表示列
        /// </summary>
        public List<ViewColumnData> ShowCalcOptPointTargetColumns { get; set; }

        /// <summary>
        /// ファイルインポート時のディレクトリ
        /// </summary>
        public string ImportFilePath { get; set; }

        /// <summary>
        /// ファイルエクスポート時のディレクトリ
        /// </summary>
        public string ExportFilePath { get; set; }

        /// <summary>
        /// ドキュメントのインポート時のディレクトリ
        /// </summary>
        public string LoadDocumentFilePath { get; set; }

        /// <summary>
        /// ドキュメントの保存時のディレクトリ
        /// </summary>
        public string SaveDocumentFilePath { get; set; }

        /// <summary>
        /// 未使用
        /// </summary>
        public string WorkspaceFilePath { get; set; }

        /// <summary>
        /// 未使用
        /// </summary>
        public bool IsAutoSaveWorkspace { get; set; }

        /// <summary>
        /// 未使用
        /// </summary>
        public string AutoSaveWorkspaceFilePath { get; set; }
        /// <summary>
        /// 印刷のプリンタ名
        /// </summary>
        public string PrinterName { get; set; }
        /// <summary>
        /// 印刷のプリンタ詳細設定
        /// </summary>
        public string PrinterDevMode { get; set; }
        /// <summary>
        /// 印刷のプリンタ名設定
        /// </summary>
        public string PrinterDevNames { get; set; }
        /// <summary>
        /// 印刷の用紙の向き
        /// </summary>
        public int Orientation { get; set; }
        /// <summary>
        /// 印刷の余白設定
        /// </summary>
        public System.Drawing.Printing.Margins Margins { get; set; }

        /// <summary>
        /// 探索ID
        /// </summary>
        public string CalcId { get; set; }

        /// <summary>
        /// 探索実行中のタスク
        /// </summary>
        public TaskType TaskType { get; set; }

        /// <summary>
        /// ファイルで各ファイルを開いていない場合のデフォルトの測地系
        /// </summary>
        public int Datum { get; set; }

        /// <summary>
        /// ファイルインポート時の測地系
        /// </summary>
        public int ImportDatum { get; set; }

        /// <summary>
        /// ファイルエクスポート時の測地系
        /// </summary>
        public int ExportDatum { get; set; }
        /// <summary>
        /// 未使用
        /// </summary>
        public bool ChangeLabelColor { get; set; }

        /// <summary>
        /// ファイルエクスポート時の探索条件出力のチェックボックス値
        /// </summary>
        public bool? OutputCalcParam { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // ImportDatum and ExportDatum copy Datum. A different default placed here flows to
            // both only while this assignment comes first.
            Datum = 0;
            ImportDatum = Datum;
            ExportDatum = Datum;
            User = new User("", "", "https://admin-server.example/dcadmin/admin.asmx", true);
            Proxy = new Proxy(true, true, "", 8080, "", "");
            // Evaluates to 600000; the trailing note reads this as ten minutes, which makes the
            // unit milliseconds.
            Timeout = 60 * 10 * 1000; // 10分
            CalcRetryNum = 3;
            // All eight window rectangles start from the same values, each with zero width and
            // height.
            RectMainWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectCalcRouteTargetWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectCalcAreaTargetWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectCalcMatrixTargetWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectCalcCircleTargetWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectCalcOptPointTargetWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectLabelItemSelectWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            RectColumnSelectWindow = new RectExp(-999999d, -999999d, 0d, 0d);
            LayerViewWidth = 200d;
            MapViewWidth = 320d;
            DocumentViewWidth = 300d;
            CalcRouteParam = new CalcRouteParam();
            CalcAreaParam = new CalcAreaParam();
            CalcCircleParam = new CalcCircleParam();
            CalcMatrixParam = new CalcMatrixParam();
            CalcOptPointParam = new CalcOptPointParam();
            AddressSearchParam = new AddressSearchParam();
            ZoomLevel = -1;
            // Each default drawing style is built as a style value and then wrapped in its holder.
            // The polygon default combines a separate line style and fill style.
            var iconStyle = new IconStyle()
            {
                type = IconStyleType.WarningIcon,
                size = 10,
                shape = 10,
                foreColor = System.Windows.Media.Colors.Red.ToColorRef(),
                halo = true,
            };
            DefaultIconStyle = new IconStyleHolder()
            {
                Style = iconStyle,
            };
            var labelStyle = new LabelStyle()
            {
                type = LabelStyleType.StringLabelUp,
                size = 10,
                fontName = "ＭＳ Ｐゴシック",
                foreColor = System.Windows.Media.Colors.Black.ToColorRef(),
                backColor = System.Windows.Media.Colors.Yellow.ToColorRef(),
                position = 5,
            };
            DefaultLabelStyle = new LabelStyleHolder()
            {
                Style = labelStyle,
            };
            var polylineStyle = new LineStyle()
            {
                type = LineStyleType.RealLine,
                width = 3,
                color = System.Windows.Media.Colors.Red.ToColorRef(),
            };
            DefaultPolylineStyle = new PolylineStyleHolder()
            {
                Style = polylineStyle,
            };
            var polygonLineStyle = new LineStyle()
            {
                type = LineStyleType.RealLine,
                width = 3,
                color = System.Windows.Media.Colors.Blue.ToColorRef(),
            };
            var polygonFillStyle = new FillStyle()
            {
                type = FillStyleType.Solid,
                foreColor = System.Windows.Media.Colors.Blue.ToColorRef(),
                backColor = System.Windows.Media.Colors.White.ToColorRef(),
                useBackColor = false,
            };
            // Unlike LoadXml, this sets DefaultPolygonStyle directly and leaves
            // DefaultPolygonLineStyle and DefaultPolygonFillStyle null.
            DefaultPolygonStyle = new PolygonStyleHolder()
            {
                LineStyle = polygonLineStyle,
                FillStyle = polygonFillStyle,
            };
            ChangeLabelColor = false;
            // True matches the value LoadXml applies when the element is missing.
            OutputCalcParam = true;
            // Called last, while every column list is still null, so each list is built from its
            // defaults.
            InitializeShowColumns();
        }

        /// <summary>
        /// ViewColumnDataの初期化
        /// </summary>
        private void InitializeShowColumns()
        {
            // Each list is paired with its header source and the label of its leading number
            // column. ShowTrdColumns and ShowRnColumns use "No." and the rest use "地点No.". Several
            // lists share one header source; for example, both matrix lists use
            // CalcMatrixTargetDocument.ItemHeaders.
            ShowLocationColumns = InitializeColumnData(ShowLocationColumns, "地点No.", CalcRouteDocument.LocHeaders);
            ShowTrdColumns = InitializeColumnData(ShowTrdColumns, "No.", CalcRouteDocument.TrdHeaders);
            ShowRnColumns = InitializeColumnData(ShowRnColumns, "No.", CalcRouteDocument.RnHeaders);
            ShowDistColumns = InitializeColumnData(ShowDistColumns, "地点No.", CalcCircleDocument.TargetHeaders);
            ShowOptPointColumns = InitializeColumnData(ShowOptPointColumns, "地点No.", CalcOptPointDocument.TargetHeaders);
            ShowCenterColumns = InitializeColumnData(ShowCenterColumns, "地点No.", CalcCircleDocument.CenterHeaders);
            ShowCalcRouteTargetColumns = InitializeColumnData(ShowCalcRouteTargetColumns, "地点No.", CalcRouteTargetDocument.ItemHeaders);
            ShowCalcAreaCenterColumns = InitializeColumnData(ShowCalcAreaCenterColumns, "地点No.", CalcAreaTargetDocument.ItemHeaders);
            ShowCalcAreaTargetColumns = InitializeColumnData(ShowCalcAreaTargetColumns, "地点No.", CalcAreaTargetDocument.ItemHeaders);
            ShowCalcMatrixStartColumns = InitializeColumnData(ShowCalcMatrixStartColumns, "地点No.", CalcMatrixTargetDocument.ItemHeaders);
            ShowCalcMatrixEndColumns = InitializeColumnData(ShowCalcMatrixEndColumns, "地点No.", CalcMatrixTargetDocument.ItemHeaders);
            ShowCalcCircleCenterColumns = InitializeColumnData(ShowCalcCircleCenterColumns, "地点No.", CalcCircleTargetDocument.ItemHeaders);
            ShowCalcCircleTargetColumns = InitializeColumnData(ShowCalcCircleTargetColumns, "地点No.", CalcCircleTargetDocument.ItemHeaders);
            ShowCalcOptPointTargetColumns = InitializeColumnData(ShowCalcOptPointTargetColumns, "地点No.", CalcOptPointTargetDocument.ItemHeaders);
        }
        /// <summary>
        /// データから、ViewColumnDataのリストを生成
        /// </summary>
        /// <param name="viewColumns"></param>
        /// <param name="numberName"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        private List<ViewColumnData> InitializeColumnData(List<ViewColumnData> viewColumns, string numberName, IList<Header> headers)
        {
            // A missing or empty list is replaced by the default layout. The number column gets Id
            // 0 and is always shown, then each header gets a column at Id i + 1 with that header's
            // ShowColumn flag. With three headers this gives Ids 0, 1, 2, 3.
            if (viewColumns == null || viewColumns.Count == 0)
            {
                var list = new List<ViewColumnData>() { CreateViewColumnData(0, true) };
                for (int i = 0; i < headers.Count; i++)
                {
                    list.Add(CreateViewColumnData(i + 1, headers[i].ShowColumn));
                }
                viewColumns = list;
            }
            // Renumbering comes before sorting because it only assigns Ids. If any column name
            // matches neither the number column nor a header, the stored list is dropped and
            // rebuilt from defaults.
            if (Renumber(viewColumns, numberName, headers) == false)
            {
                // With the non-empty numberName every caller passes, the null argument builds the
                // default list. Its Ids are already non-negative and consecutive, so Renumber and
                // Validate both accept it and the recursion ends after one level.
                viewColumns = InitializeColumnData(null, numberName, headers);
            }
            // Sorting by Id makes each list position equal its Id, which Validate's name checks at
            // position 0 and at position i rely on.
            viewColumns = viewColumns.OrderBy(x => x.Id).ToList();

            // A failed validation also discards the stored list for the defaults. A stored layout
            // therefore survives only when it is complete and consistent with the current headers.
            if (Validate(viewColumns, numberName, headers) == false)
            {
                viewColumns = InitializeColumnData(null, numberName, headers);
            }
            // Columnsの名称を消滅させないと、表示列選択ウィンドウを開いた時にXMLの変更の影響を受けてしまう。
            viewColumns.ForEach(x => x.Name = null);
            return viewColumns;
        }

        /// <summary>
        /// ViewColumnDataの生成
        /// </summary>
        /// <param name="id"></param>
        /// <param name="show"></param>
        /// <returns></returns>
        private ViewColumnData CreateViewColumnData(int id, bool show)
        {
            // Index starts equal to Id and every column gets width 60; only Show differs between
            // default columns.
            return new ViewColumnData()
            {
                Id = id,
                Index = id,
                Width = 60,
                Show = show
            };
        }

        /// <summary>
        /// ViewColumnDataの再採番
        /// </summary>
        /// <param name="viewColumns"></param>
        /// <param name="numberName"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        private static bool Renumber(List<ViewColumnData> viewColumns, string numberName, IList<Header> headers)
        {
            // Starts true and turns false only on an unmatched name. A list whose Ids are all zero
            // or above is left untouched and accepted.
            bool ret = true;
            var headerList = headers.ToList();
            // Renumbering runs only when some Id is negative. It then takes each column's position
            // from its Name instead of its stored Id.
            if (viewColumns.Exists(x => x.Id < 0))
            {
                for (int i = 0; i < viewColumns.Count; i++)
                {
                    var column = viewColumns[i];
                    // The column named numberName becomes Id 0.
                    if (!string.IsNullOrEmpty(viewColumns[i].Name) && viewColumns[i].Name == numberName)
                    {
                        // 番号の列は0に。
                        column.Id = 0;
                    }
                    else
                    {
                        // Other columns are found by name in the header list. With headers [A, B,
                        // C], a column named B gives index 1 and, because the name is non-empty,
                        // Id 2.
                        var headerIndex = headerList.FindIndex(x => x.Name == column.Name);
                        if (headerIndex >= 0)
                        {
                            // A column with an empty name can match only a header whose Name
                            // compares equal to it. It then takes the header index itself, with no
                            // offset.
                            column.Id = headerIndex + (string.IsNullOrEmpty(viewColumns[i].Name) ? 0 : 1);
                        }
                        else
                        {
                            // 項目名称が一致しなかった場合
                            ret = false;
                        }
                    }
                }
            }            
            return ret;
        }

        /// <summary>
        /// ViewColumnDataの妥当性確認
        /// </summary>
        /// <param name="viewColumns"></param>
        /// <param name="numberName"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        private bool Validate(List<ViewColumnData> viewColumns, string numberName, IList<Header> headers)
        {
            // Duplicate Ids are found by grouping: Ids 0, 1, 1 form two groups against three
            // columns, so the check fails.
            var distinctLists = viewColumns.GroupBy(x => x.Id).Select(group => group.First());
            if (viewColumns.Count != distinctLists.Count())
            {
                return false;
            }
            // The count must equal the header count, plus one for the number column when
            // numberName is non-empty. A header added or removed since the list was stored
            // therefore forces a rebuild.
            if (viewColumns.Count != headers.Count + (string.IsNullOrEmpty(numberName) ? 0 : 1))
            {
                return false;
            }
            // The Ids must run from 0 to Count - 1 without gaps. Together with the count check,
            // this ties every Id to exactly one column position.
            var list = viewColumns.OrderBy(x => x.Id).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Id != i)
                {
                    return false;
                }
            }
            // Names are optional here, and an empty name passes. A present name must be numberName
            // at position 0, and at position i it must be header i - 1's Name, because the headers
            // sit behind the number column.
            if (!string.IsNullOrEmpty(viewColumns[0].Name) && viewColumns[0].Name != numberName)
            {
                return false;
            }
            for (int i = 1; i < viewColumns.Count; i++)
            {
                if (!string.IsNullOrEmpty(viewColumns[i].Name) && viewColumns[i].Name != headers[i - 1].Name)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// パスワードの暗号化
        /// </summary>
        /// <param name="str">パスワード</param>
        /// <returns></returns>
        private static string Encrypt(string str)
        {
            // Returns an empty string for empty input and for every failure, so callers cannot
            // tell an empty password from an encryption error.
            string ret = "";
            if (string.IsNullOrEmpty(str))
            {
                return ret;
            }
            try
            {
                // Uses 256-bit AES with the static Key. The IV from Aes.GenerateIv is combined
                // with the ciphertext by IvMixer, so Decrypt can split it back out.
                var aes = new Aes(AesBit.Bit256, Key);
                // 文字列をbyte[]に変換
                var bytes = Encoding.GetEncoding(932).GetBytes(str);
                // Initialization vector
                var iv = Aes.GenerateIv();
                // 暗号化後分割可能なByte配列に変換
                byte[] mixBytes = IvMixer.Mix(aes.Encrypt(bytes, iv), iv, MixType.IvHeadAndTail);
                // 暗号化された文字列
                var encrypted = Convert.ToBase64String(mixBytes).TrimEnd('=');
                // The Base64 padding was trimmed just before this, and Decrypt adds it back. The
                // round trip catches text that code page 932 cannot represent: such characters do
                // not come back unchanged, so the comparison fails, an error is logged and the
                // password is saved as empty.
                if (Decrypt(encrypted) == str)
                {
                    ret = encrypted;
                }
                else
                {
                    Logger.Write(LogEntryType.Error, 4000, "暗号化文字列が正しく復号できませでした。");
                }
                return ret;
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 4000, "暗号化中にエラーが発生しました。", ex);
            }
            return ret;
        }

        /// <summary>
        /// パスワードの復号
        /// </summary>
        /// <param name="encryptedStr"></param>
        /// <returns></returns>
        private static string Decrypt(string encryptedStr)
        {
            string ret = "";
            if (string.IsNullOrEmpty(encryptedStr))
            {
                return ret;
            }
            try
            {
                var base64 = encryptedStr;
                // Restores the '=' padding that Encrypt trimmed. A 22-character string has
                // remainder 2 and gets two '=' to reach 24. Remainder 1 gets three, which is not
                // valid Base64, so FromBase64String throws and the method logs and returns an
                // empty string.
                var mod = base64.Length % 4;
                if (mod != 0)
                {
                    for (var i = 0; i < 4 - mod; i++)
                    {
                        base64 += "=";
                    }
                }

                // Initialization VectorをByte配列に結合された文字列を分解
                var separated = IvMixer.Separate(Convert.FromBase64String(base64), 16, MixType.IvHeadAndTail);
                // The separated parts are the ciphertext (Item1) and the IV (Item2), split with
                // the same MixType as Encrypt. Both methods must keep MixType.IvHeadAndTail and
                // Key in step, or stored passwords will not decrypt.
                var aes = new Aes(AesBit.Bit256, Key);

                // 暗号化された文字列から
                var bytes = aes.Decrypt(separated.Item1, separated.Item2);

                // byte[]を文字列に変換
                return Encoding.GetEncoding(932).GetString(bytes);
            }
            catch (Exception ex)
            {
                // Any failure, including bad Base64 or a failed decryption, is logged and yields
                // an empty string. LoadXml and LoadJson then store that empty string as the
                // password.
                Logger.Write(LogEntryType.Error, 4001, "復号中にエラーが発生しました。", ex);
            }
            return ret;
        }
    }
}
