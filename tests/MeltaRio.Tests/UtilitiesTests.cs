using System;
using System.IO;
using System.Linq;
using System.Text;
using ACT.Utilities.Crypto;
using ACT.Utilities.Distance;
using MeltaRio;
using Xunit;

namespace MeltaRio.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void PasswordEncryptionAsSettingsDoesItComesBackAndDiffersEachTime()
        {
            // Settings (which loads PresentationCore) encrypts its passwords this way: AES-256 with a fresh IV
            // mixed in at head and tail, then Base64.
            var key = new byte[32];
            var plain = Encoding.GetEncoding(932).GetBytes("パスワード123");
            var aes = new Aes(AesBit.Bit256, key);

            string Encrypt()
            {
                var iv = Aes.GenerateIv();
                return Convert.ToBase64String(IvMixer.Mix(aes.Encrypt(plain, iv), iv, MixType.IvHeadAndTail));
            }

            var first = Encrypt();
            Assert.NotEqual(first, Encrypt());

            var separated = IvMixer.Separate(Convert.FromBase64String(first), Aes.IvSize, MixType.IvHeadAndTail);
            Assert.Equal(plain, aes.Decrypt(separated.Item1, separated.Item2));
            Assert.Throws<ArgumentException>(() => new Aes(AesBit.Bit256, new byte[16]));
        }

        [Fact]
        public void ALongLabelIsCutToItsByteLimit()
        {
            // Map labels are cut to 255 Shift_JIS bytes, one character for each byte over; 300 full-width
            // characters are 600 bytes.
            var label = Utilities.TrimLabelString(new string('地', 300));
            Assert.EndsWith("...", label);
            Assert.InRange(Encoding.GetEncoding(932).GetByteCount(label), 3, 255);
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
