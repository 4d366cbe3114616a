using System;
using System.Drawing;
using System.Windows.Forms;

namespace MascotPlactice
{
    /// <summary>
    /// A small window with one message in the screen's lower right corner. It closes once its
    /// seconds have passed by the clock; -1 stays until the user closes it.
    /// </summary>
    public class MessageToast : Form
    {
        private DateTime postTime = DateTime.Now;
        private int duration;

        public MessageToast(string message, int duration)
        {
            this.duration = duration;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = message;
            this.Controls.Add(label);
            this.Text = "お知らせ";
            this.TopMost = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.Manual;
            this.ClientSize = new Size(360, 80);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
        }

        /// <summary>
        /// Called once a frame.
        /// </summary>
        public void TimeKeeper()
        {
            if (this.duration != -1 && !this.IsDisposed && this.postTime.AddSeconds(this.duration) <= DateTime.Now)
            {
                this.Close();
            }
        }
    }
}
