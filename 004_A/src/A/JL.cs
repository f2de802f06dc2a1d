using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>Asks for a file's password: L is the message shown, C the title, M the password typed.</summary>
    public class JL : Form
    {
        private readonly Label message = new Label { Location = new Point(12, 12), Size = new Size(320, 40) };
        private readonly TextBox password = new TextBox { Location = new Point(12, 58), Width = 320, UseSystemPasswordChar = true };
        private readonly VC buttons = new VC { Dock = DockStyle.Bottom, Height = 40, R = true };

        public JL()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(344, 130);
            Controls.AddRange(new Control[] { message, password, buttons });
        }

        public string L { get { return message.Text; } set { message.Text = value; } }
        public string C { get { return Text; } set { Text = value; } }
        public string M { get { return password.Text; } }
    }
}
