using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// A scrolling list on a page of the e-file panel: V shows messages as lines of text and controls
    /// (netfile prompts and headings) one under the other. O is raised once every prompt is answered.
    /// </summary>
    public class CM : UserControl
    {
        private readonly ArrayList prompts = new ArrayList();

        public event Action<object> O;

        public CM()
        {
            AutoScroll = true;
        }

        public void V(IEnumerable items)
        {
            int top = 0;
            foreach (object item in items)
            {
                Control control = item as Control ?? new Label { Text = Convert.ToString(item), AutoSize = true, MaximumSize = new Size(560, 0), Padding = new Padding(0, 2, 0, 2) };
                control.Location = new Point(10, top);
                Controls.Add(control);
                top += control.Height;
                FX prompt = control as FX;
                if (prompt != null)
                {
                    prompts.Add(prompt);
                    prompt.Answered += Answered;
                }
            }
        }

        private void Answered(object sender, EventArgs e)
        {
            foreach (FX prompt in prompts)
            {
                if (!prompt.IsAnswered)
                {
                    return;
                }
            }
            O?.Invoke(this);
        }
    }
}
