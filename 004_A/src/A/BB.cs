/*
 * Shows a panel with three amount boxes and one checkbox, each tied to a value held in the
 * TaxEngineManager passed to the constructor. The constructor reads the current values into the
 * controls, then sets the captions for the active language. After that, each edit flows back.
 * AmountKeyPress filters typing key by key, and each TextChanged or CheckedChanged handler writes
 * the new value to the manager under a fixed pair of keys. The manager is the only state the
 * handlers share.
 */
#pragma warning disable 1591

namespace A
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZenleRex.TaxEngine;

    /// <summary>
    /// The whole layout is built in code by InitializeComponent, which must run before any control
    /// is touched.
    /// </summary>
    public class BB : UserControl
    {
        public BB (TaxEngineManager data)
        {
            // Creates the controls and wires the change handlers first, so the value assignments
            // below already pass through those handlers.
            InitializeComponent();
            // Assigned before any Text or Checked is set. The handlers write through taxData, and
            // while it is null each write would throw and be swallowed by their catch blocks, so
            // nothing would be stored.
            this.taxData = data;
            // Setting Text runs ApplicationTextChanged, which parses the formatted text back with
            // CG.ParseAmount and stores it again under the same keys. Opening the panel therefore rewrites
            // each amount once.
            applicationTextBox.Text = CG.FormatAmount(this.taxData.MU(OJ.V(40664), OJ.V(194322)));
            // The other two amounts are read under the same first key with different second keys,
            // and are rewritten once through their own handlers in the same way.
            cpmTextBox.Text = CG.FormatAmount(this.taxData.MU(OJ.V(40664), OJ.V(374728)));
            expTextBox.Text = CG.FormatAmount(this.taxData.MU(OJ.V(40664), OJ.V(374743)));
            // The checkbox starts unchecked, so CheckedChanged fires here only when FV returns
            // true, and OptionCheckedChanged then writes the checked string back. A false result
            // raises no event and writes nothing.
            this.optionCheckBox.Checked = this.taxData.FV(OJ.V(207827), OJ.V(374758));
            // Runs last, after the values are loaded. It only changes captions of labels and group
            // boxes, which have no value handlers.
            ApplyLanguage();
        }

        /// <summary>
        /// Replaces the caption of each label and group box. The text boxes and the checkbox keep
        /// their contents, so no stored value is written again.
        /// </summary>
        private void LoadTranslatedText()
        {
            expGroupBox.Text = OJ.V(371919);
            expLabel.Text = OJ.V(372053);
            noteLabel.Text = OJ.V(372203);
            applicationGroupBox.Text = OJ.V(372381);
            applicationLabel.Text = OJ.V(372521);
            applicationNoteLabel.Text = OJ.V(372711);
            cpmLabel.Text = OJ.V(372907);
            cpmGroupBox.Text = OJ.V(373020);
            optionGroupBox.Text = OJ.V(373099);
            optionLabel.Text = OJ.V(373202);
        }

        /// <summary>
        /// When disposing is true, releases the components container if one exists, then lets the
        /// base class release the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != this.components) this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent
            ()
        {
            applicationGroupBox = new GroupBox();
            applicationNoteLabel = new Label();
            applicationTextBox = new TextBox();
            applicationLabel = new Label();
            cpmGroupBox = new GroupBox();
            cpmTextBox = new TextBox();
            cpmLabel = new Label();
            expGroupBox = new GroupBox();
            expTextBox = new TextBox();
            expLabel = new Label();
            noteLabel = new Label();
            optionGroupBox = new GroupBox();
            optionLabel = new Label();
            optionCheckBox = new CheckBox();

            // Layout is suspended before children are nested and placed, so property changes do
            // not each trigger a layout pass. The ResumeLayout(false) and PerformLayout pairs at
            // the end run one pass per group box.
            applicationGroupBox.SuspendLayout();
            cpmGroupBox.SuspendLayout();
            expGroupBox.SuspendLayout();
            optionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // applicationGroupBox
            // 
            applicationGroupBox.Controls.Add(this.applicationNoteLabel);
            applicationGroupBox.Controls.Add(applicationTextBox);
            applicationGroupBox.Controls.Add(applicationLabel);
            applicationGroupBox.FlatStyle = FlatStyle.System;
            applicationGroupBox.Font = new Font(OJ.V(8505), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            applicationGroupBox.ForeColor = Color.Blue;
            // The groups stack top to bottom by Y: exp at 31, application at 106, cpm at 195,
            // option at 268, and the bold note label at 363.
            applicationGroupBox.Location = new Point(31, 106);
            applicationGroupBox.Name = OJ.V(373416);
            applicationGroupBox.Size = new Size(616, 83);
            applicationGroupBox.TabIndex = 4;
            applicationGroupBox.TabStop = false;
            applicationGroupBox.Text = OJ.V(373453);
            // 
            // applicationNoteLabel
            // 
            this.applicationNoteLabel.ForeColor = Color.Black;
            this.applicationNoteLabel.Location = new Point(16, 51);
            this.applicationNoteLabel.Name = OJ.V(9461);
            this.applicationNoteLabel.Size = new Size(352, 23);
            this.applicationNoteLabel.TabIndex = 3;
            this.applicationNoteLabel.Text = OJ.V(373546);
            // 
            // applicationTextBox
            // 
            applicationTextBox.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            applicationTextBox.BorderStyle = BorderStyle.FixedSingle;
            // Each amount box sits at X 496 with width 100, so it ends at 596 inside the 616-wide
            // group. Right-aligned text keeps the figures lined up across the three boxes.
            applicationTextBox.Location = new Point(496, 21);
            applicationTextBox.Name = OJ.V(373696);
            applicationTextBox.Size = new Size(100, 22);
            applicationTextBox.TabIndex = 1;
            applicationTextBox.TextAlign = HorizontalAlignment.Right;
            // TextChanged stores on every change, so each key AmountKeyPress accepts reaches the
            // manager at once. Text set from code, as in the constructor, skips KeyPress and goes
            // straight to this handler.
            applicationTextBox.TextChanged += new EventHandler(this.ApplicationTextChanged);
            // One key filter serves all three amount boxes and reads the box from the sender.
            applicationTextBox.KeyPress += new KeyPressEventHandler(this.AmountKeyPress);
            // 
            // applicationLabel
            // 
            this.applicationLabel.BackColor = SystemColors.Control;
            this.applicationLabel.ForeColor = Color.Black;
            this.applicationLabel.Location = new Point(18, 21);
            this.applicationLabel.Name = OJ.V(373723);
            this.applicationLabel.Size = new Size(472, 30);
            this.applicationLabel.TabIndex = 0;
            this.applicationLabel.Text = OJ.V(373756);
            // 
            // cpmGroupBox
            // 
            cpmGroupBox.Controls.Add(cpmTextBox);
            cpmGroupBox.Controls.Add(cpmLabel);
            cpmGroupBox.FlatStyle = FlatStyle.System;
            cpmGroupBox.Font = new Font(OJ.V(8505), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cpmGroupBox.ForeColor = Color.Blue;
            cpmGroupBox.Location = new Point(31, 195);
            cpmGroupBox.Name = OJ.V(1331);
            cpmGroupBox.Size = new Size(616, 55);
            cpmGroupBox.TabIndex = 5;
            cpmGroupBox.TabStop = false;
            cpmGroupBox.Text = OJ.V(373898);
            // 
            // cpmTextBox
            // 
            cpmTextBox.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            cpmTextBox.BorderStyle = BorderStyle.FixedSingle;
            cpmTextBox.Location = new Point(496, 21);
            cpmTextBox.Name = OJ.V(373969);
            cpmTextBox.Size = new Size(100, 22);
            cpmTextBox.TabIndex = 1;
            cpmTextBox.TextAlign = HorizontalAlignment.Right;
            cpmTextBox.TextChanged += new EventHandler(this.CpmTextChanged);
            cpmTextBox.KeyPress += new KeyPressEventHandler(this.AmountKeyPress);
            // 
            // cpmLabel
            // 
            this.cpmLabel.BackColor = SystemColors.Control;
            this.cpmLabel.ForeColor = Color.Black;
            this.cpmLabel.Location = new Point(16, 23);
            this.cpmLabel.Name = OJ.V(9435);
            this.cpmLabel.Size = new Size(472, 24);
            this.cpmLabel.TabIndex = 0;
            this.cpmLabel.Text = OJ.V(373992);
            // 
            // expGroupBox
            // 
            expGroupBox.Controls.Add(expTextBox);
            expGroupBox.Controls.Add(expLabel);
            expGroupBox.FlatStyle = FlatStyle.System;
            expGroupBox.Font = new Font(OJ.V(8505), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            expGroupBox.ForeColor = Color.Blue;
            expGroupBox.Location = new Point(31, 31);
            expGroupBox.Name = OJ.V(16506);
            expGroupBox.Size = new Size(616, 56);
            expGroupBox.TabIndex = 4;
            expGroupBox.TabStop = false;
            expGroupBox.Text = OJ.V(374111);
            // 
            // expTextBox
            // 
            expTextBox.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            expTextBox.BorderStyle = BorderStyle.FixedSingle;
            expTextBox.Location = new Point(496, 21);
            expTextBox.Name = OJ.V(374206);
            expTextBox.Size = new Size(100, 22);
            expTextBox.TabIndex = 1;
            expTextBox.TextAlign = HorizontalAlignment.Right;
            expTextBox.TextChanged += new EventHandler(this.ExpTextChanged);
            expTextBox.KeyPress += new KeyPressEventHandler(this.AmountKeyPress);
            // 
            // expLabel
            // 
            this.expLabel.BackColor = SystemColors.Control;
            this.expLabel.ForeColor = Color.Black;
            this.expLabel.Location = new Point(16, 23);
            this.expLabel.Name = OJ.V(9520);
            this.expLabel.Size = new Size(504, 23);
            this.expLabel.TabIndex = 0;
            this.expLabel.Text = OJ.V(374229);
            // 
            // noteLabel
            // 
            noteLabel.Font = new Font(OJ.V(8505), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            noteLabel.ForeColor = Color.Black;
            noteLabel.Location = new Point(28, 363);
            noteLabel.Name = OJ.V(287642);
            noteLabel.Size = new Size(631, 23);
            noteLabel.TabIndex = 6;
            noteLabel.Text = OJ.V(374326);
            // 
            // optionGroupBox
            // 
            optionGroupBox.Controls.Add(this.optionCheckBox);
            optionGroupBox.Controls.Add(optionLabel);
            optionGroupBox.FlatStyle = FlatStyle.System;
            optionGroupBox.Font = new Font(OJ.V(8505), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            optionGroupBox.ForeColor = Color.Blue;
            optionGroupBox.Location = new Point(31, 268);
            optionGroupBox.Name = OJ.V(11137);
            optionGroupBox.Size = new Size(616, 68);
            optionGroupBox.TabIndex = 7;
            optionGroupBox.TabStop = false;
            optionGroupBox.Text = OJ.V(374466);
            // 
            // optionLabel
            // 
            optionLabel.BackColor = SystemColors.Control;
            optionLabel.ForeColor = Color.Black;
            optionLabel.Location = new Point(16, 23);
            optionLabel.Name = OJ.V(9448);
            optionLabel.Size = new Size(541, 35);
            optionLabel.TabIndex = 0;
            optionLabel.Text = OJ.V(374523);
            // 
            // optionCheckBox
            // 
            this.optionCheckBox.AutoSize = true;
            this.optionCheckBox.BackColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.optionCheckBox.Location = new Point(581, 25);
            this.optionCheckBox.Name = OJ.V(40208);
            this.optionCheckBox.Size = new Size(30, 20);
            this.optionCheckBox.TabIndex = 1;
            this.optionCheckBox.Text = OJ.V(8182);
            this.optionCheckBox.UseVisualStyleBackColor = false;
            // Fires on each toggle by the user and also when the constructor sets Checked to true.
            this.optionCheckBox.CheckedChanged += new EventHandler(this.OptionCheckedChanged);
            // 
            // BB
            // 
            this.Controls.Add(optionGroupBox);
            this.Controls.Add(noteLabel);
            this.Controls.Add(expGroupBox);
            this.Controls.Add(applicationGroupBox);
            this.Controls.Add(cpmGroupBox);
            this.Name = OJ.V(374703);
            this.Size = new Size(693, 468);
            applicationGroupBox.ResumeLayout(false);
            applicationGroupBox.PerformLayout();
            cpmGroupBox.ResumeLayout(false);
            cpmGroupBox.PerformLayout();
            expGroupBox.ResumeLayout(false);
            expGroupBox.PerformLayout();
            optionGroupBox.ResumeLayout(false);
            optionGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shared by all three amount boxes. CG.AcceptsAmountKey judges the key against the text as it stands
        /// before the key is applied. Setting Handled to true drops the character.
        /// </summary>
        private void AmountKeyPress(object sender, KeyPressEventArgs e)
        {
            // A sender that is not a TextBox is left alone: Handled keeps its default and the key
            // goes through.
            TextBox textBox = sender as TextBox;
            if (null == textBox) return;
            if (CG.AcceptsAmountKey(textBox.Text, e.KeyChar))
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Treats magnitudes below 0.000001 as zero. It returns false for any value strictly
        /// between -0.000001 and 0.000001, and true otherwise. For example, 0.0000005 gives false,
        /// while 0.000001 itself and -0.00002 give true. NaN fails both comparisons and so gives
        /// true.
        /// </summary>
        protected bool PP(double value)
        {
            return value > -0.000001 && value < 0.000001 ? false : true;
        }

        private void ApplicationTextChanged(object sender, EventArgs e)
        {
            // Any exception from parsing or storing is discarded. When ParseAmount throws, QZ is
            // not called, so nothing is written for this change while the box still shows the
            // rejected text.
            try
            {
                // An empty box is stored as 0.0 instead of being handed to CG.ParseAmount.
                if (applicationTextBox.Text.Length != 0)
                {
                    // Written under the same key pair the constructor read with MU, so the box and
                    // the stored amount stay paired.
                    this.taxData.QZ(OJ.V(40664), OJ.V(194322), CG.ParseAmount(applicationTextBox.Text));
                }
                else
                {
                    this.taxData.QZ(OJ.V(40664), OJ.V(194322), 0.0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When YFI.B is TaxFormLanguage.English, the captions set in InitializeComponent stay. Otherwise
        /// LoadTranslatedText replaces them.
        /// </summary>
        private void ApplyLanguage() { if (TaxFormLanguage.English == YFI.B) return; this.LoadTranslatedText(); }

        /// <summary>
        /// Follows the same pattern as ApplicationTextChanged, for the second key the constructor
        /// read into cpmTextBox. An empty box stores 0.0, and a parse failure is swallowed.
        /// </summary>
        private void CpmTextChanged(object sender, EventArgs e)
        {
            try
            {
                if (cpmTextBox.Text.Length != 0)
                {
                    this.taxData.QZ(OJ.V(40664), OJ.V(374728), CG.ParseAmount(cpmTextBox.Text));
                }
                else
                {
                    this.taxData.QZ(OJ.V(40664), OJ.V(374728), 0.0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Follows the same pattern for the key the constructor read into expTextBox. Each
        /// keystroke rewrites the stored amount, and an empty box becomes 0.0.
        /// </summary>
        private void ExpTextChanged(object sender, EventArgs e)
        {
            try
            {
                if (expTextBox.Text.Length != 0)
                {
                    this.taxData.QZ(OJ.V(40664), OJ.V(374743), CG.ParseAmount(expTextBox.Text));
                }
                else
                {
                    this.taxData.QZ(OJ.V(40664), OJ.V(374743), 0.0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the checkbox state as one of two strings: OJ.V(8417) when checked, OJ.V(25585)
        /// when not. The constructor reads the same key pair back as a bool through FV, so both
        /// sides refer to the same stored entry.
        /// </summary>
        private void OptionCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.taxData.QZ(OJ.V(207827), OJ.V(374758), this.optionCheckBox.Checked ? OJ.V(8417) : OJ.V(25585));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set once in the constructor and used by every handler. All writes from this panel go
        /// through it.
        /// </summary>
        private TaxEngineManager taxData;
        private GroupBox applicationGroupBox;
        private TextBox applicationTextBox;
        private Label applicationLabel;
        private Label applicationNoteLabel;
        private GroupBox cpmGroupBox;
        private TextBox cpmTextBox;
        private Label cpmLabel;
        private GroupBox expGroupBox;
        private TextBox expTextBox;
        private Label expLabel;
        private Label noteLabel;
        private GroupBox optionGroupBox;
        private Label optionLabel;
        private CheckBox optionCheckBox;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private Container components;
    }

}

#pragma warning restore 1591
