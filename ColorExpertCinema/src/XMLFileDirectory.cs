using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using ColorExpertCinemaModel;
using Microsoft.Win32;

namespace ColorExpertCinema
{
    /// <summary>
    /// Asks for the import or export options and the XML file, then has xmlFileOptions read or
    /// write the wall's data.
    /// </summary>
    public class XMLFileDirectory
    {
        private const string XMLFileFilter = "XML file (*.xml)|*.xml";

        public Window Owner { get; set; }

        /// <summary>
        /// Reads every cabinet of the chosen range from the wall and writes the chosen data to a
        /// file. projectCode is the highest cabinet id of the wall.
        /// </summary>
        public void ExportSettingsToFile(int projectCode)
        {
            xmlFileOptions options = new xmlFileOptions(false);
            options.Owner = Owner;
            options.projectCode = projectCode;
            SaveFileDialog fileSave = new SaveFileDialog();
            fileSave.Filter = XMLFileFilter;
            fileSave.Title = "Export";
            if (options.ShowDialog() != true || fileSave.ShowDialog(Owner) != true)
                return;

            string range = options.txtRange.Text;
            int[] startEndRange = range != string.Empty ? options.GetRange(range) : new int[] { 0, projectCode };
            int cabinetCount = startEndRange[1] - startEndRange[0] + 1;
            List<Cabinet> cabinets = new List<Cabinet>();
            ProgressBar.StartTask(Owner, delegate (object sender, DoWorkEventArgs args)
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                ColorCorrectionModel colorCorrection = new ColorCorrectionModel();
                EdgeCorrectionModel edgeCorrection = new EdgeCorrectionModel();
                colorCorrection.ConnectUSB();
                edgeCorrection.ConnectUSB();
                for (int cabinetId = startEndRange[0]; cabinetId <= startEndRange[1]; cabinetId++)
                {
                    if (worker.CancellationPending)
                        return;
                    cabinets.Add(ReadCabinet(colorCorrection, edgeCorrection, cabinetId));
                    worker.ReportProgress(cabinets.Count);
                }
            }, cabinetCount);
            // A cancelled or failed read leaves cabinets out, and nothing is written then.
            if (cabinets.Count < cabinetCount)
                return;

            options.ExportToXML(cabinets, fileSave.FileName, range, options.chkProjectCode.IsChecked, projectCode,
                options.chkColorCorrection.IsChecked, options.chkEdgeCorrection.IsChecked,
                options.chkColorimeterCalibration.IsChecked, options.chkCabinetSerialNumber.IsChecked,
                options.chkProjectCode.IsChecked);
        }

        /// <summary>
        /// Returns the cabinets read from the chosen file, or an empty list when either dialog is
        /// cancelled.
        /// </summary>
        public List<Cabinet> ImportSettingsFromFile()
        {
            xmlFileOptions options = new xmlFileOptions(true);
            options.Owner = Owner;
            OpenFileDialog fileOpen = new OpenFileDialog();
            fileOpen.Filter = XMLFileFilter;
            fileOpen.Title = "Import";
            if (options.ShowDialog() != true || fileOpen.ShowDialog(Owner) != true)
                return new List<Cabinet>();

            return options.ImportFromXML(fileOpen.FileName, options.txtRange.Text, options.chkCabinetId.IsChecked,
                options.chkProjectCode.IsChecked, options.chkColorCorrection.IsChecked,
                options.chkEdgeCorrection.IsChecked, options.chkColorimeterCalibration.IsChecked,
                options.chkCabinetSerialNumber.IsChecked);
        }

        private static Cabinet ReadCabinet(ColorCorrectionModel colorCorrection, EdgeCorrectionModel edgeCorrection, int cabinetId)
        {
            Cabinet cabinet = new Cabinet();
            cabinet.cabinetId = cabinetId;
            cabinet.serialNumber = colorCorrection.ReadCabinetSN(cabinetId);
            cabinet.projectCode = colorCorrection.ReadCabinetPC(cabinetId);
            for (int moduleId = 0; moduleId < 24; moduleId++)
            {
                Module module = new Module();
                module.moduleId = moduleId;
                // Decoded as LoadModuleColor does: RRRGGGBBB, each channel offset by 100, and no
                // channel below 0.
                int gain = colorCorrection.ReadModuleGain(cabinetId, moduleId, 0);
                module.gainR = Math.Max(gain / 1000000, 100) - 100;
                module.gainG = Math.Max(gain / 1000 % 1000, 100) - 100;
                module.gainB = Math.Max(gain % 1000, 100) - 100;
                module.edgeTop = edgeCorrection.ReadModuleEdge(cabinetId, moduleId, 0);
                module.edgeBottom = edgeCorrection.ReadModuleEdge(cabinetId, moduleId, 1);
                module.edgeLeft = edgeCorrection.ReadModuleEdge(cabinetId, moduleId, 2);
                module.edgeRight = edgeCorrection.ReadModuleEdge(cabinetId, moduleId, 3);
                cabinet.module.Add(module);
            }
            return cabinet;
        }
    }
}
