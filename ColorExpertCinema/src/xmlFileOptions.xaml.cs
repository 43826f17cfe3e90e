/*
 * Dialog that gathers import or export options and converts cabinet and module data to and from
 * XML. The constructor fixes the mode and labels each control for it. The range text box is
 * filtered key by key into a "start - end" form, and Accept closes the dialog only when the range
 * is valid or the range option is unchecked. ExportToXML and the two ImportFromXML overloads are
 * public, read ranges through GetRange and share the cabinetList field. The file nests cabinets,
 * cabinet, idCabinet and modules, then module with one element per value, using the tag constants
 * below.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for xmlFileOptions.xaml
    /// </summary>
    public partial class xmlFileOptions : Window
    {
        #region Properties
        /// <summary>
        /// Upper bound for cabinet ids when the range is validated; zero or less makes IsValidRange
        /// fall back to MaxCabinetLimit.
        /// </summary>
        public int projectCode
        {
            get;
            set;
        }
        #endregion

        #region Constants
        // Error Messages
        private const string ErrorFileInvalid = "Selected file is not valid.\nPlease check the file and try again.";
        private const string ErrorRangeInvalid = "Selected Range is not valid.";

        // UI Text
        private const string UITextDataType = "{0}ing Data Type";
        /// <summary>
        /// Each {0} takes "Import" or "Export" from Init, so "{0}ing Information" becomes
        /// "Importing Information".
        /// </summary>
        private const string UITextInfo = "{0}ing Information";
        private const string UITextOptions = "Specify the desired {0} options.";
        private const string UITextRange = "{0}ing Range";

        // XML Tag Names
        private const string XMLTextCabinet = "cabinet";
        private const string XMLTextCabinets = "cabinets";
        private const string XMLTextColorB = "colorB";
        private const string XMLTextColorG = "colorG";
        private const string XMLTextColorR = "colorR";
        private const string XMLTextEdgeBottom = "edgeBottom";
        private const string XMLTextEdgeLeft = "edgeLeft";
        private const string XMLTextEdgeRight = "edgeRight";
        private const string XMLTextEdgeTop = "edgeTop";
        private const string XMLTextIdCabinet = "idCabinet";
        private const string XMLTextIdModule = "idModule";
        private const string XMLTextLVBlue = "lvBlue";
        private const string XMLTextLVGreen = "lvGreen";
        private const string XMLTextLVRed = "lvRed";
        private const string XMLTextModule = "module";
        private const string XMLTextModules = "modules";
        /// <summary>
        /// Stored as a module's project code or serial when importing that value is turned off.
        /// </summary>
        private const string XMLTextNoData = "";
        private const string XMLTextPC = "project";
        private const string XMLTextProjectCode = "projectCode";
        private const string XMLTextSN = "serial";

        // Limit constants
        private const int MaxCabinetLimit = 287;
        /// <summary>
        /// MaxCabinetLimit (287) is the bound IsValidRange uses when no project code is set and
        /// that ImportFromXML uses when the range is empty.
        /// </summary>
        private const int MinCabinetLimit = 0;
        /// <summary>
        /// Separates start and end in a range string such as "003 - 010".
        /// </summary>
        private const char RangeSplitter = '-';
        #endregion

        #region Variables
        /// <summary>
        /// Set once by the constructor; Init turns it into the mode word used in the title, labels
        /// and accept button.
        /// </summary>
        private bool isImport; // For determing import / export mode
        private string xmlFileMode; // For UI content

        // Cabinet list for (to) import/export data
        private List<Cabinet> cabinetList = new List<Cabinet>();
        #endregion

        #region Constructor
        /// <summary>
        /// Init must follow InitializeComponent, since it writes to the named controls that call
        /// creates.
        /// </summary>
        public xmlFileOptions(bool isImport)
        {
            InitializeComponent();
            this.isImport = isImport;
            Init();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Exports cabinet data to an XML file with specified data and parameters
        /// </summary>
        public void ExportToXML(List<Cabinet> cabinetData, string filePath, string range, bool? exportProjectCode,
            int projectCode, bool? exportColorCorrection = null, bool? exportEdgeCorrection = null,
            bool? exportColorimeterCalibration = null, bool? exportSN = null, bool? exportPC = null)
        {
            // An empty range exports ids 0 through projectCode; otherwise GetRange gives inclusive
            // bounds, e.g. "3-7" keeps cabinets 3 to 7.
            int[] startEndRange = range != string.Empty ? GetRange(range) : new int[] { 0, projectCode };
            // The field now refers to the caller's own list, so a later ImportFromXML(string) on
            // this instance appends to that list.
            this.cabinetList = cabinetData;
            // The using block flushes and closes the file even when a write throws; a file already
            // at the path is overwritten.
            using (XmlWriter xmlWriter = XmlWriter.Create(filePath))
            {
                // The root element is cabinets; both import overloads walk the children of
                // whatever root they find, so its name is not checked on the way back in.
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement(XMLTextCabinets);

                // Cabinets
                foreach (Cabinet cabinet in cabinetList)
                {
                    // Check if cabinet export is allowed
                    if (cabinet.cabinetId < startEndRange[0] || cabinet.cabinetId > startEndRange[1])
                        continue;

                    // Write start element
                    xmlWriter.WriteStartElement(XMLTextCabinet);
                    // idCabinet comes first in each cabinet, so the filtered import can test the
                    // range and stop before reading any module.
                    xmlWriter.WriteElementString(XMLTextIdCabinet, cabinet.cabinetId.ToString());
                    xmlWriter.WriteStartElement(XMLTextModules);

                    // Modules
                    foreach (Module module in cabinet.module)
                    {
                        // Check if module is valid for export
                        if (module == null)
                            continue;

                        // Module - Mandatory
                        xmlWriter.WriteStartElement(XMLTextModule);
                        // Each module starts with its id; the optional groups follow in the order
                        // their flags are checked.
                        xmlWriter.WriteElementString(XMLTextIdModule, module.moduleId.ToString());

                        /**** Imports/Exports Optional Data Types***/
                        // Color Correction
                        if ((bool)exportColorCorrection)
                        {
                            xmlWriter.WriteElementString(XMLTextColorR, module.gainR.ToString());
                            xmlWriter.WriteElementString(XMLTextColorG, module.gainG.ToString());
                            xmlWriter.WriteElementString(XMLTextColorB, module.gainB.ToString());
                        }

                        // Edge Correction
                        if ((bool)exportEdgeCorrection)
                        {
                            xmlWriter.WriteElementString(XMLTextEdgeTop, module.edgeTop.ToString());
                            xmlWriter.WriteElementString(XMLTextEdgeBottom, module.edgeBottom.ToString());
                            xmlWriter.WriteElementString(XMLTextEdgeLeft, module.edgeLeft.ToString());
                            xmlWriter.WriteElementString(XMLTextEdgeRight, module.edgeRight.ToString());
                        }

                        // Colorimeter Calibration
                        if ((bool)exportColorimeterCalibration)
                        {
                            xmlWriter.WriteElementString(XMLTextLVRed, module.LVRed.ToString());
                            xmlWriter.WriteElementString(XMLTextLVGreen, module.LVGreen.ToString());
                            xmlWriter.WriteElementString(XMLTextLVBlue, module.LVBlue.ToString());
                        }

                        // Serial Number of Cabinet 
                        if ((bool)exportSN)
                        {
                            // Serial and project code belong to the cabinet but are written inside
                            // every module, so each module element carries its own copy.
                            xmlWriter.WriteElementString(XMLTextSN, cabinet.serialNumber);
                        }

                        if ((bool)exportPC)
                        {
                            xmlWriter.WriteElementString(XMLTextPC, cabinet.projectCode);
                        }

                        /**** End Optional Data Types***/

                        // Write module end element
                        xmlWriter.WriteEndElement();
                    }
                    // Write modules and cabinet end element
                    xmlWriter.WriteEndElement();
                    // Closes modules first and then cabinet, the reverse of the order the two
                    // start elements were written.
                    xmlWriter.WriteEndElement();
                }
                // Write XML end element
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
        }

        /// <summary>
        /// Parses a string containing format: {x} or {x-y} to int[startCabinetId, endCabinetId]
        /// </summary>
        public int[] GetRange(string range)
        {
            int[] intRange = new int[2];
            // "3-7" gives [3, 7], "5" gives [5, 5], and "1-2-3" uses only its first two parts, [1,
            // 2]. Int32.Parse accepts the spaces in "003 - 007" but throws FormatException on an
            // empty or non-numeric part, so both callers test for an empty range before calling.
            var rangeArr = range.Split(RangeSplitter);
            if (rangeArr.Length >= 2)
            {
                intRange[0] = Int32.Parse(rangeArr[0]);
                intRange[1] = Int32.Parse(rangeArr[1]);
            }
            else if (rangeArr.Length == 1)
            {
                intRange[0] = Int32.Parse(rangeArr[0]);
                intRange[1] = Int32.Parse(rangeArr[0]);
            }
            return intRange;
        }

        /// <summary>
        /// Imports cabinet data from an XML file.
        /// </summary>
        public List<Cabinet> ImportFromXML(string filePath, string range, bool? importCabinetId = null,
            bool? importProjectCode = null, bool? importColorCorrections = null, bool? importEdgeCorrections = null,
            bool? importColorimeterCalibrations = null, bool? importSerialNumber = null)
        {
            // These casts from bool? need true or false; null throws InvalidOperationException.
            // The project code and serial flags are cast only when their tags appear in the file.
            bool colorCorrections = (bool)importColorCorrections;
            bool edgeCorrections = (bool)importEdgeCorrections;
            bool colorimeterCalibrations = (bool)importColorimeterCalibrations;
            // An empty range admits cabinet ids 0 through MaxCabinetLimit.
            int[] startEndRange = range != string.Empty ? GetRange(range) : new int[] { 0, MaxCabinetLimit };

            // A new list each call, so cabinets from earlier calls are not mixed in.
            cabinetList = new List<Cabinet>();
            Cabinet cabinet;
            Module module;
            XmlDocument doc = new XmlDocument();

            try
            {
                // Only loading is guarded: a file that isn't well-formed XML shows the error and
                // yields an empty list, but a non-numeric value in a numeric tag later throws
                // FormatException out of this method.
                doc.Load(filePath);
            }
            catch
            {
                // Shown directly, since this dialog has closed before the import runs.
                MessagePopup.Show(MainWindow.Instance, ErrorFileInvalid);
                return new List<Cabinet>();
            }
                
            // Loop through cabinets
            foreach (XmlNode cabinetNode in doc.DocumentElement.ChildNodes)
            {
                // A fresh cabinet per child of the root; children with any other name are skipped
                // before anything is read.
                cabinet = new Cabinet();
                
                // Invalid Cabinet Block
                if (cabinetNode.Name != XMLTextCabinet)
                    continue;

                // Loop through child nodes of cabinet
                foreach (XmlNode moduleNode in cabinetNode)
                {
                    // Cabinet ID
                    if (moduleNode.Name == XMLTextIdCabinet)
                    {
                        // If Cabinet ID is out of range skip cabinet
                        cabinet.cabinetId = Int32.Parse(moduleNode.InnerText);
                        // Breaking stops reading this cabinet's remaining children, and the range
                        // test after the loop then drops the cabinet. With range "3-5", idCabinet
                        // 7 breaks here and the cabinet is not added.
                        if (cabinet.cabinetId < startEndRange[0] || cabinet.cabinetId > startEndRange[1])
                            break;
                    }
                    else
                    {
                        // Loop through Node of modules
                        foreach (XmlNode dataTypeNode in moduleNode)
                        {
                            // Any cabinet child other than idCabinet is treated as the modules
                            // container, and each of its children becomes one module, whatever its
                            // name.
                            module = new Module();

                            // Loop through cabinet tags
                            foreach (XmlNode dataType in dataTypeNode)
                            {
                                // Unknown tags match no case and are ignored. A disabled data type
                                // still matches its case but stores -1 instead of the parsed
                                // value; a tag absent from the file leaves that field unchanged.
                                switch (dataType.Name)
                                {
                                    case (XMLTextIdModule):
                                        module.moduleId = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextColorR):
                                        module.gainR = (colorCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextColorG):
                                        module.gainG = (colorCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextColorB):
                                        module.gainB = (colorCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextEdgeTop):
                                        module.edgeTop = (edgeCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextEdgeBottom):
                                        module.edgeBottom = (edgeCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextEdgeLeft):
                                        module.edgeLeft = (edgeCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextEdgeRight):
                                        module.edgeRight = (edgeCorrections) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextLVRed):
                                        module.LVRed = (colorimeterCalibrations) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextLVGreen):
                                        module.LVGreen = (colorimeterCalibrations) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextLVBlue):
                                        module.LVBlue = (colorimeterCalibrations) ? Int32.Parse(dataType.InnerText) : -1;
                                        break;
                                    case (XMLTextPC):
                                        module.pc = (bool)importProjectCode ? dataType.InnerText : XMLTextNoData;
                                        // The cabinet takes the project code of the last module
                                        // that has the tag; files written by ExportToXML repeat
                                        // the same value in every module.
                                        cabinet.projectCode = module.pc;
                                        break;
                                    case (XMLTextSN):
                                        module.sn = (bool)importSerialNumber ? dataType.InnerText : XMLTextNoData;
                                        // Same rule as the project code: the last module's serial
                                        // is kept on the cabinet.
                                        cabinet.serialNumber = module.sn;
                                        break;
                                }
                            }
                            // Add module to cabinet
                            cabinet.module.Add(module);
                        }
                    }
                }

                // Add cabinet to Cabinet list, unless its id is outside the range
                if (cabinet.cabinetId >= startEndRange[0] && cabinet.cabinetId <= startEndRange[1])
                    cabinetList.Add(cabinet);
            }
            return cabinetList;
        }

        /// <summary>
        /// Reads every cabinet and every value with no range or data-type filter. Unlike the
        /// filtered overload, project code and serial stay on each module and are not copied to the
        /// cabinet, and cabinets are appended to the cabinetList field without clearing it.
        /// </summary>
        public List<Cabinet> ImportFromXML(string filePath)
        {
            Cabinet cabinet;
            Module module;
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(filePath);
            }

            catch
            {

                MessagePopup.Show(MainWindow.Instance, ErrorFileInvalid);
                return new List<Cabinet>();
            }

            // Loop through cabinets
            foreach (XmlNode cabinetNode in doc.DocumentElement.ChildNodes)
            {
                cabinet = new Cabinet();

                // Invalid Cabinet Block
                if (cabinetNode.Name != XMLTextCabinet)
                    continue;

                // Loop through child nodes of cabinet
                foreach (XmlNode moduleNode in cabinetNode)
                {
                    // Cabinet ID
                    if (moduleNode.Name == XMLTextIdCabinet)
                    {
                        // No range check here, so every cabinet element in the file is kept.
                        cabinet.cabinetId = Int32.Parse(moduleNode.InnerText);
                    }
                    else
                    {
                        // Loop through Node of modules
                        foreach (XmlNode dataTypeNode in moduleNode)
                        {
                            module = new Module();

                            // Loop through cabinet tags
                            foreach (XmlNode dataType in dataTypeNode)
                            {
                                switch (dataType.Name)
                                {
                                    case (XMLTextIdModule):
                                        module.moduleId = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextColorR):
                                        module.gainR = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextColorG):
                                        module.gainG = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextColorB):
                                        module.gainB = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextEdgeTop):
                                        module.edgeTop = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextEdgeBottom):
                                        module.edgeBottom = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextEdgeLeft):
                                        module.edgeLeft = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextEdgeRight):
                                        module.edgeRight = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextLVRed):
                                        module.LVRed = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextLVGreen):
                                        module.LVGreen = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextLVBlue):
                                        module.LVBlue = Int32.Parse(dataType.InnerText);
                                        break;
                                    case (XMLTextPC):
                                        module.pc = dataType.InnerText;
                                        break;
                                    case (XMLTextSN):
                                        module.sn = dataType.InnerText;
                                        break;
                                }
                            }
                            // Add module to cabinet
                            cabinet.module.Add(module);
                        }
                    }
                }

                // Add cabinet to Cabinet list
                cabinetList.Add(cabinet);
            }
            return cabinetList;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The range is checked first, but the &amp;&amp; means a bad range counts only when
        /// rBtnRange is checked; in every other case setting DialogResult closes the dialog.
        /// </summary>
        private void btnAccept_Click(object sender, RoutedEventArgs e)
        {
            // Validate Range
            if (!IsValidRange(this.txtRange.Text, projectCode) && this.rBtnRange.IsChecked == true)
                PopupMessage(ErrorRangeInvalid);
            else
                DialogResult = true;
                
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The mode word fills every label template, e.g. "Specify the desired Export options." in
        /// export mode.
        /// </summary>
        private void Init()
        {
            // Check Mode
            xmlFileMode = isImport ? ("Import") : ("Export");

            // Setting UI Text
            this.Title = xmlFileMode;
            this.lblOptions.Content = String.Format(UITextOptions, xmlFileMode);
            this.lblRange.Content = String.Format(UITextRange, xmlFileMode);
            this.lblImportInfo.Content = String.Format(UITextInfo, xmlFileMode);
            this.lblImportDataType.Content = String.Format(UITextDataType, xmlFileMode);
            this.btnAccept.Content = xmlFileMode;
            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// With totalCabinets 287, a single value passes for 0 to 287 inclusive. A pair needs start
        /// &lt;= end, start &gt;= 0 and end &lt;= 287, so "0-287" passes and "0-288" fails.
        /// </summary>
        private bool IsValidRange(string range, int totalCabinets)
        {
            // With a total of zero or less, any id up to 287 is accepted.
            totalCabinets = (totalCabinets > 0) ? (totalCabinets) : (MaxCabinetLimit);
            range = Regex.Replace(range, "s", "");
            bool result;
            int valueOut;
            // Int32.TryParse accepts spaces around each number, so "000 - 005" from the key
            // handlers splits into "000 " and " 005" and both parse.
            var rangeArr = range.Split(RangeSplitter);
            // One part is a single id that must lie between 0 and totalCabinets; anything but one
            // or two parts, e.g. "1-2-3", is rejected.
            if (rangeArr.Length == 1)
            {
                result = Int32.TryParse(rangeArr[0], out valueOut);
                if (!result)
                    return false;
                else if (!(valueOut < 0 || valueOut > totalCabinets))
                    return true;
                else
                    return false;
            }
            else if (rangeArr.Length > 2 || rangeArr.Length < 2)
                return false;

            // Both parts must parse before they are compared; "5-" fails because its second part
            // is empty.
            for (int i = 0; i < 2; i++)
            {
                result = Int32.TryParse(rangeArr[i], out valueOut);
                if (!result)
                    return result;
            }

            // With a total of 20, "3-10" passes, "10-3" fails the order test and "3-25" fails the
            // upper bound.
            if (Int32.Parse(rangeArr[0]) > Int32.Parse(rangeArr[1]))
                return false;
            else if ((Int32.Parse(rangeArr[0]) >= 0) && (Int32.Parse(rangeArr[1]) <= totalCabinets))
                return true;
            else
                return false;
        }
        /// <summary>
        /// The dialog is hidden while the message popup shows, then reopened modally so the user
        /// can correct the range.
        /// </summary>
        private void PopupMessage(string message)
        {
            this.Hide();
            MessagePopup.Show(MainWindow.Instance, message);
            this.ShowDialog();
        }
        #endregion

        #region Validation
        /// <summary>
        /// Choosing all cabinets clears and disables the range; an empty range is what ExportToXML
        /// and ImportFromXML take as the full range.
        /// </summary>
        private void rBtnAllCabinet_Click(object sender, RoutedEventArgs e)
        {
            this.txtRange.IsEnabled = false;
            txtRange.Text = string.Empty;
        }

        private void rBtnRange_Click(object sender, RoutedEventArgs e)
        {
            this.txtRange.IsEnabled = true;
        }

        /// <summary>
        /// Space is always swallowed. Without a separator it expands the entry to a padded pair:
        /// "5" becomes "005 - 005". Select(6, ...) starts at the second number and its length is
        /// clamped to the text, so the next digits replace that copy.
        /// </summary>
        private void txtRange_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var txt = sender as Xceed.Wpf.Toolkit.WatermarkTextBox;
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                // Only when no separator is there yet; an entry that already has one just loses
                // the space.
                if (txt.Text.IndexOf(RangeSplitter.ToString()) == -1)
                {
                    // PadLeft adds zeros only up to three characters, so "5" becomes "005" and
                    // "123" is left as it is.
                    string paddedRange = txt.Text.PadLeft(3, '0');
                    txt.Text = paddedRange + " " + RangeSplitter + " " + paddedRange;
                    txt.CaretIndex = txt.Text.Length;
                    txt.Select(6, txt.Text.Length);
                }
            }
        }

        /// <summary>
        /// Filters text before it is inserted; setting e.Handled drops the typed characters.
        /// </summary>
        private void txtRange_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Xceed.Wpf.Toolkit.WatermarkTextBox txt = sender as Xceed.Wpf.Toolkit.WatermarkTextBox;
            int? num = null;
            try
            {
                // A failed parse leaves num null, which marks the input as not a single number.
                num = Int32.Parse(e.Text);
            }
            catch { }

            // A typed separator never reaches the box directly: it is dropped when one is already
            // present, otherwise the entry becomes a padded pair, e.g. "42" becomes "042 - 042".
            if (e.Text.Equals(RangeSplitter.ToString()))
            {
                if (txt.Text.IndexOf(RangeSplitter.ToString()) != -1)
                    e.Handled = true;
                else
                {
                    string paddedRange = txt.Text.PadLeft(3, '0');
                    paddedRange = paddedRange + " " + RangeSplitter + " " + paddedRange;
                    txt.Text = paddedRange;
                    txt.CaretIndex = txt.Text.Length;
                    txt.Select(6, txt.Text.Length);
                    e.Handled = true;
                }
            }
            else if (num == null)
                e.Handled = true;

            // After exactly three characters the next digit starts the end value: "123" plus "4"
            // becomes "123 - 4", and the event is handled so the digit is not inserted twice.
            if (txt.Text.Length == 3 && num != null)
            {
                txt.Text = txt.Text + " " + RangeSplitter + " " + num;
                txt.CaretIndex = txt.Text.Length;
                e.Handled = true;
            }
        }
        #endregion
    }
}
