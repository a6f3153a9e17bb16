using System;
using System.IO;
using System.Linq;
using ACT.Utilities.Distance;
using MeltaRio;
using Xunit;

namespace MeltaRio.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void SettingsSaveEncryptsPasswordsAndLoadRestoresThem()
        {
            var path = Path.GetTempFileName();
            try
            {
                // A file that isn't there gives the default settings.
                var settings = Settings.LoadJson(path + ".none");
                settings.User.Password = "パスワード123";
                settings.Proxy.Password = "proxy-pass";

                Assert.True(settings.Save(path));
                var first = File.ReadAllText(path);
                Assert.DoesNotContain("proxy-pass", first);
                Assert.Equal("パスワード123", settings.User.Password);

                Assert.True(settings.Save(path));
                Assert.NotEqual(first, File.ReadAllText(path));

                var loaded = Settings.LoadJson(path);
                Assert.Equal("パスワード123", loaded.User.Password);
                Assert.Equal("proxy-pass", loaded.Proxy.Password);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void VincentyGivesTheMeridianArcOfOneDegree()
        {
            // GRS80: the meridian arc from the equator to 1°N is 110574.389 m.
            var d = DistanceCalculator.GetDistanceByVincenty(new Grs80(), 135.0, 0.0, 135.0, 1.0);
            Assert.Equal(110574.389, d, 2);
            Assert.True(double.IsNaN(DistanceCalculator.GetDistanceByVincenty(new Grs80(), 181.0, 0.0, 135.0, 1.0)));
        }

        [Fact]
        public void DistanceCircleLiesAtTheGivenDistance()
        {
            var circle = DistanceCalculator.CreateDistanceCircle(new Grs80(), 139.7671, 35.6812, 5000.0);
            Assert.Equal(72, circle.Count);
            Assert.All(circle, p => Assert.InRange(
                DistanceCalculator.GetDistanceByVincenty(new Grs80(), 139.7671, 35.6812, p.Item1, p.Item2), 4999.9, 5000.1));
            Assert.Null(DistanceCalculator.CreateDistanceCircle(new Grs80(), 139.0, 85.0, 5000.0));
        }
    }
}
