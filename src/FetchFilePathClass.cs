/*
 * Shows an open-file dialog limited to .0DA files and returns the chosen path, or an empty string
 * when the user cancels.
 */
using Microsoft.Win32;

class FetchFilePathClass
{
    public string FilePath()
    {
        string fname = "";
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.DefaultExt = "*.bin";
        dialog.Filter = "MSS52/MSS54/MSS54HP 0DA |*.0DA";

        bool? result = dialog.ShowDialog();

        if (result == true)
        {
            fname = dialog.FileName;
        }

        return fname;
    }
}
