using System;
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
        public HttpListener Listener { get; }
        public string Root { get; }

        public StandInFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Listener = ServiceStandIn.Program.Start(port);
            Root = $"http://127.0.0.1:{port}";
        }

        public void Dispose() => Listener.Close();
    }

    // Global.Settings is process-wide, so these tests don't run beside other classes.
    [CollectionDefinition(nameof(ServiceJobTests), DisableParallelization = true)]
    public class ServiceJobCollection { }

    /// <summary>
    /// The jobs that reach the services, through the program's own classes in the order its commands call
    /// them. Each begins behind the licence check (the admin stand-in refuses every user): the test sets the
    /// user information and the service URL itself. The commands' dialogs and progress windows (WPF, which
    /// doesn't load under Mono) and Service.WaitDistCalcTime / CheckUserInfoPrev (they take a ProgressWindow)
    /// are skipped; with MaxCalcCount -1 and CalcInterval 0 the commands skip or pass them too.
    /// </summary>
    [Collection(nameof(ServiceJobTests))]
    public class ServiceJobTests : IClassFixture<StandInFixture>
    {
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
                    UserInfo = new UserInformation4
                    {
                        MaxCalcCount = -1, CalcInterval = 0, CalcRouteMaxLocs = 10, CalcOptRouteMaxLocs = 10,
                        CalcAreaMaxLocs = 10, CalcOptPntMaxLocs = 10, GeoMaxLocs = 10,
                    },
                },
            };
            environ_ = Service.CreateDcEnviron(Global.Settings.User.GetAdminEnviron());
        }

        /// <summary>As the commands do (URL from the admin service), then the stand-in's port that ChangeProtocol drops.</summary>
        ActDcws2 Dcws() => new ActDcws2(standIn_.Root + "/dcws/dcservice.asmx") { Url = standIn_.Root + "/dcws/dcservice.asmx" };

        static object Private<T>(string name, object[] args) =>
            typeof(T).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        static CalcRouteTargetDocument RouteTarget(params (string Name, string Lon, string Lat)[] points)
        {
            var target = new CalcRouteTargetDocument { Id = "t" };
            foreach (var p in points)
            {
                var rec = target.CreateLocRecord();
                rec.Name = p.Name;
                rec.Lon = p.Lon;
                rec.Lat = p.Lat;
                target.AddLocRecord(rec);
            }
            return target;
        }

        [Fact]
        public void RouteIsCalculatedAndSetIntoACalcRouteDocument()
        {
            var target = RouteTarget(("東京", "139.7671", "35.6812"), ("新宿", "139.7005", "35.6896"), ("大阪", "135.4959", "34.7024"));
            var param = new CRParam { Datum = ActUtilities.ConvertDatum(Global.Settings.Datum), CoordinateFormat = 33554432 };
            var locs = (Loc[])Private<CalcRouteCommand>("CreateLocs", new object[] { target });
            Pnt[] pnts = new Pnt[0];
            Rn[] rns = new Rn[0];
            Trd[] trds = new Trd[0];
            var nwInfo = new DcService.NWInfo();

            Assert.Equal(0, Dcws().CalcRoute(environ_, param, ref locs, ref pnts, ref rns, ref trds, ref nwInfo));

            var doc = new CalcRouteDocument { Id = "r" };
            Private<CalcRouteCommand>("SetResult", new object[] { target, param, locs, pnts, rns, trds, nwInfo, doc });
            Assert.Equal(new[] { "東京", "新宿", "大阪" }, doc.LocRecords.Select(r => r.Name));
            Assert.Equal("0", doc.LocRecords[0].DistMeter);
            Assert.InRange(double.Parse(doc.LocRecords[2].DistKilo), 400, 420);
            Assert.Equal(3, doc.Polyline.Pnts.Length);
            Assert.Same(param, doc.CrParam);
            Assert.Equal("道路", doc.NwInfo.Note);
        }
    }
}
