// Stand-in for the native edge-correction and cabinet-mode ports (the C++/CLI module that the
// decompiler named Module1). The LED wall is a device and is not rebuilt here: this keeps a
// simulated wall in memory, so what is written is what is read back, per cabinet and module, and
// the display switches, test patterns and picture mode are kept as state.
using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// The native edge-correction port; the wrapper allocates 0xA00 bytes for it.
/// </summary>
internal struct EdgeCorrectionPort
{
    public bool Connected;
    public bool Initialized;
}

/// <summary>
/// The native cabinet-mode port that CabinetModeWrapper holds.
/// </summary>
internal struct CabinetModePort
{
    public bool Connected;
}

internal static unsafe class Module1
{
    private const int Cabinets = 288;
    private const int Modules = 24;
    /// <summary>
    /// The value of an edge that was never corrected; edge index 0 is top, 1 bottom, 2 left and 3
    /// right.
    /// </summary>
    private const int DefaultEdge = 16384;

    private static readonly int[,] cabinetEdges = new int[Cabinets, 4];
    private static readonly int[,,] moduleEdges = new int[Cabinets, Modules, 4];

    internal static bool ShowEdges;
    internal static bool ShowCabinetMode;
    internal static bool OnTheFlyMode;
    /// <summary>
    /// The test pattern shown: "Bypass", a colour name or "Any", with its level or RGB values.
    /// </summary>
    internal static string Pattern = "Bypass";
    internal static double PatternPercent;
    internal static int[] PatternRGB = new int[3];
    internal static string PreviewSide;
    internal static int PreviewValue;
    internal static int PictureMode = -1;
    internal static bool PictureModePitch25;
    internal static string PictureModeFile;

    static Module1()
    {
        for (int cab = 0; cab < Cabinets; cab++)
            ResetEdges(cab, true, true);
    }

    private static void ResetEdges(int cab, bool cabinet, bool modules)
    {
        for (int side = 0; side < 4; side++)
        {
            if (cabinet)
                cabinetEdges[cab, side] = DefaultEdge;
            for (int mod = 0; mod < Modules && modules; mod++)
                moduleEdges[cab, mod, side] = DefaultEdge;
        }
    }

    private static bool ValidCabinet(int cab) => cab >= 0 && cab < Cabinets;
    private static bool ValidModule(int cab, int mod) => ValidCabinet(cab) && mod >= 0 && mod < Modules;

    public static void* @new(uint size) => (void*)Marshal.AllocHGlobal((int)size);
    public static void delete(void* memory, uint size) => Marshal.FreeHGlobal((IntPtr)memory);

    /// <summary>Constructs the edge-correction port in the memory given.</summary>
    public static EdgeCorrectionPort* abj(EdgeCorrectionPort* memory)
    {
        *memory = new EdgeCorrectionPort();
        return memory;
    }

    /// <summary>Init.</summary>
    public static void afp(EdgeCorrectionPort* port)
    {
        port->Connected = true;
        port->Initialized = true;
    }

    /// <summary>ConnectUSB.</summary>
    public static void afm(EdgeCorrectionPort* port) => port->Connected = true;

    /// <summary>OpenCabinetConnection.</summary>
    public static bool afo(EdgeCorrectionPort* port) => port->Connected = true;

    /// <summary>CheckConnection.</summary>
    public static bool afn(EdgeCorrectionPort* port) => port->Connected;

    /// <summary>ResetModuleCorrection: each side marked (not -1) goes back to the default.</summary>
    public static void afs(EdgeCorrectionPort* port, int cab, int mod, int top, int bottom, int left, int right)
    {
        int[] sides = { top, bottom, left, right };
        for (int side = 0; side < 4 && ValidModule(cab, mod); side++)
        {
            if (sides[side] != -1)
                moduleEdges[cab, mod, side] = DefaultEdge;
        }
    }

    /// <summary>ImportWriteModuleCorrection: stores the absolute edges given.</summary>
    public static void aft(EdgeCorrectionPort* port, int cab, int mod, int top, int bottom, int left, int right)
        => WriteModuleEdges(cab, mod, false, top, bottom, left, right);

    /// <summary>WriteModuleCorrection: adds each offset to its side, so 0 leaves a side as it is.</summary>
    public static void afu(EdgeCorrectionPort* port, int cab, int mod, int top, int bottom, int left, int right)
        => WriteModuleEdges(cab, mod, true, top, bottom, left, right);

    private static void WriteModuleEdges(int cab, int mod, bool offsets, int top, int bottom, int left, int right)
    {
        int[] sides = { top, bottom, left, right };
        for (int side = 0; side < 4 && ValidModule(cab, mod); side++)
            moduleEdges[cab, mod, side] = (offsets ? moduleEdges[cab, mod, side] : 0) + sides[side];
    }

