using System.Runtime.InteropServices;

namespace CabinetModeNamespace
{
    /// <summary>
    /// Holds one native cabinet-mode port for the whole lifetime of the object, made in the same
    /// way as the edge-correction port; every public method forwards to it.
    /// </summary>
    public class CabinetModeWrapper
    {
        private const uint CabinetModePortSize = 0x200;
        private unsafe CabinetModePort* mCabinetModePort;
        public unsafe CabinetModeWrapper()
        {
            CabinetModePort* memory = (CabinetModePort*)Module1.@new(CabinetModePortSize);
            // Stays false only if the native constructor throws; the raw memory is then released
            // here.
            bool constructed = false;
            try
            {
                mCabinetModePort = (memory != null) ? Module1.agn(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, CabinetModePortSize);
                }
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenCabinetConnection()
        {
            return Module1.ago(mCabinetModePort);
        }
        /// <summary>
        /// asciiPath must point to a NUL-terminated ASCII path of the mode's bin file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DemoMode(int mode, [MarshalAs(UnmanagedType.U1)] bool isPixel25, sbyte* asciiPath)
        {
            return Module1.agp(mCabinetModePort, mode, isPixel25, asciiPath);
        }
    }
}
