/*
 * Exercises ColorCorrectionModel, EdgeCorrectionModel and CabinetModeModel as the app calls them.
 * The colour facts write gains and decode ReadModuleGain's packed reading with Gains. The
 * serial-number and project-code facts check that refused writes return false and leave the stored
 * text unchanged. The edge facts compare against a base of 16384. The picture-mode fact reads
 * Module1's static fields after DemoMode.
 */
using System.IO;
using ColorExpertCinemaModel;
using Xunit;

namespace ColorExpertCinema.Tests
{
    /// <summary>
    /// The jobs of the three libraries, through the model classes as the app calls them, on the
    /// wall stand-in. Each test uses cabinets of its own, since the wall is shared.
    /// </summary>
    public class WallTests
    {
        // Decodes a packed RRRGGGBBB reading the way LoadModuleColor does.
        private static int[] Gains(int reading)
        {
            // Each channel takes three decimal digits and carries 100 added to its gain. For
            // example, 112134156 splits into 112, 134 and 156, which gives gains of 12, 34 and 56.
            int r = reading / 1000000;
            int g = (reading - r * 1000000) / 1000;
            int b = reading - r * 1000000 - g * 1000;
            return new[] { r - 100, g - 100, b - 100 };
        }

        [Fact]
        public void CabinetColourReachesEveryModuleOfThatCabinet()
        {
            var model = new ColorCorrectionModel();
            model.ApplyCabinetSettings(10, 12, 34, 56);

            // Every module index from 0 to 23 is expected to report the cabinet's gains.
            for (int module = 0; module < 24; module++)
                Assert.Equal(new[] { 12, 34, 56 }, Gains(model.ReadModuleGain(10, module, 0)));
        }

        [Fact]
        public void ModuleColourChangesThatModuleAndLeavesItsNeighbour()
        {
            var model = new ColorCorrectionModel();
            // The neighbour is read before the write, so the check holds whatever gain that module
            // started with.
            int[] before = Gains(model.ReadModuleGain(11, 6, 0));

            model.ApplyModuleSettings(11, 5, 1, 2, 3);

            Assert.Equal(new[] { 1, 2, 3 }, Gains(model.ReadModuleGain(11, 5, 0)));
            Assert.Equal(before, Gains(model.ReadModuleGain(11, 6, 0)));
        }

        [Fact]
        public void SerialNumberIsWrittenAndReadBack()
        {
            var model = new ColorCorrectionModel();

            Assert.True(model.WriteCabinetSN(20, "SN0123456789ABC"));
            Assert.Equal("SN0123456789ABC", model.ReadCabinetSN(20));
            // A five-character number is refused, and a cabinet that was never written reads back
            // as an empty string.
            Assert.False(model.WriteCabinetSN(21, "SHORT"));
            Assert.Equal("", model.ReadCabinetSN(21));
        }

        [Fact]
        public void ProjectCodeIsWrittenAndReadBack()
        {
            var model = new ColorCorrectionModel();

            Assert.True(model.WriteCabinetPC(30, 0, "24MAR-S007"));
            Assert.Equal("24MAR-S007", model.ReadCabinetPC(30));
            // One character more than the accepted ten-character code makes the write fail.
            Assert.False(model.WriteCabinetPC(31, 0, "24MAR-S0071"));
            Assert.Equal("", model.ReadCabinetPC(31));
            // An unknown month leaves the code that the cabinet holds.
            Assert.False(model.WriteCabinetPC(30, 0, "24mar-S008"));
            Assert.Equal("24MAR-S007", model.ReadCabinetPC(30));
        }

        [Fact]
        public void CabinetEdgesAreWrittenReadAndReset()
        {
            var model = new EdgeCorrectionModel();
            model.WriteCabinetCorrection(40, 100, 200, 300, 400);

            Assert.Equal(100, model.ReadCabinetEdge(40, 0));
            Assert.Equal(200, model.ReadCabinetEdge(40, 1));
            Assert.Equal(300, model.ReadCabinetEdge(40, 2));
            Assert.Equal(400, model.ReadCabinetEdge(40, 3));

            // Reset returns all four edges to 16384, the same value module edges start from in the
            // next fact.
            Assert.True(model.ResetCabinet(1, false, false, 40));
            for (int edge = 0; edge < 4; edge++)
                Assert.Equal(16384, model.ReadCabinetEdge(40, edge));
        }

        [Fact]
        public void ModuleEdgeOffsetsAreAddedAndImportedEdgesStored()
        {
            var model = new EdgeCorrectionModel();
            // These values are offsets: 50 on edge 0 gives 16434, -100 on edge 2 gives 16284, and
            // zeros keep 16384.
            model.WriteModuleCorrection(41, 7, 50, 0, -100, 0);

            Assert.Equal(new[] { 16434, 16384, 16284, 16384 },
                new[] { model.ReadModuleEdge(41, 7, 0), model.ReadModuleEdge(41, 7, 1), model.ReadModuleEdge(41, 7, 2), model.ReadModuleEdge(41, 7, 3) });

            // Imported values replace the edges outright instead of being added to 16384.
            model.ImportWriteModuleCorrection(41, 7, 11, 22, 33, 44);

            Assert.Equal(new[] { 11, 22, 33, 44 },
                new[] { model.ReadModuleEdge(41, 7, 0), model.ReadModuleEdge(41, 7, 1), model.ReadModuleEdge(41, 7, 2), model.ReadModuleEdge(41, 7, 3) });
        }

        [Fact]
        public void PictureModeIsShownFromItsBinFile()
        {
            // GetTempFileName creates an empty file, so the path exists when DemoMode records it,
            // and the file is deleted at the end.
            string binFile = Path.GetTempFileName();
            new CabinetModeModel().DemoMode(3, false, binFile);

            Assert.Equal(3, Module1.PictureMode);
            Assert.False(Module1.PictureModePitch25);
            Assert.Equal(binFile, Module1.PictureModeFile);
            File.Delete(binFile);
        }
    }
}
