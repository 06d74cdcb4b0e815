namespace RSClient
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Properties;

    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Label screenshotFolderLabel;
        private TextBox screenshotFolderTextBox;
        private Button screenshotFolderBrowseButton;

        private CheckBox writeProfilingCheckBox;
        private TextBox writeProfilingTextBox;
        private Button writeProfilingBrowseButton;
        private Button closeButton;
        private FolderBrowserDialog screenshotFolderBrowserDialog;
        private FolderBrowserDialog profilingFolderBrowserDialog;

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SettingsForm));
            this.screenshotFolderLabel = new Label();
            this.screenshotFolderTextBox = new TextBox();
            this.screenshotFolderBrowseButton = new Button();
            this.writeProfilingCheckBox = new CheckBox();
            this.writeProfilingTextBox = new TextBox();
            this.writeProfilingBrowseButton = new Button();
            this.closeButton = new Button();
            this.screenshotFolderBrowserDialog = new FolderBrowserDialog();
            this.profilingFolderBrowserDialog = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // screenshotFolderLabel
            // 
            resources.ApplyResources(this.screenshotFolderLabel, "screenshotFolderLabel");
            this.screenshotFolderLabel.Name = "screenshotFolderLabel";
            // 
            // screenshotFolderTextBox
            // 
            resources.ApplyResources(this.screenshotFolderTextBox, "screenshotFolderTextBox");
            this.screenshotFolderTextBox.DataBindings.Add(new Binding("Text", Settings.Default, "ScreenshotFolder", true, DataSourceUpdateMode.OnPropertyChanged));
            this.screenshotFolderTextBox.Name = "screenshotFolderTextBox";
            this.screenshotFolderTextBox.Text = Settings.Default.ScreenshotFolder;
            // 
            // screenshotFolderBrowseButton
            // 
            resources.ApplyResources(this.screenshotFolderBrowseButton, "screenshotFolderBrowseButton");
            this.screenshotFolderBrowseButton.Name = "screenshotFolderBrowseButton";
            this.screenshotFolderBrowseButton.UseVisualStyleBackColor = true;
            this.screenshotFolderBrowseButton.Click += new System.EventHandler(this.screenshotFolderBrowseButton_Click);
            // 
            // writeProfilingCheckBox
            // 
            resources.ApplyResources(this.writeProfilingCheckBox, "writeProfilingCheckBox");
            this.writeProfilingCheckBox.Checked = Settings.Default.ProfilingWriteToFile;
            this.writeProfilingCheckBox.DataBindings.Add(new Binding("Checked", Settings.Default, "ProfilingWriteToFile", true, DataSourceUpdateMode.OnPropertyChanged));
            this.writeProfilingCheckBox.Name = "writeProfilingCheckBox";
            this.writeProfilingCheckBox.UseVisualStyleBackColor = true;
            // 
            // writeProfilingTextBox
            // 
            resources.ApplyResources(this.writeProfilingTextBox, "writeProfilingTextBox");
            this.writeProfilingTextBox.DataBindings.Add(new Binding("Text", Settings.Default, "ProfilingOutputLocation", true, DataSourceUpdateMode.OnPropertyChanged));
            this.writeProfilingTextBox.Name = "writeProfilingTextBox";
            this.writeProfilingTextBox.Text = Settings.Default.ProfilingOutputLocation;
            // 
            // writeProfilingBrowseButton
            // 
            resources.ApplyResources(this.writeProfilingBrowseButton, "writeProfilingBrowseButton");
            this.writeProfilingBrowseButton.Name = "writeProfilingBrowseButton";
            this.writeProfilingBrowseButton.UseVisualStyleBackColor = true;
            this.writeProfilingBrowseButton.Click += new System.EventHandler(this.writeProfilingBrowseButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // screenshotFolderBrowserDialog
            // 
            this.screenshotFolderBrowserDialog.SelectedPath = Settings.Default.ScreenshotFolder;
            // 
            // profilingFolderBrowserDialog
            // 
            this.profilingFolderBrowserDialog.SelectedPath = Settings.Default.ProfilingOutputLocation;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.closeButton;
            this.CancelButton = this.closeButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.writeProfilingBrowseButton);
            this.Controls.Add(this.writeProfilingTextBox);
            this.Controls.Add(this.writeProfilingCheckBox);
            this.Controls.Add(this.screenshotFolderBrowseButton);
            this.Controls.Add(this.screenshotFolderTextBox);
            this.Controls.Add(this.screenshotFolderLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
