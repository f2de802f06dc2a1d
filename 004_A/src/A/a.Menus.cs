/*
 * Builds the drop-down menus for this form and handles some of their click events. TY, KY, RY, AY,
 * IS and ZS each build a top-level ToolStripMenuItem with child items and attach click handlers.
 * Most items also get a Tag holding a new b object built from OJ.V values. LM.KP and LM.TP decide
 * which items appear and in what order. MY later finds items by position among the first four
 * entries of FP.Items, so its indexes depend on the order in which the drop-downs were filled. The
 * click handlers open modal dialogs and dispose them, but some first check YFI.DP,
 * ApplicationStorage.OP or the flags U and C and show a message instead.
 */
using System;
using System.Windows.Forms;
using Crownwood.Magic.Common;
using Crownwood.Magic.Docking;
using Crownwood.Magic.Controls;
using ZenleRex.TaxEngine;
using System.Drawing;
using System.IO;
using System.Drawing.Text;
using System.Collections.Generic;

namespace A
{
    public partial class a : Form, IFormLinkDriver, ITaxReturnsMgr
    {
        /// <summary>
        /// Switches the menus and the OX controls in KV between enabled and disabled. The drop-down
        /// indexes are picked so that, when FP.Items[0] is the menu TY builds, they land on TY's
        /// item3 through item8 and skip separators. Trace for LM.KP false, where NI is used: offset
        /// 3 gives indexes 3, 5, 6, 8, 9 and 10, which are item3, item4, item5, item6, item7 and
        /// item8. savePreviousYearItem sits at index 1, so it shifts everything by one. That is why
        /// offset is 3 rather than 2.
        /// </summary>
        private void MY(bool enabled)
        {
            ToolStripMenuItem fileMenu = FP.Items[0] as ToolStripMenuItem;
            ToolStripMenuItem secondMenu = FP.Items[1] as ToolStripMenuItem;
            ToolStripMenuItem thirdMenu = FP.Items[2] as ToolStripMenuItem;
            ToolStripMenuItem fourthMenu = FP.Items[3] as ToolStripMenuItem;
            // BI has no savePreviousYearItem, so under LM.KP every later item sits one place
            // earlier. Reordering either array in TY means changing these offsets too.
            int offset = LM.KP ? 2 : 3;
            ToolStripMenuItem item3 = fileMenu.DropDownItems[offset] as ToolStripMenuItem;
            ToolStripMenuItem item4 = fileMenu.DropDownItems[offset + 2] as ToolStripMenuItem;
            ToolStripMenuItem item5 = fileMenu.DropDownItems[offset + 3] as ToolStripMenuItem;
            ToolStripMenuItem item6 = fileMenu.DropDownItems[offset + 5] as ToolStripMenuItem;
            ToolStripMenuItem item7 = fileMenu.DropDownItems[offset + 6] as ToolStripMenuItem;
            ToolStripMenuItem item8 = fileMenu.DropDownItems[offset + 7] as ToolStripMenuItem;

            secondMenu.Enabled = enabled;
            thirdMenu.Enabled = enabled;
            fourthMenu.Enabled = enabled;
            item3.Enabled = enabled;
            item4.Enabled = enabled;
            // item5's Tag is rebuilt only when LM.TP is set. In the non-KP case it gets the same
            // OJ.V pair TY already gave it. In the KP case it gets a different pair from the one
            // TY builds from DY.
            if (LM.TP)
            {
                if (LM.KP)
                    item5.Tag = new b(OJ.V(48968), OJ.V(49017));
                else
                    item5.Tag = new b(OJ.V(49076), OJ.V(49099));
            }
            item5.Enabled = enabled;
            item6.Enabled = enabled;
            item7.Enabled = enabled;
            item8.Enabled = enabled;

            // Starts at index 2 and stops before Count - 2, so the first two and last two controls
            // are never touched. Example: with 6 controls, only indexes 2 and 3 are visited.
            // Controls that are not OX are skipped by the null check.
            for (int i = 2; i < KV.Controls.Count - 2; i++)
            {
                OX control = KV.Controls[i] as OX;
                if (control != null)
                    control.Enabled = enabled;
            }
            KV.Controls.Clear();
            HS(!enabled);
            JE();
        }

        private static string DY
        {
            get
            {
                // Substring throws if TaxEngineManager.V is shorter than two characters. A four-character value
                // keeps only its last two characters.
                return TaxEngineManager.V.Substring(2);
            }
        }

