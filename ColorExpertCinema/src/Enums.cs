/*
 * Enumerations for colour channels, pixel pitch and resolution choices (with explicit,
 * non-consecutive values) and the tab currently selected.
 */
namespace ColorExpertCinema
{
    public enum Colors
    {
        Red, Green, Blue, 
    };

    public enum PixelPitchItems : int
    {
        PixelPitch2_5 = 0,
        PixelPitch3_3 = 2,
    }

    public enum ResolutionItems : int
    {
        Resolution_2K = 0,
        Resolution_4K = 2,
    }

    public enum SelectedTab : int
    {
        ColorCalibration,
        EdgeCorrection,
        ColorimeterCalibration
    };
}
