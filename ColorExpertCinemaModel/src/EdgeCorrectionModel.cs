/*
 * Forwards edge-correction work to one EdgeCorrectionWrapper owned by the model: solid-colour test
 * patterns, edge values read and written per cabinet or per module, previews of single edges, and
 * cabinet resets. Init and ConnectUSB set up the wrapper and its connection, and no other method
 * here opens the connection itself. ApplyBypass, ShowEdge, Init, isCabinetConnectionOpen and
 * PreviewTop catch every exception and turn it into a silent return or false. The remaining calls
 * let wrapper exceptions reach the caller.
 */
using EdgeCorrectionNamespace;
using System.Runtime.ExceptionServices;

namespace ColorExpertCinemaModel
{
    public class EdgeCorrectionModel
    {
        private EdgeCorrectionWrapper EdgeCorrectionObject = new EdgeCorrectionWrapper();

        /// <summary>
        /// The percent value is forwarded unchanged; as with the other pattern methods, no range
        /// check happens here.
        /// </summary>
        public void ApplyPatternWhite(double percent)
        {
            EdgeCorrectionObject.OnBPatternWhiteAny(percent);
        }

        public void ApplyPatternRed(double percent)
        {
            EdgeCorrectionObject.OnBPatternRedAny(percent);
        }

        public void ApplyPatternGreen(double percent)
        {
            EdgeCorrectionObject.OnBPatternGreenAny(percent);
        }

        public void ApplyPatternBlue(double percent)
        {
            EdgeCorrectionObject.OnBPatternBlueAny(percent);
        }

        public void ApplyPatternCyan(double percent)
        {
            EdgeCorrectionObject.OnBPatternCyanAny(percent);
        }

        public void ApplyPatternMagenta(double percent)
        {
            EdgeCorrectionObject.OnBPatternMagentaAny(percent);
        }

        public void ApplyPatternYellow(double percent)
        {
            EdgeCorrectionObject.OnBPatternYellowAny(percent);
        }

        /// <summary>
        /// The three channel values are passed straight to the wrapper without clamping or
        /// validation.
        /// </summary>
        public void AnyColor(int red, int green, int blue)
        {
            EdgeCorrectionObject.OnBPatternAny50(red, green, blue);
        }
        /// <summary>
        /// Any exception from the bypass is swallowed, including the corrupted-state ones the
        /// attribute allows, so this call cannot report failure.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void ApplyBypass()
        {
            try
            {
               EdgeCorrectionObject.OnBPatternBypass();
            }
            catch
            {

            }
           
        }
        /// <summary>
        /// Failures are swallowed the same way as in ApplyBypass, so showing or hiding edges gives
        /// no error to the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void ShowEdge(bool YesOrNo, bool cabinetMode)
        {
            try
            {
                EdgeCorrectionObject.ShowEdgeCorrection(YesOrNo, cabinetMode);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Any exception during initialization is caught and false is returned, so a caller can
        /// tell that later calls would run on an uninitialized wrapper.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public bool Init()
        {
            try
            {
                EdgeCorrectionObject.Init();                
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the wrapper's result directly, so false means the connection was not opened;
        /// unlike Init, exceptions are not caught here.
        /// </summary>
        public bool ConnectUSB()
        {
            return EdgeCorrectionObject.OpenCabinetConnection();
        }

        /// <summary>
        /// Edge values come in top, bottom, left, right order and are forwarded without validation;
        /// the import and write variants below take the same arguments in the same order.
        /// </summary>
        public void ResetModuleCorrection(int cabinet, int module, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            EdgeCorrectionObject.ResetModuleCorrection(cabinet, module, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }

        public void ImportWriteModuleCorrection(int cabinet, int module, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            EdgeCorrectionObject.ImportWriteModuleCorrection(cabinet, module, edgeTop, edgeBottom, edgeLeft, edgeRight);
        } 

        public void WriteModuleCorrection(int cabinet, int module, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            EdgeCorrectionObject.WriteModuleCorrection(cabinet, module, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }

        public void WriteCabinetCorrection(int cabinetId, int edgeTop, int edgeBottom, int edgeLeft, int edgeRight)
        {
            EdgeCorrectionObject.WriteCabinetCorrection(cabinetId, edgeTop, edgeBottom, edgeLeft, edgeRight);
        }  

        /// <summary>
        /// The edge selector is passed to the wrapper as is, and its result is returned unchanged;
        /// ReadModuleEdge works the same way with an extra module argument.
        /// </summary>
        public int ReadCabinetEdge(int cabinetId, int cabinetEdge)
        {
            return EdgeCorrectionObject.ReadCabinetEdge(cabinetId, cabinetEdge);
        }

        public int ReadModuleEdge(int cabinetId, int ModuleId, int edgeT0_B1_L2_R3)
        {
            return EdgeCorrectionObject.ReadModuleEdge(cabinetId, ModuleId, edgeT0_B1_L2_R3);
        }
        /// <summary>
        /// Any exception raised while checking is reported as a closed connection instead of
        /// reaching the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public bool isCabinetConnectionOpen()
        {
            try
            {
                return EdgeCorrectionObject.CheckConnection();
            }catch
            {
                return false;
            }
        }
       
        /// <summary>
        /// All four arguments are forwarded unchanged, and the wrapper's success flag is returned.
        /// </summary>
        public bool ResetCabinet(int AllEdges1_OuterEdges2, bool PixelPitch33_4K, bool allCabinets, int singleCabinetID)
        {
            return EdgeCorrectionObject.ResetCabinet(AllEdges1_OuterEdges2, PixelPitch33_4K, allCabinets, singleCabinetID);
        }

        /// <summary>
        /// PreviewLeft, PreviewRight and PreviewBottom let wrapper exceptions reach the caller;
        /// only PreviewTop swallows them.
        /// </summary>
        public void PreviewLeft(bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            EdgeCorrectionObject.PreviewLeft(isCabinetMode, value, cabinetID, moduleID);
        }
    
        public void PreviewRight(bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            EdgeCorrectionObject.PreviewRight(isCabinetMode, value, cabinetID, moduleID);
        }

        [HandleProcessCorruptedStateExceptions]
        public void PreviewTop(bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            try
            {
                EdgeCorrectionObject.PreviewTop(isCabinetMode, value, cabinetID, moduleID);
            }
            catch
            {
            }
        }

        public void PreviewBottom(bool isCabinetMode, int value, int cabinetID, int moduleID)
        {
            EdgeCorrectionObject.PreviewBottom(isCabinetMode, value, cabinetID, moduleID);
        }
        private void Test()
        {
            EdgeCorrectionObject.Init();
        }
    }
}