        /// <summary>
        /// Builds the first drop-down and stores its two possible layouts in the fields BI and NI.
        /// LM.KP then decides which layout is attached. Its positions must stay in step with the
        /// offsets MY uses.
        /// </summary>
        protected ToolStripMenuItem TY()        
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(OJ.V(49140));
            // One less than TaxEngineManager.P, written as decimal text, is used in both the caption and the
            // Tag of the previous-year save item.
            string previousYear = Convert.ToString(TaxEngineManager.P - 1);

            ToolStripMenuItem item1 = new ToolStripMenuItem(OJ.V(49151), RP.C.Images[5], UB);
 
            // This item appears only in NI. The previous-year number is built into both its
            // caption and the second part of its Tag.
            ToolStripMenuItem savePreviousYearItem = new ToolStripMenuItem(OJ.V(49166) + previousYear + OJ.V(49187), RP.C.Images[5], YB);

            ToolStripMenuItem item2 = new ToolStripMenuItem(OJ.V(49194), RP.C.Images[0], CB);
            ToolStripMenuItem item3 = new ToolStripMenuItem(OJ.V(49211), null, GB);

            ToolStripMenuItem item4 = new ToolStripMenuItem(OJ.V(49224), RP.C.Images[6], IN);
            ToolStripMenuItem item5 = new ToolStripMenuItem(OJ.V(49076), null, CN);
            ToolStripMenuItem item6 = new ToolStripMenuItem(OJ.V(49235), null, BE);
            // item6 and item7 share the handler BE, so BE receives both clicks and can only tell
            // them apart by sender.
            ToolStripMenuItem item7 = new ToolStripMenuItem(OJ.V(49262), RP.C.Images[1], BE);
            ToolStripMenuItem item8 = new ToolStripMenuItem(OJ.V(49281), RP.C.Images[11], SE);
            ToolStripMenuItem recentFilesItem = new ToolStripMenuItem(OJ.V(49296), null);
            ToolStripMenuItem item9 = new ToolStripMenuItem(OJ.V(49327), RP.C.Images[4], DN);
            
            menu.Tag = new b(OJ.V(49140),
                OJ.V(49338));

            item1.Tag = new b(OJ.V(49151),
                OJ.V(49355));
            
            savePreviousYearItem.Tag =
                new b(
                    OJ.V(49166) + previousYear + OJ.V(49187),
                    OJ.V(49378) + previousYear);
            
            item2.Tag = new b(OJ.V(49194),
                    OJ.V(49421));
            item3.Tag = new b(OJ.V(49211),
                    OJ.V(49442));

            item4.Tag = new b(
                OJ.V(49224),
                OJ.V(49457));

            // Under LM.KP the caption given to item5 in its constructor, OJ.V(49076), is replaced
            // by one built around DY. The Tag is rebuilt the same way, so caption and Tag stay
            // consistent.
            if (LM.KP)
            {
                item5.Text = OJ.V(49482) + DY + OJ.V(49509);
                item5.Tag = new b(
                    OJ.V(49482) + DY + OJ.V(49509),
                    OJ.V(49528) + DY + OJ.V(49575));
            }
            else
                item5.Tag = new b(
                    OJ.V(49076),
                    OJ.V(49099));

            item6.Tag = new b(OJ.V(49235),
                    OJ.V(49584));
            
            item7.Tag = new b(
                OJ.V(49262),
                OJ.V(49615));
            
            item8.Tag = new b(
                OJ.V(49281),
                OJ.V(49281));
            
            recentFilesItem.Tag = new b(
                OJ.V(49296),
                OJ.V(49640));

            // item9's Tag takes its first value from OJ.V(49685), not from the key used for its
            // caption.
            item9.Tag = new b(
                OJ.V(49685),
                OJ.V(49702));

