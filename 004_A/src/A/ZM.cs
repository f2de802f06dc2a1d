using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>Progress of a batch: C sets the number of steps, M the title, text and step; Cancel raises O.</summary>
    public class ZM : Form
    {
        private readonly Label text = new Label { Location = new Point(12, 12), Size = new Size(360, 36) };
        private readonly ProgressBar bar = new ProgressBar { Location = new Point(12, 54), Size = new Size(360, 20) };
        private readonly Button cancel = new Button { Text = "Cancel", Location = new Point(297, 84) };

        public event Action<object> O;

        public ZM()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new Size(384, 118);
            Controls.AddRange(new Control[] { text, bar, cancel });
            cancel.Click += (s, e) => O?.Invoke(this);
        }

        public void C(int steps)
        {
            bar.Maximum = steps;
        }

        public void M(string title, string message, int step)
        {
            Text = title;
            text.Text = message;
            bar.Value = Math.Min(step, bar.Maximum);
        }
    }
}
