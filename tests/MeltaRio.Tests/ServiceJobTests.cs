/*
 * Runs the program's service jobs end to end against a local HTTP service that StandInFixture
 * starts once for the class. The constructor puts a plain Settings into the process-wide
 * Global.Settings, with fixed user information, and builds the DC environ from it. Each test then
 * calls the commands' private steps by reflection, in the order the commands use them: build
 * locations, call the web service, set the result into a document. The DC and geocoding clients
 * are pointed at the local root; the admin calls build their own clients and reach it through a
 * temporary system proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using ACT.Utilities;
using MeltaRio.AdminService;
using MeltaRio.Commands;
using MeltaRio.DcService;
using MeltaRio.Models;
using Xunit;

namespace MeltaRio.Tests
{
    /// <summary>One service stand-in (stubs/ServiceStandIn) on a free port for the whole class.</summary>
    public sealed class StandInFixture : IDisposable
    {
        readonly HttpListener listener_;
        public string Root { get; }

        /// <summary>
        /// Root is a loopback base URL on a port that was free when probed; Start then listens on
        /// that port.
        /// </summary>
        public StandInFixture()
        {
            Root = ServiceJobTests.FreeRoot();
            listener_ = ServiceStandIn.Program.Start(new Uri(Root).Port);
            // As App.OnStartup does: the failure paths log before they answer.
            Logger.Initialize(null, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MeltaRio.Tests.Log"), false, 10, -1);
        }

        public void Dispose() => listener_.Close();
    }

    // Global.Settings is process-wide, so these tests don't run beside other classes.
    [CollectionDefinition(nameof(ServiceJobTests), DisableParallelization = true)]
    public class ServiceJobCollection { }

    /// <summary>
    /// The jobs that reach the services, through the program's own classes in the order its commands call them,
    /// beginning behind the licence check (the admin stand-in refuses every user): the test sets the user information
    /// and the service URL itself. Not run under Mono, as they name WPF types: the commands' Execute (dialogs,
    /// ProgressWindow), Service.CheckUserInfoPrev/After and WaitDistCalcTime (with MaxCalcCount -1 and CalcInterval 0
    /// the commands skip or pass them).
    /// </summary>
    [Collection(nameof(ServiceJobTests))]
    public class ServiceJobTests : IClassFixture<StandInFixture>
    {
        /// <summary>
        /// Name, longitude and latitude tuples. Tests pick places by their index into this array.
        /// </summary>
        static readonly (string Name, string Lon, string Lat)[] Places =
        {
            ("東京", "139.7671", "35.6812"), ("新宿", "139.7005", "35.6896"), ("大阪", "135.4959", "34.7024"),
            ("札幌", "141.3508", "43.0686"), ("大手町", "139.7635", "35.6867"),
        };

        readonly StandInFixture standIn_;
        readonly DcService.Environ environ_;

        public ServiceJobTests(StandInFixture standIn)
        {
            standIn_ = standIn;
            // Settings.Initialize and LoadJson need PresentationCore: a plain Settings carries what the calls read.
            Global.Settings = new Settings
            {
                Timeout = 10000,
                Proxy = new Proxy(false, false, null, 0, null, null),
                User = new User("user", "pass", standIn.Root + "/dcadmin/admin.asmx", false)
                {
                    Road = new Road { Note = "道路" },
                    // Not counted, no interval; matrix batches of 2 without a distance limit; geocoding to town level.
                    UserInfo = new UserInformation4
                    {
                        MaxCalcCount = -1, CalcInterval = 0, CalcAreaMaxLocs = 2, CalcAreaMaxDist = -1, GeoMaxAddressLevel = 8, GeoMaxLocs = 10,
                    },
                },
            };
            // Built from the admin environ of the user set just above, so it must come after
            // Global.Settings is replaced.
            environ_ = Service.CreateDcEnviron(Global.Settings.User.GetAdminEnviron());
        }

        internal static string FreeRoot()
        {
            // Port 0 lets the system pick a free port. The probe is stopped at once, so the port
            // is free for the service, or, in the no-answer test, has nothing listening on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return root;
        }

        /// <summary>As the commands build it from the admin's WSURL; then the stand-in's port, which ChangeProtocol drops.</summary>
        ActDcws2 Dcws() => new ActDcws2(standIn_.Root + "/dcws/dcservice.asmx") { Url = standIn_.Root + "/dcws/dcservice.asmx" };

        /// <summary>
        /// Invokes a private static method of T. A TargetInvocationException is not unwrapped here.
        /// </summary>
        static object Private<T>(string name, params object[] args) =>
            typeof(T).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        /// <summary>
        /// Makes one record per place index with the document's own factory, copies name and
        /// coordinates by tuple deconstruction, then hands the record to add.
        /// </summary>
        static void Fill(Func<Models.Record> create, Action<Models.Record> add, params int[] places)
        {
            foreach (var p in places.Select(i => Places[i]))
            {
                var rec = create();
                (rec.Name, rec.Lon, rec.Lat) = p;
                add(rec);
            }
        }

        /// <summary>CalcRouteCommand / CalcOptRouteCommand: CreateLocs, the call, SetResult.</summary>
        CalcRouteDocument Route<TCommand>(object param, params int[] places)
        {
            var target = new CalcRouteTargetDocument { Id = "t" };
            Fill(target.CreateLocRecord, r => target.AddLocRecord(r), places);
            // CreateLocs turns the target's location records into the Loc array sent to the
            // service.
            var locs = (Loc[])Private<TCommand>("CreateLocs", target);
            Pnt[] pnts = new Pnt[0];
            Rn[] rns = new Rn[0];
            Trd[] trds = new Trd[0];
            var nwInfo = new DcService.NWInfo();
            // A CRParam goes to CalcRoute; anything else is cast to CORParam and goes to
            // CalcOptRoute2. Both must return 0 and fill the ref arrays.
            Assert.Equal(0, param is CRParam cr ? Dcws().CalcRoute(environ_, cr, ref locs, ref pnts, ref rns, ref trds, ref nwInfo)
                : Dcws().CalcOptRoute2(environ_, (CORParam)param, ref locs, ref pnts, ref rns, ref trds, ref nwInfo));
            // CalcOptRoute marks which param the document carries; SetResult then writes the
            // service output into it.
            var doc = new CalcRouteDocument { Id = "r", CalcOptRoute = param is CORParam };
            Private<TCommand>("SetResult", target, param, locs, pnts, rns, trds, nwInfo, doc);
            return doc;
        }

        [Fact]
        public void RouteIsCalculatedAndSetIntoACalcRouteDocument()
        {
            var param = new CRParam { Datum = ActUtilities.ConvertDatum(Global.Settings.Datum), CoordinateFormat = 33554432 };
            // Places 0, 1, 2 are 東京, 新宿, 大阪, and they are sent in that order.
            var doc = Route<CalcRouteCommand>(param, 0, 1, 2);
            Assert.Equal(new[] { "東京", "新宿", "大阪" }, doc.LocRecords.Select(r => r.Name));
            Assert.Equal("0", doc.LocRecords[0].DistMeter);
            // The first point is at distance 0, and 大阪 must come out between 400 and 420 in
            // DistKilo.
            Assert.InRange(double.Parse(doc.LocRecords[2].DistKilo), 400, 420);
            Assert.Equal(3, doc.Polyline.Pnts.Length);
            Assert.Same(param, doc.CrParam);
            Assert.Equal("道路", doc.NwInfo.Note);
        }

        [Fact]
        public void OptimisedOrderKeepsTheFixedStartAndEnd()
        {
            // FixStart and FixEnd of 1 keep 東京 first and 札幌 last. The order sent is 東京, 大阪, 新宿,
            // 札幌, and the result must put 新宿 before 大阪.
            var param = new CORParam { Datum = ActUtilities.ConvertDatum(Global.Settings.Datum), CoordinateFormat = 33554432, FixStart = 1, FixEnd = 1 };
            var doc = Route<CalcOptRouteCommand>(param, 0, 2, 1, 3);
            Assert.Equal(new[] { "東京", "新宿", "大阪", "札幌" }, doc.LocRecords.Select(r => r.Name));
            Assert.Same(param, doc.CorParam);
        }

        [Fact]
        public void AreaRingsAndOneWayTimesGoIntoACalcAreaDocument()
        {
            var target = new CalcAreaTargetDocument { Id = "a" };
            // Place 0, 東京, is the centre, and places 1 and 2 are the targets.
            Fill(target.CreateTargetRecord, target.AddCenterRecord, 0);
            Fill(target.CreateTargetRecord, r => target.AddTargetRecord(r, false), 1, 2);
            var caParam = new CA3Param { AreaKind = 2, AreaRange = 20000, PolygonLevel = 2 };
            var cowParam = new COW3Param { AreaKind = 2, AreaRange = 20000 };
            Private<CalcAreaCommand>("SetParam", target, caParam, cowParam);
            var pnts = new Pnt[0];
            var locs = (Loc[])Private<CalcAreaCommand>("CreateLocs", target);
            var nwInfo = new DcService.NWInfo();
            var dcws = Dcws();
            var doc = new CalcAreaDocument { Id = "d" };

            // The area call runs first and SetAreaResult adds its polygons. Then the one-way
            // call's results go into the same document through SetOneWayResult.
            Assert.Equal(0, dcws.CalcArea3(environ_, ref caParam, ref pnts, ref nwInfo));
            Private<CalcAreaCommand>("SetAreaResult", target, caParam, pnts, nwInfo, doc);
            Assert.Equal(0, dcws.CalcOneWay3(environ_, cowParam, ref locs, ref nwInfo));
            Private<CalcAreaCommand>("SetOneWayResult", target, cowParam, locs, nwInfo, doc);

            // The area gives two polygons. 新宿 is 5 to 8 in DistKilo, while 大阪 lies outside
            // AreaRange 20000 and shows 圏外.
            Assert.Equal(2, doc.Polygons.Count);
            Assert.Equal("東京", Assert.Single(doc.CenterRecords).Name);
            Assert.Equal(new[] { "新宿", "大阪" }, doc.TargetRecords.Select(r => r.Name));
            Assert.InRange(double.Parse(doc.TargetRecords[0].DistKilo), 5, 8);
            Assert.Equal("圏外", doc.TargetRecords[1].DistKilo);
        }

        [Fact]
        public void MatrixBatchesOfOneWayCalculationsFillTheMatrixText()
        {
            var target = new CalcMatrixTargetDocument { Id = "m" };
            Fill(target.CreateRecord, r => target.AddStartRecord(r, false), 0, 1, 2);
            Fill(target.CreateRecord, target.AddEndRecord, 3, 4);
            var param = new CmParam { CalcKind = 2, OutputUnitMeter = true };
            // CalcAreaMaxLocs is 2, so the three starts go in batches of 2 and 1, at j = 0 and
            // then j = 2.
            int max = Global.Settings.User.UserInfo.CalcAreaMaxLocs;
            var times = new string[3, 2];
            var dists = new string[3, 2];
            var api = Dcws();

            // As Execute: 3 starts and 2 ends give reverse, each end a centre over batches of the starts.
            for (var i = 0; i < 2; i++)
            {
                var calcParam = Private<CalcMatrixCommand>("CreateParam", param, true, target.EndRecords[i]);
                for (var j = 0; j < 3; j += max)
                {
                    // Math.Min(max, 3 - j) gives a count of 2 at j = 0 and 1 at j = 2.
                    var calcLocs = (Loc[])Private<CalcMatrixCommand>("CreateLocs", target.StartRecords, j, Math.Min(max, 3 - j));
                    var nwInfo = new DcService.NWInfo();
                    Assert.Equal(0, api.CalcOneWay3(environ_, (COW3Param)calcParam, ref calcLocs, ref nwInfo));
                    // SetResult must return false for every batch; the values it writes into times
                    // and dists are checked below.
                    Assert.False((bool)Private<CalcMatrixCommand>("SetResult", param, true, i, j, calcLocs, times, dists));
                }
            }

            // The distance matrix as OutputDist builds it (OutputDist and WriteResults take WPF windows).
            var command = new CalcMatrixCommand();
            // Invokes a private instance method on the single CalcMatrixCommand made above.
            object Call(string name, params object[] args) =>
                typeof(CalcMatrixCommand).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, args);
            // GetFileType picks the format from the .csv extension. The header row holds From＼To
            // with the unit, then each end's name, all quoted.
            var lines = (List<string>)Call("CreateMatrixResults", target, Call("GetFileType", "dist.csv"), dists, "(m)");
            Assert.Equal("\"From＼To(m)\",\"札幌\",\"大手町\"", lines[0]);
            Assert.All(dists.Cast<string>(), Assert.NotNull);
            // Each body row is the start's name followed by its distance to each end, all quoted.
            Assert.Equal($"\"東京\",\"{dists[0, 0]}\",\"{dists[0, 1]}\"", lines[1]);
            // Values carry thousands separators. Start 0 (東京) to end 1 (大手町) must lie between 300
            // and 800.
            Assert.InRange(int.Parse(dists[0, 1], System.Globalization.NumberStyles.AllowThousands), 300, 800);
            Assert.InRange(int.Parse(times[2, 0], System.Globalization.NumberStyles.AllowThousands), 1000, 3000);

            // A name with braces is written as it stands.
            target.StartRecords[0].Name = "東京{本社}";
            lines = (List<string>)Call("CreateTwoPointResults", target, Call("GetFileType", "two.csv"), times, dists, true);
            // Row 1 of the two-point output is numbered "1", then the start and end names; the
            // braces pass through unchanged.
            Assert.StartsWith("\"1\",\"東京{本社}\",\"札幌\",", lines[1]);
        }

        [Fact]
        public void OptimalPointJobIsStartedSavedCheckedAndFetched()
        {
            // The CalcData as CreateCalcData makes it (it, StartCalc, SaveCalcData, LoadCalcData, CheckStatus and
            // GetResult take CalcParam, whose TaskProgressWindow doesn't load under Mono).
            var data = new CalcOptPointData
            {
                Version = 1,
                UserId = Global.Settings.User.UserID,
                Param = new COPParam { Datum = ActUtilities.ConvertDatum(Global.Settings.Datum), CoordinateFormat = 33554432 },
                Pnts = new[] { new NodePnt { Lon = "139.0", Lat = "35.0" }, new NodePnt { Lon = "140.0", Lat = "36.0" } },
                Tons = new[] { 1, 3 },
                Locs = new List<OptPointLoc> { new OptPointLoc { Name = "A", Load = "1" }, new OptPointLoc { Name = "B", Load = "3" } },
                NwInfo = new DcService.NWInfo(),
            };
            var dcws = Dcws();
            // The CalcData members are passed by ref, which needs them to be fields.
            // StartCalcOptPnt writes CalcId into the same object that is serialized next.
            Assert.Equal(0, dcws.StartCalcOptPnt(environ_, data.Param, ref data.Pnts, ref data.Tons, ref data.CalcId, ref data.NwInfo));

            // Saved as SaveCalcData writes it, read as ExecuteContinue's LoadCalcData reads it.
            var saved = System.Text.Json.JsonSerializer.Deserialize<CalcOptPointData>(
                System.Text.Json.JsonSerializer.Serialize(data, Global.JsonOption), Global.JsonOption);
            // The JSON round trip with Global.JsonOption must keep the version, the user ID, the
            // job ID and the locations.
            Assert.Equal((1, "user", data.CalcId), (saved.Version, saved.UserId, saved.CalcId));
            Assert.Equal(new[] { "A", "B" }, saved.Locs.Select(l => l.Name));

            int status = 0, progress = 0, rest = 0;
            string description = null;
            // CheckRequest returns status, progress, rest and description by ref; here the job
            // must already be CALC_FINISH.
            Assert.Equal(0, dcws.CheckRequest(environ_, saved.CalcId, ref status, ref progress, ref rest, ref description));
            Assert.Equal(Act.Dcws.RequestStatus.CALC_FINISH, (Act.Dcws.RequestStatus)status);
            NodePnt point = null;
            Pnt[] polygons = null;
            Assert.Equal(0, dcws.GetCalcOptPnt(environ_, saved.CalcId, ref point, ref polygons));
            // The point equals the average of the two points weighted by tons 1 and 3: (139×1 +
            // 140×3)/4 = 139.75 and (35×1 + 36×3)/4 = 35.75, written with six decimals.
            Assert.Equal(("139.750000", "35.750000"), (point.Lon, point.Lat));
        }

        [Fact]
        public void AddressAndZipSearchesSetTheLocationsCoordinates()
        {
            // Each index names a column. The eight headers h0 to h7 cover indexes 0 to 7.
            var doc = new LocationDocument { Id = "l", NameIndex = 0, AddressIndex = 1, ZipIndex = 2, LonIndex = 3, LatIndex = 4, ResultAddressIndex = 5, GeoLevelIndex = 6, AddressCodeIndex = 7 };
            doc.Headers.AddRange(Enumerable.Range(0, 8).Select(i => new Header { Name = "h" + i }));
            var records = new List<Models.Record> { doc.CreateRecord(), doc.CreateRecord() };
            records[0].Address = "東京都千代田区丸の内一丁目2番";
            records[1].Zip = "100-0004";
            records.ForEach(r => doc.Add(r));
            var geo = new BraveVio2(standIn_.Root + "/gcws/gcservice.asmx") { Url = standIn_.Root + "/gcws/gcservice.asmx" };
            var search = typeof(SearchAddressCommand).GetMethod("SearchAddressAuto", BindingFlags.NonPublic | BindingFlags.Instance);
            int successCount = 0;

            // SearchAddress's action for each mode, one record each (SetGeoItems takes the ProgressWindow).
            foreach (var mode in new[] { SearchMode.Address, SearchMode.Zip })
            {
                // The test relies on Address being 0 and Zip being 1, so record 0 is searched by
                // address and record 1 by zip.
                var record = records[(int)mode];
                var geoCommand = new GeoService.GeoCommand
                {
                    Environ = Service.CreateGeoEnviron(Global.Settings.User.GetAdminEnviron()),
                    Param = new GeoService.Param { AddressLevel = Global.Settings.User.UserInfo.GeoMaxAddressLevel, Datum = ActUtilities.ConvertDatum(Global.Settings.Datum), SearchEnumString = "", SearchFlag = mode == SearchMode.Address ? 0 : 16 },
                    Command = mode == SearchMode.Address ? "SEARCHADDRESS" : "SEARCHZIP",
                    GeoItems = new[] { new GeoService.GeoItem { SearchString = mode == SearchMode.Address ? record.Address : Utilities.TryToNarrow(record.Zip) } },
                };
                // SearchFlag 0 or 16 and the command name follow the mode, as SearchAddress sets
                // them.
                Assert.True(geo.InvokeService(ref geoCommand));
                var args = new object[] { records, (int)mode, 0, geoCommand, mode, successCount };
                // successCount is a ref parameter. Invoke writes its new value back into args, so
                // it is read from args[5] after the call.
                search.Invoke(new SearchAddressCommand(), args);
                successCount = (int)args[5];
                doc.SetLonLat(record);
            }

            Assert.Equal(2, successCount);
            // Record 0 is read back through doc.Find, so its coordinates must also be reachable
            // through the document.
            Assert.Equal(("139.764936", "35.681236", "13101001001"), (doc.Find(records[0].Id).Lon, records[0].Lat, records[0].AddressCode));
            // A hit by zip code reports its level as 郵便番号.
            Assert.Equal(("139.763497", "35.686703", "郵便番号"), (records[1].Lon, records[1].Lat, records[1].GeoLevel));
        }

        [Fact]
        public void AFailedCalculationsMessageCarriesTheServersText()
        {
            // A point without coordinates: the stand-in answers the no-node code, which CalcRouteCommand turns into its message.
            var locs = new[] { new Loc { Lon = "139.7671", Lat = "35.6812" }, new Loc { Lon = "", Lat = "" } };
            Pnt[] pnts = new Pnt[0];
            Rn[] rns = new Rn[0];
            Trd[] trds = new Trd[0];
            var nwInfo = new DcService.NWInfo();
            var dcws = Dcws();
            // The empty coordinates of the second point must give a non-zero code.
            var code = dcws.CalcRoute(environ_, new CRParam(), ref locs, ref pnts, ref rns, ref trds, ref nwInfo);
            Assert.NotEqual(0, code);

            // The first line is the caller's text, the second the server's description of the
            // code, and the third the program's hint, which begins 計算地点登録ウィンドウ.
            var lines = Service.CreateFailMessage(dcws, environ_, code, "ルート計算に失敗しました。").Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(new[] { "ルート計算に失敗しました。", "地点の座標からノードが見つかりませんでした。" }, lines.Take(2));
            Assert.StartsWith("計算地点登録ウィンドウ", lines[2]);
        }

        /// <summary>A system proxy that forwards every request to one address.</summary>
        sealed class SystemProxy : IWebProxy
        {
            public Uri Target;
            public ICredentials Credentials { get; set; }
            /// <summary>
            /// Every destination is sent to Target and none is bypassed.
            /// </summary>
            public Uri GetProxy(Uri destination) => Target;
            public bool IsBypassed(Uri host) => false;
        }

        /// <summary>
        /// The admin calls build their DcAdmin2 themselves and ChangeProtocol drops the URL's port: with the default proxy
        /// setting (the system's proxy) the request goes to <paramref name="root"/>.
        /// </summary>
        static T ThroughSystemProxy<T>(string root, Func<T> call)
        {
            // DefaultWebProxy is process-wide. It is restored in finally, even when the call
            // throws, so later tests see the original proxy.
            var system = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new SystemProxy { Target = new Uri(root) };
            try { return call(); }
            finally { WebRequest.DefaultWebProxy = system; }
        }

        [Fact]
        public void SignInIsRefusedWithTheProgramsMessage()
        {
            UserInformation4 userInfo = null;
            string message = null;
            // new Proxy() is the default-proxy choice, so the admin call goes through SystemProxy
            // to the local root.
            Assert.False(ThroughSystemProxy(standIn_.Root, () => Service.GetUserInformation(Global.Settings.User, new Proxy(), out userInfo, out message)));
            Assert.Null(userInfo);
            // The message must begin with the program's own prefix. Passing message as the second
            // argument shows its text if the check fails.
            Assert.True(message.StartsWith("ユーザ情報の取得に失敗しました。"), message);
        }

        [Fact]
        public void AServerThatDoesNotAnswerGivesTheConnectionMessage()
        {
            List<AdminService.NWInfo> nwInfos = null;
            string message = null;
            // FreeRoot gives a port with nothing listening, so the connection fails and the
            // message must be the one for the default-proxy setting.
            Assert.False(ThroughSystemProxy(FreeRoot(), () => Service.GetNwInfos(Global.Settings.User, new Proxy(), out nwInfos, out message)));
            Assert.Null(nwInfos);
            Assert.Equal(Service.GetErrorMessage(ConnectionErrorType.ProxyByDefault), message);
        }
    }
}