            // Each YFI.UV entry is split at the first occurrence of OJ.V(49725): the caption comes
            // from the text before it and the path from the text after it. If an entry lacks that
            // separator, IndexOf returns -1 and Substring(0, -1) throws
            // ArgumentOutOfRangeException, which ends the whole menu build.
            foreach (string entry in YFI.UV)
            {
                string caption = entry.Substring(0, entry.IndexOf(OJ.V(49725)));
                if (YFI.B == TaxFormLanguage.English)
                    caption = caption.Replace(OJ.V(49728), OJ.V(49731));
                else
                    caption = caption.Replace(OJ.V(49728), OJ.V(49742));
                // The path begins one character past the separator's index, so it skips exactly
                // one character.
                string path = entry.Substring(entry.IndexOf(OJ.V(49725)) + 1);
                // Entries whose file no longer exists are left out silently, so the submenu can
                // end up empty.
                if (!File.Exists(path))
                    continue;
                ToolStripMenuItem fileItem = new ToolStripMenuItem(caption,
                    null, VB);
                // Here Tag holds the plain path string rather than a b object, and every
                // recent-file item shares the handler VB.
                fileItem.Tag = path;

                recentFilesItem.DropDownItems.Add(fileItem);
            }

            KP = ApplicationStorage.RP();
            
            // BI and NI share the same item objects but get their own separators. A ToolStripItem
            // has only one owner at a time, so only the array passed to AddRange below ends up in
            // the menu.
            BI = new ToolStripItem[] { item1, item2, item3, 
                new ToolStripSeparator(), item4, item5, new ToolStripSeparator(), item6, item7,
                item8, 
                new ToolStripSeparator(),
                item9
            };

            NI = new ToolStripItem[] {
                item1, savePreviousYearItem, item2, item3,
                new ToolStripSeparator(), item4, item5, new ToolStripSeparator(), item6, item7,
                item8,
                new ToolStripSeparator(),
                recentFilesItem, new ToolStripSeparator(),
                item9
            };

            if (LM.KP)
                menu.DropDownItems.AddRange(BI);
            else
                menu.DropDownItems.AddRange(NI);

            // Neither item2 nor item1 is among the positions MY toggles, so this setting stays in
            // place when MY disables the others.
            item2.Enabled = true;

            return menu;
        }

        /// <summary>
        /// Builds a drop-down whose six child items all start disabled and have no click handler
        /// attached here. item5 and item6 take their Tag text from OJ.V keys other than their
        /// caption keys, and item6 uses the same value for both parts.
        /// </summary>
        protected ToolStripMenuItem KY()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(OJ.V(49751));
            ToolStripMenuItem item1 = new ToolStripMenuItem(OJ.V(49762), null);
            ToolStripMenuItem item2 = new ToolStripMenuItem(OJ.V(49769), null);
            ToolStripMenuItem item3 = new ToolStripMenuItem(OJ.V(49778), null);
            ToolStripMenuItem item4 = new ToolStripMenuItem(OJ.V(49789), null);
            ToolStripMenuItem item5 = new ToolStripMenuItem(OJ.V(49810), null);
            ToolStripMenuItem item6 = new ToolStripMenuItem(OJ.V(49823), null);

            menu.Tag = new b(OJ.V(49846),
                OJ.V(49855));

            item1.Enabled = false;
            item1.Tag = new b(OJ.V(49762),
                OJ.V(49870));

            item2.Enabled = false;
            item2.Tag = new b(OJ.V(49769),
                OJ.V(49883));

            item3.Enabled = false;
            item3.Tag = new b(OJ.V(49778),
                OJ.V(49896));
 
            item4.Enabled = false;
            item4.Tag = new b(OJ.V(49789),
                OJ.V(49909));

            item5.Enabled = false;
            item5.Tag = new b(OJ.V(49944),
                OJ.V(49957));

            item6.Enabled = false;
            item6.Tag = new b(OJ.V(49976),
                OJ.V(49976));
 
            menu.DropDownItems.AddRange(new ToolStripItem[] {
                item1, item2, item3, new ToolStripSeparator(),
                item4, item5, new ToolStripSeparator(), item6});
            
