using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// What the batch check found for one return (U): its messages, or its questions. Once the
    /// questions are answered the return moves on to its warnings (EN) or to ready (CA).
    /// </summary>
    public class PM : Form
    {
        private readonly VC buttons = new VC { Dock = DockStyle.Bottom, Height = 40, R = true };
        private UserId item;

        public PM()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(600, 420);
            Controls.Add(buttons);
        }

        public void U(UserId item)
        {
            this.item = item;
            Text = item.O + " " + item.P;
            CM list = new CM { Dock = DockStyle.Fill };
            if (item.M != null)
            {
                list.V((IEnumerable)item.M);
            }
            if (item.T == ReturnStatus.CL)
            {
                list.O += Answered;
            }
            Controls.Add(list);
            list.BringToFront();
        }

        private void Answered(object sender)
        {
            StringCollection warnings = item.D as StringCollection;
            item.T = warnings != null && warnings.Count != 0 ? ReturnStatus.EN : ReturnStatus.CA;
            item.M = warnings;
        }
    }
}
