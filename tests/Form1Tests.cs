namespace RSClient.Tests
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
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
        private Form1 form;

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Pump(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
            }
        }

        internal static void SendMessage(Form1 form, int msg, int wParam, int lParam)
        {
            Message m = Message.Create(form.Handle, msg, (IntPtr)wParam, (IntPtr)lParam);
            form.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { m });
        }

        [SetUp]
        public void SetUp()
        {
            Settings.Default.Reset();
            this.form = new Form1();
            this.form.Show();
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
            Assert.AreEqual(new Size(Screen.PrimaryScreen.Bounds.Width - 30, toolbarHeight + 600), this.form.ClientSize);

            Settings.Default.WindowClientSize = new Size(700, 500);
            Settings.Default.WindowLocation = new Point(40, 50);
            Settings.Default.World = "oldschool3";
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
            worldBox.TextBox.GetType().GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(worldBox.TextBox, new object[] { enter });
            Assert.AreEqual("oldschool5", Settings.Default.World);
            Assert.IsTrue(this.form.Text.Contains("oldschool5"));
            Assert.IsTrue(enter.SuppressKeyPress);
        }

        [Test]
        public void PresetSizeSetsBrowserArea()
        {
            Field<ToolStripMenuItem>(this.form, "x720ToolStripMenuItem").PerformClick();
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

            SendMessage(this.form, 0xA1, 2, 0);
            Assert.IsTrue(toolStrip.Visible);
            Assert.AreEqual(height, this.form.Height);
        }

        [Test]
        public void ClosingStoresSizeAndLocationForTheNextStart()
        {
            this.form.ClientSize = new Size(640, 480);
            this.form.Location = new Point(30, 20);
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
    }
}
