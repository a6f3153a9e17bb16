/*
 * Round-trips documents through the zipped JSON files that Save writes and Load reads, and checks
 * a few fixed rules of Service that the calculations depend on. Each test writes a temp file and
 * deletes it in a finally block. The document tests replace the static Global.Settings before they
 * run. One test flips the datum after saving and still expects the load to succeed. Another
 * tampers with the saved header and expects Load to refuse the file.
 */
using System;
using System.IO;
using System.Text;
using Act.Dcws;
using MeltaRio.Models;
using MeltaRio.SerializeData;
using Xunit;

namespace MeltaRio.Tests
{
    public class DocumentTests
    {
        /// <summary>
        /// Builds a circle document with one centre record, saves it to a fresh temp file and
        /// returns the path; the caller owns the file and must delete it. It also resets
        /// Global.Settings to defaults.
        /// </summary>
        static string SaveCircleDocument()
        {
            // Settings.LoadJson needs PresentationCore; a plain Settings is enough for the documents.
            Global.Settings = new Settings();
            var doc = new CalcCircleDocument { Id = "d1", Name = "円" };
            doc.CcParam = new CcParam { AreaRange = 10 };
            var center = doc.CreateCenterRecord();
            center.Name = "本社";
            center.Lon = "139.7";
            center.Lat = "35.6";
            doc.AddCenterRecord(center);
            var path = Path.GetTempFileName();
            doc.Save(path, true);
            return path;
        }

        [Fact]
        public void ResultDocumentIsSavedAndLoadedBackAsLoadDocumentCommandReadsIt()
        {
            var path = SaveCircleDocument();
            try
            {
                // LoadDocumentCommand picks the document class by the saved type, then loads it.
                Assert.Equal((int)DocumentType.Circle, Utilities.ReadZipJson<BaseDocumentExp>(path, true).DocumentType);
                var loaded = new CalcCircleDocument { Id = "d2" };
                loaded.Load(path, true);
                Assert.Equal("円", loaded.Name);
                Assert.Equal("本社", Assert.Single(loaded.CenterRecords).Name);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ALocationListSavedInTheOtherDatumLoadsBeforeItsLayerIsMade()
        {
            // LoadDocumentCommand and LoadWorkspaceCommand load a document first and make its layer after.
            Global.Settings = new Settings { Datum = 0 };
            var doc = new DocumentManager().CreateDefaultLocationDocument();
            var path = Path.GetTempFileName();
            try
            {
                doc.Save(path, true);
                // Changing the datum after saving makes the file's datum differ from the current
                // setting, yet the load must still succeed.
                Global.Settings.Datum = 1;
                var loaded = new LocationDocument { Id = "d2" };
                loaded.Load(path, true);
                Assert.Equal("登録した地点", loaded.Name);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ValidationRefusesAFileWhoseTypeOrDatumIsWrong(bool wrongType)
        {
            var path = SaveCircleDocument();
            try
            {
                var exp = Utilities.ReadZipJson<CalcCircleExp>(path, true);
                // Each case corrupts exactly one header field: the type becomes Route, or the
                // datum becomes 5, which the test expects Load to reject.
                if (wrongType) { exp.DocumentType = (int)DocumentType.Route; } else { exp.Datum = 5; }
                Utilities.WriteZipJson(path, exp, true);
                // Assert.Throws matches the exact type, so Load must throw a plain Exception
                // rather than a subclass.
                Assert.Throws<Exception>(() => new CalcCircleDocument { Id = "d3" }.Load(path, true));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ServiceRulesThatTheCalculationsRestOn()
        {
            Assert.Equal(MapMode.Car, Service.GetRouteMapMode(new Road()));
            // A Road with no network info counts as car travel, while this NWID makes it walking.
            Assert.Equal(MapMode.Walker, Service.GetRouteMapMode(new Road(new DcService.NWInfo { NWID = new Guid("00000100-0000-0000-0000-000000000000") })));

            Assert.True(Service.CanSearchZipCode(AddressLevel.RegionSmall1));
            Assert.False(Service.CanSearchZipCode(AddressLevel.Prefecture));

            var note = new StringBuilder("ルート");
            // Only the car call with 1 appends the expressway note after a Japanese comma; the
            // walker call leaves the text unchanged.
            Service.AppendTransport(note, 1, MapMode.Car);
            Service.AppendTransport(note, 1, MapMode.Walker);
            Assert.Equal("ルート、高速道路使用", note.ToString());

            Assert.StartsWith("ネットワークが接続されていません。", Service.GetErrorMessage(ConnectionErrorType.Network));
            Assert.StartsWith("管理サーバへの接続に失敗しました。", Service.GetErrorMessage(ConnectionErrorType.ServerUrl));
            // A value outside the enum falls back to the generic error message.
            Assert.Equal("エラーが発生しました。", Service.GetErrorMessage((ConnectionErrorType)99));
        }
    }
}