    /// <summary>WriteCabinetCorrection.</summary>
    public static void afv(EdgeCorrectionPort* port, int cab, int top, int bottom, int left, int right)
    {
        int[] sides = { top, bottom, left, right };
        for (int side = 0; side < 4 && ValidCabinet(cab); side++)
            cabinetEdges[cab, side] = sides[side];
    }

    /// <summary>ReadCabinetEdge.</summary>
    public static int afw(EdgeCorrectionPort* port, int cab, int edge)
        => ValidCabinet(cab) && edge >= 0 && edge < 4 ? cabinetEdges[cab, edge] : -1;

    /// <summary>ReadModuleEdge.</summary>
    public static int afx(EdgeCorrectionPort* port, int cab, int mod, int side)
        => ValidModule(cab, mod) && side >= 0 && side < 4 ? moduleEdges[cab, mod, side] : -1;

    /// <summary>ShowEdgeCorrection.</summary>
    public static void afy(EdgeCorrectionPort* port, bool isEnabled, bool isCabinetMode)
    {
        ShowEdges = isEnabled;
        ShowCabinetMode = isCabinetMode;
    }

    private static int ShowPattern(string pattern, double percent)
    {
        Pattern = pattern;
        PatternPercent = percent;
        return 1;
    }

    /// <summary>OnBPatternWhiteAny to OnBPatternCyanAny.</summary>
    public static int agf(EdgeCorrectionPort* port, double percent) => ShowPattern("White", percent);
    public static int agg(EdgeCorrectionPort* port, double percent) => ShowPattern("Red", percent);
    public static int agh(EdgeCorrectionPort* port, double percent) => ShowPattern("Green", percent);
    public static int agi(EdgeCorrectionPort* port, double percent) => ShowPattern("Blue", percent);
    public static int agj(EdgeCorrectionPort* port, double percent) => ShowPattern("Yellow", percent);
    public static int agk(EdgeCorrectionPort* port, double percent) => ShowPattern("Magenta", percent);
    public static int agl(EdgeCorrectionPort* port, double percent) => ShowPattern("Cyan", percent);

    /// <summary>OnBPatternAny50.</summary>
    public static int agm(EdgeCorrectionPort* port, int r, int g, int b)
    {
        PatternRGB = new[] { r, g, b };
        return ShowPattern("Any", 50);
    }

    /// <summary>OnBPatternBypass.</summary>
    public static void age(EdgeCorrectionPort* port) => ShowPattern("Bypass", 0);

    private static void Preview(string side, int value)
    {
        PreviewSide = side;
        PreviewValue = value;
    }

    /// <summary>PreviewTop, PreviewBottom, PreviewLeft and PreviewRight.</summary>
    public static void afz(EdgeCorrectionPort* port, bool isCabinetMode, int value, int cab, int mod) => Preview("Top", value);
    public static void aga(EdgeCorrectionPort* port, bool isCabinetMode, int value, int cab, int mod) => Preview("Bottom", value);
    public static void agb(EdgeCorrectionPort* port, bool isCabinetMode, int value, int cab, int mod) => Preview("Left", value);
    public static void agc(EdgeCorrectionPort* port, bool isCabinetMode, int value, int cab, int mod) => Preview("Right", value);

    /// <summary>ResetModule: every module edge of the wall goes back to the default.</summary>
    public static bool afq(EdgeCorrectionPort* port)
    {
        for (int cab = 0; cab < Cabinets; cab++)
            ResetEdges(cab, false, true);
        return true;
    }

    /// <summary>
    /// ResetCabinet: mode 1 resets the cabinet's edges and those of its modules, mode 2 only the
    /// cabinet's outer edges; allCabinets resets every cabinet.
    /// </summary>
    public static bool afr(EdgeCorrectionPort* port, int mode, bool pp33_4K, bool allCabinets, int cabId)
    {
        if (!allCabinets && !ValidCabinet(cabId))
            return false;
        for (int cab = 0; cab < Cabinets; cab++)
        {
            if (allCabinets || cab == cabId)
                ResetEdges(cab, true, mode == 1);
        }
        return true;
    }

    /// <summary>OnTheFly.</summary>
    public static void agd(EdgeCorrectionPort* port) => OnTheFlyMode = true;

    /// <summary>Constructs the cabinet-mode port in the memory given.</summary>
    public static CabinetModePort* agn(CabinetModePort* memory)
    {
        *memory = new CabinetModePort();
        return memory;
    }

    /// <summary>CabinetModeWrapper.OpenCabinetConnection.</summary>
    public static bool ago(CabinetModePort* port) => port->Connected = true;

    /// <summary>
    /// CabinetModeWrapper.DemoMode: shows the picture mode of the bin file at the NUL-terminated
    /// path; a file that does not exist is refused.
    /// </summary>
    public static bool agp(CabinetModePort* port, int mode, bool isPixel25, sbyte* path)
    {
        string file = new string(path);
        if (!File.Exists(file))
            return false;
        PictureMode = mode;
        PictureModePitch25 = isPixel25;
        PictureModeFile = file;
        return true;
    }
}
