using System.Windows.Forms;

namespace A
{
    /// <summary>The claims window, opened from the list of files made for a batch.</summary>
    public class AG : Form
    {
        public AG()
        {
            ClientSize = new System.Drawing.Size(600, 400);
            Controls.Add(new VC { Dock = DockStyle.Bottom, Height = 40, R = true });
        }
    }
}
