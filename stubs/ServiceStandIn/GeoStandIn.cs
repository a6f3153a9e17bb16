// Stand-in for the geocoding service BRAVEVIO: not the real server. InvokeService answers SEARCHADDRESS,
// SEARCHZIP, SEARCHADDRESSCODE, ENUMLOWERADDRESSBYCODE and ENUMADDRESSBYZIP from the small address table
// addresses.tsv shipped beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ServiceStandIn
{
    public static class GeoStandIn
    {
        public static readonly XNamespace Ns = "http://distcalc.example/GCWS";

        /// <summary>Code lengths of the levels 1 (prefecture), 2 (city), 8 (town), 16 (block), 32 (house).</summary>
        static readonly int[] CodeLengths = { 2, 5, 11, 16, 20 };
        static readonly int[] Levels = { 1, 2, 8, 16, 32 };

        class Entry
        {
            public string Code, Name, Zip, Lon, Lat, Address, AddressWithoutPref;
            public int Level => Levels[Array.IndexOf(CodeLengths, Code.Length)];
        }

        static List<Entry> table_ = new List<Entry>();

        /// <summary>Reads the table (code, name, zip, lon, lat; tab-separated; '#' starts a comment line).</summary>
        public static void Load(string path)
        {
            var entries = File.ReadAllLines(path, Encoding.UTF8)
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split('\t'))
                .Select(f => new Entry { Code = f[0], Name = f[1], Zip = f[2], Lon = f[3], Lat = f[4] })
                .Where(e => CodeLengths.Contains(e.Code.Length)).OrderBy(e => e.Code, StringComparer.Ordinal).ToList();
            foreach (var e in entries)
            {
                var path_ = CodeLengths.Where(n => n <= e.Code.Length)
                    .Select(n => entries.FirstOrDefault(p => p.Code == e.Code.Substring(0, n))?.Name ?? "").ToList();
                e.Address = string.Concat(path_);
                e.AddressWithoutPref = string.Concat(path_.Skip(1));
            }
            table_ = entries;
        }

        public static XElement Handle(XElement op)
        {
            if (op.Name.LocalName != "InvokeService")
                throw new SoapFault($"スタンドインは {op.Name.LocalName} に対応していません。");
            var cmd = Program.Child(op, "GCWSGeoCommand") ?? throw new SoapFault("GCWSGeoCommand がありません。", true);
            var param = Program.Child(cmd, "Param");
            var items = Program.Child(cmd, "GeoItems")?.Elements().ToList() ?? new List<XElement>();
            int maxLevel = Program.Int(param, "AddressLevel");
            string enumString = Program.Val(param, "SearchEnumString") ?? "";
            string command = Program.Val(cmd, "Command") ?? "";

            IEnumerable<XElement> results;
            switch (command)
            {
                case "SEARCHADDRESS":
                    results = items.Select(i => Item(i, SearchAddress(Normalize(Program.Val(i, "SearchString")), maxLevel, out var rest), rest));
                    break;
                case "SEARCHZIP":
                    results = items.Select(i => Item(i, table_.FirstOrDefault(e => e.Zip != "" && e.Zip == Digits(Program.Val(i, "SearchString"))), ""));
                    break;
                case "SEARCHADDRESSCODE":
                    results = items.Select(i => Item(i, table_.FirstOrDefault(e => e.Code == Program.Val(i, "SearchString")), ""));
                    break;
                case "ENUMLOWERADDRESSBYCODE":
                    int next = CodeLengths.FirstOrDefault(n => n > enumString.Length);
                    results = table_.Where(e => e.Code.Length == next && e.Code.StartsWith(enumString, StringComparison.Ordinal))
                        .Select(e => Item(null, e, "", enumString));
                    break;
                case "ENUMADDRESSBYZIP":
                    results = table_.Where(e => e.Zip != "" && e.Zip == Digits(enumString)).Select(e => Item(null, e, "", enumString));
                    break;
                default:
                    return Response(cmd, false, $"スタンドインはコマンド {command} に対応していません。", Program.Child(cmd, "GeoItems"));
            }
            return Response(cmd, true, "", new XElement(Ns + "GeoItems", results));
        }

        /// <summary>The deepest entry whose address (with or without the prefecture) begins the text, up to maxLevel.</summary>
        static Entry SearchAddress(string text, int maxLevel, out string rest)
        {
            var hit = table_.Where(e => maxLevel <= 0 || e.Level <= maxLevel)
                .Where(e => text.StartsWith(e.Address, StringComparison.Ordinal)
                    || (e.Level > 1 && text.StartsWith(e.AddressWithoutPref, StringComparison.Ordinal)))
                .OrderByDescending(e => e.Code.Length).FirstOrDefault();
            rest = hit == null ? text
                : text.Substring(text.StartsWith(hit.Address, StringComparison.Ordinal) ? hit.Address.Length : hit.AddressWithoutPref.Length);
            return hit;
        }

        /// <summary>A GeoItem for a hit (or the empty form when none), keeping the request's SearchString and Tag.</summary>
        static XElement Item(XElement request, Entry e, string rest, string searchString = null)
        {
            var item = new XElement(Ns + "GeoItem",
                El("SearchString", searchString ?? Program.Val(request, "SearchString") ?? ""),
                El("ResultLevel", e?.Level ?? 0), El("ResultCode", e?.Code ?? ""),
                El("ResultAddress", e?.Address ?? ""), El("ResultRestAddress", rest),
                El("ResultZip", e?.Zip ?? ""), El("Lon", e?.Lon ?? ""), El("Lat", e?.Lat ?? ""));
            if (Program.Val(request, "Tag") is string tag) item.Add(El("Tag", tag));
            return item;
        }

        /// <summary>The command as it was sent, with ResultMessage and GeoItems replaced.</summary>
        static XElement Response(XElement cmd, bool ok, string message, XElement geoItems)
        {
            var copy = new XElement(Ns + "GCWSGeoCommand",
                El("Command", Program.Val(cmd, "Command")), El("ResultMessage", message),
                Program.Child(cmd, "Environ"), Program.Child(cmd, "Param"),
                geoItems ?? new XElement(Ns + "GeoItems"), Program.Child(cmd, "GeoInfo"));
            return new XElement(Ns + "InvokeServiceResponse", El("InvokeServiceResult", ok ? "true" : "false"), copy);
        }

        static XElement El(string name, object value) => new XElement(Ns + name, value);

        /// <summary>Drops spaces and turns full-width ASCII (digits, letters, '-') into half-width.</summary>
        static string Normalize(string s) =>
            new string((s ?? "").Where(c => !char.IsWhiteSpace(c))
                .Select(c => c >= '\uFF01' && c <= '\uFF5E' ? (char)(c - 0xFEE0) : c).ToArray());

        static string Digits(string s) => new string(Normalize(s).Where(char.IsDigit).ToArray());
    }
}
