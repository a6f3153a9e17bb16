/*
 * Checks that a polygon style holder keeps its line and fill values through a JSON round trip, and
 * that an icon style clone stays apart from its source.
 */
using System.Text.Json;
using ACT.ActMapIxtador;
using MeltaRio.Models;
using Xunit;

namespace MeltaRio.Tests
{
    public class MapStyleTests
    {
        [Fact]
        public void StyleHoldersBringTheLibrarysStylesBackFromTheirSavedFormAndCloneThem()
        {
            // Documents and settings save the styles through these holders; the map library gets their structs.
            var holder = new PolygonStyleHolder
            {
                LineStyle = new LineStyle { type = 1, width = 3, color = 0x0000FF },
                FillStyle = new FillStyle { type = 2, foreColor = 0x00FF00, backColor = 0xFFFFFF },
            };
            // Both directions use Global.JsonOption, so what is read back matches what was
            // written.
            var json = JsonSerializer.Serialize(holder, Global.JsonOption);
            var loaded = JsonSerializer.Deserialize<PolygonStyleHolder>(json, Global.JsonOption);
            Assert.Equal(3, loaded.LineStyle.width);
            Assert.Equal(0x0000FFu, loaded.LineStyle.color);
            Assert.Equal(0x00FF00u, loaded.FillStyle.foreColor);

            var icon = new IconStyleHolder { Size = 16, Character = 0x10041 };
            var clone = IconStyleHolder.CreateClone(icon);
            // Resizing the source after cloning must not reach the clone, which still reports 16.
            icon.Size = 24;
            Assert.Equal(16, clone.Style.size);
            // The struct is expected to hold only 0x41, the low byte of 0x10041.
            Assert.Equal(0x41, clone.Style.character);
        }
    }
}
