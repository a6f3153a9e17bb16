/*
 * Tests the text import and export of ULImpExp, and the separated-text, format and input-value
 * converters. Create builds a ULImpExp without running its constructor and sets the fields that
 * the text paths read. Call invokes a private method by reflection and unwraps
 * TargetInvocationException, so Assert.Throws sees the method's own exception. Each test writes a
 * temporary Shift-JIS file and deletes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using ACT.DCWS.Client;
using ACT.XlsBridge;
using Xunit;
using ModelFileType = MeltaRio.Models.FileType;

namespace MeltaRio.Tests
{
    public class ImportExportTests
    {
        /// <summary>
        /// Code page 932 is Shift-JIS; every test file is written in it.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding(932);

        // ULImpExp's constructor and its Window-taking entry points name WPF types, which Mono can't load: the
        // object is laid out with the constructor's own values and the text paths are called as PrivateImport
        // and PrivateExport call them.
        static ULImpExp Create(string path, ModelFileType format, int lonIndex)
        {
            // GetUninitializedObject runs no constructor, so every field the import and export
            // read must be set below; any field not set keeps its default.
            var ul = (ULImpExp)FormatterServices.GetUninitializedObject(typeof(ULImpExp));
            ul.FilePath = path;
            ul.Format = format;
            ul.TopHeader = true;
            ul.StartRecord = 1;
            ul.StartField = 1;
            ul.Quote = "\"";
            ul.TagIndex = 0;
            // The tag is column 0 and the latitude column 2, matching the header 名称,経度,緯度.
            // Longitude is a parameter so that a test can pass a column past the end.
            ul.LonIndex = lonIndex;
            ul.LatIndex = 2;
            ul.NodeIndex = ul.AddressIndex = ul.ZIPCodeIndex = ul.AddressCodeIndex = -1;
            ul.NewAddressIndex = ul.GeoLevelIndex = ul.LoadIndex = -1;
            ul.Field = new List<ACT.DCWS.Client.FieldInfo>();
            ul.Record = new List<UserLoc>();
            ul.CalcInfos = new List<CalcInfo>();
            return ul;
        }

        static void Call(ULImpExp ul, string name, params object[] args)
        {
            try
            {
                typeof(ULImpExp).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ul, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrowing the inner exception lets a test check the real type and message. The
                // throw resets that exception's stack trace.
                throw ex.InnerException;
            }
        }

        [Fact]
        public void CsvImportGivesRecordsAndTheirTextExportReadsBack()
        {
            var csv = Path.GetTempFileName();
            var tsv = Path.ChangeExtension(csv, ".tsv");
            try
            {
                // The first name holds a comma inside quotes, so the import must keep "本社,東京" as
                // one field.
                File.WriteAllText(csv, "名称,経度,緯度\r\n\"本社,東京\",139.7671,35.6812\r\n大阪,135.4959,34.7025\r\n", Sjis);
                var ul = Create(csv, ModelFileType.Csv, 1);
                Call(ul, "ImportTextFile", ",");

                Assert.Equal(new[] { "名称", "経度", "緯度" }, ul.Field.Select(f => f.Name));
                Assert.Equal(2, ul.Record.Count);
                Assert.Equal("本社,東京", ul.Record[0].Tag);
                Assert.Equal("139.7671", ul.Record[0].Lon);
                Assert.Equal("34.7025", ul.Record[1].Lat);

                // The same records are exported as TSV and read back with a tab separator. Tag,
                // Lon and Lat of each record must match in order.
                ul.FilePath = tsv;
                ul.Format = ModelFileType.Tsv;
                Call(ul, "PrivateExport");

                var back = Create(tsv, ModelFileType.Tsv, 1);
                Call(back, "ImportTextFile", "\t");
                Assert.Equal(ul.Record.Select(r => r.Tag + r.Lon + r.Lat), back.Record.Select(r => r.Tag + r.Lon + r.Lat));

                // Left at the constructor's empty quote, the export encloses in the import's default quote.
                ul.FilePath = csv;
                ul.Format = ModelFileType.Csv;
                ul.Quote = string.Empty;
                Call(ul, "PrivateExport");
                back = Create(csv, ModelFileType.Csv, 1);
                Call(back, "ImportTextFile", ",");
                // The comma survives the round trip only if the export enclosed the name in
                // quotes.
                Assert.Equal("本社,東京", back.Record[0].Tag);
            }
            finally
            {
                File.Delete(csv);
                File.Delete(tsv);
            }
        }

        [Fact]
        public void AnUnclosedQuoteInTheLastFieldIsImportedAsItStands()
        {
            var csv = Path.GetTempFileName();
            try
            {
                File.WriteAllText(csv, "名称,経度,緯度\r\n大阪,135.4959,\"34.7025\r\n", Sjis);
                var ul = Create(csv, ModelFileType.Csv, 1);
                // Such a line once sent the token correction into endless recursion: a thread with a small stack
                // ends it at once, so that it fails instead of hanging the run.
                var import = new System.Threading.Thread(() => Call(ul, "ImportTextFile", ","), 256 * 1024);
                import.Start();
                // Join returns false if the import thread is still running after 30 seconds.
                Assert.True(import.Join(TimeSpan.FromSeconds(30)));
                // The unmatched quote stays in the latitude text, and the line still yields
                // exactly one record.
                Assert.Equal("\"34.7025", Assert.Single(ul.Record).Lat);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void AnIndexPastTheColumnsIsRefused()
        {
            var csv = Path.GetTempFileName();
            try
            {
                File.WriteAllText(csv, "名称,経度,緯度\r\n本社,139.7671,35.6812\r\n", Sjis);
                // Longitude index 300 is past the three columns. The exception's message is the
                // program's InvalidIndex text.
                var ex = Assert.Throws<IndexOutOfRangeException>(() => Call(Create(csv, ModelFileType.Csv, 300), "ImportTextFile", ","));
                Assert.Equal(ACT.DCWS.Client.ErrorMessage.Get(ACT.DCWS.Client.ErrorCode.InvalidIndex), ex.Message);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void SeparatedTextKeepsQuotedFieldsBothWays()
        {
            // Three rows: one with a quoted comma, one with a quoted CRLF spanning two physical
            // lines, and a last row holding only "h".
            using (var reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("a,\"b,c\",d\r\n\"f\r\ng\"\r\nh"))))
            {
                // The result is a [row, column] array. Row 2 has a single field, so its column 1
                // is null.
                var values = SeparatedTextConverter.ConvertFromText(reader, ',', 100);
                Assert.Equal(3, values.GetLength(0));
                Assert.Equal("b,c", values[0, 1]);
                // The CRLF inside quotes comes back as Environment.NewLine.
                Assert.Equal("f" + Environment.NewLine + "g", values[1, 0]);
                Assert.Null(values[2, 1]);

                var text = new MemoryStream();
                using (var writer = new StreamWriter(text))
                {
                    Assert.True(SeparatedTextConverter.ConvertToText(values, ',', writer));
                }
                var nl = Environment.NewLine;
                // On export only the fields holding a comma or a line break are quoted; a and d
                // stay bare.
                Assert.StartsWith("a,\"b,c\",d" + nl + "\"f" + nl + "g\"", Encoding.UTF8.GetString(text.ToArray()));
            }
        }

        [Fact]
        public void FormatAndInputValueTextFollowTheirRules()
        {
            // The FONT line has a valid BOLD and an unparsable SIZE; the other lines are an
            // unknown kind and a cell with nothing after it. Only the FONT line yields a format,
            // and SIZE=x leaves Size at -1.
            var formats = FormatTextConverter.ConvertToCellFormat(new[] { "A1\tFONT\tBOLD=2\tSIZE=x", "B2\tUNKNOWN\tX=1", "C3" });
            var font = Assert.IsType<FontFormat>(Assert.Single(formats));
            Assert.Equal(BoolState.True, font.Bold);
            Assert.Equal(-1, font.Size);
            // An unknown key in a known kind makes the whole conversion return null, not just skip
            // the line.
            Assert.Null(FormatTextConverter.ConvertToCellFormat(new[] { "A1\tFONT\tNOSUCH=1" }));

            // Each line is split at its first '=' only. A quoted value goes on over the following
            // lines until its closing quote and joins them with Environment.NewLine.
            var values = InputValueTextConverter.ConvertToInputValue(new[] { "A1=x=y", "B2=\"multi", "line\"" }).ToList();
            Assert.Equal("x=y", values[0].Value);
            Assert.Equal("multi" + Environment.NewLine + "line", values[1].Value);
            // A line without '=' or a quote that never closes makes the whole input give null.
            Assert.Null(InputValueTextConverter.ConvertToInputValue(new[] { "no splitter" }));
            Assert.Null(InputValueTextConverter.ConvertToInputValue(new[] { "A1=\"open" }));
        }
    }
}
