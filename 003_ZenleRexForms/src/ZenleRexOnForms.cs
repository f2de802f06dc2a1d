/*
 * Supplies the Ontario form set to the shared provincial base and swaps the federal summary pages
 * for Ontario versions. The print list is rebuilt on each read from current engine values: PF428
 * and PF479 are always included, and the other forms only when their boxes are checked or their
 * lines are nonzero. ONT1219 is tested with the same four lines in both PrintForms and
 * GetNonCondensedPrintForms, so the two lists name it together. AddSpecificForms adds an OnBen
 * dynamic form built from the matching rows of a passed table.
 */
using System.Collections.Specialized;
using System.Data;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;


namespace ZenleRex.Forms
{
    public class ZenleRexOnForms : ZenleRexProvForms
    {
        /// <summary>
        /// Federal pages 1 and 2 followed by an Ontario third page, given to the SUM entry by
        /// ReplaceFedForms.
        /// </summary>
        static string[] summary = new string[] { "Federal\\summary_p1.tfd",
                                                "Federal\\summary_p2.tfd",
                                              "Ontario\\summary_p3.tfd"};
        static string[] summary_s = new string[] {"Ontario\\summary-s.tfd"};
        static string[] on428 = new string[]
        { 
           "Ontario\\5006-c-p1.tfd",
	       "Ontario\\5006-c-p2.tfd",
	       "Ontario\\5006-c-p3.tfd",
		   "Ontario\\5006-c-p4.tfd"
        };
		static string[] wks = new string[]
		{  
           "Ontario\\5006-d-p1.tfd", 
           "Ontario\\5006-d-p2.tfd", 
           "Ontario\\5006-d-p3.tfd" 
        };

        /// <summary>
        /// Static, so every instance shares one table. OTB is the only entry that passes true as
        /// the last argument.
        /// </summary>
        private static ZenleRexForm[] onForms = new ZenleRexForm[]
        { 
        new ZenleRexForm(20,"PF428",-1,on428,"ON428: Ontario Tax",
                    "ON428: Impôt de l'Ontario", false),
        new ZenleRexForm(21,"OnBen","Ontario\\OnBen_p1.tfd",
						    "Ontario\\OnBen_p2.tfd",
                            "ON-BEN: Ontario OSHPTG, OEPTC and NOEC credits",
                            "ON-BEN: Crédits SPAPIFO, CIOCEIF et CCENO de l'ontario",
                            false),
        new ZenleRexForm(22,"PF479","Ontario\\5006-tc.tfd","ON479: Ontario Credits",
                          "ON479: Crédits de l'Ontario",false),
        new ZenleRexForm(23,"PS2","Ontario\\5006-s2.tfd",s2Enlabel,s2Frlabel),
        new ZenleRexForm(24,"PS11","Ontario\\5006-s11.tfd",s11Enlabel,s11Frlabel),
        new ZenleRexForm(28,"OTB","Ontario\\OnTRp1.tfd","Ontario\\OnTRp2.tfd",
                            "OTB: Ontario Trillium benefit estimate",
                            "PTO: Montant estimatif du Prestation Trillium de l'Ontario", 
                            true),
        new ZenleRexForm(29,"PWS",-1,wks,wrkEnLabel,wrkFrLabel)
        };

        public ZenleRexOnForms(TaxEngineManager taxEngine, TabPageColInterface tabG,
                         int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        public override ZenleRexForm[] AllForms
        { get { return onForms; } }

        public override  void ReplaceFedForms(ZenleRexForms forms)
        {
            // When FindForm returns null for one key, that key is skipped and the other can still
            // be replaced.
            ZenleRexForm form = forms.FindForm("SUM");
            if (form != null)
                form.TaxForms = summary;
            form = forms.FindForm("SUM2");
            if (form != null)
                form.TaxForms = summary_s;
        }

        public override string T1P1
        {
            get { return "Ontario\\T1GenP1.tfd"; }
        }

        public override string T1P4
        {
            get { return "Ontario\\T1GenP4.tfd"; }
        }

        public override string T1PD2
        {
            get { return "Ontario\\T1GenPD2.tfd"; }
        }

        public override StringCollection PrintForms
        {
            get
            {
                // Unlike the Northwest Territories and Prince Edward Island sets, there is no
                // PrintAll override here, so each optional form depends only on its values. The
                // add order sets the list order: PF428, OnBen, PF479, PS2, PS11, ONT1219.
                StringCollection forms = new StringCollection();
                forms.Add("PF428");
                // OnBen is added if any of four boxes is checked or any of four amounts is
                // nonzero. For example, L6121 being nonzero with nothing else set is enough.
                if (taxEngine.IsChecked("OnBen", "L6113") ||
                    taxEngine.IsChecked("OnBen", "L6118") ||
                    taxEngine.IsChecked("OnBen", "L6119") ||
                    Nzero(GetValue("OnBen", "L6110")) ||
                    Nzero(GetValue("OnBen", "L6112")) ||
                    Nzero(GetValue("OnBen", "L6121")) ||
                    taxEngine.IsChecked("OnBen", "L6114") ||
                    Nzero(GetValue("OnBen", "L6123")))
                {
                    forms.Add("OnBen");
                }
                forms.Add("PF479");
                if (Nzero(GetValue("PS2", "Line9")))
                {
                    forms.Add("PS2");
                }
                if (Nzero(GetValue("PS11", "Line13")) ||
                    Nzero(GetValue("PS11", "Line2")) ||
                    Nzero(GetValue("PS11", "Line3")) ||
                    Nzero(GetValue("PS11", "Line4")) ||
                    Nzero(GetValue("PS11", "Line21")) ||
                    Nzero(GetValue("PS11", "Line20")))
                {
                    forms.Add("PS11");
                }
                // Same four-line test as in GetNonCondensedPrintForms, so a change here must be
                // made there too for both lists to agree.
                if (Nzero(GetValue("ONT1219", "Line7")) ||
                    Nzero(GetValue("ONT1219", "Line10")) ||
                    Nzero(GetValue("ONT1219", "Line12")) ||
                    Nzero(GetValue("ONT1219", "Line13")) )
                {
                    forms.Add("ONT1219");
                }
 
                return forms;
            }
        }

        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            StringCollection forms = new StringCollection();

            if (Nzero(GetValue("ONT1219", "Line7")) ||
                Nzero(GetValue("ONT1219", "Line10")) ||
                Nzero(GetValue("ONT1219", "Line12")) ||
                Nzero(GetValue("ONT1219", "Line13")))
            {
                forms.Add("ONT1219");
            }
            return forms;
        }

        protected override void AddSpecificForms(ZenleRexDynamicFormMgr frm,
                                                DataTable tab, string title)
        {
            // Select keeps rows whose Table or TabOv column is 'OnBen', sorted by Field ascending,
            // so the rows reach AddRows in field order.
            DataRow[] rows = tab.Select("Table = 'OnBen' or TabOv = 'OnBen'", "Field ASC");
            // Nothing is added when PrintIt rejects the rows. Otherwise an empty OnBen table is
            // filled from them and added under the given title.
            if (PrintIt(rows))
            {
                DataTable dt = frm.EmptyTable("OnBen");
                AddRows(dt, rows, frm);
                frm.AddFormFromDT(dt, title, "OnBen");
            }
        }
    }
}
