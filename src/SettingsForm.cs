/*
 * Dialog whose controls are bound to the stored settings, so edits reach Settings.Default as they
 * are made; nothing is written to disk here, since the main window saves on closing.
 */
namespace RSClient
{
    using System.Windows.Forms;
    using RSClient.Properties;

    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The browse buttons write a chosen folder straight into the settings; cancelling leaves
        /// the setting unchanged.
        /// </summary>
        private void screenshotFolderBrowseButton_Click(object sender, System.EventArgs e)
        {
            if (this.screenshotFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.ScreenshotFolder = this.screenshotFolderBrowserDialog.SelectedPath;
            }
        }

        private void writeProfilingBrowseButton_Click(object sender, System.EventArgs e)
        {
            if (this.profilingFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.ProfilingOutputLocation = this.profilingFolderBrowserDialog.SelectedPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
