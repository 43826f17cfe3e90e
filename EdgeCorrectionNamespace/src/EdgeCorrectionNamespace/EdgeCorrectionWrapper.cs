/*
 * Wraps one native object, held through an unmanaged pointer, so managed callers can run
 * edge-correction operations on cabinets and modules. The constructor obtains a 0xA00-byte
 * (2560-byte) block from Module1.@new and passes it to Module1.abj, whose result becomes the
 * stored pointer. Every public method passes that same pointer, unchanged and first, to one
 * Module1 function along with its own arguments, and returns that function's result where it has
 * one. No method checks the pointer, so any state carried between calls lives in the native
 * object.
 */
using System.Runtime.InteropServices;

namespace EdgeCorrectionNamespace
{
    public class EdgeCorrectionWrapper
    {
        /// <summary>
        /// Native object that every method forwards to; it stays null when Module1.@new returns
        /// null in the constructor.
        /// </summary>
        private unsafe EdgeCorrectionPort* mEdgeCorrectionPort;
        public unsafe EdgeCorrectionWrapper()
        {
            // The same 0xA00 size is passed to Module1.delete in the finally block, which releases
            // this block if construction fails.
            EdgeCorrectionPort* memory = (EdgeCorrectionPort*)Module1.@new(0xA00);
            // Both normal paths set this to true before leaving the try, including the early
            // return. It stays false only if Module1.abj throws, and then the finally block frees
            // the block instead of leaking it.
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    mEdgeCorrectionPort = Module1.abj(memory);
                    constructed = true;
                    return;
                }
                // On a null allocation there is nothing to free, so the flag still skips the
                // delete and the wrapper keeps a null pointer.
                constructed = true;
                mEdgeCorrectionPort = null;
            }
            finally
            {
                // The flag is false here only when an exception left the try before either
                // assignment, for example one thrown from Module1.abj.
                if (!constructed)
                {
                    Module1.delete(memory, 0xA00);
                }
            }
        }
        public unsafe void Init()
        {
            Module1.afp(mEdgeCorrectionPort);
        }
        public unsafe void ConnectUSB()
        {
            Module1.afm(mEdgeCorrectionPort);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenCabinetConnection()
        {
            return Module1.afo(mEdgeCorrectionPort);
        }
        /// <summary>
        /// ResetModuleCorrection, ImportWriteModuleCorrection and WriteModuleCorrection take the
        /// same arguments: cabinet, module, then the edges in the order top, bottom, left, right.
        /// Each forwards them to a different Module1 function.
        /// </summary>
        public unsafe void ResetModuleCorrection(int cabinet, int module, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            Module1.afs(mEdgeCorrectionPort, cabinet, module, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }
        public unsafe void ImportWriteModuleCorrection(int cabinet, int module, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            Module1.aft(mEdgeCorrectionPort, cabinet, module, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }
        public unsafe void WriteModuleCorrection(int cabinet, int module, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            Module1.afu(mEdgeCorrectionPort, cabinet, module, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }
        /// <summary>
        /// Cabinet-level counterpart that takes a cabinet id and the four edge values, with no
        /// module index.
        /// </summary>
        public unsafe void WriteCabinetCorrection(int cabinetId, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            Module1.afv(mEdgeCorrectionPort, cabinetId, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }
        /// <summary>
        /// cabinetEdge is forwarded as a raw int with no range check here, and the native int
        /// result is returned untouched.
        /// </summary>
        public unsafe int ReadCabinetEdge(int cabinetId, int cabinetEdge)
        {
            return Module1.afw(mEdgeCorrectionPort, cabinetId, cabinetEdge);
        }
        /// <summary>
        /// sideTBLR is passed through as given, so its meaning and valid range come only from
        /// Module1.afx.
        /// </summary>
        public unsafe int ReadModuleEdge(int cabinetID, int moduleID, int sideTBLR)
        {
            return Module1.afx(mEdgeCorrectionPort, cabinetID, moduleID, sideTBLR);
        }
        public unsafe void ShowEdgeCorrection([MarshalAs(UnmanagedType.U1)] bool isEnabled, [MarshalAs(UnmanagedType.U1)] bool isCabinetMode)
        {
            Module1.afy(mEdgeCorrectionPort, isEnabled, isCabinetMode);
        }
        /// <summary>
        /// Each of the seven single-colour pattern methods forwards percent as a double and returns
        /// the native int result unchanged.
        /// </summary>
        public unsafe int OnBPatternWhiteAny(double percent)
        {
            return Module1.agf(mEdgeCorrectionPort, percent);
        }
        public unsafe int OnBPatternRedAny(double percent)
        {
            return Module1.agg(mEdgeCorrectionPort, percent);
        }
        public unsafe int OnBPatternGreenAny(double percent)
        {
            return Module1.agh(mEdgeCorrectionPort, percent);
        }
        public unsafe int OnBPatternBlueAny(double percent)
        {
            return Module1.agi(mEdgeCorrectionPort, percent);
        }
        public unsafe int OnBPatternYellowAny(double percent)
        {
            return Module1.agj(mEdgeCorrectionPort, percent);
        }
        public unsafe int OnBPatternMagentaAny(double percent)
        {
            return Module1.agk(mEdgeCorrectionPort, percent);
        }
        public unsafe int OnBPatternCyanAny(double percent)
        {
            return Module1.agl(mEdgeCorrectionPort, percent);
        }
        /// <summary>
        /// Takes three separate int channel values instead of a percentage.
        /// </summary>
        public unsafe int OnBPatternAny50(int red, int green, int blue)
        {
            return Module1.agm(mEdgeCorrectionPort, red, green, blue);
        }
        public unsafe void OnBPatternBypass()
        {
            Module1.age(mEdgeCorrectionPort);
        }
        /// <summary>
        /// The four Preview methods share one argument order: mode flag, value, cabinet, module.
        /// Each side goes to its own Module1 function.
        /// </summary>
        public unsafe void PreviewTop([MarshalAs(UnmanagedType.U1)] bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            Module1.afz(mEdgeCorrectionPort, isCabinetMode, value, cabinetID, moduleID);
        }
        public unsafe void PreviewBottom([MarshalAs(UnmanagedType.U1)] bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            Module1.aga(mEdgeCorrectionPort, isCabinetMode, value, cabinetID, moduleID);
        }
        public unsafe void PreviewLeft([MarshalAs(UnmanagedType.U1)] bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            Module1.agb(mEdgeCorrectionPort, isCabinetMode, value, cabinetID, moduleID);
        }
        public unsafe void PreviewRight([MarshalAs(UnmanagedType.U1)] bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            Module1.agc(mEdgeCorrectionPort, isCabinetMode, value, cabinetID, moduleID);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ResetModule()
        {
            return Module1.afq(mEdgeCorrectionPort);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ResetCabinet(int AllEdges1_OuterEdges2, [MarshalAs(UnmanagedType.U1)] bool PixelPitch33_4K, [MarshalAs(UnmanagedType.U1)] bool allCabinets, int singleCabinetID)
        {
            return Module1.afr(mEdgeCorrectionPort, AllEdges1_OuterEdges2, PixelPitch33_4K, allCabinets, singleCabinetID);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckConnection()
        {
            return Module1.afn(mEdgeCorrectionPort);
        }
        public unsafe void OnTheFly()
        {
            Module1.agd(mEdgeCorrectionPort);
        }
    }
}
