/*
 * Drives a single window that loads a hex-record file into one hex string, shows ECU details read
 * from it and can save it as raw bytes. BrowseButton_Click fills the shared sanitised string,
 * reorders it when it holds 65536 bytes, then passes it to GetDMEInfoClass. SaveFileButton_Click
 * later converts that same string with HexToBinaryClass. The Save button is enabled only while a
 * load has succeeded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using MSS54X_0DA_Tool;

namespace MSS54X_0DA_Tool
{
    public partial class MainWindow : Window
    {

        BinaryToHexConvertClass ConvertBinToHex = new BinaryToHexConvertClass();
        HexToBinaryClass HexToBin = new HexToBinaryClass();
        FetchFilePathClass FetchFilePath = new FetchFilePathClass();
        BinaryCheckClass BinaryCheck = new BinaryCheckClass();
        GetDMEInfoClass DMEInfo = new GetDMEInfoClass();

        public bool IsFileLoaded = false;
        public string BinaryText;
        public string FilePath;
        public string BinaryFileInHex;
        public string DMESize;
        public string DMEVersionStatic;
        public string master;
        public string slave;
        public string partial;
        public int binsize;
        public string line;

        public string sanitised;


        public MainWindow()
        {
            
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            StatusText.Text = "No binary file loaded....";
            
        }

        #region file operations
        public void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears the previous results first so that a failed load leaves no stale values on
            // screen.
            DMETypeBox.Text = "";
            DMEVersionBox.Text = "";
            TransmissionBox.Text = "";
            ChassisBox.Text = "";

            StatusText.Text = "Please select a valid MSS52 / MSS54 0DA File...";

            FilePath = FetchFilePath.FilePath();

            if (FilePath != "")
            {
                try
                {
                    sanitised = "";
                    // Only lines starting with :10, records carrying 16 data bytes, are kept.
                    // Characters 9 to 40 are those 32 hex digits, after the colon, count, address
                    // and type fields; other records are skipped.
                    foreach (var Lineread in File.ReadLines(FilePath))
                    {
                        if (Lineread.StartsWith(":10"))
                        {
                            sanitised += Lineread.Substring(9, 32);
                        }
                    }

                    StatusText.Text = "File loaded OK!...";
                    IsFileLoaded = true;
                    SaveFileButton.IsEnabled = true;
                    FileNameBox.Text = FilePath;

                }
                // A data record cut short makes Substring throw ArgumentOutOfRangeException.
                catch (Exception ex) when (ex is IOException || ex is ArgumentOutOfRangeException)
                {
                    System.Windows.MessageBox.Show("File in use or is not a valid binary, please try another.");
                    IsFileLoaded = false;
                    SaveFileButton.IsEnabled = false;
                    return;
                }

            }

            // An empty path means the dialog was cancelled. A failed read has already returned
            // above, so reaching the code below means sanitised holds the new file.
            if (FilePath == "")
            {
                StatusText.Text = "Select a Binary dumbass!...";
                // Save stays available only for an image that an earlier browse loaded.
                SaveFileButton.IsEnabled = IsFileLoaded;
                return;
            }

            FileNameBox.Text = FilePath;
            Console.WriteLine(sanitised.Length);


                // 131072 hex digits is 65536 bytes; its four 16384-byte quarters are swapped in
                // pairs, so quarters ordered 1,2,3,4 become 2,1,4,3.
                if (sanitised.Length == 131072)
                {
                    string Part1 = sanitised.Substring(0, 32768);
                    string Part2 = sanitised.Substring(32768, 32768);
                    string Part3 = sanitised.Substring(65536, 32768);
                    string Part4 = sanitised.Substring(98304, 32768);

                    sanitised = Part2 + Part1 + Part4 + Part3;
                }

            try
            {
                // The type is read first because GetDMEVersion picks its offset from it. DMESize
                // is not called here, so IsFullRead keeps its default false and the partial-read
                // offsets apply.
                string HexDMEType = DMEInfo.GetDMEType(sanitised);
                DMEVersionStatic = DMEInfo.GetDMEVersion(sanitised, HexDMEType);
                string HexTransmission = DMEInfo.GetTransmissionType(sanitised);
                string HexChassisType = DMEInfo.GetChassisType(sanitised);
                DMETypeBox.Text = HexDMEType;
                {
                    DMEVersionBox.Text = DMEInfo.DMEVersionString + "-" + DMEInfo.DMEMinorVersion;
                    TransmissionBox.Text = HexTransmission;
                    ChassisBox.Text = HexChassisType;
                    return;
                }
            }
            // An image too short for the offsets above makes Substring throw.
            catch (ArgumentOutOfRangeException)
            {
                System.Windows.MessageBox.Show("File in use or is not a valid binary, please try another.");
                StatusText.Text = "Please select a valid MSS52 / MSS54 0DA File...";
                IsFileLoaded = false;
                SaveFileButton.IsEnabled = false;
                return;
            }

  

        }

        private void SaveFileButton_Click(object sender, RoutedEventArgs e)
        {

            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.DefaultExt = "*.bin";
            saveFile.Filter = "MSS52/MSS54 Binary |*.bin";
            saveFile.FileName = "";

            bool? resultFile = saveFile.ShowDialog();

            if (resultFile == true)
            {
                // Writes sanitised as raw bytes, so a reordered 65536-byte image is saved in its
                // swapped order.
                File.WriteAllBytes(saveFile.FileName, HexToBin.ConvertHexToBinary(sanitised));
                System.Windows.MessageBox.Show("File Saved OK!");
            }
            else
            {
                System.Windows.MessageBox.Show("No file saved");
            }


        }
        #endregion
    }

}
