/*
 * Forwards colour-gain, display and identification calls to one ColorCorrectionWrapper owned by
 * the model. Most public methods call ConnectUSB before forwarding, so each of those calls runs
 * the connection step again instead of relying on earlier state; ReadCabinetSN, WriteCabinetSN,
 * ReadCabinetPC, WriteCabinetPC and DisplayChangesCC do not. Serial numbers pass through the
 * wrapper one character at a time, 15 per cabinet. Project codes pass as one packed integer that
 * is turned into text such as "23MAR-S005" and parsed back from that form on write. Both reads
 * retry on later modules when nothing usable comes back.
 */
using System;
using ColorCorrectionNamespace;
using System.Runtime.ExceptionServices;

namespace ColorExpertCinemaModel
{
    public class ColorCorrectionModel
    {
        private ColorCorrectionWrapper ColorCorrectionObject = new ColorCorrectionWrapper();


        public void ConnectUSB()
        {
            ColorCorrectionObject.ConnectUSB();
        }

        /// <summary>
        /// Calls the same wrapper method as DisplayCabinetRGB and passes the flag through
        /// unchanged.
        /// </summary>
        public void TogglePixelRGB(bool negatedValue)
        {
            ConnectUSB();
            ColorCorrectionObject.DisplayColorCorrection(negatedValue);
        }

        public void ApplyCabinetSettings(int cabinetID, int colorGainR, int colorGainG, int colorGainB)
        {
            ConnectUSB();

            ColorCorrectionObject.CabinetCorrection(cabinetID, colorGainR, colorGainG, colorGainB);
        }

        public void ApplyModuleSettings(int cabinetID, int moduleID,int colorGainR, int colorGainG, int colorGainB)
        {
            ConnectUSB();
            ColorCorrectionObject.ModuleCorrection(cabinetID, moduleID, colorGainR, colorGainG, colorGainB);
        }

        public int ReadModuleGain(int cabinetID, int moduleId, int color)
        {
            ConnectUSB();
            return ColorCorrectionObject.ReadModuleGain(cabinetID, moduleId, color);

        }
        public void DisplayCabinetID(bool yesNo)
        {
            ConnectUSB();
            ColorCorrectionObject.DisplayCabinetID(yesNo);
        }
        /// <summary>
        /// The attribute lets the empty catch also swallow corrupted-state exceptions, so the
        /// caller never sees a failure in connecting or displaying.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void DisplayModuleRGB(bool yesNo)
        {
            try
            {                
                ConnectUSB();
                ColorCorrectionObject.DisplayColorCorrectionModule(yesNo);                
            }
            catch
            {
            }
        }

        public void DisplayChangesCC(bool isEnabled)
        {
            ColorCorrectionObject.DisplayChangesCC(isEnabled);
        }
        public void DisplayCabinetRGB(bool YesNo)
        {
            ConnectUSB();            
            ColorCorrectionObject.DisplayColorCorrection(YesNo);
        }
        public void DisplayPixelRGB(bool isEnabled)
        {            
            ConnectUSB();
            ColorCorrectionObject.DisplayRGBPixelCorrection(isEnabled);
        }
        private void test()
        {
            ColorCorrectionObject.DisplayColorCorrectionModule(true);
        }
        /// <summary>
        /// Characters are fetched one at a time only after the wrapper's ReadCabinetSN succeeds, so
        /// a successful read always gives exactly 15 characters.
        /// </summary>
        public string ReadCabinetSN(int cabinet, int module = 0)
        {
            string res = String.Empty;

            if (ColorCorrectionObject.ReadCabinetSN(cabinet, module))
            {
                for (int i = 0; i < 15; i++)
                {
                    // GetCabinetSNChar may be called up to three times per position; a value of
                    // 0x0041 adds 'A', while 0 or 0xFFFF adds a space (32).
                    res += (char)(((UInt16)ColorCorrectionObject.GetCabinetSNChar(i) != 0 && (UInt16)ColorCorrectionObject.GetCabinetSNChar(i) != 0xFFFF) ? ((UInt16)ColorCorrectionObject.GetCabinetSNChar(i)) : 32);
                }
            }

            // A successful read is never empty, so this retry runs only when the wrapper read
            // fails; recursion tries modules up to 24 in turn, and if all of them fail the result
            // is an empty string.
            if (res == string.Empty && module < 24)
            {
                res = ReadCabinetSN(cabinet, module + 1);
            }

            return res;
        }

        public bool WriteCabinetSN(int cabinet, string serial, int module = 0)
        {
            // Serials shorter than 15 characters are rejected before anything is sent; longer ones
            // are cut to their first 15 characters.
            if (serial.Length < 15) return false;
            char[] msg = serial.ToCharArray();

            for (int i = 0; i < 15; i++)
            {
                ColorCorrectionObject.SetCabinetSNChar(i, msg[i]);
            }

            // Slot 15 holds a zero terminator after the 15 characters.
            ColorCorrectionObject.SetCabinetSNChar(15, 0);

            return ColorCorrectionObject.WriteCabinetSN(cabinet, module);
        }

        public string ReadCabinetPC(int cabinet, int module = 0)
        {
            string res = String.Empty;

            long ProjectCode = ColorCorrectionObject.ReadCabinetPC(cabinet, module);
            // Example: 0x17030005 gives year 23 (0x17), month 3 and count 5, which becomes
            // "23MAR-S005". A month outside 1 to 12 leaves the result empty and starts the retry
            // on the next module. A count above 999 prints with more digits, and the year is not
            // padded.
            long pcYear = (ProjectCode & 0xFF000000) >> 24;
            long pcMonth = (ProjectCode & 0x00FF0000) >> 16;
            long pcCount = (ProjectCode & 0x0000FFFF);

            string leadingZeros = pcCount.ToString().PadLeft(3, '0');
            string[] months = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

            if ((pcMonth > 0) && (pcMonth <= 12))
            {
                res = pcYear + months[pcMonth - 1] + "-S" + leadingZeros;
            }
            if (res == string.Empty && module < 24)
            {
                res = ReadCabinetPC(cabinet, module + 1);
            }
            return res;
        }

        public bool WriteCabinetPC(int cabinet, int module, string ProjectCode)
        {
            // The expected layout matches ReadCabinetPC output. For "23MAR-S005", the year 23
            // comes from positions 0-1, "MAR" from 2-4 and the count 5 from 7-9. Positions 5-6 are
            // not checked, and non-digit year or count text makes Int32.Parse throw.
            if (ProjectCode.Length != 10)
            {
                return false;
            }
            string[] months = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

            int year = Int32.Parse(ProjectCode.Substring(0, 2));
            // An unknown month abbreviation gives 0, since IndexOf returns -1, and is rejected;
            // the match is case-sensitive.
            int month = Array.IndexOf(months, ProjectCode.Substring(2, 3)) + 1;
            if (month == 0)
            {
                return false;
            }
            int count = Int32.Parse(ProjectCode.Substring(7, 3));

            return ColorCorrectionObject.WriteCabinetPC(cabinet, module, year, month, count);
        }
    }
}