            return menu;
        }
        
        /// <summary>
        /// Static, so callers outside an instance, such as QY and PS, can show it with any owner
        /// window. The result of the OK-only box is ignored.
        /// </summary>
        public static void WY(IWin32Window owner)
        {
            // The message text depends on whether YFI.B equals TaxFormLanguage.English. OS makes the same test.
            string message = YFI.B == TaxFormLanguage.English ? OJ.V(53401) : OJ.V(52581);
            MessageBox.Show(owner, message, OJ.V(54081),
                MessageBoxButtons.OK);
        }

        /// <summary>
        /// Builds a drop-down and keeps VV and IV in fields so other code can reach them after
        /// construction. item6 gets an image but no click handler. The three layouts differ only in
        /// their tail: the LM.KP layout adds item12 to item16, the LM.TP layout adds those plus
        /// item10, and the default adds only item10. item11 is always last.
        /// </summary>
        protected ToolStripMenuItem RY()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(OJ.V(49997));
            ToolStripMenuItem item1 = new ToolStripMenuItem(OJ.V(50010), RP.C.Images[3], ME);
            ToolStripMenuItem item2 = new ToolStripMenuItem(OJ.V(50031), null, JY);
            ToolStripMenuItem item3 = new ToolStripMenuItem(OJ.V(50072), null, FY);

            ToolStripMenuItem item4 = new ToolStripMenuItem(OJ.V(50121), null, CH);
            ToolStripMenuItem item5 = new ToolStripMenuItem(OJ.V(50138), null, GH);
            ToolStripMenuItem item6 = new ToolStripMenuItem(OJ.V(50183), RP.C.Images[10]);
            VV = new ToolStripMenuItem(OJ.V(50202), null, YN);
            IV = new ToolStripMenuItem(OJ.V(50233), null, EN);

            ToolStripMenuItem item7 = new ToolStripMenuItem(OJ.V(50260), null, TE);

            ToolStripMenuItem item8 = new ToolStripMenuItem(OJ.V(50281), null, KE);
            ToolStripMenuItem item9 = new ToolStripMenuItem(OJ.V(50312), null, RE);

            ToolStripMenuItem item10 = new ToolStripMenuItem(OJ.V(50351), RP.C.Images[9], AE);
            ToolStripMenuItem item11 = new ToolStripMenuItem(OJ.V(50384), null, PL);

            ToolStripMenuItem item12 = new ToolStripMenuItem(OJ.V(50421), null, RH);
            ToolStripMenuItem item13 = new ToolStripMenuItem(OJ.V(50468), null, JH);
            ToolStripMenuItem item14 = new ToolStripMenuItem(OJ.V(50523), null, FH);
            ToolStripMenuItem item15 = new ToolStripMenuItem(OJ.V(50560), null, WH);
            ToolStripMenuItem item16 = new ToolStripMenuItem(OJ.V(50619), null, XS);

            menu.Tag = new b(OJ.V(49997),
                OJ.V(50652));
            item7.Tag = new b(OJ.V(50260),
                OJ.V(50667));
          
            item8.Tag = new b(OJ.V(50692),
                OJ.V(50731));
            item9.Tag = new b(OJ.V(50794),
                OJ.V(50839));

            item2.Tag = new b(OJ.V(50031),
                OJ.V(50906));
            item1.Tag = new b(OJ.V(50010),
                OJ.V(50943));

            item3.Tag = new b(OJ.V(50072),
                OJ.V(50970));
          
            item5.Tag = new b(OJ.V(50138),
                OJ.V(51073));
            item4.Tag = new b(OJ.V(51019),
                OJ.V(51046));

            item6.Tag = new b(OJ.V(50183),
                OJ.V(51142));

            VV.Tag = new b(OJ.V(50202),
                OJ.V(51159));
            IV.Tag = new b(OJ.V(50233),
                OJ.V(51212));

            item11.Tag = new b(OJ.V(51255),
                OJ.V(51292));

            item10.Tag = new b(OJ.V(50351),
                OJ.V(51345));
            
            item12.Tag = new b(OJ.V(50421),
                OJ.V(51400));
            item13.Tag = new b(OJ.V(50468),
                OJ.V(51463));
            item14.Tag = new b(OJ.V(51528),
                OJ.V(51563));
            item15.Tag = new b(OJ.V(50560),
                OJ.V(51610));
            item16.Tag = new b(OJ.V(50619),
                OJ.V(51675));

            // LM.KP is tested before LM.TP, so when both are true the first layout wins and item10
            // is left out.
            if (LM.KP)
                menu.DropDownItems.AddRange(new ToolStripItem[] {
                    item1, item4, item5, item2, item3,
                    new ToolStripSeparator(),
                    item7, item6, new ToolStripSeparator(),
                    IV, VV, new ToolStripSeparator(),
                    item8, item9, new ToolStripSeparator(),
                    item12, item13, item14, new ToolStripSeparator(),
                    item15, new ToolStripSeparator(),
                    item16, new ToolStripSeparator(),
                    item11
                });
            else if (LM.TP)
                menu.DropDownItems.AddRange(new ToolStripItem[] {
                    item1, item4, item5, item2, item3,
                    new ToolStripSeparator(),
                    item7, item6, new ToolStripSeparator(),
                    IV, VV, new ToolStripSeparator(),
                    item8, item9, new ToolStripSeparator(),
                    item12, item13, item14, new ToolStripSeparator(),
                    item15, new ToolStripSeparator(),
                    item10, new ToolStripSeparator(),
                    item16, new ToolStripSeparator(),
                    item11
                });
            else
                menu.DropDownItems.AddRange(new ToolStripItem[] {
                    item1, item4, item5, item2, item3,
                    new ToolStripSeparator(),
                    item7, item6, new ToolStripSeparator(),
                    IV, VV, new ToolStripSeparator(),
                    item8, item9, new ToolStripSeparator(),
                    item10, new ToolStripSeparator(),
                    item11
                });

            return menu;
        }

        /// <summary>
        /// Builds a drop-down whose item1 caption and Tag both depend on LM.TP. Q is kept in a
        /// field. Without LM.TP, item5, item6 and Q are never added, so their handlers VS, QH and
        /// LS cannot be reached from this menu.
        /// </summary>
        protected ToolStripMenuItem AY()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(OJ.V(51720));
            ToolStripMenuItem item1 = new ToolStripMenuItem(LM.TP ? OJ.V(47096) : OJ.V(41602),
                RP.C.Images[7], XE);
            ToolStripMenuItem item2 = new ToolStripMenuItem(OJ.V(51729), null, CE);
            ToolStripMenuItem item3 = new ToolStripMenuItem(OJ.V(51750), null, QY);
            ToolStripMenuItem item4 = new ToolStripMenuItem(OJ.V(51797), null, PS);
            ToolStripMenuItem item5 = new ToolStripMenuItem(OJ.V(51862), null, VS);
            ToolStripMenuItem item6 = new ToolStripMenuItem(OJ.V(51911), null, QH);
            ToolStripMenuItem item7 = new ToolStripMenuItem(OJ.V(51966), null, OL);
            Q = new ToolStripMenuItem(OJ.V(52021), null, LS);

            if (LM.TP)
                item1.Tag = new b(OJ.V(52050),
                    OJ.V(52063));
            else
                item1.Tag = new b(OJ.V(52072),
                    OJ.V(52089));
            item2.Tag = new b(OJ.V(52108),
                OJ.V(52129));


            menu.Tag = new b(OJ.V(51720),
                OJ.V(52164));

            item3.Tag = new b(OJ.V(52173),
                OJ.V(52220));
            item4.Tag = new b(OJ.V(51797),
                OJ.V(52279));
            item5.Tag = new b(OJ.V(51862),
                OJ.V(52340));
            item6.Tag = new b(OJ.V(51911),
                OJ.V(52383));
            item7.Tag = new b(OJ.V(51966),
                OJ.V(52450));
            Q.Tag = new b(OJ.V(52517),
                OJ.V(52546));

            if (LM.TP)
                menu.DropDownItems.AddRange(new ToolStripItem[] {
                    item1, item2, new ToolStripSeparator(), item3, item4, item5, new ToolStripSeparator(), item6, item7, Q
                });
            else
                menu.DropDownItems.AddRange(new ToolStripItem[] {
                    item1, item2, new ToolStripSeparator(), item3, item4, new ToolStripSeparator(), item7
                });

            return menu;
        }

        /// <summary>
        /// The dialog is shown modally and disposed right after. A form shown with ShowDialog is
        /// only hidden when closed, so without Dispose its resources would stay held until
        /// finalization.
        /// </summary>
        private void JY(Object sender, EventArgs e)
        {
            XX dialog = new XX(OY);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void FY(Object sender, EventArgs e)
        {
            GG dialog = new GG();
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// When YFI.DP() returns true, the message from WY replaces the dialog and JU is never
        /// constructed.
        /// </summary>
        private void QY(Object sender, EventArgs e)
        {
            if (YFI.DP())
            {
                WY(this);
                return;
            }
            JU dialog = new JU();
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void OS()
        {
            bool useFirstText = YFI.B == TaxFormLanguage.English;

            MessageBox.Show(this, useFirstText ? OJ.V(54219) : OJ.V(54100), OJ.V(54320), MessageBoxButtons.OK);
        }

        /// <summary>
        /// The checks run in a fixed order: U first, then YFI.DP(), then ApplicationStorage.OP().
        /// The first one that holds shows its message and returns, so later checks and the dialog
        /// are skipped.
        /// </summary>
        private void PS(Object sender, EventArgs e)
        {
            if (U)
            {
                EE(OJ.V(54331), OJ.V(54388));
                return;
            }

            if (YFI.DP())
            {
                WY(this);
                return;
            }
            
            if (ApplicationStorage.OP())
            {
                OS();
                return;
            }

            BU dialog = new BU();

            // The dialog is created before the B(this) check. It is shown only when B returns true
            // but is disposed in both cases.
            if (dialog.B(this))
            {
                dialog.ShowDialog(this);
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Unlike PS, this handler tests the flag C and ApplicationStorage.OP() but not YFI.DP(),
        /// so it can open XH while PS would show WY's message.
        /// </summary>
        private void VS(Object sender, EventArgs e)
        {
            if (C)
            {
                EE(OJ.V(54441), OJ.V(54482));
                return;
            }

            if (ApplicationStorage.OP())
            {
                OS();
                return;
            }

            XH dialog = new XH();
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        /// <summary>
        /// Builds the zoom and mode submenus. Each zoom item is checked only when WU equals its
        /// number, and QP is set to that item. If WU is none of 75, 100, 125, 150, 175 or 200, no
        /// zoom item is checked and QP is not assigned here. All six zoom items share the handler
        /// QN, and each carries its own OJ.V value in Tag.
        /// </summary>
        protected ToolStripMenuItem IS()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(OJ.V(54517));
            ToolStripMenuItem zoomItem = new ToolStripMenuItem(OJ.V(54530), RP.C.Images[2]);
            ToolStripMenuItem modeItem = new ToolStripMenuItem(OJ.V(54539), null);
            ToolStripMenuItem zoom75Item = new ToolStripMenuItem(OJ.V(54556), null, QN);
            if (WU == 75)
            {
                zoom75Item.Checked = true;
                QP = zoom75Item;
            }

            ToolStripMenuItem zoom100Item = new ToolStripMenuItem(OJ.V(54563), null, QN);
            if (WU == 100)
            {
                zoom100Item.Checked = true;
                QP = zoom100Item;
            }

            ToolStripMenuItem zoom125Item = new ToolStripMenuItem(OJ.V(54572), null, QN);
            if (WU == 125)
            {
                zoom125Item.Checked = true;
                QP = zoom125Item;
            }

            ToolStripMenuItem zoom150Item = new ToolStripMenuItem(OJ.V(54581), null, QN);
            if (WU == 150)
            {
                zoom150Item.Checked = true;
                QP = zoom150Item;
            }

            ToolStripMenuItem zoom175Item = new ToolStripMenuItem(OJ.V(54590), null, QN);
            if (WU == 175)
            {
                zoom175Item.Checked = true;
                QP = zoom175Item;
            }

            ToolStripMenuItem zoom200Item = new ToolStripMenuItem(OJ.V(54599), null, QN);
            if (WU == 200)
            {
                zoom200Item.Checked = true;
                QP = zoom200Item;
            }

            zoom75Item.Tag = OJ.V(54608);
            zoom100Item.Tag = OJ.V(54613);
            zoom125Item.Tag = OJ.V(54620);
            zoom150Item.Tag = OJ.V(54627);
            zoom175Item.Tag = OJ.V(54634);
            zoom200Item.Tag = OJ.V(54641);

            // OV and PV share the handler WE. PV starts checked no matter what mode is current.
            OV = new ToolStripMenuItem(OJ.V(54648), null, WE);
            PV = new ToolStripMenuItem(OJ.V(54665), null, WE);
            PV.Checked = true;

            modeItem.DropDownItems.AddRange(new ToolStripItem[] { PV, OV });
            zoomItem.DropDownItems.AddRange(new ToolStripItem[] { zoom75Item, zoom100Item, zoom125Item, zoom150Item, zoom175Item, zoom200Item });
            menu.DropDownItems.AddRange(new ToolStripItem[] { zoomItem, modeItem });
            
            return menu;
        }

        /// <summary>
        /// Builds a drop-down whose item1 and item2 captions and Tags include TaxEngineManager.V.
        /// The AddRange below fixes the order: item2, item5, item6, item7, then item1 last, with
        /// separators between the groups.
        /// </summary>
        protected ToolStripMenuItem ZS()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(OJ.V(54680));
            ToolStripMenuItem item1 = new ToolStripMenuItem(OJ.V(54691) + TaxEngineManager.V + OJ.V(49187), RP.C.Images[8], AN);
            ToolStripMenuItem item2 = new ToolStripMenuItem(OJ.V(54726) + TaxEngineManager.V + OJ.V(54749), null, JN);
            
            ToolStripMenuItem item3 = new ToolStripMenuItem(OJ.V(54766), null, FN);

            ToolStripMenuItem item4 = new ToolStripMenuItem(OJ.V(54793), null, WN);

            ToolStripMenuItem item5 = new ToolStripMenuItem(OJ.V(54814), null, TN);

            item5.Tag = new b(OJ.V(54814), OJ.V(54859));
         
            ToolStripMenuItem item6 = new ToolStripMenuItem(OJ.V(54902), null, RN);

            menu.Tag = new b(OJ.V(54939),
                OJ.V(54948));

            item1.Tag = new b(OJ.V(54691) + TaxEngineManager.V + OJ.V(49187),
                OJ.V(54957) + TaxEngineManager.V + OJ.V(49187));
            item2.Tag = new b(OJ.V(54726) + TaxEngineManager.V + OJ.V(54749),
                OJ.V(55004) + TaxEngineManager.V + OJ.V(49187));
            item6.Tag =
                new b(
                    OJ.V(54902), OJ.V(55043));
            item3.Tag = new b(OJ.V(54766),
                OJ.V(55096));
            item4.Tag = new b(OJ.V(54793),
                OJ.V(55123));

            ToolStripMenuItem item7 = new ToolStripMenuItem(OJ.V(55158), null, KN);

            item7.Tag = new b(OJ.V(55205),
                OJ.V(55250));
                
            menu.DropDownItems.AddRange(new ToolStripItem[] {
                item2, new ToolStripSeparator(), item5, item6, new ToolStripSeparator(),
                item7, new ToolStripSeparator(),
                item1
            });

            return menu;
        }

        /// <summary>
        /// Creates the docking setup only once. On any later call LP is already set, so the
        /// existing contents are shown again and no second XL or manager is created.
        /// </summary>
        protected void YS()
        {
            if (LP != null)
            {
                LP.ShowAllContents();
                return;
            }

            // The handlers OH and NH are attached to DP's events before DP goes into the docking
            // manager, so no event raised after docking is missed.
            DP = new XL(this.OY);
            DP.Z += OH;
            DP.U += this.NH;

            // InnerControl and OuterControl are set before any content is added, so the
            // left-docked window is placed relative to VI and KV.
            LP = new Crownwood.Magic.Docking.DockingManager(this, VisualStyle.IDE);
            LP.InnerControl = VI;
            LP.OuterControl = KV;

            // The caption font is 12.5 points in bold, with the unit given explicitly as
            // GraphicsUnit.Point and character set 0.
            LP.CaptionFont = new Font(OJ.V(10286), 12.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            LP.ActiveTextColor = Color.White;
            LP.InactiveTextColor = Color.Black;
            Content content = LP.Contents.Add(DP, OJ.V(55301));
            content.DisplaySize = new Size(250, 400);
            content.DisplayLocation = new Point(150, 150);
            content.AutoHideSize = new Size(250, 400);
            // Together with RedockAllowed set to false below, this keeps the docked pane from
            // being closed through its caption or moved to another edge.
            content.CloseButton = false;

            Crownwood.Magic.Docking.Window window =
                LP.AddContentWithState(content, State.DockLeft);
            window.RedockAllowed = false;
            // global::A.WN is needed because inside this class the plain name WN refers to the
            // handler method WN used in ZS, which hides the type A.WN.
            global::A.WN.IP = DP;
        }

        /// <summary>
        /// SS and BS undo each other: SS sets a Button's FlatStyle to Standard and BS sets it to
        /// Flat. A sender that is not a Button is ignored.
        /// </summary>
        private void SS(Object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
                return;
            button.FlatStyle = FlatStyle.Standard;
        }

        private void BS(Object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
                return;
            button.FlatStyle = FlatStyle.Flat;

        }
    }
}
