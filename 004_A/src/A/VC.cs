using System;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// The button bar at the bottom of a dialog: OK raises A, Cancel raises W. With R set the buttons
    /// also give the dialog its result (OK or Cancel), which closes it.
    /// </summary>
    public class VC : UserControl
    {
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public bool R { get; set; }

        public event EventHandler A;
        public event EventHandler W;

        public VC()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            okButton.Text = "OK";
            cancelButton.Text = "Cancel";
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(buttons);
            okButton.Click += (s, e) => Clicked(A, DialogResult.OK);
            cancelButton.Click += (s, e) => Clicked(W, DialogResult.Cancel);
        }

        private void Clicked(EventHandler handler, DialogResult result)
        {
            handler?.Invoke(this, EventArgs.Empty);
            Form form = FindForm();
            if (R && form != null)
            {
                form.DialogResult = result;
            }
        }
    }
}
