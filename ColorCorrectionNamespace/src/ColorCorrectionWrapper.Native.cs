/*
 * Declares the entry points of the native cabinet correction library that the rest of this partial
 * wrapper class calls. Each import uses the cdecl calling convention, and every function after the
 * constructor takes the port pointer it returns as its first argument. Bool parameters and results
 * are marshalled as one byte. Most calls return nothing or an int code. The serial number moves
 * one sbyte at a time through an index-based get and set pair, beside separate read and write
 * calls that take only a cabinet and a module.
 */
using System;
using System.Runtime.InteropServices;

namespace ColorCorrectionNamespace
{
    public partial class ColorCorrectionWrapper
    {
        //name of the native cabinet correction port library
        private const string CabinetCorrectionPort = "CabinetCorrectionPort";

        /// <summary>
        /// Takes a block of memory from the caller and returns the port pointer that every other
        /// import here expects.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CabinetCorrectionWrapper_new(IntPtr memory);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_RegistryAddressMap(IntPtr port);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_CabinetSlaveAddressSet(IntPtr port);

        /// <summary>
        /// Sends one int value to one int address on the port, with no result to check.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_SendCabinetData(IntPtr port, int addr, int data);

        /// <summary>
        /// U1 passes the bool as a single byte, where the platform default would be a four-byte
        /// Win32 BOOL.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_DisplayColorCorrectionModule(IntPtr port, [MarshalAs(UnmanagedType.U1)] bool isEnabled);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_DisplayColorCorrection(IntPtr port, [MarshalAs(UnmanagedType.U1)] bool isEnabled);

        /// <summary>
        /// Unlike the cabinet-wide variant, this one takes a module id next to the cabinet id, with
        /// one gain for each of R, G and B.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_ModuleCorrection(IntPtr port, int cabinetID, int moduleID, int colorGainR, int colorGainG, int colorGainB);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_CabinetCorrection(IntPtr port, int cabinetID, int colorGainR, int colorGainG, int colorGainB);

        /// <summary>
        /// Takes the same arguments as CabinetCorrection but is a separate native entry point.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_CabinetCorrectionPreview(IntPtr port, int cabinetID, int colorGainR, int colorGainG, int colorGainB);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_DisplayCabinetID(IntPtr port, [MarshalAs(UnmanagedType.U1)] bool isEnabled);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_ReadCabinetFlashdata(IntPtr port);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_WriteCabinetFlashData(IntPtr port);

        /// <summary>
        /// The result is read back as a single byte, for the same reason as the bool parameters.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool CabinetCorrectionWrapper_isCabinetConnectionOpen(IntPtr port);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_ConnectUSB(IntPtr port);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_DisplayChangesCC(IntPtr port, [MarshalAs(UnmanagedType.U1)] bool isEnabled);

        /// <summary>
        /// color selects which gain to read; the int that comes back is returned as it is, and no
        /// decoding happens on this side.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_ReadModuleGain(IntPtr port, int cabinetID, int moduleId, int color);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_DisplayRGBPixelCorrection(IntPtr port, [MarshalAs(UnmanagedType.U1)] bool isEnabled);

        /// <summary>
        /// Reads by cabinet and module, and the bool result reports success; the characters
        /// themselves come from GetCabinetSNChar.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool CabinetCorrectionWrapper_ReadCabinetSN(IntPtr port, int cabinet, int module);

        /// <summary>
        /// An sbyte matches a signed C char, so a byte above 127 arrives as a negative value.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern sbyte CabinetCorrectionWrapper_GetCabinetSNChar(IntPtr port, int i);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool CabinetCorrectionWrapper_WriteCabinetSN(IntPtr port, int cabinet, int module);

        /// <summary>
        /// Puts character x at index i; WriteCabinetSN takes no characters, only a cabinet and a
        /// module.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CabinetCorrectionWrapper_SetCabinetSNChar(IntPtr port, int i, sbyte x);

        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        private static extern int CabinetCorrectionWrapper_ReadCabinetPC(IntPtr port, int cabinet, int module);

        /// <summary>
        /// Year, month and production order go as separate ints, and the bool result reports
        /// whether the write succeeded.
        /// </summary>
        [DllImport(CabinetCorrectionPort, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool CabinetCorrectionWrapper_WriteCabinetPC(IntPtr port, int cabinet, int module, int year, int month, int prodOrder);
    }
}
