/*
 * Builds the form's toolbar of image buttons, the column of caption buttons in QV and the contents
 * of three tab groups, and paints vertical colour gradients. HS lays OX buttons left to right in
 * KV, stores most of them in W and binds each Click to its own handler. GS and MS refill QV
 * through CS. KS empties the tab groups of EV, HV and XV through RS, AS and JS, and leaves JP and
 * AP null. TS rebuilds only when EV's first leaf holds at most one page, running QS, WS and FS in
 * that order, because FS writes into the JP that WS creates.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using ZenleRex.TaxEngine;

namespace A
{
    public partial class a : Form, IFormLinkDriver, ITaxReturnsMgr
    {
        /// <summary>
        /// Fills bounds one horizontal line per row, interpolating each ARGB channel linearly from
        /// colorTop at the first row to colorBottom at the last. The weight of the top colour is
        /// (Height - 1 - y) / (Height - 1), computed with integer arithmetic, so fractions truncate
        /// toward zero. Example with Height 3, top alpha 255 and bottom alpha 0: the rows get 255,
        /// 127 and 0. A height of zero or less draws nothing.
        /// </summary>
        private void PaintVerticalGradient(Graphics graphics, Rectangle bounds, Color colorTop, Color colorBottom)
        {
            // Color.Empty is only a placeholder; the colour is replaced on every row before any
            // line is drawn.
            Pen pen = new Pen(Color.Empty);
            int A;
            int R;
            int G;
            int B;
            for (int y = 0; y < bounds.Height; y++)
            {
                // Math.Max keeps the divisor at least 1, so a one-row area does not divide by
                // zero; that single row gets exactly colorBottom, since its weight is 0. Each
                // result lies between its two end values, so it stays within the 0 to 255 range
                // that Color.FromArgb accepts.
                A = colorBottom.A + (bounds.Height - 1 - y) * (colorTop.A - colorBottom.A) / Math.Max(bounds.Height - 1, 1);
                R = colorBottom.R + (bounds.Height - 1 - y) * (colorTop.R - colorBottom.R) / Math.Max(bounds.Height - 1, 1);
                G = colorBottom.G + (bounds.Height - 1 - y) * (colorTop.G - colorBottom.G) / Math.Max(bounds.Height - 1, 1);
                B = colorBottom.B + (bounds.Height - 1 - y) * (colorTop.B - colorBottom.B) / Math.Max(bounds.Height - 1, 1);
                pen.Color = Color.FromArgb(A, R, G, B);
                // Right - 1 is the last pixel column inside bounds, so each line covers exactly
                // the rectangle's width.
                graphics.DrawLine(pen, bounds.Left, bounds.Top + y, bounds.Right - 1, bounds.Top + y);
            }
        }

        /// <summary>
        /// Creates the toolbar buttons in KV from left to right, 72 pixels apart, with images read
        /// from embedded resources whose names are the assembly name plus a suffix. With reduced
        /// set, only button1, button2, YP and button12 are made, at x = 0, 72, 144 and 216.
        /// Otherwise nine more buttons, or ten with BP when LM.TP holds, sit between button2 and
        /// YP. Every button gets the same colours, alignment and border settings; only the image,
        /// texts, size, handler and W slot differ.
        /// </summary>
        protected void HS(bool reduced)
        {
            int left = 0;
            int buttonWidth = 72;
            int buttonHeight = 60;
            int buttonStep = 72;
            int top = 0;
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string name = executingAssembly.GetName().Name;
            // The initial height of 60 is replaced by KV's height, so every button is as tall as
            // KV is when HS runs.
            buttonHeight = KV.Height;
            OX button1 = new OX();
            // This first Location uses the width and height as coordinates and is replaced a few
            // lines later by (left, top); only the second assignment takes effect. The same
            // pattern repeats for every button below.
            button1.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            // The stream is not closed here; Image.FromStream needs its stream to stay open for as
            // long as the image is in use.
            Stream stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55326));
            button1.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
            button1.Location = new System.Drawing.Point(left, top);
            // left advances by one step after each button, so the next button starts where this
            // one ends.
            left += buttonStep;
            button1.Name = OJ.V(55343);
            button1.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            button1.TabIndex = 3;
            button1.Text = OJ.V(55358);
            button1.NV = OJ.V(55365);
            button1.YV = global::System.Drawing.Color.Transparent;
            button1.KV = global::System.Drawing.Color.Transparent;
            button1.BV = 1;
            button1.ZV = global::System.Drawing.Color.RoyalBlue;
            button1.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            button1.AV = global::System.Drawing.Color.Red;
            button1.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            button1.JP = true;
            button1.Click += new System.EventHandler(UB);
            KV.Controls.Add(button1);
            W[0] = button1;
            OX button2 = new OX();
            button2.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55404));
            button2.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
            button2.Location = new System.Drawing.Point(left, top);
            left += buttonStep;
            button2.Name = OJ.V(55423);
            button2.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            button2.TabIndex = 4;
            button2.Text = OJ.V(55438);
            button2.NV = OJ.V(55447);
            button2.YV = global::System.Drawing.Color.Transparent;
            button2.KV = global::System.Drawing.Color.Transparent;
            button2.BV = 1;
            button2.ZV = global::System.Drawing.Color.RoyalBlue;
            button2.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            button2.AV = global::System.Drawing.Color.Red;
            button2.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            button2.JP = true;
            button2.Click += new System.EventHandler(CB);
            KV.Controls.Add(button2);
            W[1] = button2;
            // W[2] is cleared so that in reduced mode it holds null. In that mode W[3] to W[9] and
            // W[11] are not written at all and keep whatever they held before.
            W[2] = null;
            // Everything in this block is skipped in reduced mode, including BP, which HS then
            // does not assign.
            if (!reduced)
            {
                OX button3 = new OX();
                button3.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55494));
                button3.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button3.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button3.Name = OJ.V(55513);
                button3.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button3.TabIndex = 5;
                button3.Text = OJ.V(55528);
                button3.NV = OJ.V(55537);
                button3.YV = global::System.Drawing.Color.Transparent;
                button3.KV = global::System.Drawing.Color.Transparent;
                button3.BV = 1;
                button3.ZV = global::System.Drawing.Color.RoyalBlue;
                button3.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button3.AV = global::System.Drawing.Color.Red;
                button3.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button3.JP = true;
                button3.Click += new System.EventHandler(IN);
                KV.Controls.Add(button3);
                W[2] = button3;
                OX button4 = new OX();
                button4.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55570));
                button4.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button4.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button4.Name = OJ.V(55513);
                button4.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button4.TabIndex = 6;
                button4.Text = OJ.V(37365);
                button4.NV = OJ.V(55595);
                button4.YV = global::System.Drawing.Color.Transparent;
                button4.KV = global::System.Drawing.Color.Transparent;
                button4.BV = 1;
                button4.ZV = global::System.Drawing.Color.RoyalBlue;
                button4.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button4.AV = global::System.Drawing.Color.Red;
                button4.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button4.JP = true;
                button4.Click += new System.EventHandler(BE);
                KV.Controls.Add(button4);
                W[3] = button4;
                OX button5 = new OX();
                button5.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55630));
                button5.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button5.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button5.Name = OJ.V(55653);
                button5.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button5.TabIndex = 7;
                button5.Text = OJ.V(55653);
                button5.NV = OJ.V(55666);
                button5.YV = global::System.Drawing.Color.Transparent;
                button5.KV = global::System.Drawing.Color.Transparent;
                button5.BV = 1;
                button5.ZV = global::System.Drawing.Color.RoyalBlue;
                button5.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button5.AV = global::System.Drawing.Color.Red;
                button5.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button5.JP = true;
                button5.Click += new System.EventHandler(ME);
                KV.Controls.Add(button5);
                W[4] = button5;
                OX button6 = new OX();
                button6.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55725));
                button6.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button6.Location = new System.Drawing.Point(left, top);
                // This button is 6 pixels wider, and left advances by the same extra amount so the
                // next button does not overlap it. In full mode it sits at x = 360, and the next
                // button starts at 438 instead of 432.
                left += buttonStep + 6;
                button6.Name = OJ.V(55756);
                button6.Size = new System.Drawing.Size(buttonWidth + 6, buttonHeight);
                button6.TabIndex = 8;
                button6.Text = OJ.V(55756);
                button6.NV = OJ.V(55777);
                button6.YV = global::System.Drawing.Color.Transparent;
                button6.KV = global::System.Drawing.Color.Transparent;
                button6.BV = 1;
                button6.ZV = global::System.Drawing.Color.RoyalBlue;
                button6.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button6.AV = global::System.Drawing.Color.Red;
                button6.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button6.JP = true;
                button6.Click += new System.EventHandler(XH);
                KV.Controls.Add(button6);
                // W indices do not follow screen order. button3, button4 and button5 take slots 2
                // to 4, button9, button10 and button11 take 5 to 7, button6 and button7 take 8 and
                // 9, button12 takes 10 and button8 takes 11.
                W[8] = button6;
                OX button7 = new OX();
                button7.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(55850));
                button7.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button7.Location = new System.Drawing.Point(left, top);
                // This button is 24 pixels wider and uses a 7.5 point font; the next button starts
                // at 534 rather than 510.
                left += buttonStep + 24;
                button7.Name = OJ.V(55869);
                button7.Size = new System.Drawing.Size(buttonWidth + 24, buttonHeight);
                button7.Font = new System.Drawing.Font(OJ.V(10286), 7.5f, FontStyle.Regular);
                button7.TabIndex = 9;
                button7.Text = OJ.V(55878);
                button7.NV = OJ.V(55913);
                button7.YV = global::System.Drawing.Color.Transparent;
                button7.KV = global::System.Drawing.Color.Transparent;
                button7.BV = 1;
                button7.ZV = global::System.Drawing.Color.RoyalBlue;
                button7.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button7.AV = global::System.Drawing.Color.Red;
                button7.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button7.JP = true;
                button7.Click += new System.EventHandler(CH);
                KV.Controls.Add(button7);
                W[9] = button7;
                OX button8 = new OX();
                button8.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56006));
                button8.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button8.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button8.Name = OJ.V(56035);
                button8.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button8.TabIndex = 9;
                button8.Text = OJ.V(56035);
                button8.NV = OJ.V(56054);
                button8.YV = global::System.Drawing.Color.Transparent;
                button8.KV = global::System.Drawing.Color.Transparent;
                button8.BV = 1;
                button8.ZV = global::System.Drawing.Color.RoyalBlue;
                button8.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button8.AV = global::System.Drawing.Color.Red;
                button8.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button8.JP = true;
                button8.Click += new System.EventHandler(MH);
                KV.Controls.Add(button8);
                W[11] = button8;
                OX button9 = new OX();
                button9.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56123));
                button9.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button9.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button9.Name = OJ.V(55513);
                button9.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button9.TabIndex = 10;
                button9.Text = OJ.V(56150);
                button9.NV = OJ.V(56167);
                button9.YV = global::System.Drawing.Color.Transparent;
                button9.KV = global::System.Drawing.Color.Transparent;
                button9.BV = 1;
                button9.ZV = global::System.Drawing.Color.RoyalBlue;
                button9.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button9.AV = global::System.Drawing.Color.Red;
                button9.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button9.JP = true;
                button9.Click += new System.EventHandler(HE);
                KV.Controls.Add(button9);
                W[5] = button9;
                OX button10 = new OX();
                button10.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56252));
                button10.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button10.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button10.Name = OJ.V(56273);
                button10.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button10.TabIndex = 11;
                button10.Text = OJ.V(56288);
                button10.NV = OJ.V(56299);
                button10.YV = global::System.Drawing.Color.Transparent;
                button10.KV = global::System.Drawing.Color.Transparent;
                button10.BV = 1;
                button10.ZV = global::System.Drawing.Color.RoyalBlue;
                button10.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button10.AV = global::System.Drawing.Color.Red;
                button10.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button10.JP = true;
                button10.Click += new System.EventHandler(PN);
                KV.Controls.Add(button10);
                W[6] = button10;
                OX button11 = new OX();
                button11.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                // Only the text and NV depend on LM.TP; both branches load the same image
                // resource.
                if (LM.TP)
                {
                    button11.Text = OJ.V(47096);
                    button11.NV = OJ.V(56370);
                    stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56417));
                }
                else
                {
                    button11.Text = OJ.V(41602);
                    button11.NV = OJ.V(56442);
                    stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56417));
                }
                button11.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                button11.Location = new System.Drawing.Point(left, top);
                left += buttonStep;
                button11.Name = OJ.V(55513);
                button11.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                button11.TabIndex = 12;
                button11.YV = global::System.Drawing.Color.Transparent;
                button11.KV = global::System.Drawing.Color.Transparent;
                button11.BV = 1;
                button11.ZV = global::System.Drawing.Color.RoyalBlue;
                button11.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                button11.AV = global::System.Drawing.Color.Red;
                button11.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                button11.JP = true;
                button11.Click += new System.EventHandler(XE);
                KV.Controls.Add(button11);
                W[7] = button11;
                // BP is created only when LM.TP holds and reduced is false, and it is not stored
                // in W.
                if (LM.TP)
                {
                    BP = new OX();
                    BP.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
                    stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56493));
                    BP.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
                    BP.Location = new System.Drawing.Point(left, top);
                    left += buttonStep;
                    BP.Name = OJ.V(56512);
                    BP.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
                    BP.TabIndex = 13;
                    BP.Text = OJ.V(56527);
                    BP.NV = OJ.V(56548);
                    BP.YV = global::System.Drawing.Color.Transparent;
                    BP.KV = global::System.Drawing.Color.Transparent;
                    BP.BV = 1;
                    BP.ZV = global::System.Drawing.Color.RoyalBlue;
                    BP.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
                    BP.AV = global::System.Drawing.Color.Red;
                    BP.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
                    BP.JP = true;
                    BP.Click += new System.EventHandler(LS);
                    KV.Controls.Add(BP);
                }
            }
            // YP and button12 are created in both modes and always follow the last button placed,
            // so their x positions depend on the mode and on LM.TP. In full mode with LM.TP true,
            // YP sits at 894 and button12 at 966.
            YP = new OX();
            YP.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56651));
            YP.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
            YP.Location = new System.Drawing.Point(left, top);
            left += buttonStep;
            YP.Name = OJ.V(56678);
            YP.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            YP.TabIndex = 13;
            YP.Text = OJ.V(54648);
            YP.NV = OJ.V(56701);
            YP.YV = global::System.Drawing.Color.Transparent;
            YP.KV = global::System.Drawing.Color.Transparent;
            YP.BV = 1;
            YP.ZV = global::System.Drawing.Color.RoyalBlue;
            YP.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            YP.AV = global::System.Drawing.Color.Red;
            YP.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            YP.JP = true;
            YP.Click += new System.EventHandler(WE);
            KV.Controls.Add(YP);
            OX button12 = new OX();
            button12.Location = new System.Drawing.Point(buttonWidth, buttonHeight);
            stream = executingAssembly.GetManifestResourceStream(name + OJ.V(56760));
            button12.Image = (System.Drawing.Image)(Bitmap)System.Drawing.Image.FromStream(stream);
            button12.Location = new System.Drawing.Point(left, top);
            left += buttonStep;
            button12.Name = OJ.V(56678);
            button12.Size = new System.Drawing.Size(buttonWidth, buttonHeight);
            button12.TabIndex = 14;
            button12.Text = OJ.V(54939);
            button12.NV = OJ.V(56779);
            button12.YV = global::System.Drawing.Color.Transparent;
            button12.KV = global::System.Drawing.Color.Transparent;
            button12.BV = 1;
            button12.ZV = global::System.Drawing.Color.RoyalBlue;
            button12.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            button12.AV = global::System.Drawing.Color.Red;
            button12.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            button12.JP = true;
            button12.Click += new System.EventHandler(JN);
            // button12 fills W[10] in reduced mode as well.
            W[10] = button12;
            KV.Controls.Add(button12);
            // Refresh makes KV repaint at once, so the new buttons show immediately.
            KV.Refresh();
        }

        /// <summary>
        /// Click handler of BP. While N is set it only shows a notice and returns, so neither OS
        /// nor LM.WP runs. Which notice appears depends on whether YFI.B still equals the default
        /// value of TaxFormLanguage.
        /// </summary>
        private void LS(object sender, System.EventArgs e)
        {
            if (N)
            {
                if (YFI.B == default(TaxFormLanguage))
                {
                    MessageBox.Show(this, OJ.V(56818), OJ.V(57240), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, OJ.V(57259), OJ.V(57839), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }
            if (ZenleRex.TaxEngine.ApplicationStorage.OP())
            {
                OS();
            }
            else
            {
                LM.WP();
            }
        }

        /// <summary>
        /// Ignores sender and e and hands control straight to LM.QP.
        /// </summary>
        private void XS(object sender, System.EventArgs e)
        {
            LM.QP();
        }

        /// <summary>
        /// Adds one OX button, 80 by 20 pixels, at location inside QV, with caption as both Name
        /// and Text and Click bound to QE. Every button made here shares QE, so Name and Text are
        /// the values that differ between senders. CS does not look for an existing button with the
        /// same caption, so a repeated caption yields two buttons with equal names.
        /// </summary>
        private void CS(string caption, System.Drawing.Point location)
        {
            OX button = new OX();
            button.BV = 10;
            button.ZV = global::System.Drawing.Color.DarkBlue;
            button.RV = global::System.Drawing.Color.White;
            button.AV = global::System.Drawing.Color.Red;
            // The font family comes from OJ.V; 9.75 is in points, and the last argument is GDI
            // character set 0 (ANSI).
            button.Font = new System.Drawing.Font(OJ.V(8505), 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button.Location = location;
            button.Name = caption;
            button.EV = true;
            button.MV = OX.WL.P;
            button.YV = global::System.Drawing.Color.Transparent;
            button.KV = global::System.Drawing.Color.Transparent;
            button.Size = new global::System.Drawing.Size(80, 20);
            button.TabIndex = 2;
            button.Text = caption;
            button.UV = global::System.Drawing.Color.White;
            button.Click += new global::System.EventHandler(QE);
            QV.Controls.Add(button);
        }

        /// <summary>
        /// Replaces QV's contents with a column of 19 buttons made by CS at x = 10, starting at y =
        /// 10 and stepping 25 pixels, so the last button sits at y = 460. The final increment
        /// leaves top at 485, which is not used.
        /// </summary>
        protected void GS()
        {
            int top = 10;
            int left = 10;
            int step = 25;
            // Clear removes the buttons of any earlier GS or MS call before the new column is
            // added; the removed controls are not disposed by this call.
            QV.Controls.Clear();
            // This 1 by 1000 pixel panel goes into NV, not QV, so the Clear above does not remove
            // it and each call adds another panel to NV.
            global::System.Windows.Forms.Panel panel = new global::System.Windows.Forms.Panel();
            panel.Size = new System.Drawing.Size(1, 1000);
            NV.Controls.Add(panel);
            CS(OJ.V(48707), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57870), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57879), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57886), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57893), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57900), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57911), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57922), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57931), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57948), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57961), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57976), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57981), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(57992), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(58003), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(58014), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(58019), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(58030), new System.Drawing.Point(left, top));
            top += step;
            CS(OJ.V(58037), new System.Drawing.Point(left, top));
            top += step;
        }

        /// <summary>
        /// Like GS, refills QV with a column built by CS at x = 10 in 25-pixel steps. The first
        /// button is always added. The other 18 are added only when OY.UI equals the value OJ.V
        /// returns for its key, giving 19 buttons down to y = 460; otherwise QV holds one button at
        /// y = 10.
        /// </summary>
        protected void MS()
        {
            int top = 10;
            int left = 10;
            int step = 25;
            QV.Controls.Clear();
            global::System.Windows.Forms.Panel panel = new global::System.Windows.Forms.Panel();
            panel.Size = new System.Drawing.Size(1, 1000);
            NV.Controls.Add(panel);
            CS(OJ.V(58054), new System.Drawing.Point(left, top));
            top += step;
            // Equals is called on OY.UI itself, so OY.UI must not be null here, or a
            // NullReferenceException is thrown.
            if (OY.UI.Equals(OJ.V(58061)))
            {
                CS(OJ.V(58066), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58073), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58080), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58087), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58094), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58101), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58108), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58115), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58124), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58133), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58142), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58151), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58160), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58169), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58178), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58187), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58196), new System.Drawing.Point(left, top));
                top += step;
                CS(OJ.V(58205), new System.Drawing.Point(left, top));
                top += step;
            }
        }

        /// <summary>
        /// Rebuilds the tab content only when EV's first TabGroupLeaf holds zero or one page; with
        /// two or more pages it returns and changes nothing. After KS has emptied EV through RS,
        /// the count is 0 and the rebuild runs.
        /// </summary>
        protected void TS()
        {
            if (((TabGroupLeaf)EV.RootSequence[0]).TabPages.Count > 1)
            {
                return;
            }
            QS();
            // WS must run before FS, because FS writes into JP.GZ and JP is the object WS creates.
            WS();
            FS();
        }

        /// <summary>
        /// Sets TP, then empties the tab groups of EV, HV and XV in that order. AS and JS also
        /// release JP and AP, so both are null afterwards, and a later TS finds EV empty and
        /// rebuilds.
        /// </summary>
        protected void KS()
        {
            TP = true;
            RS();
            AS();
            JS();
        }

        /// <summary>
        /// Clears only EV's first leaf and leaves JP and AP alone. The cast throws
        /// InvalidCastException if RootSequence[0] is not a TabGroupLeaf.
        /// </summary>
        protected void RS()
        {
            ((TabGroupLeaf)EV.RootSequence[0]).TabPages.Clear();
        }

        /// <summary>
        /// BY is called on JP only when JP exists, and JP is set to null before HV's pages are
        /// cleared, so two calls in a row call BY only once.
        /// </summary>
        protected void AS()
        {
            if (JP != null)
            {
                JP.BY();
            }
            JP = null;
            ((TabGroupLeaf)HV.RootSequence[0]).TabPages.Clear();
        }

        /// <summary>
        /// Follows the same pattern as AS, for AP and XV. Once AP is null, WS skips its MZ call.
        /// </summary>
        protected void JS()
        {
            if (AP != null)
            {
                AP.BY();
            }
            AP = null;
            ((TabGroupLeaf)XV.RootSequence[0]).TabPages.Clear();
        }

        /// <summary>
        /// Fills EV's first leaf with four tabs, each a DL wrapping a ZOS view, and puts a matching
        /// T entry into JP.GZ slots 0 to 3 with ids 1 to 4. Each view's path is IP joined with a
        /// different AP member, and the same member goes into the matching T entry. JP must be set,
        /// as WS ensures, and GZ must hold at least four slots; the entries WS marked there are
        /// replaced.
        /// </summary>
        protected void FS()
        {
            TabGroupLeaf tabGroupLeaf = (TabGroupLeaf)EV.RootSequence[0];
            UV.BackColor = global::System.Drawing.SystemColors.Window;
            EV.BackColor = global::System.Drawing.SystemColors.Window;
            // The four views differ only in the path; -1, 0 and bIsInternet true are passed
            // unchanged to every one.
            ZOS view1 = new ZOS(OY, -1, OP, PP, 0, IP + AP.KZ, bIsInternet: true);
            ZOS view2 = new ZOS(OY, -1, OP, PP, 0, IP + AP.EU, bIsInternet: true);
            ZOS view3 = new ZOS(OY, -1, OP, PP, 0, IP + AP.HU, bIsInternet: true);
            ZOS view4 = new ZOS(OY, -1, OP, PP, 0, IP + AP.BU, bIsInternet: true);
            DL tab1 = new DL(OJ.V(58214), view1);
            DL tab2 = new DL(OJ.V(40518), view2);
            DL tab3 = new DL(OJ.V(40564), view3);
            DL tab4 = new DL(OJ.V(40645), view4);
            // N must be set before the T entries are built below, because each entry receives its
            // tab's N.
            tab1.N = OJ.V(58233);
            tab2.N = OJ.V(58242);
            tab3.N = OJ.V(58251);
            tab4.N = OJ.V(58260);
            // Both text arguments of each entry end with TaxEngineManager.V, and each entry has
            // bIsRealTime false.
            JP.GZ[0] = new T(1, tab1.N, AP.KZ, OJ.V(58269) + TaxEngineManager.V, OJ.V(58314) + TaxEngineManager.V, bIsRealTime: false);
            JP.GZ[1] = new T(2, tab2.N, AP.EU, OJ.V(58359) + TaxEngineManager.V, OJ.V(58404) + TaxEngineManager.V, bIsRealTime: false);
            JP.GZ[2] = new T(3, tab3.N, AP.HU, OJ.V(58449) + TaxEngineManager.V, OJ.V(58494) + TaxEngineManager.V, bIsRealTime: false);
            JP.GZ[3] = new T(4, tab4.N, AP.BU, OJ.V(58539) + TaxEngineManager.V, OJ.V(58584) + TaxEngineManager.V, bIsRealTime: false);
            // The as cast yields null when B is not a Crownwood TabPage, and null is then what
            // reaches TabPages.Add.
            tabGroupLeaf.TabPages.Add(tab1.B as Crownwood.Magic.Controls.TabPage);
            tabGroupLeaf.TabPages.Add(tab2.B as Crownwood.Magic.Controls.TabPage);
            tabGroupLeaf.TabPages.Add(tab3.B as Crownwood.Magic.Controls.TabPage);
            tabGroupLeaf.TabPages.Add(tab4.B as Crownwood.Magic.Controls.TabPage);
            // These are the new entries built above, not the ones WS marked, so XP has to be set
            // again on each of them.
            JP.GZ[0].XP = true;
            JP.GZ[1].XP = true;
            JP.GZ[2].XP = true;
            JP.GZ[3].XP = true;
        }

        /// <summary>
        /// Creates JP over a TL built from HV's first leaf and lets it populate through FU. It then
        /// marks with XP each of the first four GZ slots that holds an entry and calls WZ. When AP
        /// exists, it receives the new JP through MZ.
        /// </summary>
        protected void WS()
        {
            TL tabLayout = new TL((TabGroupLeaf)HV.RootSequence[0]);
            HV.LayoutLock = true;
            JP = new A(OY, tabLayout, OP, PP);
            JP.FU();
            T[] tabs = JP.GZ;
            // The loop reads exactly four slots, so GZ must have at least four elements after FU;
            // null slots are skipped.
            for (int i = 0; i < 4; i++)
            {
                if (tabs[i] != null)
                {
                    tabs[i].XP = true;
                }
            }
            // WZ runs after the XP flags are set, so it sees them.
            JP.WZ();
            // AP may be null, for example right after KS, so MZ is called only when AP exists.
            if (AP != null)
            {
                AP.MZ(JP);
            }
        }
    }
}
