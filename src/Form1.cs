/*
 * Hosts the game page in an embedded browser under a tool strip, and adds window sizing, numbered
 * screenshots and click-latency profiling. Entering a world and loading navigates the browser and
 * updates the title; each finished page gets a script injected and its top element removed. With
 * profiling on, ConnectSocket opens a TCP socket to the world named in the profiling box, and
 * WndProc turns each left click on the browser into ProfileClick, which times a one-byte round
 * trip and passes it to RecordProfileResult for the log file and an on-screen timing. The socket
 * and log writer are fields shared by these paths and by the toggle handlers that open and close
 * them. Window size, location, world and folders persist through Settings.Default, which is saved
 * on closing.
 */
namespace RSClient
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using RSClient.Properties;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Host for the profiling socket; {0} takes the string from GetFullWorldString, e.g. "42"
        /// gives world42.runescape.com.
        /// </summary>
        private const string RunescapeHostFormat = "{0}.runescape.com";
        /// <summary>
        /// Page address loaded by NavigateToPage, with {0} filled the same way as the host.
        /// </summary>
        private const string RunescapeAddressFormat = "http://{0}.runescape.com/,j1,f3094370021861439973";
        /// <summary>
        /// Port for the profiling socket, except for world text starting with "oldschool" in any
        /// case, which uses the next port.
        /// </summary>
        private const int RunescapeSocketPort = 443;
        private const int RunescapeOldschoolSocketPort = 43594;
        /// <summary>
        /// Milliseconds ProfileClick waits after a click before sending its byte.
        /// </summary>
        private const int ProfileInitialDelay = 10;

        /// <summary>
        /// Background colours for the profiling box: the first when a socket connects or a timing
        /// succeeds, the second when connecting or timing fails.
        /// </summary>
        private static readonly Color SuccessColor = Color.FromArgb(192, 255, 192);
        private static readonly Color ErrorColor = Color.FromArgb(255, 192, 192);
        /// <summary>
        /// The single byte sent for each profiled click; ProfileClick then waits for one byte back.
        /// </summary>
        private static readonly byte[] SendData = { 14 };

        /// <summary>
        /// Profiling connection, null until ConnectSocket first runs; replaced on each reconnect
        /// and read by WndProc, ProfileClick and the toggle handlers.
        /// </summary>
        private Socket socket;
        /// <summary>
        /// Log for profiling results, null until profiling starts with file output enabled; closed,
        /// but not set back to null, when profiling stops.
        /// </summary>
        private StreamWriter currentProfilingFileWriter;

        public Form1()
        {
            this.InitializeComponent();
            // Mono sizes a tool strip text box to its text, which leaves an empty box no width.
            this.worldToolStripTextBox.TextBox.MinimumSize = new Size(100, 0);
            this.profilingWorldTextBox.TextBox.MinimumSize = new Size(100, 0);
            // The menu items carry their target browser size in Tag, which
            // predefinedSizesButtons_Click reads back.
            this.x600ToolStripMenuItem.Tag = new Size(800, 600);
            this.x720ToolStripMenuItem.Tag = new Size(1280, 720);
            // With no saved size, the window takes the screen width less 30 pixels and 600 pixels
            // of browser below the strip, e.g. 1890 wide on a 1920-pixel screen.
            if (Settings.Default.WindowClientSize.IsEmpty)
            {
                this.ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width - 30, this.toolStrip.Height + 600);
            }
            else
            {
                this.ClientSize = Settings.Default.WindowClientSize;
            }

            // An X of int.MinValue is treated as no saved location; otherwise the window opens
            // exactly where it was when last closed.
            if (Settings.Default.WindowLocation.X != int.MinValue)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = Settings.Default.WindowLocation;
            }

            this.worldToolStripTextBox.Text = Settings.Default.World;
        }

        /// <summary>
        /// Watches two messages before normal handling: a left click on the window frame or title
        /// bar brings back a hidden tool strip, and a left button press in a child control may
        /// start a profiled click.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_NCLBUTTONDOWN = 0xA1;
            const int WM_PARENTNOTIFY = 0x210;
            const int WM_LBUTTONDOWN = 0x0201;

            switch (m.Msg)
            {
                case WM_NCLBUTTONDOWN:
                    this.SetToolstripVisible(true);
                    break;
                case WM_PARENTNOTIFY:
                    // WM_PARENTNOTIFY reports a child's button press to this form, with the cursor
                    // position in form client coordinates packed into LParam.
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                    {
                        // The low 16 bits are X and the bits above are Y, e.g. an LParam of
                        // 0x00C80064 gives X 100 and Y 200.
                        int mouseX = m.LParam.ToInt32() & ushort.MaxValue;
                        int mouseY = m.LParam.ToInt32() >> 16;
                        Control controlAtPoint = this.GetChildAtPoint(new Point(mouseX, mouseY));
                        // Only clicks landing on the browser are timed, and only while profiling
                        // is on and the socket is connected; clicks on the tool strip are ignored.
                        if (this.profileClicksToolStripButton.Checked && controlAtPoint == this.webBrowser && this.socket != null && this.socket.Connected)
                        {
                            this.ProfileClick(new Point(mouseX, mouseY));
                        }
                    }

                    break;
            }

            // Every message, handled above or not, still goes to the base class so the window
            // behaves normally.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Besides the designer components, releases the profiling socket and log writer if they
        /// were ever created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.socket != null)
                {
                    this.socket.Close();
                }

                if (this.currentProfilingFileWriter != null)
                {
                    this.currentProfilingFileWriter.Close();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Numeric input gets a "world" prefix, e.g. "42" becomes "world42"; anything else, such as
        /// "oldschool5", passes through unchanged.
        /// </summary>
        private static string GetFullWorldString(string worldStr)
        {
            int parsed;
            if (!int.TryParse(worldStr, out parsed))
            {
                return worldStr;
            }

            return "world" + worldStr;
        }

        private void NavigateToPage()
        {
            // The world is stored in the settings before navigating because UpdateTitle reads it
            // from there.
            Settings.Default.World = this.worldToolStripTextBox.Text;
            this.webBrowser.Navigate(string.Format(CultureInfo.InvariantCulture, RunescapeAddressFormat, GetFullWorldString(this.worldToolStripTextBox.Text)));
            this.UpdateTitle();
        }

        /// <summary>
        /// Opens a new socket to the world in the profiling box and colours the box by the outcome;
        /// with an empty box nothing is attempted, and the box turns red unless an older socket is
        /// still connected.
        /// </summary>
        private void ConnectSocket()
        {
            if (!string.IsNullOrWhiteSpace(this.profilingWorldTextBox.Text))
            {
                // For example, "OldSchool3" connects to oldschool3.runescape.com on 43594, and
                // "42" to world42.runescape.com on 443.
                int port = this.profilingWorldTextBox.Text.StartsWith("oldschool", StringComparison.OrdinalIgnoreCase) ? RunescapeOldschoolSocketPort : RunescapeSocketPort;
                string host = string.Format(CultureInfo.InvariantCulture, RunescapeHostFormat, GetFullWorldString(this.profilingWorldTextBox.Text));

                try
                {
                    // The previous socket is closed before it is replaced, so its handle is released.
                    if (this.socket != null)
                    {
                        this.socket.Close();
                    }

                    this.socket = new Socket(SocketType.Stream, ProtocolType.Tcp);

                    // Waits at most 300 ms for the connection; a slower or failed connect leaves
                    // Connected false, so the check below colours the box red.
                    this.socket.BeginConnect(host, port, null, null).AsyncWaitHandle.WaitOne(300, true);

                    if (this.socket.Connected)
                    {
                        this.profilingWorldTextBox.BackColor = SuccessColor;
                    }
                }
                catch (SocketException)
                {
                }
            }

            // Reached on every path, including after a swallowed SocketException, so any failure
            // to connect leaves the box red.
            if (this.socket == null || !this.socket.Connected)
            {
                this.profilingWorldTextBox.BackColor = ErrorColor;
            }
        }

        /// <summary>
        /// Runs on the UI thread, so each await resumes there and the box colour and socket can be
        /// changed directly; it sends one byte, measures the time until one byte comes back and
        /// passes the result on.
        /// </summary>
        private async void ProfileClick(Point mouseLocation)
        {
            byte[] receiveBuffer = new byte[1];

            try
            {
                // Timing starts after the 10 ms delay, so only the server's reply is measured.
                await Task.Delay(ProfileInitialDelay);
                Stopwatch sw = Stopwatch.StartNew();
                this.socket.Send(SendData);
                await this.socket.ReceiveDataAsync(receiveBuffer);
                sw.Stop();

                // A reply under 25 ms is not recorded; the socket is disconnected instead and the
                // check at the end opens a fresh one.
                if (sw.ElapsedMilliseconds < 25)
                {
                    this.socket.Disconnect(false);
                }
                else
                {
                    this.profilingWorldTextBox.BackColor = SuccessColor;
                    this.RecordProfileResult(mouseLocation, sw.ElapsedMilliseconds);
                }
            }
            catch (SocketException)
            {
                // A socket error turns the box red and drops the connection if it is still up, so
                // the reconnect below runs.
                this.profilingWorldTextBox.BackColor = ErrorColor;
                if (this.socket.Connected)
                {
                    this.socket.Disconnect(false);
                }
            }

            // A disconnected socket cannot be reused, so whichever path led here, ConnectSocket
            // builds a new one for the next click.
            if (!this.socket.Connected)
            {
                this.ConnectSocket();
            }
        }

        /// <summary>
        /// Logs the timing if a log is open, and shows it beside the click for one second.
        /// </summary>
        private async void RecordProfileResult(Point mouseLocation, long elapsed)
        {
            Point browserLocation = mouseLocation;
            // Shifting the click up by the strip height gives the logged browser position, e.g. a
            // click at Y 225 under a 25-pixel strip logs Y 200.
            browserLocation.Offset(0, -this.toolStrip.Height);
            // Once profiling is switched off the writer is closed, and these checks then skip the
            // write instead of throwing.
            if (this.currentProfilingFileWriter != null && this.currentProfilingFileWriter.BaseStream != null && this.currentProfilingFileWriter.BaseStream.CanWrite)
            {
                // One tab-separated line per click: local time, profiling world text, browser X
                // and Y, and milliseconds.
                this.currentProfilingFileWriter.WriteLine(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", DateTime.Now.ToString(), this.profilingWorldTextBox.Text, browserLocation.X, browserLocation.Y, elapsed));
            }

            // The timing window is owned by this form, placed at the click's screen position, and
            // disposed when the one-second delay ends.
            using (var form = new TransparentTimingForm(this.PointToScreen(mouseLocation), elapsed))
            {
                form.Show(this);
                await Task.Delay(1000);
            }
        }

        private void UpdateTitle()
        {
            // The title takes the world from the settings and the browser's current width and
            // height, so it is rebuilt after navigation, resizing and strip toggling.
            this.Text = string.Format(CultureInfo.CurrentCulture, Resources.TitleFormat, Settings.Default.World, this.webBrowser.Width, this.webBrowser.Height);
        }

        private void SetToolstripVisible(bool visible)
        {
            // Acting only on a real change keeps repeated title-bar clicks from growing the window
            // each time.
            if (this.toolStrip.Visible != visible)
            {
                // The window changes height by the strip's height, e.g. hiding a 25-pixel strip
                // makes the window 25 pixels shorter.
                int heightOffset = visible ? this.toolStrip.Height : -this.toolStrip.Height;
                this.toolStrip.Visible = visible;
                this.Height += heightOffset;
                this.UpdateTitle();
            }
        }

        private void loadButton_Click(object sender, EventArgs e)
        {
            this.NavigateToPage();
        }

        private void worldTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.NavigateToPage();

                // Suppressing the key press keeps the text box from also processing the Enter key.
                e.SuppressKeyPress = true;
            }
        }

        private void predefinedSizesButtons_Click(object sender, EventArgs e)
        {
            // The cast relies on the sender being one of the two menu items whose Tag the
            // constructor set.
            Size predefinedSize = (Size)((ToolStripMenuItem)sender).Tag;

            // The strip height is added so the area under it gets the chosen size, e.g. 800 by 600
            // under a 25-pixel strip gives a client size of 800 by 625.
            predefinedSize.Height += this.toolStrip.Height;

            this.ClientSize = predefinedSize;
        }

        /// <summary>
        /// Saves the browser's area as the next numbered PNG in the screenshot folder, first asking
        /// for a folder if the saved one does not exist, then shows a link to the file.
        /// </summary>
        private void saveScreenshotButton_Click(object sender, EventArgs e)
        {
            int maxScreenshotNumber = 0;
            if (!Directory.Exists(Settings.Default.ScreenshotFolder))
            {
                this.screenshotFolderBrowserDialog.Description = Resources.ScreenshotFolderDoesNotExist;
                if (this.screenshotFolderBrowserDialog.ShowDialog() != DialogResult.OK)
                {
                    // Nothing is saved when the dialog is cancelled.
                    return;
                }

                // The chosen folder is kept in the settings, so later screenshots go there without
                // asking.
                Settings.Default.ScreenshotFolder = this.screenshotFolderBrowserDialog.SelectedPath;
            }

            // Only names that parse as integers count, e.g. 1.png, 7.png and shot.png make the
            // next file 8.png; a folder with none gives 1.png.
            foreach (string filePath in Directory.EnumerateFiles(Settings.Default.ScreenshotFolder, "*.png"))
            {
                int fileNameAsNumber;
                if (int.TryParse(Path.GetFileNameWithoutExtension(filePath), out fileNameAsNumber) && fileNameAsNumber > maxScreenshotNumber)
                {
                    maxScreenshotNumber = fileNameAsNumber;
                }
            }

            Rectangle clientRectangle = this.webBrowser.ClientRectangle;
            string fileName = string.Format(CultureInfo.InvariantCulture, "{0}.png", maxScreenshotNumber + 1);
            string screenshotPath = Path.Combine(Settings.Default.ScreenshotFolder, fileName);
            using (var screenshot = new Bitmap(clientRectangle.Width, clientRectangle.Height))
            {
                using (Graphics graphics = Graphics.FromImage(screenshot))
                {
                    // Pixels are copied from the screen at the browser's position, so anything
                    // covering the browser at that moment is captured too.
                    graphics.CopyFromScreen(this.webBrowser.RectangleToScreen(clientRectangle).Location, Point.Empty, clientRectangle.Size);
                }

                screenshot.Save(screenshotPath, ImageFormat.Png);
            }

            this.screenshotToolStripLabel.Text = string.Format(CultureInfo.InvariantCulture, Resources.ScreenshotLabelFormat, fileName);
            // Tag keeps the full path for screenshotLinkLabel_LinkClicked.
            this.screenshotToolStripLabel.Tag = screenshotPath;
            this.screenshotToolStripLabel.Visible = true;
        }

        private void Form1_Activated(object sender, EventArgs e)
        {
            // Moving focus to the browser on each activation sends keystrokes to the page rather
            // than to a tool strip box.
            this.webBrowser.Focus();
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // The title shows the browser's dimensions, so it is rebuilt on every resize.
            this.UpdateTitle();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only bounds from the normal state are stored, so closing while minimized or
            // maximized keeps the last normal size and place.
            if (this.WindowState == FormWindowState.Normal)
            {
                Settings.Default.WindowClientSize = this.ClientSize;
                Settings.Default.WindowLocation = this.Location;
            }

            // Save runs in every state, also writing the world and folders changed elsewhere.
            Settings.Default.Save();
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Takes the document's first head element, which the page must have, as the place for
            // the injected script.
            HtmlElement head = this.webBrowser.Document.GetElementsByTagName("head")[0];
            // The function is added through a script element so it is defined in the page's own
            // script context, where InvokeScript can call it; it replaces the page's
            // playVideoAdvertFromTag with a function that only returns true.
            HtmlElement scriptEl = this.webBrowser.Document.CreateElement("script");
            ((dynamic)scriptEl.DomElement).text = "function disableVideoAdvert() { playVideoAdvertFromTag = function() { return true; } }";
            head.AppendChild(scriptEl);

            this.webBrowser.Document.InvokeScript("disableVideoAdvert");

            HtmlElement topElement = this.webBrowser.Document.GetElementById("top");
            if (topElement != null)
            {
                // WindowsFormsWebBrowser shows a black screen when the top region is updated while using it.
                // Remove it at the start to reduce the black screen flicker to 1-2 frames (before it was 10-20).
                topElement.OuterHtml = string.Empty;
            }
        }

        private void screenshotLinkLabel_LinkClicked(object sender, EventArgs e)
        {
            // Nothing happens if no screenshot has been taken or the file has since been removed;
            // File.Exists is false for a null path.
            if (File.Exists((string)this.screenshotToolStripLabel.Tag))
            {
                // Mono does not hand a file to the desktop's viewer itself, so on Linux xdg-open
                // does.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // The path is quoted so a path with spaces reaches xdg-open as one argument.
                    Process.Start("xdg-open", "\"" + this.screenshotToolStripLabel.Tag + "\"");
                }
                else
                {
                    // Starting the path itself opens it with the program associated with PNG
                    // files.
                    Process.Start((string)this.screenshotToolStripLabel.Tag);
                }
            }
        }

        /// <summary>
        /// Shows the profiling box and label only while profiling is on; switching on connects and
        /// may open a log file, and switching off closes the log and drops the connection.
        /// </summary>
        private void profileClicksToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            this.profilingWorldTextBox.Visible = this.profileClicksToolStripButton.Checked;
            this.profilingWorldToolStripLabel.Visible = this.profileClicksToolStripButton.Checked;

            if (this.profileClicksToolStripButton.Checked)
            {
                this.ConnectSocket();

                if (Settings.Default.ProfilingWriteToFile)
                {
                    string profilingFolderPath = Settings.Default.ProfilingOutputLocation;
                    if (!Directory.Exists(profilingFolderPath))
                    {
                        // A missing output folder falls back to the process's current directory
                        // rather than failing.
                        profilingFolderPath = Environment.CurrentDirectory;
                    }

                    // The name holds the start time, year first, so the files sort by it.
                    this.currentProfilingFileWriter = new StreamWriter(Path.Combine(profilingFolderPath, "profile_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".txt"));
                }
            }
            else
            {
                if (this.currentProfilingFileWriter != null)
                {
                    this.currentProfilingFileWriter.Close();
                }

                // Only a connected socket is disconnected; the object stays in the field until
                // ConnectSocket replaces it or the form is disposed.
                if (this.socket != null && this.socket.Connected)
                {
                    this.socket.Disconnect(false);
                }
            }
        }

        private void settingsToolStripButton_Click(object sender, EventArgs e)
        {
            // Edits made in the dialog go straight into Settings.Default through its bindings, so
            // the next screenshot or profiling start uses them.
            using (var settingsForm = new SettingsForm())
            {
                settingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Leaving the box reconnects to whatever world it now holds, dropping any current
        /// connection first; this also runs when the text is unchanged.
        /// </summary>
        private void profilingWorldTextBox_Leave(object sender, EventArgs e)
        {
            if (this.socket != null && this.socket.Connected)
            {
                this.socket.Disconnect(false);
            }

            this.ConnectSocket();
        }

        private void hideToolStripButton_Click(object sender, EventArgs e)
        {
            // Once hidden, the strip comes back on a click on the title bar or frame, handled in
            // WndProc.
            this.SetToolstripVisible(false);
        }
    }
}
