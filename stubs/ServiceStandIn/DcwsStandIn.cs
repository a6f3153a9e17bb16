// Stand-in for the distance-calculation service ACTDCWS: not the real server. It computes from the
// request only: straight-line (GRS80 ellipsoid) distances, times from a fixed speed per transport,
// rings for areas and a load-weighted centre for the optimal point. No road network is used.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace ServiceStandIn
{
    public static class DcwsStandIn
    {
        public static readonly XNamespace Ns = "http://distcalc.example/DCWS";

        /// <summary>RequestStatus value that CalcOptPointCommand waits for (Act.Dcws.RequestStatus.CALC_FINISH).</summary>
        public const int CalcFinish = 2;

        // Result codes and the texts GetDCWSMessage gives for them.
        const int BadParam = 1, NoNode = 2, TooFewLocs = 3, NoCalcId = 4;
        static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
        {
            [0] = "正常に終了しました。",
            [BadParam] = "計算パラメータが正しくありません。",
            [NoNode] = "地点の座標からノードが見つかりませんでした。",
            [TooFewLocs] = "計算に必要な地点数が不足しています。",
            [NoCalcId] = "指定された計算IDの計算要求が見つかりません。",
        };

        static readonly ConcurrentDictionary<string, (double Lon, double Lat)> Jobs =
            new ConcurrentDictionary<string, (double, double)>();
        static int jobCount_;

        public static XElement Handle(XElement op)
        {
            string name = op.Name.LocalName;
            switch (name)
            {
                case "CalcRoute": return Route(op, "CRParam", false);
                case "CalcOptRoute2": return Route(op, "CORParam", true);
                case "CalcArea3": return Area(op);
                case "CalcOneWay3": return OneWay(op);
                case "StartCalcOptPnt": return StartOptPnt(op);
                case "CheckRequest":
                    return Jobs.ContainsKey(Program.Val(op, "CalcID") ?? "")
                        ? Resp(op, 0, El("Status", CalcFinish), El("Progress", 100), El("RestSecond", 0), El("Messages", ""))
                        : Resp(op, NoCalcId, El("Status", 0), El("Progress", 0), El("RestSecond", -1), El("Messages", Messages[NoCalcId]));
                case "GetCalcOptPnt":
                    if (!Jobs.TryGetValue(Program.Val(op, "CalcID") ?? "", out var c))
                        return Resp(op, NoCalcId, new XElement(Ns + "Polygons"));
                    return Resp(op, 0, new XElement(Ns + "ResultPnt", El("Lon", Program.Num(c.Lon)), El("Lat", Program.Num(c.Lat)), El("Node", "")),
                        new XElement(Ns + "Polygons"));
                case "CancelRequest":
                    return Resp(op, Jobs.TryRemove(Program.Val(op, "CalcID") ?? "", out _) ? 0 : NoCalcId);
                case "GetDCWSMessage":
                    int n = Program.Int(op, "MsgNumber");
                    return new XElement(Ns + "GetDCWSMessageResponse", El("GetDCWSMessageResult",
                        Messages.TryGetValue(n, out var text) ? text : $"不明なエラーが発生しました。(コード {n})"));
                default:
                    throw new SoapFault($"スタンドインは {name} に対応していません。");
            }
        }

        #region operations

        /// <summary>CalcRoute / CalcOptRoute2: times and distances from the start along the (optimised) order.</summary>
        static XElement Route(XElement op, string paramName, bool optimise)
        {
            var param = Program.Child(op, paramName);
            var locs = Program.Child(op, "Locs")?.Elements().ToList() ?? new List<XElement>();
            if (param == null) return Resp(op, BadParam, Empties("Locs", "Pnts", "Rns", "Trds"), Echo(op, "NWInfo"));
            if (locs.Count < 2) return Resp(op, TooFewLocs, Empties("Locs", "Pnts", "Rns", "Trds"), Echo(op, "NWInfo"));
            var pts = locs.Select(Point).ToList();
            if (pts.Any(p => p == null)) return Resp(op, NoNode, Echo(op, "Locs"), Empties("Pnts", "Rns", "Trds"), Echo(op, "NWInfo"));

            var order = optimise ? NearestNeighbour(pts, Program.Flag(param, "FixStart"), Program.Flag(param, "FixEnd"))
                                 : Enumerable.Range(0, pts.Count).ToList();
            int transport = Program.Int(param, "Transport");
            double total = 0;
            var outLocs = new XElement(Ns + "Locs");
            var outPnts = new XElement(Ns + "Pnts");
            for (int k = 0; k < order.Count; k++)
            {
                var p = pts[order[k]];
                if (k > 0) total += Geodesy.Distance(pts[order[k - 1]].Value, p.Value);
                outLocs.Add(LocOut(locs[order[k]], total, transport));
                outPnts.Add(PntEl(p.Value.Lon, p.Value.Lat));
            }
            return Resp(op, 0, outLocs, outPnts, Empties("Rns", "Trds"), Echo(op, "NWInfo"));
        }

        /// <summary>CalcArea3: rings around StartPnt (radius from AreaKind/AreaRange), one per PolygonLevel, split by 0/0 points.</summary>
        static XElement Area(XElement op)
        {
            var param = Program.Child(op, "CA3Param");
            var start = Point(Program.Child(param, "StartPnt"));
            if (param == null || start == null) return Resp(op, param == null ? BadParam : NoNode, Echo(op, "CA3Param"), new XElement(Ns + "Pnts"), Echo(op, "NWInfo"));
            double radius = RangeMeters(param);
            if (radius == double.MaxValue) radius = 30000;
            int levels = Math.Max(1, Math.Min(20, Program.Int(param, "PolygonLevel")));
            var pnts = new XElement(Ns + "Pnts");
            for (int level = 1; level <= levels; level++)
            {
                if (level > 1) pnts.Add(PntEl(0, 0, "0"));
                foreach (var (lon, lat) in Geodesy.Ring(start.Value, radius * level / levels, 36))
                    pnts.Add(PntEl(lon, lat));
            }
            return Resp(op, 0, Echo(op, "CA3Param"), pnts, Echo(op, "NWInfo"));
        }

        /// <summary>CalcOneWay3: time and distance from StartPnt (else the first Loc) to each Loc; beyond AreaRange DSec is -1.</summary>
        static XElement OneWay(XElement op)
        {
            var param = Program.Child(op, "COW3Param");
            var locs = Program.Child(op, "Locs")?.Elements().ToList() ?? new List<XElement>();
            if (param == null || locs.Count == 0) return Resp(op, param == null ? BadParam : TooFewLocs, Echo(op, "Locs"), Echo(op, "NWInfo"));
            var pts = locs.Select(Point).ToList();
            var start = Point(Program.Child(param, "StartPnt")) ?? pts[0];
            if (start == null || pts.Any(p => p == null)) return Resp(op, NoNode, Echo(op, "Locs"), Echo(op, "NWInfo"));
            int transport = Program.Int(param, "Transport");
            double limit = RangeMeters(param);
            var outLocs = new XElement(Ns + "Locs");
            for (int i = 0; i < locs.Count; i++)
            {
                double d = Geodesy.Distance(start.Value, pts[i].Value);
                outLocs.Add(LocOut(locs[i], d > limit ? -1 : d, transport));
            }
            return Resp(op, 0, outLocs, Echo(op, "NWInfo"));
        }

        /// <summary>StartCalcOptPnt: registers a job whose result is the load-weighted centre of the points.</summary>
        static XElement StartOptPnt(XElement op)
        {
            var nodes = Program.Child(op, "NodePnts")?.Elements().ToList() ?? new List<XElement>();
            var tons = Program.Child(op, "Tons")?.Elements().Select(t => double.TryParse(t.Value, out var v) ? v : 0).ToList() ?? new List<double>();
            var pts = nodes.Select(Point).ToList();
            int code = Program.Child(op, "COPParam") == null ? BadParam : pts.Count == 0 ? TooFewLocs : pts.Any(p => p == null) ? NoNode : 0;
            string id = "";
            if (code == 0)
            {
                var w = pts.Select((p, i) => i < tons.Count && tons[i] > 0 ? tons[i] : 0).ToList();
                if (w.Sum() <= 0) w = w.Select(_ => 1.0).ToList();
                double sum = w.Sum();
                var centre = (pts.Select((p, i) => p.Value.Lon * w[i]).Sum() / sum, pts.Select((p, i) => p.Value.Lat * w[i]).Sum() / sum);
                id = "OPT" + Interlocked.Increment(ref jobCount_).ToString("000000");
                Jobs[id] = centre;
            }
            return Resp(op, code, Echo(op, "NodePnts"), Echo(op, "Tons"), El("CalcID", id), Echo(op, "NWInfo"));
        }

        #endregion

        #region helpers

        /// <summary>Fixed speeds (km/h) per transport flag: airway 16, railroad 8, highway 1, else ordinary roads.</summary>
        static double SpeedMps(int transport) =>
            ((transport & 16) != 0 ? 500 : (transport & 8) != 0 ? 60 : (transport & 1) != 0 ? 60 : 30) / 3.6;

        /// <summary>AreaKind 1: AreaRange in 1/10 s at the transport's speed; 2: metres. 0 or negative: no limit (MaxValue).</summary>
        static double RangeMeters(XElement param)
        {
            int range = Program.Int(param, "AreaRange");
            if (range <= 0) return double.MaxValue;
            return Program.Int(param, "AreaKind") == 1 ? SpeedMps(Program.Int(param, "Transport")) * range / 10.0 : range;
        }

        /// <summary>A Loc with Time (min), DSec (1/10 s) and Dist (m) for the given distance; -1 everywhere when out of range.</summary>
        static XElement LocOut(XElement src, double meters, int transport)
        {
            bool reached = meters >= 0;
            double sec = meters / SpeedMps(transport);
            long min = reached ? (long)Math.Round(sec / 60) : -1, ds = reached ? (long)Math.Round(sec * 10) : -1, m = reached ? (long)Math.Round(meters) : -1;
            bool hw = (transport & 1) != 0 && reached;
            var loc = new XElement(Ns + "Loc", El("Lon", Program.Val(src, "Lon")), El("Lat", Program.Val(src, "Lat")));
            foreach (var keep in new[] { "Tag", "Node" })
                if (Program.Val(src, keep) != null) loc.Add(El(keep, Program.Val(src, keep)));
            loc.Add(El("Time", min), El("DSec", ds), El("Dist", m),
                El("HighwayTime", hw ? min : 0), El("HighwayDSec", hw ? ds : 0), El("HighwayDist", hw ? m : 0),
                El("Toll_SS", 0), El("Toll_S", 0), El("Toll_M", 0), El("Toll_L", 0), El("Toll_LL", 0));
            return loc;
        }

        static (double Lon, double Lat)? Point(XElement e)
        {
            var ci = CultureInfo.InvariantCulture;
            if (double.TryParse(Program.Val(e, "Lon"), NumberStyles.Float, ci, out var lon)
                && double.TryParse(Program.Val(e, "Lat"), NumberStyles.Float, ci, out var lat)
                && Math.Abs(lon) <= 180 && Math.Abs(lat) < 90 && !(lon == 0 && lat == 0))
                return (lon, lat);
            return null;
        }

        /// <summary>Nearest-neighbour visiting order; keeps the first/last point in place when FixStart/FixEnd, else tries every start.</summary>
        static List<int> NearestNeighbour(List<(double Lon, double Lat)?> pts, bool fixStart, bool fixEnd)
        {
            int n = pts.Count, end = fixEnd ? n - 1 : -1;
            List<int> best = null;
            double bestLength = double.MaxValue;
            foreach (int first in fixStart ? new[] { 0 } : Enumerable.Range(0, n).Where(i => i != end))
            {
                var order = new List<int> { first };
                var rest = Enumerable.Range(0, n).Where(i => i != first && i != end).ToList();
                double length = 0;
                while (rest.Count > 0)
                {
                    int last = order[order.Count - 1];
                    int next = rest.OrderBy(i => Geodesy.Distance(pts[last].Value, pts[i].Value)).First();
                    length += Geodesy.Distance(pts[last].Value, pts[next].Value);
                    order.Add(next);
                    rest.Remove(next);
                }
                if (end >= 0 && end != first)
                {
                    length += Geodesy.Distance(pts[order[order.Count - 1]].Value, pts[end].Value);
                    order.Add(end);
                }
                if (length < bestLength) { bestLength = length; best = order; }
            }
            return best;
        }

        static XElement Resp(XElement op, int code, params object[] content) =>
            new XElement(Ns + (op.Name.LocalName + "Response"), El(op.Name.LocalName + "Result", code), content);

        static XElement El(string name, object value) => new XElement(Ns + name, value);

        static XElement PntEl(double lon, double lat, string zero = null) =>
            new XElement(Ns + "Pnt", El("Lon", zero ?? Program.Num(lon)), El("Lat", zero ?? Program.Num(lat)));

        /// <summary>The request's parameter as it was sent (ref parameters come back unchanged), or nothing.</summary>
        static XElement Echo(XElement op, string name) =>
            Program.Child(op, name) is XElement e ? new XElement(e) : name == "NWInfo" ? new XElement(Ns + name) : null;

        static IEnumerable<XElement> Empties(params string[] names) => names.Select(n => new XElement(Ns + n));

        #endregion
    }
}
