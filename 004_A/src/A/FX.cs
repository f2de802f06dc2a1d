using System;
using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>Raised when the form link of a netfile prompt is clicked, with the form's name.</summary>
    public delegate void AFI(object sender, string target);

    /// <summary>
    /// One netfile prompt (NetfilePrompt): its text (VP), a yes/no answer written to the prompt's field, and a
    /// link to its form (N). A number prompt stores its value for yes and 0 for no; a text prompt
    /// stores its yes or no text.
    /// </summary>
    public class FX : UserControl
    {
        private readonly TaxEngineManager data;
        private readonly string table, column, form, yesText, noText;
        private readonly int value;
        private readonly Label text = new Label { AutoSize = true, MaximumSize = new Size(540, 0), Location = new Point(0, 0) };
        private readonly RadioButton yes = new RadioButton { Text = "Yes", AutoSize = true };
        private readonly RadioButton no = new RadioButton { Text = "No", AutoSize = true };
        private readonly LinkLabel link = new LinkLabel { AutoSize = true };

        public event AFI N;

        /// <summary>Raised when the prompt is answered.</summary>
        public event EventHandler Answered;

        public FX(TaxEngineManager data, string table, string column, string form, int value) : this(data, table, column, form)
        {
            this.value = value;
        }

        public FX(TaxEngineManager data, string table, string column, string form, string yesText, string noText) : this(data, table, column, form)
        {
            this.yesText = yesText;
            this.noText = noText;
        }

        private FX(TaxEngineManager data, string table, string column, string form)
        {
            this.data = data;
            this.table = table;
            this.column = column;
            this.form = form;
            Width = 560;
            link.Text = form;
            link.Visible = !string.IsNullOrEmpty(form);
            link.LinkClicked += (s, e) => N?.Invoke(this, this.form);
            yes.CheckedChanged += Answer;
            no.CheckedChanged += Answer;
            Controls.AddRange(new Control[] { text, yes, no, link });
            Arrange();
        }

        public string VP
        {
            get { return text.Text; }
            set { text.Text = value; Arrange(); }
        }

        public bool IsAnswered
        {
            get { return yes.Checked || no.Checked; }
        }

        private void Arrange()
        {
            int top = text.GetPreferredSize(new Size(540, 0)).Height + 4;
            yes.Location = new Point(10, top);
            no.Location = new Point(80, top);
            link.Location = new Point(150, top + 4);
            Height = top + yes.PreferredSize.Height + 6;
        }

        private void Answer(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (!button.Checked)
            {
                return;
            }
            bool disabled = data.MZ;
            data.MZ = true;
            if (yesText == null)
            {
                data.QZ(table, column, 0, button == yes ? value : 0);
            }
            else
            {
                data.QZ(table, column, 0, button == yes ? yesText : noText);
            }
            data.MZ = disabled;
            Answered?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A heading among the netfile prompts (a NetfilePrompt whose N is NetfilePrompt.O): its text is VP.</summary>
    public class JX : Label
    {
        public JX(TaxEngineManager data)
        {
            AutoSize = true;
            MaximumSize = new Size(560, 0);
            Font = new Font(Font, FontStyle.Bold);
            Padding = new Padding(0, 6, 0, 6);
        }

        public string VP
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
