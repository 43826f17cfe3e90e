/*
 * Wraps a native cabinet color correction object in managed methods. The constructor gets a native
 * handle, and every other method passes that handle and its own arguments to a matching native
 * function, returning that function's result unchanged. No method here checks the handle or the
 * arguments, so valid ranges and the meaning of returned codes come from the native side. All
 * methods share the one handle field, so the constructor must complete before any other call is
 * made.
 */
using System;
using System.Runtime.InteropServices;

namespace ColorCorrectionNamespace
{
    public partial class ColorCorrectionWrapper
    {

        //pointer to the native cabinet correction port
        IntPtr mCabinetCorrectionPort;

        /// <summary>
        /// Allocates 260 bytes of unmanaged memory and hands them to the native constructor, whose
        /// returned pointer becomes the handle for all later calls.
        /// </summary>
        public ColorCorrectionWrapper()
        {
            //Really important!! Memory Allocation + Reference for the native Correction Port
            IntPtr tempDataAllocator = Marshal.AllocHGlobal(260);
            // The try block guards only the native call, and the buffer is freed only in the
            // failure path.
            try
            {
                mCabinetCorrectionPort = CabinetCorrectionWrapper_new(tempDataAllocator);
            }
            catch
            {
                // Releases the buffer when the native constructor throws, so a failed construction
                // leaves this allocation behind.
                Marshal.FreeHGlobal(tempDataAllocator);
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the native failure and get no half-built object.
                throw;
            }
            
        }
        public void RegistryAddressMap()
        {
            CabinetCorrectionWrapper_RegistryAddressMap(mCabinetCorrectionPort);
        }
        public void CabinetSlaveAddressSet()
        {
            CabinetCorrectionWrapper_CabinetSlaveAddressSet(mCabinetCorrectionPort);
        }
        public void SendCabinetData(int addr, int data)
        {
            // The address and data pair is forwarded as given, with no range check on the managed
            // side.
            CabinetCorrectionWrapper_SendCabinetData(mCabinetCorrectionPort, addr, data);
        }

        public void DisplayColorCorrectionModule(Boolean displayModuleColorCorrection)
        {
            CabinetCorrectionWrapper_DisplayColorCorrectionModule(mCabinetCorrectionPort, displayModuleColorCorrection);
        }

        public void DisplayColorCorrection(Boolean displayColorCorrection)
        {
            CabinetCorrectionWrapper_DisplayColorCorrection(mCabinetCorrectionPort, displayColorCorrection);
        }

        public int ModuleCorrection(int cabinetID, int moduleID, int colorGainR, int colorGainG, int colorGainB)
        {
            // The native int result is returned without being interpreted here.
            return CabinetCorrectionWrapper_ModuleCorrection(mCabinetCorrectionPort, cabinetID, moduleID, colorGainR,
                colorGainG,colorGainB);
        }

        public int CabinetCorrection(int cabinetID, int colorGainR, int colorGainG, int colorGainB)
        {
            return CabinetCorrectionWrapper_CabinetCorrection(mCabinetCorrectionPort, cabinetID, colorGainR, colorGainG, colorGainB);

        }
        public int CabinetCorrectionPreview(int cabinetID, int colorGainR, int colorGainG, int colorGainB)
        {
            return CabinetCorrectionWrapper_CabinetCorrectionPreview(mCabinetCorrectionPort, cabinetID, colorGainR, colorGainG,colorGainB);
        }

        public void DisplayCabinetID(Boolean displayCabinetID)
        {
            CabinetCorrectionWrapper_DisplayCabinetID(mCabinetCorrectionPort, displayCabinetID);
        }
        public int ReadCabinetFlashdata()
        {
            return CabinetCorrectionWrapper_ReadCabinetFlashdata(mCabinetCorrectionPort);
        }
        public int WriteCabinetFlashData()
        {
            return CabinetCorrectionWrapper_WriteCabinetFlashData(mCabinetCorrectionPort);
        }
        public Boolean isCabinetConnectionOpen()
        {
            return CabinetCorrectionWrapper_isCabinetConnectionOpen(mCabinetCorrectionPort);
        }
        public void ConnectUSB()
        {
            CabinetCorrectionWrapper_ConnectUSB(mCabinetCorrectionPort);
        }
        public void DisplayChangesCC(Boolean isEnabled)
        {
            CabinetCorrectionWrapper_DisplayChangesCC(mCabinetCorrectionPort, isEnabled);
        }
        public int ReadModuleGain(int cabinetID, int moduleId, int color)
        {
            // The color selector is passed through as a plain int, so its encoding comes from the
            // native side.
            return CabinetCorrectionWrapper_ReadModuleGain(mCabinetCorrectionPort, cabinetID, moduleId, color);
        }
        public void DisplayRGBPixelCorrection(Boolean displayPixelCorrection)
        {
            CabinetCorrectionWrapper_DisplayRGBPixelCorrection(mCabinetCorrectionPort, displayPixelCorrection);
        }

        public Boolean ReadCabinetSN(int cabinet, int module)
        {
            return CabinetCorrectionWrapper_ReadCabinetSN(mCabinetCorrectionPort, cabinet, module);
        }
        public sbyte GetCabinetSNChar(int i)
        {
            // Returns one signed byte at index i from the native side, and the index is not
            // bounds-checked here.
            return CabinetCorrectionWrapper_GetCabinetSNChar(mCabinetCorrectionPort, i);
        }
        public Boolean WriteCabinetSN(int cabinet, int module)
        {
            return CabinetCorrectionWrapper_WriteCabinetSN(mCabinetCorrectionPort, cabinet, module);
        }
        public void SetCabinetSNChar(int i, int x)
        {
            // In an unchecked context the explicit sbyte cast keeps only the low 8 bits, so x =
            // 200 becomes -56 and x = 256 becomes 0.
            CabinetCorrectionWrapper_SetCabinetSNChar(mCabinetCorrectionPort, i, (sbyte)x);
        }
        public int ReadCabinetPC(int cabinet, int module)
        {
            return CabinetCorrectionWrapper_ReadCabinetPC(mCabinetCorrectionPort, cabinet, module);
        }
        public Boolean WriteCabinetPC(int cabinet, int module, int year, int month, int prodOrder )
        {
            // Year, month and production order are passed through unchanged, and the native
            // Boolean result is returned as is.
            return CabinetCorrectionWrapper_WriteCabinetPC(mCabinetCorrectionPort, cabinet, module, year, month, prodOrder);
        }


    }
}
