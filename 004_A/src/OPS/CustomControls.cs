/*
 * Builds grid-cell user controls that each fill a bordered 140 by 31 panel and report edits to a
 * listener through a custom event carrying the row and column ids given at construction.
 * TextValueControl shows an amount as a label. When it is editable, a mouse press swaps in a text
 * box, and leaving the box parses the text, rebuilds the label and raises TValueChanged with the
 * new amount. TextCheckControl swaps a YES/NO label for a check box in the same way and raises
 * TCheckChanged on each toggle. ButtonControl forwards clicks with its ids, and BlankControl is an
 * empty grey cell placed at a given point. Every event's add and remove accessors use a
 * compare-and-swap loop, so handlers can be attached or detached from any thread without losing a
 * concurrent change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace OPS
{
/// <summary>
/// A user control encapsulating a label and a text-box control
/// Inherits from UserControl.
/// </summary>
public class TextValueControl : UserControl
{
    #region Members

	/// <summary>
	/// The row and column numbers
	/// </summary>
	private int _DocumentID;
    /// <summary>
    /// Together with _DocumentID, this is set once in the constructor and passed unchanged to
    /// TValueChanged listeners as the second and third arguments.
    /// </summary>
    private int _ValueID;
    /// <summary>
    /// When true, FormatValue appends a trailing "-" to the shown text. ModifyTB clears it briefly
    /// so the edit box never gets that suffix.
    /// </summary>
    private bool readOnly = false;
				
    /// <summary>
    /// The current amount. It is changed by the Val setter and by ValueOfTB after an edit, and
    /// ModifyTB loads it into the text box.
    /// </summary>
    private double _Value;
		
    /// <summary>
    /// The panels contained in this UserControl
    /// </summary>
    private System.Windows.Forms.Panel PTextValueControl;

    /// <summary>
    /// The textBoxControl this control holds
    /// </summary>
    /// 
    private System.Windows.Forms.TextBox TTextBox;
    /// <summary>
    /// The labelControl this control holds
    /// </summary>
    /// 
    private System.Windows.Forms.Label LTextLabel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Event the DocumentFrmDock listens for with our customer control.
    /// </summary>
    public delegate void TextChangedHandler(object sender, int tSlipId, int lineNumber, double amount);

    /// <summary>
    /// Backing delegate for TValueChanged. It is null while no listener is attached, which is why
    /// ValueOfTB checks it before invoking.
    /// </summary>
    private TextChangedHandler TextChanged;
		
    public event TextChangedHandler TValueChanged
    {
        add
        {
            TextChangedHandler oldEventHandler;
            TextChangedHandler assumedEventHandler = TextChanged;
            do
            {
                oldEventHandler = assumedEventHandler;
                TextChangedHandler newEventHandler = (TextChangedHandler)System.Delegate.Combine(assumedEventHandler, value);
                // CompareExchange stores the combined delegate only if the field still holds the
                // value read at the top of the loop. Otherwise it returns the newer value and the
                // loop retries, so two concurrent adds are both kept.
                assumedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextChanged, newEventHandler, oldEventHandler);
            }
	        while (assumedEventHandler != oldEventHandler);
        }
        remove
        {
            TextChangedHandler oldEventHandler;
            TextChangedHandler assumedEventHandler = TextChanged;
            do
            {
                oldEventHandler = assumedEventHandler;
                // Delegate.Remove returns null when the last handler goes, which puts the field
                // back to its no-listener state.
                TextChangedHandler newEventHandler = (TextChangedHandler)System.Delegate.Remove(assumedEventHandler, value);
                assumedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextChanged, newEventHandler, oldEventHandler);
            }
            while (assumedEventHandler != oldEventHandler);
        }
    }
		
    #endregion

    #region Constructor

    /// <summary>
    /// row and col become the ids reported by the event, and a zero value starts the label blank.
    /// readO picks the look. Read-only gives green text, a grey panel, a No cursor and hover help
    /// only. Editable gives blue text, an IBeam cursor, and a mouse press that opens the text box.
    /// r is dereferenced only in the read-only branch.
    /// </summary>
    public TextValueControl(int row, int col, double value, bool readO, string r)
    {
        readOnly = false;

        _DocumentID = row;
        _ValueID = col;
        _Value = value;

        InitializeComponent();
            
        // Zero maps to an empty string, so the cell shows nothing instead of 0.00.
        string sVal = "";
        if (value != 0) {
            sVal = System.Convert.ToString(_Value);
        }
        if (readO)
        {
            // Passing true leaves the label without a mouse-down hook, and no panel hook is added
            // in this branch, so a read-only cell can never open the editor.
            this.CurrentControl(sVal, true);

            LTextLabel.ForeColor = System.Drawing.Color.Green;

            PTextValueControl.BackColor = System.Drawing.Color.WhiteSmoke;
            // The hover handlers are attached only when there is reason text to show, although rea
            // is stored either way.
            if (r.Length != 0)
            {
                //add tooltip controls
                PTextValueControl.MouseHover +=  new System.EventHandler(this.MouseOverLabel);
                PTextValueControl.MouseLeave += new System.EventHandler(this.MouseOut);
                LTextLabel.MouseHover += new System.EventHandler(this.MouseOverLabel);
                LTextLabel.MouseLeave += new System.EventHandler(this.MouseOut);
            }

            rea = r;
            this.LTextLabel.Cursor = System.Windows.Forms.Cursors.No;
            this.PTextValueControl.Cursor = System.Windows.Forms.Cursors.No;
        }
        else
        {
            this.CurrentControl(sVal, false);

            LTextLabel.ForeColor = System.Drawing.Color.Blue;
                
            // The panel gets its own hook because the label covers part of the panel, and presses
            // on the label go to the label. CurrentControl hooks the label separately.
            PTextValueControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModifyTB);

            //add tooltip controls
            PTextValueControl.MouseHover+= new System.EventHandler(this.MouseOverEditable);
            PTextValueControl.MouseLeave+= new System.EventHandler(this.MouseOut);
            LTextLabel.MouseHover+= new System.EventHandler(this.MouseOverEditable);
            LTextLabel.MouseLeave+= new System.EventHandler(this.MouseOut);
            LTextLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.PTextValueControl.Cursor = System.Windows.Forms.Cursors.IBeam;
        }
    }

    /// <summary>
    /// Static, so one ToolTip serves every TextValueControl. MouseOut calls RemoveAll on it, which
    /// clears the tips of every control registered with this shared instance.
    /// </summary>
    private static ToolTip tipper = new ToolTip();			// tooltip that will alwways reuse itself
    #endregion

    #region Accessors

    /// <summary>
    /// Write-only. It affects only FormatValue calls made after it is set, and does not re-render
    /// the label already shown.
    /// </summary>
    public bool ReadOnly
    {
        set
        {
            readOnly = value;
        }
    }
    /// <summary>
    /// Aftp is the text the key would be added to. Digits and control keys such as backspace pass,
    /// '.' passes only when Aftp has no '.', and '-' passes only when Aftp has no '-'. For Aftp
    /// "12.5": '.' is refused, '-' is accepted, 'a' is refused. The caret position of '-' is not
    /// checked here; text that fails to parse is reset to 0 later in ValueOfTB.
    /// </summary>
    private bool AllowKey(string Aftp, char Kp)   //Snag the values that are not valid for this text box.
    {
        if(!(char.IsDigit(Kp) || char.IsControl(Kp)))
        {
            if(!(Kp.Equals('.') && (Aftp.IndexOf(".") == -1)))
            {
                if(Kp.Equals('-') )
                {
                    return !(Aftp.IndexOf("-") != -1);
                }
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// KeyPress filter for the edit box; setting Handled to true drops the key.
    /// </summary>
    private void LTB(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        System.Windows.Forms.TextBox t = sender as System.Windows.Forms.TextBox;
        if (t == null)
        {
            e.Handled = true;
        }

        // When the whole text is selected, the key will replace it, so it is checked against an
        // empty string. Example: with "12.50" fully selected, '.' is allowed; with nothing
        // selected, the same key is refused because a '.' is already present.
        if(TTextBox.SelectedText.Equals(t.Text))		// all text selected is about to be replaced.
        {
            if(AllowKey("", e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        else                                            // text still remainaing some is selected some is not.
        {
            if(AllowKey(t.Text, e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

        }
    }
		
    /// <summary>
    /// Detaches the label and text box, disposes the old label and its font, then builds a fresh
    /// bold right-aligned label showing FormatValue(In). The old text box is only detached here;
    /// ModifyTB disposes it when it builds the next one.
    /// </summary>
    private void CurrentControl(string In, bool valid)
    {
        // Any exception while detaching is discarded so the rebuild still runs.
        try
        {
            if(LTextLabel != null)
            {
                if(PTextValueControl.Controls.Contains(LTextLabel))
                {
                    PTextValueControl.Controls.Remove(LTextLabel);
                }
            }
            if(TTextBox != null)
            {
                if(PTextValueControl.Controls.Contains(TTextBox))
                {
                    PTextValueControl.Controls.Remove(TTextBox);
                }
            }
        }
        catch { }
		
        if(LTextLabel != null)
        {
            // The font was created per label in this method, so it is released along with the
            // label.
            System.Drawing.Font oldLabelFont = LTextLabel.Font;
            LTextLabel.Dispose();
            oldLabelFont.Dispose();
        }
        LTextLabel = new System.Windows.Forms.Label();
        LTextLabel.Text = FormatValue(In);
        LTextLabel.Location = new System.Drawing.Point(0, 6);
        LTextLabel.Name = "TextLabel";
        LTextLabel.Size = new System.Drawing.Size(124, 14);
        LTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        LTextLabel.TabIndex = 0;
        LTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

        // valid false marks an editable cell: a press on the label opens the text box.
        if(!valid)
        {
            LTextLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModifyTB);
        }

        try
        {
            // Clearing after the removals drops any other child as well, leaving the new label as
            // the panel's only control.
            PTextValueControl.Controls.Clear();
        } 
        catch {}

        PTextValueControl.Controls.Add(LTextLabel);
    }
    /// <summary>
    /// The setter updates _Value and the label text but raises no TValueChanged. Zero shows as
    /// blank, just as in the constructor.
    /// </summary>
    public double Val
    {
        get 
        {   
            return _Value; 
        }
        set
        {
            string sVal = "";
            _Value = value;

            if (value != 0)
            {
                sVal = System.Convert.ToString(_Value);
            }

            if (LTextLabel != null)
            {
                LTextLabel.Text = FormatValue(sVal);
            }
        }
    }
    /// <summary>
    /// Empty text or "0" gives "". Otherwise text without '.' gets ".00" and extra decimals are cut
    /// without rounding, then readOnly appends "-". Examples: "12" gives "12.00", "3.14159" gives
    /// "3.14", "2.5" stays "2.5" (one decimal is not padded), and "12" when read-only gives
    /// "12.00-".
    /// </summary>
    private string FormatValue(string s)
    {
        string n = string.Copy(s);

        if (s.Length == 0 || s.Equals("0"))
        {
            return "";
        }
        else
        {
            if(n.IndexOf(".") == -1)
            {
                n = n + ".00";                            // add pennies
            }
            else
            {
                // For "3.14159" the dot is at 1, and 1 + 3 = 4 < 7, so Substring(0, 4) keeps
                // "3.14".
                if(n.IndexOf(".") + 3 < n.Length)         // remove extra decimal digits
                {
                    n = n.Substring(0, n.IndexOf(".") +3);
                }
            }
			
            if(readOnly)
            {
                n = n + "-";
            }

            return n;
        }
    }

    #endregion

    #region Events

    // Creates a textbox.
    private void ModifyTB(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Swaps the label for a borderless, right-aligned blue text box that holds the formatted
        // amount. KeyPress is filtered by LTB, and leaving the box commits through ValueOfTB. The
        // previous text box and its font are disposed first.
        try 
        {
            if(LTextLabel != null)
            {
                if(PTextValueControl.Controls.Contains(LTextLabel))
                {
                    PTextValueControl.Controls.Remove(LTextLabel);
                }
            }
            if(TTextBox != null)
            {
                if(PTextValueControl.Controls.Contains(TTextBox))
                {
                    PTextValueControl.Controls.Remove(TTextBox);
                }
            }
        }
        catch { }
		
        if(TTextBox != null)
        {
            System.Drawing.Font oldBoxFont = TTextBox.Font;
            TTextBox.Dispose();
            oldBoxFont.Dispose();
        }
        TTextBox = new System.Windows.Forms.TextBox();
        TTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        TTextBox.Location = new System.Drawing.Point(3, 6);
        TTextBox.Name = "ModifyTB";
        TTextBox.Size = new System.Drawing.Size(124, 14);
        TTextBox.TabIndex = 0;

        // readOnly is cleared around FormatValue so the box text has no trailing "-", then
        // restored. A zero _Value formats to "", so the box opens empty.
        bool savedRO = this.readOnly;
        this.readOnly = false;

        TTextBox.Text = FormatValue(System.Convert.ToString(_Value));
        this.readOnly = savedRO;
            
        TTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            
        TTextBox.ForeColor = System.Drawing.Color.Blue;
        // Every new box gets fresh handlers; the old box they would duplicate on was disposed
        // above.
        TTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LTB);
        TTextBox.Leave += new System.EventHandler(this.ValueOfTB);
        this.TTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

        try
        {
            PTextValueControl.Controls.Clear();
        }
        catch { }
        PTextValueControl.Controls.Add(TTextBox);
        // Focus comes before SelectAll, so the first typed key replaces the whole value through
        // LTB's all-selected branch.
        bool success = TTextBox.Focus();
        TTextBox.SelectAll();
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // Child labels and boxes live inside PTextValueControl, which is in this control's
        // Controls collection, so base.Dispose reaches them.
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }
    #endregion

    #region InitializationCode

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        this.PTextValueControl = new System.Windows.Forms.Panel();
        this.PTextValueControl.SuspendLayout();
        this.SuspendLayout();

        this.PTextValueControl.BackColor = System.Drawing.SystemColors.Window;
        this.PTextValueControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.PTextValueControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PTextValueControl.Location = new System.Drawing.Point(0, 0);
        this.PTextValueControl.Name = "panel";
        this.PTextValueControl.Size = new System.Drawing.Size(140, 31);
        this.PTextValueControl.TabIndex = 0;
			
        this.Controls.Add(this.PTextValueControl);
        this.Name = "TextValueControl";
        this.Size = new System.Drawing.Size(140, 31);

        this.PTextValueControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion


    /// <summary>
    /// Reason text shown in the read-only tooltip; it is set only in the constructor's read-only
    /// branch.
    /// </summary>
    private String rea;    // the tooltip text

    #region Event Handlers

    /// <summary>
    /// Builds the read-only tip from rea plus one of two endings, chosen by
    /// PubStructVars.addCustomizations. InitialDelay 0 shows it at once.
    /// </summary>
    private void MouseOverLabel(object sender, System.EventArgs e)
    {
        String help;
        if (PubStructVars.addCustomizations == true)
        {
            help = "Information required on form:  " + rea + "  Double-click to change data";
        }
        else
        {
            help = "Information required on form:  " + rea + "  Double-click to change 1040 form data";
        }

        
        tipper.InitialDelay = 0;
        tipper.SetToolTip(sender as System.Windows.Forms.Control, help);
    }
    /// <summary>
    /// Editable cells take their whole tip from the string table, picked by the same flag as
    /// MouseOverLabel.
    /// </summary>
    private void MouseOverEditable(object sender, System.EventArgs e)
    {
        String help;
        if (PubStructVars.addCustomizations == true)
        {
            help = StringTable.Get(190743);
        }
        else
        {
            help = StringTable.Get(190804);
        }

        tipper.InitialDelay = 0;
        tipper.SetToolTip(sender as System.Windows.Forms.Control, help);
    }
    /// <summary>
    /// Fired on MouseLeave of the panel or the label. It clears the shared tipper for every control
    /// using it.
    /// </summary>
    private void MouseOut(object sender, System.EventArgs e)
    {
        //remove the tooltip
        tipper.RemoveAll();
    }

    private void ValueOfTB(object sender, System.EventArgs e)
    {
        double bus = 0;
            
        System.Windows.Forms.TextBox t = sender as System.Windows.Forms.TextBox;
        if (t == null)
        {
            return;
	    }
        if(t.Text.Length != 0)
        {
            // Removing commas lets values typed with thousands separators parse, e.g. "1,234.5"
            // becomes "1234.5".
            t.Text = t.Text.Replace(",", "");
            double result;
            if (!double.TryParse(t.Text, out result))
            {
                t.Text = "0";
            }

            if(t.Text.IndexOf(".") == -1)            // pennies work for display
            {
                if(t.Text.Length != 0)
                {
                    t.Text = t.Text + ".00";
                }
            }

            PTextValueControl.Controls.Remove(TTextBox);
            CurrentControl(t.Text, false);
            // CurrentControl does not set a colour, so the editable blue is reapplied here.
            LTextLabel.ForeColor = System.Drawing.Color.Blue;
		
            try
            {
                // A conversion failure is caught and treated as 0.
                bus = CustomLib.ToDouble(t.Text);
            } 
            catch (System.Exception) 
            { 
                bus = 0; 
            }
		
        }
        // Stored even when the text was empty, so Val reads 0 after an emptied edit.
        _Value = bus;                                              // value for externals

        // Exceptions thrown by listeners are discarded and do not reach the text box's Leave
        // processing.
        try
        {
            if(TextChanged != null)
            {
                TextChanged(this, _DocumentID, _ValueID, bus);
            }
        }
        catch (System.Exception) {}
    }
    #endregion
}

#region Class TextCheckControl :  UserControl

/// <summary>
/// A user control encapsulating a label and a check-box control
/// Inherits from UserControl.
/// </summary>
public class TextCheckControl : UserControl
{
    #region Members

    /// <summary>
    /// The row and column numbers
    /// </summary>
    private int _DocumentID;
    /// <summary>
    /// Together with _DocumentID, passed to TCheckChanged listeners as the row and column ids.
    /// </summary>
    private int _ValueID;
    /// <summary>
    /// Current YES/NO state. It drives CheckText and the initial Checked state in ModifyCB.
    /// </summary>
    private bool _Value;


    /// <summary>
    /// The panels contained in this UserControl
    /// </summary>
    private System.Windows.Forms.Panel PTextCheckControl;

    /// <summary>
    /// The checkbox this control holds
    /// </summary>
    private System.Windows.Forms.CheckBox TTextCheck;

    /// <summary>
    /// The labelControl this control holds
    /// </summary>
    private System.Windows.Forms.Label TCheckLabel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Event the DocumentFrmDock listens for with our customer control.
    /// </summary>
    public delegate void TextChangedHandler(object sender, int tSlipId, int lineNumber, bool val);

    /// <summary>
    /// Backing delegate for TCheckChanged, null while no listener is attached.
    /// </summary>
    private TextChangedHandler TextChanged;
		
    /// <summary>
    /// Uses the same compare-and-swap add and remove loop as TValueChanged in TextValueControl.
    /// </summary>
    public event TextChangedHandler TCheckChanged
    {
        add
        {
            TextChangedHandler oldEventHandler;
            TextChangedHandler assumedEventHandler = TextChanged;
            do
            {
                oldEventHandler = assumedEventHandler;
                TextChangedHandler newEventHandler = (TextChangedHandler)System.Delegate.Combine(assumedEventHandler, value);
                assumedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextChanged, newEventHandler, oldEventHandler);
            }
            while (assumedEventHandler != oldEventHandler);
        }

        remove
        {
            TextChangedHandler oldEventHandler;
            TextChangedHandler assumedEventHandler = TextChanged;
            do
            {
                oldEventHandler = assumedEventHandler;
                TextChangedHandler newEventHandler = (TextChangedHandler)System.Delegate.Remove(assumedEventHandler, value);
                assumedEventHandler = System.Threading.Interlocked.CompareExchange(ref TextChanged, newEventHandler, oldEventHandler);
            }
            while (assumedEventHandler != oldEventHandler);
        }
    }
		
    #endregion

    #region Constructor

    /// <summary>
    /// Stores the ids and value, then shows the YES/NO label. InitializeComponent also hooks the
    /// panel's MouseDown, so pressing anywhere in the cell opens the check box.
    /// </summary>
    public TextCheckControl(int row, int col, bool bVal)
    {
        _DocumentID = row;
        _ValueID = col;

        _Value = bVal;

        InitializeComponent();

		DisplayCheck();

    }

    #endregion

    #region Accessors

    /// <summary>
    /// The text shown for the current value.
    /// </summary>
    private string CheckText
    {
        // Read by DisplayCheck and ModifyCB, and again after each toggle, so the label and check
        // box text track _Value.
        get
        {
            if(_Value)
            {
                return "YES";
            }
            return "NO";
        }
    }

    /// <summary>
    /// Shows the current value as a label.
    /// </summary>
    private void DisplayCheck()
    {
        // Rebuilds the centered YES/NO label in the same way CurrentControl does for amounts. The
        // check box is only detached here; ModifyCB disposes it next time.
        try
        {
            if(TCheckLabel != null)
            {
                if(PTextCheckControl.Controls.Contains(TCheckLabel))
                {
                    PTextCheckControl.Controls.Remove(TCheckLabel);
                }
            }

            if(TTextCheck!=null)
            {
                if(PTextCheckControl.Controls.Contains(TTextCheck))
                {
                    PTextCheckControl.Controls.Remove(TTextCheck);
                }
            }
        }
        catch {}

        if(TCheckLabel != null)
        {
            System.Drawing.Font oldCheckFont = TCheckLabel.Font;
            TCheckLabel.Dispose();
            oldCheckFont.Dispose();
        }
        TCheckLabel = new System.Windows.Forms.Label();

        TCheckLabel.Text = CheckText;

        TCheckLabel.Location = new System.Drawing.Point(0, 6);
        TCheckLabel.Name = "TextLabel";

        TCheckLabel.Size = new System.Drawing.Size(124, 14);
        TCheckLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

        TCheckLabel.TabIndex = 0;

        // Parent is set to this control first, but the Add to the panel below moves the label into
        // the panel's collection.
        TCheckLabel.Parent = this;

        TCheckLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        // There is no read-only mode, so every label opens the check box on a mouse press.
        TCheckLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModifyCB);

        try
        {
            PTextCheckControl.Controls.Clear();
        } 
        catch {}

        PTextCheckControl.Controls.Add(TCheckLabel);
    }

    #endregion

    #region Events

    /// <summary>
    /// Modifying the control to a checkbox.
    /// </summary>
    private void ModifyCB(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Swaps the label for a check box showing _Value, with its text set to YES or NO. The
        // previous check box is disposed first, and focus is moved to the box.
        try 
        {
            if(TCheckLabel != null)
            {
                if(PTextCheckControl.Controls.Contains(TCheckLabel))
                {
                    PTextCheckControl.Controls.Remove(TCheckLabel);
                }
            }

            if(TTextCheck != null)
            {
                if(PTextCheckControl.Controls.Contains(TTextCheck))
                {
                    PTextCheckControl.Controls.Remove(TTextCheck);
                }
            }
        }

        catch {}

        if(TTextCheck != null)
        {
            // No font is created for the check box, so only the control itself is disposed.
            TTextCheck.Dispose();
        }
        TTextCheck = new System.Windows.Forms.CheckBox();
        TTextCheck.Location = new System.Drawing.Point(25, 4);
        TTextCheck.Name = "ModifyCB";

        TTextCheck.TabIndex = 0;

        TTextCheck.Parent = this;

        // Checked is set before CheckedChanged is hooked, so showing the stored value does not
        // raise TCheckChanged.
        if(_Value)
        {
            TTextCheck.Checked = true;
        }
        else
        {
            TTextCheck.Checked = false;
        }

        // Leave restores the label through DisplayCheck, which reads the possibly changed _Value.
        TTextCheck.Leave += new System.EventHandler(this.ConvertToLabelCB);
        TTextCheck.CheckedChanged += new System.EventHandler(this.ValueOfCheckBox);

        TTextCheck.Text = CheckText;

        try
        {
            PTextCheckControl.Controls.Clear();
        }
        catch { }
        PTextCheckControl.Controls.Add(TTextCheck);
        // Focusing the box is what lets a later Leave fire and switch back to the label.
        bool b2 = TTextCheck.Focus();
    }

    /// <summary>
    /// Returns the checkbox to a label.
    /// </summary>
    private void ConvertToLabelCB(object sender, System.EventArgs e)
    {
        DisplayCheck();
    }

    /// <summary>
    /// Passes the value from the checkbox to the calling form.
    /// </summary>
    private void ValueOfCheckBox(object sender, System.EventArgs e)
    {
        // Each toggle stores the new state and updates the box text to YES or NO, then notifies
        // listeners at once. Exceptions from listeners are discarded.
        System.Windows.Forms.CheckBox t = sender as System.Windows.Forms.CheckBox;
        if (t == null)
        {
            return;
        }

        _Value = t.Checked;
        t.Text = CheckText;

        try
        {
            if(TextChanged != null)
            {
                TextChanged(this, _DocumentID, _ValueID, _Value);
            }
            
        }
        catch (System.Exception) {}


    }
    #endregion

    #region IMplemented Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }
		
    #endregion

    #region InitializationCode

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        this.PTextCheckControl = new System.Windows.Forms.Panel();

        this.PTextCheckControl.SuspendLayout();
        this.SuspendLayout();

        this.PTextCheckControl.BackColor = System.Drawing.SystemColors.Window;
        this.PTextCheckControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.PTextCheckControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PTextCheckControl.Location = new System.Drawing.Point(0, 0);
        this.PTextCheckControl.Name = "panel";
        this.PTextCheckControl.Size = new System.Drawing.Size(140, 31);
        this.PTextCheckControl.TabIndex = 0;
        this.PTextCheckControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModifyCB);
			
        this.Controls.Add(this.PTextCheckControl);
        this.Name = StringTable.Get(190884);
        this.Size = new System.Drawing.Size(140, 31);

        this.PTextCheckControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
}

#endregion

#region Class ButtonControl :  UserControl

/// <summary>
/// A user control encapsulating a button that shows a value.
/// Inherits from UserControl.
/// </summary>
public class ButtonControl : UserControl
{

    #region Members
    /// <summary>
    /// The row and column numbers
    /// </summary>
    private int _DocumentID;
    /// <summary>
    /// Together with _DocumentID, passed to ButtonClickE listeners. Both are -1 when built with the
    /// parameterless constructor.
    /// </summary>
    private int _ValueID;

    /// <summary>
    /// The panels contained in this UserControl
    /// </summary>
    private System.Windows.Forms.Panel PButtonControl;

    /// <summary>
    /// The button this control holds
    /// </summary>
    private CustomButton PButton;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Event the DocumentFrmDock listens for with our customer control.
    /// </summary>
    public delegate void ButtonClickedEventHandler(object sender, int tSlipId, int lineNumber);

    /// <summary>
    /// Backing delegate for ButtonClickE, updated by the compare-and-swap accessors below.
    /// </summary>
    private ButtonClickedEventHandler ButtonClicked;
		
    public event ButtonClickedEventHandler ButtonClickE
    {
        add
        {
            ButtonClickedEventHandler oldEventHandler;
            ButtonClickedEventHandler assumedEventHandler = ButtonClicked;
            do
            {
                oldEventHandler = assumedEventHandler;
                ButtonClickedEventHandler newEventHandler = (ButtonClickedEventHandler)System.Delegate.Combine(assumedEventHandler, value);
                assumedEventHandler = System.Threading.Interlocked.CompareExchange(ref ButtonClicked, newEventHandler, oldEventHandler);
            }
            while (assumedEventHandler != oldEventHandler);
        }

        remove
        {
            ButtonClickedEventHandler oldEventHandler;
            ButtonClickedEventHandler assumedEventHandler = ButtonClicked;
            do
            {
                oldEventHandler = assumedEventHandler;
                ButtonClickedEventHandler newEventHandler = (ButtonClickedEventHandler)System.Delegate.Remove(assumedEventHandler, value);
                assumedEventHandler = System.Threading.Interlocked.CompareExchange(ref ButtonClicked, newEventHandler, oldEventHandler);
            }
            while (assumedEventHandler != oldEventHandler);
        }
    }
		
    #endregion

    #region Constructor

    /// <summary>
    /// The ids stay -1 until the DocumentID and ValueID setters are used, and the button starts
    /// with a formatted zero.
    /// </summary>
    public ButtonControl()
    {
        _DocumentID = -1;
        _ValueID = -1;

        InitializeComponent();

        SetValue(0d);
    }

    /// <summary>
    /// Shows the amount through SetValue.
    /// </summary>
    public ButtonControl(int row, int col, double value)
    {
        _DocumentID = row;
        _ValueID = col;

        InitializeComponent();

        SetValue(value);
    }

    /// <summary>
    /// Shows literal text; an empty string falls back to "Worksheet".
    /// </summary>
    public ButtonControl(int row, int col, string text)
    {
        _DocumentID = row;
        _ValueID = col;

        InitializeComponent();

        SetText(text);
    }

    #endregion

    #region Accessors

    /// <summary>
    /// Write-only, like ValueID and Value; the ids are read only when a click is forwarded.
    /// </summary>
    public int DocumentID
    {
        set
        {
            _DocumentID = value;
        }
    }

    public int ValueID
    {
        set
        {
            _ValueID = value;
        }
    }

    public double Value
    {
        set
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// Shows the formatted amount on the button.
    /// </summary>
    public void SetValue(double amount)
    {
        // The amount is formatted by PubStructVars.FormatValue with string-table entry 66911 as
        // the format argument, then passed through SetText so an empty result shows "Worksheet".
        SetText(PubStructVars.FormatValue(StringTable.Get(66911), (object)amount));
    }

    /// <summary>
    /// Shows the text on the button.
    /// </summary>
    public void SetText(string text)
    {
        // An empty string gives the same caption InitializeComponent sets. text.Length is read, so
        // a null text throws NullReferenceException.
        if (text.Length == 0)
        {
            this.PButton.Text = "Worksheet";
            return;
        }
        this.PButton.Text = text;
    }

    #endregion

    #region Events

    /// <summary>
    /// Passes the click on to the listeners.
    /// </summary>
    private void ButtonClick(object sender, System.EventArgs e)
    {
        // Clicks are forwarded only when someone is listening. Unlike the other controls' events,
        // listener exceptions are not caught here.
        if(ButtonClicked!= null)
        {
            ButtonClicked(this, _DocumentID, _ValueID);
        }
    }
    #endregion

    #region IMplemented Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing && components != null)
        {
            components.Dispose();
        }
        // PButton is disposed whether or not disposing is true, before the base class tears down
        // the rest.
        this.PButton.Dispose();
        base.Dispose( disposing );
    }
		
    #endregion

    #region InitializationCode

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        this.PButtonControl = new System.Windows.Forms.Panel();
        this.PButton = new CustomButton();

        this.PButtonControl.SuspendLayout();
        this.SuspendLayout();

        this.PButtonControl.BackColor = System.Drawing.SystemColors.Window;
        this.PButtonControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.PButtonControl.Controls.Add(this.PButton);
        this.PButtonControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PButtonControl.Location = new System.Drawing.Point(0, 0);
        this.PButtonControl.Name = "panel";
        this.PButtonControl.Size = new System.Drawing.Size(140, 31);
        this.PButtonControl.TabIndex = 0;

        this.PButton.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PButton.ButtonStyle = System.Windows.Forms.FlatStyle.System;
        this.PButton.Location = new System.Drawing.Point(0, 0);
        this.PButton.Name = "Button";
        this.PButton.Size = new System.Drawing.Size(138, 29);
        this.PButton.TabIndex = 0;
        this.PButton.Text = "Worksheet";
        this.PButton.Click += new System.EventHandler(this.ButtonClick);
			
        this.Controls.Add(this.PButtonControl);
        this.Name = StringTable.Get(190853);
        this.Size = new System.Drawing.Size(140, 31);

        this.PButtonControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
}

#endregion

#region Class BlankControl :  UserControl

/// <summary>
/// An empty grey cell placed at a given location.
/// Inherits from UserControl.
/// </summary>
public class BlankControl : UserControl
{
    #region Members

    /// <summary>
    /// The panel contained in this UserControl
    /// </summary>
    private System.Windows.Forms.Panel PBlank;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    #endregion

    #region Constructor

    /// <summary>
    /// Location is applied after InitializeComponent, so the cell keeps its 140 by 31 size and is
    /// only moved to the given point.
    /// </summary>
    public BlankControl(System.Drawing.Point location)
    {
        InitializeComponent();
        this.Location = location;
    }

    #endregion

    #region Clean up any resources being used.
    /// <summary>
    /// components is disposed only when disposing is true and it is non-null.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        this.PBlank = new System.Windows.Forms.Panel();
        this.PBlank.SuspendLayout();
        this.SuspendLayout();

        this.PBlank.BackColor = System.Drawing.SystemColors.ControlLight;
        this.PBlank.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.PBlank.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PBlank.Location = new System.Drawing.Point(0, 0);
        this.PBlank.Name = "panel";
        this.PBlank.Size = new System.Drawing.Size(140, 31);
        this.PBlank.TabIndex = 0;

        this.Controls.Add(this.PBlank);
        this.Name = StringTable.Get(190913);
        this.Size = new System.Drawing.Size(140, 31);

        this.PBlank.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
}

#endregion
}	// end of namespace declaration.
