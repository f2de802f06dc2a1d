/*
 * Fills in the form's display text and supplies a few small members of the same partial class.
 * InitializeComponentResources sets the captions, subtitles and list items of the form's controls,
 * the form's own title and the wizard's button labels, each from OJ.V called with a number. Some
 * captions also include TaxEngineManager.V, and one includes TaxEngineManager.P. HelpButtonClick
 * picks a help file by YFI.B, turns it into a path for the current platform and opens it at a
 * topic. The remaining members read state kept in YFI or in this form, and release TP when the
 * form is disposed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Common;
using Crownwood.Magic.Docking;
using ZenleRex.TaxEngine;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace A
{
    public partial class YB : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only assigns display properties and two Visible flags; it reads no other state of the
        /// form. Every control field it touches must already hold an instance, because a null field
        /// throws NullReferenceException at that line and leaves every later caption unset. It
        /// therefore has to run after the controls are created.
        /// </summary>
        void InitializeComponentResources()
        {
            VP.Text = OJ.V(299794);
            MZ.Text = OJ.V(300020);

            OP.Text = OJ.V(300364);
            PP.Text = OJ.V(300972);
            EP.Text = OJ.V(286049);


            UM.Text = OJ.V(301196);
            FG.Text = OJ.V(301404);
            ZM.Text = OJ.V(301554);
            VM.Text = OJ.V(301914);

            PM.Text = OJ.V(113018);
            OM.Text = OJ.V(113025);

            QG.Text = OJ.V(301955);
            WG.Text = OJ.V(302391);

            GP.Text = OJ.V(285837);
            GU.Text = OJ.V(285837);
            // Clearing first means calling the method again replaces the list instead of
            // appending. Without the Clear, a second call would leave six entries where three are
            // wanted.
            GU.Items.Clear();
            // The three entries go in at indexes 0, 1 and 2 in this order. Any code that reads the
            // selected index depends on that order.
            GU.Items.AddRange(new object[] { OJ.V(303123), OJ.V(303128), OJ.V(303135) });

            PS.Text = OJ.V(285837);
            JV.Text = OJ.V(285837);
            WV.Text = OJ.V(285837);
            AI.Text = OJ.V(285837);
            DV.Text = OJ.V(285837);
            NH.Text = OJ.V(285837);
            HH.Text = OJ.V(303144);
            EP.Text = OJ.V(303205);
            XP.Text = OJ.V(303272);
            VS.Text = OJ.V(303315);
            HP.Text = OJ.V(303358);
            NP.Text = OJ.V(303395);
            NP.Text = OJ.V(303448);
            YX.Text = OJ.V(303487);
            UX.Text = OJ.V(303520);
            QB.Text = OJ.V(303529);
            IN.Text = OJ.V(303584);
            KY.Text = OJ.V(303730);
            RY.Text = OJ.V(304196);
            // These two lines change visibility, not text, so each call hides TY and shows AY
            // whatever their state was before.
            TY.Visible = false;
            AY.Visible = true;
            QE.Text = OJ.V(304986);
            TU.Text = OJ.V(305077);
            KU.Text = OJ.V(305204);
            K.SubTitle = OJ.V(305388);
            R.SubTitle = OJ.V(305461);
            MU.Text = OJ.V(305532);
            // A chained assignment calls OJ.V once and gives YP.Text and then KS.Text the same
            // value, because a C# assignment expression yields the value it assigned.
            KS.Text = YP.Text = OJ.V(305545);
            BP.Text = OJ.V(305560);
            DU.Text = OJ.V(305581);
            QV.Text = OJ.V(305602);
            OI.Text = OJ.V(305645);
            // The panel's caption title and subtitle get one shared string from a single OJ.V
            // call.
            IS.CaptionTitle = IS.SubTitle = OJ.V(305690);
            // TaxEngineManager.V is joined to the fragments around it with no separator, so any spacing has to
            // come from the fragment text itself.
            FV.Text = OJ.V(305711) + TaxEngineManager.V + OJ.V(305794);
            AV.Text = OJ.V(305936);
            // TaxEngineManager.V closes this caption, so the text shown follows whatever that
            // value is at the time of the call.
            RV.Text = OJ.V(306146) + TaxEngineManager.V;
            KX.Text = OJ.V(306288) + TaxEngineManager.V + OJ.V(306411);
            DX.Text = OJ.V(306494);
            JU.Text = OJ.V(306648);
            CV.Text = OJ.V(306653);
            IH.Text = OJ.V(306662);
            MV.Text = OJ.V(306709);
            TV.Text = OJ.V(306722);
            KV.Text = OJ.V(306769);
            BY.Text = OJ.V(306794);
            // Each pair of controls shares the text returned for the same number, as MY/DY, PN/VN
            // and DI/TI do further down.
            GX.Text = HY.Text = OJ.V(113025);
            MX.Text = EY.Text = OJ.V(113018);
            NY.Text = OJ.V(306855) + TaxEngineManager.V + OJ.V(307051);
            UZ.Text = ZS.Text = OJ.V(307054);
            XY.Text = OJ.V(307115);
            PI.Text = OJ.V(307120) + TaxEngineManager.V + OJ.V(93538);
            BS.Text = OJ.V(10584);
            ES.Text = OJ.V(303315);
            LS.Text = OJ.V(303358);
            XS.Text = OJ.V(303272);
            RS.Text = OJ.V(307181);
            CN.Text = OJ.V(307190);
            XN.Text = OJ.V(307253);
            XH.Text = OJ.V(307350);
            CH.Text = OJ.V(307383);
            YS.Text = OJ.V(307444);
            YH.Text = OJ.V(305690);
            HI.Text = OJ.V(307527);
            XI.Text = OJ.V(307576);
            MY.Text = OJ.V(113025);
            DY.Text = OJ.V(113018);
            PN.Text = OJ.V(113025);
            VN.Text = OJ.V(113018);
            VL.Text = OJ.V(307653);
            SL.Text = OJ.V(307702);
            IL.Text = OJ.V(307807);
            ZL.Text = OJ.V(307882);
            RB.SubTitle = OJ.V(308078);
            x.Text = OJ.V(308161);
            BB.Text = OJ.V(308411);
            EB.Text = OJ.V(308649);
            HB.Text = OJ.V(309045);
            SB.Text = OJ.V(309423);
            w.Text = RI.Text = OJ.V(309631);
            EI.Text = OJ.V(309692);
            MI.Text = OJ.V(309775);
            DI.Text = OJ.V(113025);
            TI.Text = OJ.V(113018);
            KI.Text = OJ.V(309814) + TaxEngineManager.V + OJ.V(307051);
            TH.Text = OJ.V(310016);
            KH.Text = OJ.V(310143);
            MH.Text = OJ.V(310367);
            JH.Text = OJ.V(310424);
            AH.Text = OJ.V(310636);
            RH.Text = OJ.V(310770);
            XU.Text = OJ.V(310879);
            EU.Text = OJ.V(311343);
            LU.Text = OJ.V(311440);
            HU.Text = OJ.V(311756) + TaxEngineManager.V;
            // The caption ends with one less than TaxEngineManager.P, written by int.ToString, so a TaxEngineManager.P of 10
            // gives a trailing "9".
            CB.Text = OJ.V(311984) + (TaxEngineManager.P - 1).ToString();
            TB.Text = OJ.V(312254);
            KB.Text = OJ.V(312287);
            AX.Text = OJ.V(312326);
            ZH.Text = OJ.V(312484);
            VY.Text = OJ.V(312603);
            ZY.Text = OJ.V(312704);
            YY.Text = OJ.V(312803);
            RI.Text = OJ.V(309631);
            ZI.Text = OJ.V(312908);
            MP.Text = OJ.V(309423);
            DP.Text = OJ.V(313104);
            // With no receiver, Text is the form's own Text property, which Windows Forms shows in
            // the title bar.
            Text = OJ.V(313304);
            FB.Text = OJ.V(313361);
            VB.Text = OJ.V(313741);
            WS.Text = OJ.V(314211);
            OB.Text = OJ.V(314621);
            PB.Text = OJ.V(314787);
            QS.Text = OJ.V(315141);
            JN.SubTitle = OJ.V(315210);
            RN.SubTitle  = OJ.V(315307);
            AN.SubTitle = OJ.V(315404);
            FX.SubTitle = OJ.V(315501);
            DN.Text = OJ.V(73056);
            TN.Text = OJ.V(113882);
            NE.Text = OJ.V(315622);
            ZE.Text = OJ.V(315856);
            YE.Text = OJ.V(316068);
            BE.Text = OJ.V(316125);
            EE.SubTitle = OJ.V(114732);
            PG.Text = OJ.V(316216);
            IG.Text = OJ.V(316335);
            SG.Text = OJ.V(316444);
            BG.Text = OJ.V(113018);
            NG.Text = OJ.V(316511);
            EG.Text = OJ.V(113018);
            XG.Text = OJ.V(316618);
            HE.Text = OJ.V(316673) + TaxEngineManager.V + OJ.V(316807);
            ME.Text = OJ.V(316826);
            GE.Text = OJ.V(316867);
            DH.Text = OJ.V(296667);
            WB.SubTitle = OJ.V(296667);
            JX.Text = OJ.V(316910);
            OC.Text = OJ.V(317092);
            UC.Text = OJ.V(317348);
            ZC.Text = OJ.V(317457);
            LX.Text = OJ.V(317689);
            // These five lines set the labels of D's Next, Cancel, Back, Finish and Help buttons,
            // the only nested properties this method sets.
            D.NextButton.Text = OJ.V(317893);
            D.CancelButton.Text = OJ.V(92802);
            D.BackButton.Text = OJ.V(317912);
            D.FinishButton.Text = OJ.V(317935);
            D.HelpButton.Text = OJ.V(54948);
            T.SubTitle = OJ.V(317952);
            // One OJ.V result is passed through the chain right to left, first to EE.SubTitle,
            // then OG, then SY's subtitle and caption title.
            SY.CaptionTitle = SY.SubTitle = OG.SubTitle = EE.SubTitle = OJ.V(114732);
            A.SubTitle = OJ.V(305690);
            UI.SubTitle = OJ.V(318067);
            GH.SubTitle = YI.SubTitle = OJ.V(318106);
            WU.SubTitle = OJ.V(318205);
            W.SubTitle = OJ.V(318262);
            TZ.SubTitle = OJ.V(318319);
            KZ.SubTitle = OJ.V(318378);
            RZ.SubTitle = OJ.V(318437);
            AZ.SubTitle = OJ.V(318500);
            JZ.SubTitle = OJ.V(318563);
            FZ.SubTitle = OJ.V(318624);
            WZ.SubTitle = OJ.V(318693);
            QZ.SubTitle = OJ.V(318754);
            BI.SubTitle = OJ.V(318811);
            NI.SubTitle = OJ.V(188380);
            OU.SubTitle = OJ.V(318854);
            BU.SubTitle = OJ.V(318891);
            OY.SubTitle = OJ.V(318964);
            Q.SubTitle = OJ.V(319013);
            SH.Text = OJ.V(319050);
            VE.SubTitle = OJ.V(319322);
            BL.SubTitle = OJ.V(319421);
            EL.SubTitle = OJ.V(319520);
            NX.SubTitle = OJ.V(319619);
            HL.SubTitle = OJ.V(319718);
            XL.SubTitle = OJ.V(319817);
            GL.SubTitle = OJ.V(319916);
            ML.SubTitle = OJ.V(320017);
            DL.SubTitle = OJ.V(320118);
            TL.SubTitle = OJ.V(320219);
            KE.SubTitle = OJ.V(320320);
            RE.Text = OJ.V(320419);
            FE.Text = OJ.V(320583);
            XC.Text = AE.Text = OJ.V(320749);
            WE.Text = JE.Text = OJ.V(320802);
            VC.Text = OJ.V(320851);
            OC.Text = OJ.V(321385);
            UC.Text = OJ.V(321557);
            ZC.Text = OJ.V(321751);
            NC.Text = OJ.V(321943) + TaxEngineManager.V + OJ.V(322044);
            CC.Text = OJ.V(322085);
            RC.Text = OJ.V(322204);
            JC.Text = OJ.V(322342);
            EC.Text = OJ.V(322467);
            // Four labels get one string from a single call, assigned from TC leftward to DC.
            DC.Text = TG.Text = MG.Text = TC.Text = OJ.V(322496);
            QX.Text = OJ.V(322607);
            AG.Text = OJ.V(322636);
            CY.SubTitle = OJ.V(322735);
            YM.SubTitle = OJ.V(85708);
            LY.Text = OJ.V(322768) + TaxEngineManager.V + OJ.V(322861);
            HX.Text = OJ.V(322910);
            II.Text = OJ.V(322969) + TaxEngineManager.V;
            BM.Text = OJ.V(323082);
            OH.Text = OJ.V(323238);
            CX.Text = OJ.V(323378);
            XX.Text = OJ.V(323437);
            NM.Text = OJ.V(323466);
            CM.Text = OJ.V(323680);
            XM.Text = OJ.V(323886);
            LM.Text = OJ.V(324158);
            HM.Text = OJ.V(324382);
            // EM is the last caption set. Captions added after it are applied on the same pass as
            // all the others.
            EM.Text = OJ.V(324497);
        }

        /// <summary>
        /// Runs as a click handler. It builds the path afresh on each click, so a change to YFI.B
        /// between clicks selects the other file on the next click.
        /// </summary>
        private void HelpButtonClick(object sender, EventArgs e)
        {
            // The install directory and the file part are joined with plain string concatenation,
            // not Path.Combine. Any separator between them must therefore already be in one of the
            // two strings.
            string helpFile = ApplicationStorage.InstallDir;
            // Any value of YFI.B other than TaxFormLanguage.English, including a language added later, falls
            // through to the second help file.
            if (YFI.B == TaxFormLanguage.English)
            {
                helpFile += OJ.V(62004);
            }
            else
            {
                helpFile += OJ.V(62053);
            }
            // On Windows DirectorySeparatorChar is '\\', so this changes nothing. Where it is '/',
            // a path such as "dir\\help\\file" becomes "dir/help/file".
            helpFile = helpFile.Replace('\\', Path.DirectorySeparatorChar);
            // The prefix is added after the Replace, so its characters are never rewritten.
            // HelpNavigator.TopicId makes ShowHelp treat the last argument as the topic to open.
            Help.ShowHelp(this, OJ.V(62102) + helpFile, HelpNavigator.TopicId, OJ.V(65963));
        }

        /// <summary>
        /// Returns YFI.NV on every read with no caching, so callers always see the current object
        /// held there.
        /// </summary>
        private TaxEngineManager CurrentState
        {
            get
            {
                return YFI.NV;
            }
        }

        /// <summary>
        /// Read-only view of IV; the class has to change the field itself to change this value.
        /// </summary>
        public bool HT
        {
            get
            {
                return IV;
            }
        }

        /// <summary>
        /// Read-only view of YV, following the same rule as HT.
        /// </summary>
        public bool LT
        {
            get
            {
                return YV;
            }
        }

        /// <summary>
        /// TP is released only on an explicit dispose (disposing true), not on the finalizer path.
        /// The null check allows TP never to have been created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (TP != null)
                {
                    TP.Dispose();
                }
            }
            // The base call runs after TP is released, and it runs on both paths so the form's own
            // resources are always handed back.
            base.Dispose(disposing);
        }
    }
}
