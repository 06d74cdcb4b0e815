namespace RSClient
{
    using System.Windows.Forms;
    using System.Drawing;

    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.worldToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.worldToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.loadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.predefinedHeightsToolStripDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.x600ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x720ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveScreenshotToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.hideToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.settingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.screenshotToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.profileClicksToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.profilingWorldToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.profilingWorldTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.screenshotFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.worldToolStripLabel,
            this.worldToolStripTextBox,
            this.loadToolStripButton,
            this.predefinedHeightsToolStripDropDown,
            this.saveScreenshotToolStripButton,
            this.hideToolStripButton,
            this.settingsToolStripButton,
            this.screenshotToolStripLabel,
            this.toolStripSeparator1,
            this.profileClicksToolStripButton,
            this.profilingWorldToolStripLabel,
            this.profilingWorldTextBox});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // worldToolStripLabel
            // 
            this.worldToolStripLabel.Name = "worldToolStripLabel";
            resources.ApplyResources(this.worldToolStripLabel, "worldToolStripLabel");
            // 
            // worldToolStripTextBox
            // 
            this.worldToolStripTextBox.Name = "worldToolStripTextBox";
            resources.ApplyResources(this.worldToolStripTextBox, "worldToolStripTextBox");
            this.worldToolStripTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.worldTextBox_KeyDown);
            // 
            // loadToolStripButton
            // 
            this.loadToolStripButton.AutoToolTip = false;
            resources.ApplyResources(this.loadToolStripButton, "loadToolStripButton");
            this.loadToolStripButton.Name = "loadToolStripButton";
            this.loadToolStripButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // predefinedHeightsToolStripDropDown
            // 
            this.predefinedHeightsToolStripDropDown.AutoToolTip = false;
            this.predefinedHeightsToolStripDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.x600ToolStripMenuItem,
            this.x720ToolStripMenuItem});
            resources.ApplyResources(this.predefinedHeightsToolStripDropDown, "predefinedHeightsToolStripDropDown");
            this.predefinedHeightsToolStripDropDown.Name = "predefinedHeightsToolStripDropDown";
            // 
            // x600ToolStripMenuItem
            // 
            this.x600ToolStripMenuItem.Name = "x600ToolStripMenuItem";
            resources.ApplyResources(this.x600ToolStripMenuItem, "x600ToolStripMenuItem");
            this.x600ToolStripMenuItem.Click += new System.EventHandler(this.predefinedSizesButtons_Click);
            // 
            // x720ToolStripMenuItem
            // 
            this.x720ToolStripMenuItem.Name = "x720ToolStripMenuItem";
            resources.ApplyResources(this.x720ToolStripMenuItem, "x720ToolStripMenuItem");
            this.x720ToolStripMenuItem.Click += new System.EventHandler(this.predefinedSizesButtons_Click);
            // 
            // saveScreenshotToolStripButton
            // 
            this.saveScreenshotToolStripButton.AutoToolTip = false;
            resources.ApplyResources(this.saveScreenshotToolStripButton, "saveScreenshotToolStripButton");
            this.saveScreenshotToolStripButton.Name = "saveScreenshotToolStripButton";
            this.saveScreenshotToolStripButton.Click += new System.EventHandler(this.saveScreenshotButton_Click);
            // 
            // hideToolStripButton
            // 
            this.hideToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.hideToolStripButton, "hideToolStripButton");
            this.hideToolStripButton.Name = "hideToolStripButton";
            this.hideToolStripButton.Click += new System.EventHandler(this.hideToolStripButton_Click);
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.settingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.settingsToolStripButton, "settingsToolStripButton");
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Click += new System.EventHandler(this.settingsToolStripButton_Click);
            // 
            // screenshotToolStripLabel
            // 
            this.screenshotToolStripLabel.ActiveLinkColor = Color.FromArgb(0, 153, 255);
            this.screenshotToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.screenshotToolStripLabel.IsLink = true;
            this.screenshotToolStripLabel.LinkColor = Color.FromArgb(0, 102, 204);
            this.screenshotToolStripLabel.Name = "screenshotToolStripLabel";
            resources.ApplyResources(this.screenshotToolStripLabel, "screenshotToolStripLabel");
            this.screenshotToolStripLabel.Click += new System.EventHandler(this.screenshotLinkLabel_LinkClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // profileClicksToolStripButton
            // 
            this.profileClicksToolStripButton.AutoToolTip = false;
            this.profileClicksToolStripButton.CheckOnClick = true;
            resources.ApplyResources(this.profileClicksToolStripButton, "profileClicksToolStripButton");
            this.profileClicksToolStripButton.Name = "profileClicksToolStripButton";
            this.profileClicksToolStripButton.CheckedChanged += new System.EventHandler(this.profileClicksToolStripButton_CheckedChanged);
            // 
            // profilingWorldToolStripLabel
            // 
            this.profilingWorldToolStripLabel.Name = "profilingWorldToolStripLabel";
            resources.ApplyResources(this.profilingWorldToolStripLabel, "profilingWorldToolStripLabel");
            // 
            // profilingWorldTextBox
            // 
            this.profilingWorldTextBox.Name = "profilingWorldTextBox";
            resources.ApplyResources(this.profilingWorldTextBox, "profilingWorldTextBox");
            this.profilingWorldTextBox.Leave += new System.EventHandler(this.profilingWorldTextBox_Leave);
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.toolStrip);
            this.Name = "Form1";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WebBrowser webBrowser;
        private FolderBrowserDialog screenshotFolderBrowserDialog;
        private ToolStrip toolStrip;
        private ToolStripLabel worldToolStripLabel;
        private ToolStripTextBox worldToolStripTextBox;
        private ToolStripButton loadToolStripButton;
        private ToolStripDropDownButton predefinedHeightsToolStripDropDown;
        private ToolStripMenuItem x600ToolStripMenuItem;
        private ToolStripMenuItem x720ToolStripMenuItem;
        private ToolStripButton saveScreenshotToolStripButton;
        private ToolStripLabel screenshotToolStripLabel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton profileClicksToolStripButton;
        private ToolStripTextBox profilingWorldTextBox;
        private ToolStripLabel profilingWorldToolStripLabel;
        private ToolStripButton settingsToolStripButton;
        private ToolStripButton hideToolStripButton;
    }
}
