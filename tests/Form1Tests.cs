/*
 * Tests Form1 by reading its private fields through reflection, clicking its buttons with
 * PerformClick and feeding window messages straight into its WndProc, then checking the form, the
 * saved Settings and files in temporary folders. Each test gets a fresh Form1 built from reset
 * settings in SetUp, which TearDown disposes. The profiling tests swap Form1's socket for one
 * wired to a local listener, so a click's round trip runs against a known delay. Dialogs are
 * answered by a handler on Application.Idle that is registered before the click opens them.
 */
namespace RSClient.Tests
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using NUnit.Framework;
    using RSClient.Properties;

    /// <summary>
    /// Drives the real Form1 under Xvfb, reaching its private controls by name and using them as a
    /// user would.
    /// </summary>
    [TestFixture]
    public class Form1Tests
    {
        /// <summary>
        /// The Form1 that SetUp creates and shows for the current test.
        /// </summary>
        private Form1 form;

        private static T Field<T>(object owner, string name)
        {
            // Looks only at instance non-public fields declared on the object's own runtime type;
            // a wrong name makes GetField return null, so the test fails with a
            // NullReferenceException rather than an assertion.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Processes window messages until the condition holds or five seconds pass; a timeout
        /// returns quietly, so the assertion after the call is what reports the failure.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
            }
        }

        private static void SendMessage(Form1 form, int msg, int wParam, int lParam)
        {
            // Builds the message on the real handle, so the form must already have one.
            Message m = Message.Create(form.Handle, msg, (IntPtr)wParam, (IntPtr)lParam);
            // Calls WndProc directly instead of posting the message, so the form handles it before
            // this method returns.
            form.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { m });
        }

        /// <summary>
        /// Hands Form1 a socket connected to this test's own loopback listener, which answers each
        /// byte with one byte after the delay.
        /// </summary>
        private Socket ConnectToServer(int delay)
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            // Connecting before AcceptSocket works because the listener queues the pending
            // connection.
            socket.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            Socket server = listener.AcceptSocket();
            // Only the one connection is needed, so no other client can reach the echo thread.
            listener.Stop();
            new Thread(() =>
            {
                var buffer = new byte[1];
                // The loop ends when Receive returns 0, which happens once the client side is
                // closed.
                while (server.Receive(buffer) == 1)
                {
                    Thread.Sleep(delay);
                    server.Send(buffer);
                }
            }) { IsBackground = true }.Start();
            // Replaces whatever socket Form1 held, so later clicks are timed against this server.
            typeof(Form1).GetField("socket", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this.form, socket);
            return socket;
        }

        /// <summary>
        /// Runs the action on the next dialog that opens, once the program waits for its user.
        /// </summary>
        private static void OnDialog(Action<Form> action)
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Takes the last modal form, the dialog just opened by ShowDialog.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    // Unsubscribing before the action runs means it runs once, even though Idle
                    // keeps firing inside the dialog's loop.
                    Application.Idle -= idle;
                    action(dialog);
                }
            };
            // Must be registered before the click, because the click blocks in ShowDialog until
            // the dialog closes.
            Application.Idle += idle;
        }

        [SetUp]
        public void SetUp()
        {
            // Returns every setting to its default so no test sees values stored by another.
            Settings.Default.Reset();

            // Mono places each new window further down and right; screenshots need it on screen.
            Settings.Default.WindowLocation = Point.Empty;
            this.form = new Form1();
            this.form.Show();
            // Lets the form finish its pending layout and painting before the test reads its
            // sizes.
            Application.DoEvents();
        }

        [TearDown]
        public void TearDown()
        {
            this.form.Dispose();
        }

        [Test]
        public void StartUsesDefaultsOrRestoresSavedWindowAndWorld()
        {
            int toolbarHeight = Field<ToolStrip>(this.form, "toolStrip").Height;
            // With default settings the browser area is expected to be the primary screen's width
            // less 30 by 600, under the toolbar; on a 1920-wide screen that gives 1890 by toolbar
            // height plus 600.
            Assert.AreEqual(new Size(Screen.PrimaryScreen.Bounds.Width - 30, toolbarHeight + 600), this.form.ClientSize);

            Settings.Default.WindowClientSize = new Size(700, 500);
            Settings.Default.WindowLocation = new Point(40, 50);
            Settings.Default.World = "oldschool3";
            // Left unshown, so the checks below show that the constructor itself applies the saved
            // values.
            using (var restored = new Form1())
            {
                Assert.AreEqual(new Size(700, 500), restored.ClientSize);
                Assert.AreEqual(new Point(40, 50), restored.Location);
                Assert.AreEqual("oldschool3", Field<ToolStripTextBox>(restored, "worldToolStripTextBox").Text);
            }
        }

        [Test]
        public void LoadWorldByButtonAndByEnter()
        {
            var worldBox = Field<ToolStripTextBox>(this.form, "worldToolStripTextBox");
            var browser = Field<WebBrowser>(this.form, "webBrowser");
            worldBox.Text = "12";
            Field<ToolStripButton>(this.form, "loadToolStripButton").PerformClick();
            Assert.AreEqual("12", Settings.Default.World);
            Assert.AreEqual(string.Format(CultureInfo.CurrentCulture, Resources.TitleFormat, "12", browser.Width, browser.Height), this.form.Text);

            worldBox.Text = "oldschool5";
            var enter = new KeyEventArgs(Keys.Return);
            // OnKeyDown is protected, so it is called by reflection to act as if Enter were
            // pressed in the box.
            worldBox.TextBox.GetType().GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(worldBox.TextBox, new object[] { enter });
            Assert.AreEqual("oldschool5", Settings.Default.World);
            Assert.IsTrue(this.form.Text.Contains("oldschool5"));
            // A handled Enter is expected to suppress the key press, so the text box gets no
            // character for it.
            Assert.IsTrue(enter.SuppressKeyPress);
        }

        [Test]
        public void PresetSizeSetsBrowserArea()
        {
            Field<ToolStripMenuItem>(this.form, "x720ToolStripMenuItem").PerformClick();
            // The 720 preset sets the browser to 1280 by 720; the client area adds the toolbar's
            // height.
            Assert.AreEqual(new Size(1280, 720 + Field<ToolStrip>(this.form, "toolStrip").Height), this.form.ClientSize);
        }

        [Test]
        public void HideToolbarAndBringItBackByTitleBarClick()
        {
            var toolStrip = Field<ToolStrip>(this.form, "toolStrip");
            int height = this.form.Height;
            Field<ToolStripButton>(this.form, "hideToolStripButton").PerformClick();
            Assert.IsFalse(toolStrip.Visible);
            Assert.AreEqual(height - toolStrip.Height, this.form.Height);

            // 0xA1 is WM_NCLBUTTONDOWN and wParam 2 is HTCAPTION, a left click on the title bar.
            SendMessage(this.form, 0xA1, 2, 0);
            Assert.IsTrue(toolStrip.Visible);
            Assert.AreEqual(height, this.form.Height);
        }

        [Test]
        public void ClosingStoresSizeAndLocationForTheNextStart()
        {
            this.form.ClientSize = new Size(640, 480);
            this.form.Location = new Point(30, 20);
            // Lets the move and resize be processed before Close makes the form store them.
            Application.DoEvents();
            this.form.Close();
            Assert.AreEqual(new Size(640, 480), Settings.Default.WindowClientSize);
            using (var next = new Form1())
            {
                next.Show();
                Assert.AreEqual(new Size(640, 480), next.ClientSize);
                Assert.AreEqual(new Point(30, 20), next.Location);
            }
        }

        /// <summary>
        /// Needs the server to wait 40 ms, so the logged time is expected to be at least that.
        /// </summary>
        [Test]
        public void ProfileClickIsTimedShownAndLogged()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Settings.Default.ProfilingWriteToFile = true;
            Settings.Default.ProfilingOutputLocation = folder;
            var profileButton = Field<ToolStripButton>(this.form, "profileClicksToolStripButton");
            var worldBox = Field<ToolStripTextBox>(this.form, "profilingWorldTextBox");
            profileButton.PerformClick();
            Assert.IsTrue(worldBox.Visible);
            worldBox.Text = "oldschool1";
            Socket socket = ConnectToServer(40);

            int toolbarHeight = Field<ToolStrip>(this.form, "toolStrip").Height;
            // 0x210 is WM_PARENTNOTIFY with WM_LBUTTONDOWN in wParam; lParam holds y in the high
            // word and x in the low, so x is 100 and y is 50 below the toolbar.
            SendMessage(this.form, 0x210, 0x201, ((toolbarHeight + 50) << 16) | 100);
            Pump(() => this.form.OwnedForms.Length > 0);
            Assert.IsInstanceOf<TransparentTimingForm>(this.form.OwnedForms[0]);
            // The popup is expected at the clicked point, turned into screen coordinates.
            Assert.AreEqual(this.form.PointToScreen(new Point(100, toolbarHeight + 50)), this.form.OwnedForms[0].Location);
            profileButton.PerformClick();
            // Turning profiling off is expected to close the socket.
            Assert.IsFalse(socket.Connected);

            string file = Directory.GetFiles(folder).Single();
            StringAssert.StartsWith("profile_" + DateTime.Now.ToString("yyyy_MM_dd"), Path.GetFileName(file));
            string[] fields = File.ReadAllText(file).TrimEnd().Split('\t');
            // Each log line is tab separated: time, world, x, y, milliseconds; y is 50 because it
            // is measured from the browser's top, below the toolbar.
            Assert.AreEqual(new[] { "oldschool1", "100", "50" }, fields.Skip(1).Take(3).ToArray());
            // The logged time must parse in the current culture and lie within a minute of now.
            Assert.That((DateTime.Now - DateTime.Parse(fields[0])).TotalMinutes, Is.LessThan(1));
            Assert.That(long.Parse(fields[4]), Is.GreaterThanOrEqualTo(40));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// NUnit runs tests by name, so this one follows ProfileClickIsTimedShownAndLogged, and no
        /// first-time compiling falls inside the timed span.
        /// </summary>
        [Test]
        public void ProfileClickWithFastReplyIsDropped()
        {
            Field<ToolStripButton>(this.form, "profileClicksToolStripButton").PerformClick();
            Socket socket = ConnectToServer(0);

            // With no delay the reply comes back at once, and the test expects such a click to be
            // dropped with no popup and the world box marked.
            SendMessage(this.form, 0x210, 0x201, (200 << 16) | 100);
            Pump(() => !socket.Connected);
            Assert.IsFalse(socket.Connected);
            Application.DoEvents();
            Assert.AreEqual(0, this.form.OwnedForms.Length);
            Assert.AreEqual(Color.FromArgb(255, 192, 192), Field<ToolStripTextBox>(this.form, "profilingWorldTextBox").BackColor);

            // With a world typed, the reconnect closes the dropped socket. This world can't be
            // resolved, so nothing leaves this machine.
            Field<ToolStripTextBox>(this.form, "profilingWorldTextBox").Text = "oldschool1.";
            socket = ConnectToServer(0);
            SendMessage(this.form, 0x210, 0x201, (200 << 16) | 100);
            Pump(() => !socket.Connected);
            // Poll on a disposed socket throws, showing Form1 closed this socket rather than only
            // disconnecting it.
            Assert.Throws<ObjectDisposedException>(() => socket.Poll(0, SelectMode.SelectRead));
        }

        [Test]
        public void ClickIsNotProfiledWhileProfilingIsOff()
        {
            Socket socket = ConnectToServer(40);

            SendMessage(this.form, 0x210, 0x201, (200 << 16) | 100);
            Stopwatch sw = Stopwatch.StartNew();
            // Pumps for half a second, far longer than the 40 ms reply would take, so a profiled
            // click would have shown its popup by now.
            Pump(() => sw.ElapsedMilliseconds > 500);
            Assert.AreEqual(0, this.form.OwnedForms.Length);
            // Profiling being off means the socket is left untouched.
            Assert.IsTrue(socket.Connected);
        }

        [Test]
        public void ScreenshotGoesToNextNumberAndLink()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // 1 and 7 give a highest number of 7; "a" is not a number and is expected to be
            // ignored, so the next shot is 8.png.
            foreach (string name in new[] { "1.png", "7.png", "a.png" })
            {
                File.WriteAllText(Path.Combine(folder, name), string.Empty);
            }

            Settings.Default.ScreenshotFolder = folder;
            var button = Field<ToolStripButton>(this.form, "saveScreenshotToolStripButton");
            var link = Field<ToolStripLabel>(this.form, "screenshotToolStripLabel");
            button.PerformClick();
            using (var image = new Bitmap(Path.Combine(folder, "8.png")))
            {
                // The saved image must match the browser's client area, not the whole form.
                Assert.AreEqual(Field<WebBrowser>(this.form, "webBrowser").ClientSize, image.Size);
            }

            Assert.AreEqual(string.Format(CultureInfo.InvariantCulture, Resources.ScreenshotLabelFormat, "8.png"), link.Text);
            Assert.IsTrue(link.Visible);
            // The label's Tag carries the full path of the saved file.
            Assert.AreEqual(Path.Combine(folder, "8.png"), link.Tag);
            button.PerformClick();
            // A second click counts from 8.png and gives 9.png.
            Assert.IsTrue(File.Exists(Path.Combine(folder, "9.png")));
            Directory.Delete(folder, true);
        }

        [Test]
        public void ScreenshotAsksForMissingFolderThenSaves()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Settings.Default.ScreenshotFolder = Path.Combine(folder, "missing");
            var folderDialog = Field<FolderBrowserDialog>(this.form, "screenshotFolderBrowserDialog");
            var button = Field<ToolStripButton>(this.form, "saveScreenshotToolStripButton");

            // Cancel leaves the folder setting unchanged and nothing is saved.
            OnDialog(dialog => dialog.DialogResult = DialogResult.Cancel);
            button.PerformClick();
            Assert.AreEqual(Resources.ScreenshotFolderDoesNotExist, folderDialog.Description);
            // The missing folder is expected not to be created.
            Assert.IsFalse(Directory.Exists(Settings.Default.ScreenshotFolder));

            folderDialog.SelectedPath = folder;
            OnDialog(dialog => dialog.DialogResult = DialogResult.OK);
            button.PerformClick();
            Assert.AreEqual(folder, Settings.Default.ScreenshotFolder);
            // After OK the empty chosen folder gets the first shot, 1.png.
            Assert.IsTrue(File.Exists(Path.Combine(folder, "1.png")));
            Directory.Delete(folder, true);
        }

        [Test]
        public void SettingsDialogChangesSettings()
        {
            OnDialog(dialog =>
            {
                Field<TextBox>(dialog, "screenshotFolderTextBox").Text = "/tmp/shots";
                Field<CheckBox>(dialog, "writeProfilingCheckBox").Checked = true;
                // Closing the settings dialog is expected to write its fields to Settings, checked
                // after the click returns.
                Field<Button>(dialog, "closeButton").PerformClick();
            });
            Field<ToolStripButton>(this.form, "settingsToolStripButton").PerformClick();
            Assert.AreEqual("/tmp/shots", Settings.Default.ScreenshotFolder);
            Assert.IsTrue(Settings.Default.ProfilingWriteToFile);
        }
    }
}
