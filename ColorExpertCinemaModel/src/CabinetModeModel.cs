using CabinetModeNamespace;
using System.Text;

namespace ColorExpertCinemaModel
{
    public class CabinetModeModel
    {
        private CabinetModeWrapper _cabinetMode = new CabinetModeWrapper();
        
        public void ConnectUSB()
        {            

            _cabinetMode.OpenCabinetConnection();
        }

        /// <summary>
        /// The path is encoded as ASCII, so non-ASCII characters become '?'. A terminating zero
        /// byte is appended; the buffer is pinned only for the duration of the call.
        /// </summary>
        public unsafe void DemoMode(int mode, bool isPixel25, string filePath)
        {
            byte[] buffer = Encoding.ASCII.GetBytes(filePath + "\0");
            fixed (byte* p = buffer)
            {
               _cabinetMode.DemoMode(mode, isPixel25, (sbyte*)p);    
            }
        }
    }
}
