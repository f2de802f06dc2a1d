/*
 * Builds the view and the tax processor for a return, and runs the File-menu flows of the main
 * form: new, open, save prompt, close, and backup copy. QS and ZB read the same page-type value
 * from OY and match it against the same key sets: QS creates a page view in AP with a tab image,
 * and ZB creates a TaxProcessor that IB stores in A. SB, HB and DB share the form's state: the
 * current return index UP, the processor A, the file path HP, the list EI, and the views AP and
 * JP. They keep DP, which holds the open returns, in step with OY. Each of SB, VB and DB calls EB
 * first, so the user can save or cancel before the current return changes. The remaining public
 * methods show small dialogs, each modal and disposed on return, except DI, TI and KI, which use
 * Show.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    public partial class a : Form, IFormLinkDriver, ITaxReturnsMgr
    {
        /// <summary>
        /// Reads the current return's page type from OY and creates the matching page view into AP,
        /// setting BV's image index to match. When no key matches, CU reports the type as an error
        /// and AP keeps whatever it held before. Whatever AP then holds gets FU followed by WZ.
        /// </summary>
        protected void QS()
        {
            //-----------------------------
            // Create the tab for the page
            //-----------------------------
            string pageType = this.OY.JU(OJ.V(8146), OJ.V(58629)).ToString();

            // The first entry of XV.RootSequence hosts the new view; because of the `as` cast, an
            // entry of another type becomes null.
            TL leaf = new TL(XV.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf);
            // LayoutLock is set here and is not cleared anywhere in this method.
            XV.LayoutLock = true;

            // Each branch pairs a view class with an image index, using the same key sets as ZB.
            // For example, the first key gives YP with image 5 here and OntarioTaxProcessor in ZB,
            // so the two chains must be edited together.
            if (pageType == OJ.V(58646))
            {
                // OP and PP are the unscaled width and height; OB multiplies them by the zoom
                // factor.
                AP = new YP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 5;
            }
            else if (pageType == OJ.V(58661))
            {
                AP = new K(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 13;
            }
            else if (pageType == OJ.V(58676) || pageType == OJ.V(58709))
            {
                AP = new R(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 14;
            }
            else if (pageType == OJ.V(58750) || pageType == OJ.V(58801))
            {
                AP = new VP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 17;
            }
            else if (pageType == OJ.V(58848) || pageType == OJ.V(58889))
            {
                AP = new BP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 21;
            }
            else if (pageType == OJ.V(58932) || pageType == OJ.V(58955))
            {
                AP = new IP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 18;
            }
            else if (pageType == OJ.V(58986) || pageType == OJ.V(59013))
            {
                AP = new PP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 16;
            }
            else if (pageType == OJ.V(59048))
            {
                AP = new LP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 22;
            }
            else if (pageType == OJ.V(59061))
            {
                AP = new OP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 15;
            }
            else if (pageType == OJ.V(59078))
            {
                AP = new XP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 23;
            }
            else if (pageType == OJ.V(59103) || pageType == OJ.V(59146))
            {
                AP = new UP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 19;
            }
            else if (pageType == OJ.V(59197))
            {
                AP = new GP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 24;
            }
            else if (pageType == OJ.V(59208))
            {
                AP = new ZP(this.OY, (RP)leaf, OP, PP);
                BV.ImageIndex = 20;
            }
            else
                CU(this, OJ.V(59223) + pageType + OJ.V(59268), OJ.V(59305) + pageType + OJ.V(59352), TaxEngineSeverity.Error);

            // The cast to Q throws InvalidCastException if the view does not derive from Q.
            if (AP != null)
            {
                ((Q)AP).FU();
                ((Q)AP).WZ();
            }
        }


        //==========================================
        //==========================================
        private void OB(Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Only a tab page whose control is a Panel is rescaled; any other control makes the
            // handler return.
            Panel panel = ((sender as Crownwood.Magic.Controls.TabPage).Control as System.Windows.Forms.Panel);
            if (panel == null) return;

            float scale;
            // WU is a percentage; for example, WU = 150 gives a scale of 1.5.
            scale = WU / 100.0f;
            // MP caches the last applied scale, so children are resized only when the zoom changes
            // and not on every repaint.
            if (MP != scale)
            {
                // Example: OP = 800 and PP = 1000 at scale 1.5 give a size of 1200 by 1500; the
                // casts truncate any fraction.
                int width = (int)((float)(OP) * scale);
                int height = (int)((float)(PP) * scale);
                MP = scale;
                foreach (Control control in panel.Controls)
                {
                    // Only child controls that implement ZOS are resized; all other children are
                    // left alone.
                    ZOS scalable = control as ZOS;

                    if (scalable != null)
                    {
                        // The control with the first name keeps its origin and gets the scaled
                        // size. The control with the second name gets the same size and is placed
                        // at y = height, directly below it.
                        if (control.Name == OJ.V(59377))
                            control.Size = new System.Drawing.Size(width, height);
                        else
                            if (control.Name == OJ.V(59382))
                            {
                                control.Location = new Point(0, height);
                                // SetBounds applies the location and size in one call; the lines
                                // on either side set the same values again.
                                control.SetBounds(0, height, width, height);
                                control.Size = new System.Drawing.Size(width, height);
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Enables the second drop-down item of menuItem only when the active tab group of the
        /// current view has a selected tab. UV.SelectedIndex 0 uses EV, 1 uses HV, and any other
        /// index uses XV. The menu item must have at least two drop-down items.
        /// </summary>
        protected void PB(ToolStripMenuItem menuItem)
        {
            Crownwood.Magic.Controls.TabControl tabControl = null;

            // Find the active page's tab control
            if (UV.SelectedIndex == 0)
            {
                // With no active leaf, tabControl stays null and the item ends up disabled.
                if (EV.ActiveLeaf != null)
                    tabControl = (EV.ActiveLeaf as Crownwood.Magic.Controls.TabGroupBase).GroupControl as Crownwood.Magic.Controls.TabControl;
            }
            else
                if (UV.SelectedIndex == 1)
                {
                    if (HV.ActiveLeaf != null)
                        tabControl = (HV.ActiveLeaf as Crownwood.Magic.Controls.TabGroupBase).GroupControl as Crownwood.Magic.Controls.TabControl;
                }
                else
                {
                    if (XV.ActiveLeaf != null)
                        tabControl = (XV.ActiveLeaf as Crownwood.Magic.Controls.TabGroupBase).GroupControl as Crownwood.Magic.Controls.TabControl;
                }

            if (tabControl != null)
                if (tabControl.SelectedTab != null)
                {
                    menuItem.DropDownItems[1].Enabled = true;
                    return;
                }

            menuItem.DropDownItems[1].Enabled = false;
        }


        /// <summary>
        /// The file to open comes from the clicked menu item's Tag. A Cancel from EB stops before
        /// HB runs.
        /// </summary>
        protected void VB(Object sender, System.EventArgs e)
        {
            string fileName = (sender as ToolStripMenuItem).Tag as string;

            if (EB() == DialogResult.Cancel)
                return;

            HB(fileName);
        }


        //====================================
        // Deal with a new page
        //====================================
        private void IB(bool newPage, bool initialize)
        {
            // ZB builds the processor for the current index UP. When the page type is unknown, A
            // becomes null and OY.FU is left untouched.
            this.A = ZB(newPage, UP, initialize);
            if (this.A == null)
                return;

            // This cast throws if the processor is not a TaxFormProcessor.
            this.OY.FU = ((TaxFormProcessor)this.A).LIP();
        }

        /// <summary>
        /// Creates the processor for the return at taxpayerIndex, choosing the class from the same
        /// key sets as QS. Only QuebecTaxProcessor receives newPage. An unknown type reports an
        /// error through CU and returns null after the trailing OY calls.
        /// </summary>
        private TaxProcessor ZB(bool newPage, int taxpayerIndex, bool initialize)
        {
            string pageType = this.OY.JU(taxpayerIndex, OJ.V(8146), OJ.V(58629)).ToString();
            // OY.UZ stays true while the processor is built and through the JZ and FZ calls, and
            // is cleared just before the method returns.
            this.OY.UZ = true;

            TaxProcessor page = null;

            if (pageType == OJ.V(58646))
                page = new OntarioTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(58661))
                page = new AlbertaTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(58676) || pageType == OJ.V(58709))
                page = new BCTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(58750) || pageType == OJ.V(58801))
                page = new NewfoundlandTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(58848) || pageType == OJ.V(58889))
                page = new PEITaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(58932) || pageType == OJ.V(58955))
                page = new NovascotiaTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(58986) || pageType == OJ.V(59013))
                page = new NewBrunswickTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(59048))
                page = new QuebecTaxProcessor(this.OY, taxpayerIndex, newPage);
            else if (pageType == OJ.V(59061))
                page = new ManitobaTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(59078))
                page = new SaskatchewanTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(59103) || pageType == OJ.V(59146))
                page = new NWTTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(59197))
                page = new YukonTaxProcessor(this.OY, taxpayerIndex);
            else if (pageType == OJ.V(59208))
                page = new NunavutTaxProcessor(this.OY, taxpayerIndex);
            else
                CU(this, OJ.V(59223) + pageType + OJ.V(59268), OJ.V(59305) + pageType + OJ.V(59352), TaxEngineSeverity.Error);

            // JJ runs only when initialize is true. Both calls from SB and IB pass false, so JJ
            // does not run on those paths.
            if (initialize && page != null)
                page.JJ();

            // These steps run in this fixed order after construction, even when page is null:
            // YFI.JV, then JZ with one key, then FZ, then JZ with a second key.
            YFI.JV(this.OY);

            this.OY.JZ(OJ.V(40497));

            this.OY.FZ();
            this.OY.JZ(OJ.V(41602));
            this.OY.UZ = false;

            return page;
        }



        //-----------
        // File menu
        //-----------
        protected void UB(Object sender, System.EventArgs e)
        {
            // While LM.KP is set, LM.UV takes over and no new return is started.
            if (LM.KP)
            {
                LM.UV();
                return;
            }

            SB();
        }


        /// <summary>
        /// Passing true makes SB run the wizard's AF check before showing it.
        /// </summary>
        protected void YB(Object sender, System.EventArgs e)
        {
            SB(true);
        }


        private void SB()
        {
            SB(false);
        }


        //--------------------------------------
        // Start a new return
        //--------------------------------------
        private void SB(bool checkFirst)
        {
            // WB gives the limit that KP is compared against below.
            int required = WB();

            // The limit check runs when GP is false, or when XP is present. It blocks the new
            // return when KP has reached the limit, or when GP is set and the trial is inactive or
            // flagged. For example, GP false with KP = 3 and a limit of 3 shows the error and
            // returns.
            if( !GP || XP != null )
            {
                if( KP >= required || GP && XP.IsTrialActive == false || GP && XP.IsHacked )
                {
                    string requiredText = Convert.ToString( required );
                    CU( this, OJ.V( 48311 ) + requiredText + OJ.V( 48388 ), OJ.V( 48413 ) + requiredText + OJ.V( 48484 ), TaxEngineSeverity.Error );
                    return;
                }
            }

            if( EB() == DialogResult.Cancel )
                return;

            // The current index and taxpayer are saved so that a cancelled wizard can switch back
            // to them. They are captured only when OY.OZ() is non-zero.
            int previousIndex = -1;
            int previousTaxpayer = 0;
            if( this.OY.OZ() != 0 )
            {
                previousIndex = UP;
                previousTaxpayer = Convert.ToInt32( this.OY.JU( OJ.V( 8146 ), OJ.V( 48511 ) ) );
            }

            // A new slot index is taken from YFI before the wizard opens. Each cancel path passes
            // it back to YFI.XV.
            UP = YFI.BV( true ).AP;
            YB wizard = new YB( true );

            if( checkFirst )
            {
                // When AF returns false, the same restore runs as for a cancelled wizard, and the
                // wizard is not shown.
                if( wizard.AF() == false )
                {
                    YFI.XV( UP );
                    // The restore happens only if both earlier values were captured.
                    if( previousTaxpayer != 0 && previousIndex != -1 )
                    {
                        this.OY.PZ( previousTaxpayer );
                        UP = previousIndex;
                    }
                    wizard.Dispose();
                    return;
                }
            }

            wizard.ShowDialog( this );

            // When LT is true the wizard counts as cancelled, and the previous return is restored.
            if( wizard.LT )
            {
                YFI.XV( UP );
                if( previousTaxpayer != 0 && previousIndex != -1 )
                {
                    this.OY.PZ( previousTaxpayer );
                    UP = previousIndex;
                    // DP.PP(0) runs only when returns remain in OY and DP holds at least one.
                    if( this.OY.OZ() != 0 && DP != null && DP.OP > 0 )
                        DP.PP( 0 );
                }

                wizard.Dispose();
                System.GC.Collect();
                return;
            }

            // BR is read before Dispose, because the wizard is not used after that.
            StringCollection formsToCalculate = wizard.BR;
            wizard.Dispose();
            System.GC.Collect();

            int newTaxpayer = Convert.ToInt32( this.OY.JU( OJ.V( 8146 ), OJ.V( 48511 ) ) );
            // Without a first name, a last name and a non-zero taxpayer id, the method stops here
            // and nothing is built.
            if( this.OY.JU( OJ.V( 8146 ), OJ.V( 8163 ) ).ToString().Length == 0
                || this.OY.JU( OJ.V( 8146 ), OJ.V( 8185 ) ).ToString().Length == 0
                || newTaxpayer == 0 )
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                XY();

                double totalBefore = 0;

                // When OY.WV is set, the return at OY.QV is handled first, before the new return.
                // If QV is -1, OY.VI runs instead.
                if( this.OY.WV )
                {
                    int homeIndex = this.OY.QV;
                    if( homeIndex != -1 )
                    {
                        string homeName = this.OY.JU( homeIndex, OJ.V( 8146 ), OJ.V( 8163 ) ) + OJ.V( 8182 ) + this.OY.JU( homeIndex, OJ.V( 8146 ), OJ.V( 8185 ) );
                        int homeTaxpayer = Convert.ToInt32( this.OY.JU( homeIndex, OJ.V( 8146 ), OJ.V( 48511 ) ) );
                        this.OY.PZ( homeTaxpayer );

                        // The new taxpayer id is written under this key only while the value there
                        // is still zero, so an earlier value is kept.
                        if( Convert.ToInt32( this.OY.JU( OJ.V( 8146 ), OJ.V( 48737 ) ) ) == 0 )
                            this.OY.QZ( OJ.V( 8146 ), OJ.V( 48737 ), newTaxpayer );

                        // Builds the processor for the return at homeIndex without JJ and
                        // registers it in DP under that return's name. This call does not change
                        // this.A.
                        DP.W( homeName, homeTaxpayer, ZB( true, homeIndex, false ) );
                        // totalBefore is read while the return at homeIndex is the active
                        // taxpayer; it is compared with the new return's total further down.
                        totalBefore = this.OY.MU( OJ.V( 40537 ), OJ.V( 48518 ) );
                        this.A.TJ( true );

                        if( formsToCalculate != null )
                        {
                            foreach( string form in formsToCalculate )
                                this.OY.JZ( form );
                        }

                        if( LM.TP && JP != null )
                            JP.PY( OJ.V( 48533 ) );

                        KE( null, null );
                    }
                    else
                        this.OY.VI();
                }

                // Switches OY to the new taxpayer before its processor is built. Under WV,
                // totalBefore is also stored on the new return.
                this.OY.PZ( newTaxpayer );
                if( this.OY.WV )
                    this.OY.QZ( OJ.V( 8146 ), OJ.V( 48546 ), totalBefore );

                // newPage is true and initialize is false, so JJ does not run for the new return
                // either.
                IB( true, false );

                string name = this.OY.JU( OJ.V( 8146 ), OJ.V( 8163 ) ) + OJ.V( 8182 ) + this.OY.JU( OJ.V( 8146 ), OJ.V( 8185 ) );
                // With LM.TP set, the title omits the taxpayer name.
                Text = LM.TP ? OJ.V( 48268 ) + TaxEngineManager.V + OJ.V( 48577 ) : OJ.V( 23484 ) + TaxEngineManager.V + OJ.V( 48577 ) + name;

                this.OY.PV();
                // Under WV the return is added with DP.Q together with OY.VV; otherwise DP.W
                // registers it alone.
                if( this.OY.WV )
                {
                    this.OY.OI.PV();
                    DP.Q( this.OY.VV, name, newTaxpayer, this.A );
                }
                else
                    DP.W( name, newTaxpayer, this.A );

                // DJ(true) runs only when the processor's RVP flag is false.
                if( ((TaxFormProcessor)this.A).RVP == false )
                    this.A.DJ( true );

                if( formsToCalculate != null )
                {
                    foreach( string form in formsToCalculate )
                        this.OY.JZ( form );
                }

                if( LM.TP && JP != null )
                    JP.PY( OJ.V( 48533 ) );

                KE( null, null );
                KV.Enabled = true;
                MY( true );
                HP = null;

                // The new return's total is compared with totalBefore, and totalBefore is written
                // back to the return at QV. For example, 100 before and 150 after triggers
                // TJ(true); 150 before and 100 after does not.
                if( this.OY.WV )
                {
                    double totalAfter = this.OY.MU( OJ.V( 40537 ), OJ.V( 48518 ) );
                    this.OY.QZ( this.OY.QV, OJ.V( 8146 ), OJ.V( 48546 ), totalBefore );
                    if( totalAfter > totalBefore )
                        this.A.TJ( true );
                }

                // The first form key is recalculated when any of these four counts is positive;
                // the fourth count is read from a different form key.
                if( this.OY.IY( OJ.V( 48584 ), OJ.V( 48599 ) ) > 0
                    || this.OY.IY( OJ.V( 48584 ), OJ.V( 48612 ) ) > 0
                    || this.OY.IY( OJ.V( 48584 ), OJ.V( 48625 ) ) > 0
                    || this.OY.IY( OJ.V( 48640 ), OJ.V( 48653 ) ) > 0 )
                {
                    this.OY.JZ( OJ.V( 48584 ) );
                }

                if( this.OY.MU( OJ.V( 48666 ), OJ.V( 48681 ) ) > 0 )
                    this.OY.JZ( OJ.V( 48666 ) );

                if( this.OY.MU( OJ.V( 48666 ), OJ.V( 48694 ) ) > 0 )
                    this.OY.JZ( OJ.V( 48707 ), OJ.V( 48694 ), 0, "" );

                if( LM.TP )
                    LM.CI();
            }
            finally
            {
                // Restores the cursor, repaints and runs KE even if a step above throws. The early
                // returns before the try block never reach this.
                this.Cursor = Cursors.Default;
                this.Refresh();
                KE( null, null );
            }
        }


        /// <summary>
        /// Offers Yes or No, with no Cancel, to save the current return. No question is asked when
        /// OY.WP is set or when either name equals the key value tested. When HP holds a path, IN
        /// runs; otherwise CN runs.
        /// </summary>
        public void BB()
        {
            if( this.OY.WP )
                return;
            string firstName = this.OY.JU( OJ.V( 8146 ), OJ.V( 8163 ) ).ToString();
            string lastName = this.OY.JU( OJ.V( 8146 ), OJ.V( 8185 ) ).ToString();
            if( firstName.Equals( OJ.V( 10540 ) ) || lastName.Equals( OJ.V( 10540 ) ) )
                return;

            DialogResult answer = MessageBox.Show( TaxEngineNLS.L( MSGID.DataSaveQuestion ), OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
            if( answer == DialogResult.No )
                return;

            if( answer == DialogResult.Yes )
            {
                if( HP != null && HP.Length != 0 )
                    IN( null, null );
                else
                    CN( null, null );
            }
        }




        //----------------------------------
        // Ask whether to save the current
        // return before going on
        //----------------------------------
        private DialogResult EB()
        {
            // Starting from Yes lets callers continue when no question is asked, that is, when
            // OY.WP is set or a name equals the tested key value.
            DialogResult answer = DialogResult.Yes;

            if( this.OY.WP == false )
            {
                string firstName = this.OY.JU( OJ.V( 8146 ), OJ.V( 8163 ) ).ToString();
                string lastName = this.OY.JU( OJ.V( 8146 ), OJ.V( 8185 ) ).ToString();

                if( firstName.Equals( OJ.V( 10540 ) ) || lastName.Equals( OJ.V( 10540 ) ) )
                    return answer;

                answer = MessageBox.Show( this, TaxEngineNLS.L( MSGID.DataSaveAndAnalyzerQuestion ), OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );

                if( answer == DialogResult.Cancel )
                    return DialogResult.Cancel;

                if( answer == DialogResult.Yes )
                {
                    // Because && binds tighter than ||, IN also runs when LM.TP and LM.KP are both
                    // set, even with no path in HP.
                    if( HP != null && HP.Length != 0 || LM.TP && LM.KP )
                        IN( null, null );
                    else
                        CN( null, null );
                }
            }

            return answer;
        }


        //------------------------------------------------------- 
        // Take an incoming filename, determine how to convert
        // and display the return ...
        //-------------------------------------------------------
        private void HB( string fileName )
        {
            // Hands UP, A, HP and EI to KS, lets KS.C handle the file, then copies all four values
            // back and calls BH. The copy-back runs whatever C returns. If anything throws, only
            // the message is shown, and both the copy-back and BH are skipped.
            try
            {
                KS fileHelper = new KS( this );

                // Send in my values
                fileHelper.O = UP;
                fileHelper.V = this.A;
                fileHelper.P = HP;
                fileHelper.Z = EI;
                bool opened = fileHelper.C( fileName );

                // Set my values with updates
                UP = fileHelper.O;
                this.A = fileHelper.V;
                HP = fileHelper.P;
                EI = fileHelper.Z;
                BH();
            }
            catch( Exception ex )
            {
                MessageBox.Show( ex.Message );
                return;
            }
        }




        /// <summary>
        /// Does nothing when HP is empty. With createReport set, it first runs VP and then ZP on an
        /// SQLiteDbDriver for HP, passing OY.EI when it is non-empty. It then copies HP to HP plus
        /// a fixed suffix.
        /// </summary>
        private void XB( bool createReport )
        {
            if( HP == null || HP.Length == 0 )
                return;

            try
            {
                if( createReport == true )
                {
                    SQLiteDbDriver report = null;

                    if( this.OY.EI != null && this.OY.EI.Length != 0 )
                        report = new SQLiteDbDriver( HP, this.OY.EI );
                    else
                        report = new SQLiteDbDriver( HP );

                    report.VP();
                    report.ZP();
                    report = null;
                    System.GC.Collect();
                }

                // Delete existing file...
                string targetFileName = HP + OJ.V( 59387 );
                // File.Copy without the overwrite flag throws IOException if the target exists, so
                // any old copy is deleted first.
                if( File.Exists( targetFileName ) )
                    File.Delete( targetFileName );

                File.Copy( HP, targetFileName );
            }
            catch( Exception ex )
            {
                // Errors are reported through CU only when createReport is true; otherwise they
                // are silently ignored.
                if( createReport == true )
                    CU( this, OJ.V( 59402 ) + ex.Message, OJ.V( 59402 ) + ex.Message, TaxEngineSeverity.Error );
            }
        }

        /// <summary>
        /// While both LM.TP and LM.KP are set, LM.ZV handles the request instead of the dialog.
        /// Otherwise the filter is built from one of two formats with DY, and the chosen folder is
        /// remembered for the next dialog.
        /// </summary>
        protected void CB( Object sender, System.EventArgs e )
        {
            if( LM.TP )
            {
                if( LM.KP )
                {
                    LM.ZV();
                    return;
                }
            }

            if( LM.TP )
                DV.Filter = string.Format( OJ.V( 59634 ), DY );
            else
                DV.Filter = string.Format( OJ.V( 59729 ), DY );

            DV.InitialDirectory = ApplicationStorage.TaxFileSaveDir;
            if( DV.ShowDialog( this ) == DialogResult.OK )
            {
                HB( DV.FileName );
                ApplicationStorage.TaxFileSaveDir = System.IO.Path.GetDirectoryName( DV.FileName );
                if( LM.TP ) LM.CI();
            }
            DV.Dispose();
        }

        protected void GB( Object sender, System.EventArgs e )
        {
            bool saved = DB();
        }

        /// <summary>
        /// Closes the current return and returns false only when the user cancels at EB. A pending
        /// VP flag first stores KP through ApplicationStorage.QP and is then cleared, so this
        /// happens once.
        /// </summary>
        private bool DB()
        {
            if( EB() == DialogResult.Cancel )
                return false;

            if( VP )
            {
                ApplicationStorage.QP( KP );
                VP = false;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // TI runs only when neither LM.TP nor LM.KP is set.
                if(
                    LM.TP == false
                    && LM.KP == false )
                {
                    this.OY.TI();
                }

                if( this.OY.WV )
                {
                    // Under WV, the index stored under this key selects a processor from DP; if
                    // one is found, it gets OYP first.
                    int restoreIndex = this.OY.GU( OJ.V( 8146 ), OJ.V( 48737 ) );

                    TaxProcessor focusForm = DP.HP( restoreIndex );
                    if( focusForm != null )
                        focusForm.OYP();
                }

                // The order is OY.WI, then DP.GP, then OYP on the current processor.
                this.OY.WI();
                DP.GP();
                this.A.OYP();

                // The closed file is removed from EI so it is no longer listed as open.
                if( EI != null && EI.Contains( HP ) ) EI.Remove( HP );

                // When no returns remain in either OY or DP, the UI is reset: theme colour, CY, a
                // title without a name, and an empty HP. JP and AP each get BY if present and are
                // then set to null. Otherwise DP.PP(0) runs.
                if( this.OY.OZ() == 0 || DP.OP == 0 )
                {
                    Crownwood.Magic.Controls.TabControl.ThemeColor = System.Drawing.Color.LightSkyBlue;
                    CY();
                    Text = LM.TP ? OJ.V( 48268 ) + TaxEngineManager.V + OJ.V( 48577 ) : OJ.V( 23484 ) + TaxEngineManager.V;
                    HP = "";
                    if( JP != null )
                        JP.BY();
                    JP = null;
                    if( AP != null )
                        ((Q)AP).BY();
                    AP = null;
                }
                else
                    DP.PP( 0 );
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            return true;
        }



        /// <summary>
        /// Switches to tab NV with WV unchecked, then runs QE on the QV child at index. An index at
        /// or past the child count is ignored.
        /// </summary>
        public void HI( int index )
        {
            UV.SelectedTab = NV;
            WV.Checked = false;
            if( index < QV.Controls.Count )
                QE( QV.Controls[index], null );
        }


        /// <summary>
        /// Indexes 97, 98 and 99 are reserved for the TB, KB and RB message boxes. Any other index
        /// behaves like HI, except that WV is checked.
        /// </summary>
        public void XI( int index )
        {

            if( index == 97 )
            {
                TB();
                return;
            }
            else
                if( index == 98 )
                {
                    KB();
                    return;
                }
                else
                    if( index == 99 )
                    {
                        RB();
                        return;
                    }

            UV.SelectedTab = NV;
            WV.Checked = true;
            if( index < QV.Controls.Count )
                QE( QV.Controls[index], null );
        }


        /// <summary>
        /// TB, KB and RB each pick an English or alternate text from YFI.B and show it in an
        /// information box with OK only.
        /// </summary>
        private void TB()
        {
            string message;
            // The message text depends on whether YFI.B is TaxFormLanguage.English.
            message = YFI.B == TaxFormLanguage.English ? OJ.V( 60338 ) : OJ.V( 59760 );

            DialogResult result = MessageBox.Show( this, message, OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
        }


        private void KB()
        {
            string message;
            if( YFI.B == TaxFormLanguage.English )
                message = OJ.V( 60968 );
            else
                message = OJ.V( 60756 );

            MessageBox.Show( this, message, OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
        }


        private void RB()
        {
            string message;
            message = YFI.B == TaxFormLanguage.English ? OJ.V( 61374 ) : OJ.V( 61158 );
            DialogResult result = MessageBox.Show( this, message, OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
        }

        /// <summary>
        /// Switches UV to YV and selects the tab at index in EV's first leaf. An index outside 0 to
        /// Count - 1 selects nothing.
        /// </summary>
        public void CI( int index )
        {
            Crownwood.Magic.Controls.TabGroupLeaf leaf = EV.RootSequence[0] as Crownwood.Magic.Controls.TabGroupLeaf;
            UV.SelectedTab = YV;

            if( index >= 0 )
                if( index < leaf.TabPages.Count )
                    leaf.TabPages[index].Selected = true;
        }



        //----------------------
        // GI : ask user if
        // okay to delete
        // current form
        //----------------------
        public bool GI( string formName )
        {
            // Without OY.WV, the answer is false and no question is asked.
            if( this.OY.WV == false )
                return false;

            return MessageBox.Show( this, TaxEngineNLS.C( MSGID.DeleteFormQuestion, formName ), OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes;
        }


        //--------------------------
        // MI : ask user if
        // okay to copy data
        // current form
        //--------------------------
        public bool MI( string formName )
        {
            // Unlike GI, this always asks, and returns true only for Yes.
            return MessageBox.Show( this, TaxEngineNLS.C( MSGID.CopyDataQuestion, formName ), OJ.V( 23484 ) + TaxEngineManager.V, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes;
        }


        /// <summary>
        /// DI and TI show JC without a modal dialog and without disposing it here; TI passes true
        /// to the constructor.
        /// </summary>
        public void DI()
        {
            JC form = new JC();
            form.Show();
        }

        public void TI()
        {
            JC form = new JC( true );
            form.Show();
        }


        public void KI()
        {
            WC form = new WC();
            form.Show();
        }


        //---------------------------
        // Instantiate data form
        //---------------------------
        public void RI( string title, string standardValue, string otherValue )
        {
            // U gets standardValue when YFI.B is English and otherwise gets otherValue. The form
            // is shown modally and then disposed.
            ZL dataForm = new ZL( title );

            // The value shown depends on whether YFI.B is TaxFormLanguage.English.
            if( YFI.B == TaxFormLanguage.English )
                dataForm.U = standardValue;
            else
                dataForm.U = otherValue;
            DialogResult result = dataForm.ShowDialog( this );
            dataForm.Dispose();
        }

        public void AI()
        {
            ME( null, null );
        }


        //------------------------
        // Instantiate messages
        //------------------------
        public void JI()
        {
            FB messagesForm = new FB( this.OY );
            messagesForm.ShowDialog( this );
            messagesForm.Dispose();
        }


        public void FI( string message )
        {
            YY dialog = new YY( OJ.V( 61582 ) );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();
        }


        public void WI()
        {
            QB dialog = new QB( this.OY );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();
        }




        public void QI()
        {
            WB dialog = new WB( this.OY );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();
        }


        /// <summary>
        /// JP is searched first; AP's PU runs only when JP's PU returns false, and the matching tab
        /// is selected. changed comes from whichever PU ran last, and DP.MP runs only when it is
        /// true. JP and AP must both be non-null.
        /// </summary>
        public void OZ( string key )
        {
            bool changed = false;
            if( JP.PU( key, out changed ) )
                SV.Selected = true;
            else if( ((Q)AP).PU( key, out changed ) )
                BV.Selected = true;

            if( changed )
                DP.MP( JP, AP );
        }



        public void PZ()
        {
            ZN dialog = new ZN( this.OY );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();
        }


        public void JB( string first, string second )
        {
            ML dialog = new ML( first, second );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();
        }


        /// <summary>
        /// Loads M and C, shows the date form, and returns C as read after the form closes, along
        /// with L through selected. The values are read whatever the dialog result is, so C is
        /// either the date passed in or the user's change.
        /// </summary>
        public DateTime VZ( DateTime lastUpdated, DateTime date, out bool selected )
        {
            HQY dateForm = new HQY();
            dateForm.M = lastUpdated;
            dateForm.C = date;
            DialogResult result = dateForm.ShowDialog( this );
            selected = dateForm.L;
            DateTime chosen = dateForm.C;
            dateForm.Dispose();
            return chosen;
        }




        public void IZ()
        {
            PN dialog = new PN( this.OY );
            dialog.ShowDialog( this );
            dialog.Dispose();
        }


        public void UZ()
        {
            IN dialog = new IN( this.OY );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();
        }


        /// <summary>
        /// After XX closes, KE runs to refresh the form; SZ does the same after KC closes.
        /// </summary>
        public void YZ()
        {
            XX dialog = new XX( this.OY );
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();

            KE( null, null );
        }




        public void SZ()
        {
            KC dialog = new KC();
            DialogResult result = dialog.ShowDialog( this );
            dialog.Dispose();

            KE( null, null );
        }
    }
}
