namespace RSClient
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A borderless top-most popup at a clicked screen point that shows the milliseconds a click
    /// took, on a transparent background. Showing it does not take the focus.
    /// </summary>
    public class TransparentTimingForm : Form
    {
        public TransparentTimingForm(Point location, long elapsed)
        {
            var label = new Label { AutoSize = true, Text = elapsed + " ms", ForeColor = Color.Yellow, Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold) };
            this.Controls.Add(label);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;
            this.ClientSize = label.PreferredSize;
            this.BackColor = Color.Black;
            this.TransparencyKey = Color.Black;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
