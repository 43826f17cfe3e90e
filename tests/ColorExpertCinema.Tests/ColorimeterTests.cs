/*
 * Checks the rules of ColorimeterParam. Each fact builds a parameter set with WithReference and
 * adds target modules by cabinet number. It then asserts either on the gains CalculateGain writes
 * back into the target Module objects, or on the target count and the Adjust collection.
 */
using ColorExpertCinema.Models;
using Xunit;

namespace ColorExpertCinema.Tests
{
    /// <summary>
    /// The colorimeter calibration's rules, as the colorimeter tab drives ColorimeterParam.
    /// </summary>
    public class ColorimeterTests
    {
        /// <summary>
        /// Expected gains are scaled from these reference values colour by colour. A target's gain
        /// is the reference gain times its adjusted level over the reference level, as the first
        /// fact's numbers show.
        /// </summary>
        private static ColorimeterParam WithReference(int cabinet, int moduleId)
        {
            var colorimeter = new ColorimeterParam();
            colorimeter.ReferenceCabinet = cabinet;
            colorimeter.ReferenceModule = new Module
            {
                moduleId = moduleId, gainR = 100, gainG = 80, gainB = 120, LVRed = 200, LVGreen = 400, LVBlue = 100
            };
            return colorimeter;
        }

        [Fact]
        public void TargetsGetReferenceGainsScaledByTheirLevels()
        {
            var colorimeter = WithReference(1, 0);
            var target = new Module { moduleId = 3 };
            colorimeter.AddTargetModule(2, target);
            // Red 181/200 of 100 rounds up, green 399/400 of 80 rounds down, blue twice 120 is
            // held to 127.
            colorimeter.SetAdjustedValues(181, 399, 200);

            colorimeter.CalculateGain();

            Assert.Equal(new[] { 91, 80, 127 }, new[] { target.gainR, target.gainG, target.gainB });
        }

        [Fact]
        public void NegativeLevelsAreHeldToZero()
        {
            var colorimeter = WithReference(1, 0);
            var target = new Module { moduleId = 3 };
            colorimeter.AddTargetModule(1, target);
            // Below zero these levels would give negative gains, but the fact expects 0 for every
            // colour instead.
            colorimeter.SetAdjustedValues(-10, -10, -10);

            colorimeter.CalculateGain();

            Assert.Equal(new[] { 0, 0, 0 }, new[] { target.gainR, target.gainG, target.gainB });
        }

        [Fact]
        public void ReferenceModuleIsNeverATarget()
        {
            var colorimeter = WithReference(1, 4);

            // The reference is matched by cabinet and module id together. Id 4 is skipped in
            // cabinet 1 but added in cabinet 2, and a second add of the same id there is not
            // counted again.
            colorimeter.AddTargetModule(1, new Module { moduleId = 4 });
            Assert.Equal(0, colorimeter.CountTargetModules());

            colorimeter.AddTargetModule(2, new Module { moduleId = 4 });
            colorimeter.AddTargetModule(2, new Module { moduleId = 4 });
            Assert.Equal(1, colorimeter.CountTargetModules());
        }

        [Fact]
        public void RemovingTheLastTargetDropsItsCabinet()
        {
            var colorimeter = WithReference(1, 0);
            colorimeter.AddTargetModule(2, new Module { moduleId = 5 });
            colorimeter.AddTargetModule(2, new Module { moduleId = 6 });

            colorimeter.RemoveModule(2, 5);
            // Adjust keeps one entry per cabinet, and that entry stays while any of its modules
            // remain.
            Assert.Single(colorimeter.Adjust);

            colorimeter.RemoveModule(2, 6);
            Assert.Empty(colorimeter.Adjust);
        }
    }
}
