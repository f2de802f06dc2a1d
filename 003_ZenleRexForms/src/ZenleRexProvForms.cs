/*
 * Provincial version of the form manager. It registers added and removed forms with the engine's
 * provincial list, and re-adds the remembered ones in AddForms. It also holds the federal T1
 * page-file names and rectangles that delete or shift parts of T1 page 1 for condensed printing.
 * BuildCondensedPrintForms selects rows from the provincial net-file table and keeps Schedules 2
 * and 11 and Forms 428 and 479 only when they hold data. It adds each to the dynamic form manager,
 * with a group heading on the first of its group, and subclasses add more through
 * AddSpecificForms.
 */
using System;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;
using System.Data;
using CoreGraphics;

namespace ZenleRex.Forms
{
	/// <summary>
	/// A page rectangle from pt1 to pt2. The three-argument constructor marks it to shift by y_off,
	/// and the two-argument one marks it for deletion.
	/// </summary>
	public struct BarCodeSpace
	{
		public STPoint pt1;
		public STPoint pt2;
		public float y_off;
		public bool Delete;

		public BarCodeSpace (STPoint p1, STPoint p2, int off)
		{
			pt1 = p1;
			pt2 = p2;
			y_off = off;
			Delete = false;
		}

		public BarCodeSpace (STPoint p1, STPoint p2)
		{
			pt1 = p1;
			pt2 = p2;
			y_off = 0;
			Delete = true;
		}
	}
	public abstract class ZenleRexProvForms : ZenleRexForms
	{
		protected bool PrintAll;

		public ZenleRexProvForms (TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base (taxEngine, tabG, deviceWidth, deviceHeight)
		{
			PrintAll = false;
		}
		public override void FormAdded (string name)
		{
			taxEngine.AddProvForm (name);
		}

		/// <summary>
		/// Virtual so that a subclass can point the T1 pages at other files.
		/// </summary>
		public virtual string T1P1 {
			get { return "Federal\\T1GenP1.tfd"; }
		}
		public virtual string T1P2 {
			get { return "Federal\\T1GenP2.tfd"; }
		}
		public virtual string T1P3 {
			get { return "Federal\\T1GenP3.tfd"; }
		}
		public virtual string T1P4 {
			get { return "Federal\\T1GenP4.tfd"; }
		}
		public virtual string T1PD2 {
			get { return "Federal\\T1GenPD2.tfd"; }
		}
		public virtual string T1PD3 {
			get { return "Federal\\T1GenPD3.tfd"; }
		}

		/// <summary>
		/// The TaxForms length check means FS6 is renamed only if it already has two files, and
		/// FS13 only if it has one.
		/// </summary>
		public virtual void ReplaceFedForms (ZenleRexForms forms)
		{
			ZenleRexForm frm = forms.FindForm ("FS6");
			if (frm != null) {
				frm.TaxForms = new string[] { "Federal\\5000-s6-p1.tfd",
						   "Federal\\5000-s6-p2.tfd" };
			}
			ZenleRexForm frm13 = forms.FindForm ("FS13");
			if (frm13 != null) {
				frm13.TaxForms = new string[] { "Federal\\5000-s13.tfd" };
			}
		}
		/// <summary>
		/// Builds a new array on each call, so changes a caller makes never reach later calls.
		/// </summary>
		public virtual BarCodeSpace[] BarCodeOffsetP1 {
			get {
				return new BarCodeSpace[] {
			new BarCodeSpace (new STPoint(46,965), new STPoint(1260,1400)),
			new BarCodeSpace (new STPoint(56,35), new STPoint(1223,137)),
			new BarCodeSpace (new STPoint(51,592), new STPoint(675,967)),
			new BarCodeSpace (new STPoint(51,498), new STPoint(675,914))
		};
			}
		}

		// This version of T1General has no R&SH credit shifted
		public virtual BarCodeSpace[] BarCodeOffsetP1_nocond {
			get {
				return new BarCodeSpace[] {
			new BarCodeSpace (new STPoint(46,965), new STPoint(1260,1400))
		};
			}
		}

		public virtual BarCodeSpace[] BarCodeOffsetP3 {
			get {
				return new BarCodeSpace[] {
			new BarCodeSpace (new STPoint(42,28), new STPoint(796,162)),
			new BarCodeSpace (new STPoint(32,1070), new STPoint(1279,1465), 25),
			new BarCodeSpace (new STPoint(32,1021), new STPoint(440,1095), 25),
			new BarCodeSpace (new STPoint(42,150), new STPoint(1279,1053), -100),
			new BarCodeSpace (new STPoint(32,1007), new STPoint(1232,1590), -75)
		};
			}
		}

		// Condensed T1 shifts
		virtual public void TouchUpPage (string pageName, TaxFormPage pt, bool isCondensed)
		{
			if (pageName.IndexOf ("T1GenP1") != -1) {
				BarCodeSpace[] BCS = this.BarCodeOffsetP1;
				if (isCondensed) {
					for (int i = 0; i < BCS.Length; i++) {
						if (BCS [i].Delete == true) {
							pt.DeleteWhithin (BCS [i].pt1, BCS [i].pt2);
						} else {
							pt.ShiftY (BCS [i].pt1, BCS [i].pt2, BCS [i].y_off);
						}
					}
					pt.AppendList (ApplicationStorage.InstallDir + "Support\\Forms\\Federal\\T1RC.tfd");
				}
			} else if (pageName.IndexOf ("T1GenP4") != -1) {
				if (isCondensed) //isCondensed = true causes that 4th page is not going to printed. Just being renumbered 
				{
					pt.SubstLabel (new CoreGraphics.CGPoint (1190, 47), "4", "3");
				}
			}
		}

		public override void FormRemoved (string name)
		{
			taxEngine.RemoveProvForm (name);
		}

		/// <summary>
		/// The base adds the mandatory forms, then the names the engine remembers are added
		/// (already-loaded ones are skipped), then the first tab is selected.
		/// </summary>
		public override void AddForms ()
		{
			base.AddForms ();
			foreach (string n in taxEngine.GetProvForms ()) {
				AddForm (n);
			}
			if (pageCol.Count != 0)
				pageCol.Get (0).Selected = true;
		}

		/// <summary>
		/// Always returns true and sets added whenever no tab exists, even when no form has that
		/// name.
		/// </summary>
		public override bool GoToForms (string toForm, out bool added)
		{
			bool bl = false;
			added = false;
			TabPageInterface tpPanel = pageCol.Get (toForm);
			if (tpPanel != null) {
				tpPanel.Selected = true;
				bl = true;
			}
			if (bl == false) {
				added = true;
				AddForm (toForm);
			}
			return true;
		}
		/// <summary>
		/// Returns true at the first row whose value is set: a non-zero amount for "$" or "$/c", a
		/// non-zero integer for "N", or a checked box for "B". Rows missing Table, Col or Type, and
		/// unknown types, are skipped.
		/// </summary>
		protected bool PrintIt (DataRow[] rows)
		{
			foreach (DataRow r in rows) {
				if (!r.IsNull ("Table") && !r.IsNull ("Col") && !r.IsNull ("Type")) {
					string tab = (string)r ["Table"];
					string col = (string)r ["Col"];
					switch ((string)r ["Type"]) {
					case "$":
						if (Nzero (GetValue (tab, col)))
							return true;
						continue;
					case "N":
						if (taxEngine.GetInt (tab, col) != 0)
							return true;
						continue;
					case "B":
						if (taxEngine.IsChecked (tab, col))
							return true;
						continue;
					case "$/c":
						if (Nzero (GetValue (tab, col)))
							return true;
						continue;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Null entries are skipped, which is how the 5912 row is dropped. A missing Type becomes
		/// an empty string.
		/// </summary>
		protected void AddRows (DataTable dt, DataRow[] rows, ZenleRexDynamicFormMgr frm)
		{			
			foreach (DataRow r in rows) {
				if (r != null) {
					string field = (string)r ["Field"];
					string tab = (string)r ["Table"];
					string col = (string)r ["Col"];
					string typ = r ["Type"] == DBNull.Value ? "" : (string)r ["Type"];
					frm.AddRow (dt, field, tab, col, typ);
				}
			}
		}
		// To print S2 versus to print 428
		virtual protected bool PrintS2 {
			get {
				if (Nzero (GetValue ("PS2", "Line1")) ||
				Nzero (GetValue ("PS2", "Line2")) ||
				Nzero (GetValue ("PS2", "Line3")) ||
				Nzero (GetValue ("PS2", "Line4"))) return true;
				if ((Nzero (GetValue ("PS2", "Line8")) && GetValue ("PS2", "Line8") != 1) ||
				Nzero (GetValue ("PS2", "Line9")))
					return true;
				return false;
			}
		}

		public override void BuildCondensedPrintForms (TaxProcessor processor, ZenleRexDynamicFormMgr frm)
		{
			DataTable provTab = ((TaxFormProcessor)processor).GetProvNetFileTable ();
			// Every province has at least one form: 428
			string sc1 = "Schedule ";
			if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == TaxFormLanguage.French) {
				sc1 = "Annexe ";
			}

			string schedTitle = ScheduleTitle;

			// The loop stops at the first Field 5912 row: it is kept when the engine value is not
			// 1, and nulled when it is 1.
			if (PrintS2) {
				DataRow[] drs = provTab.Select ("Table = 'PS2'", "Field ASC");
				for (int i = 0; i < drs.Length; i++) {
					DataRow dr = drs [i];
					if (dr ["Field"].Equals ("5912")) { // Type is always numeric for Field 5912
						string table = dr ["Table"].ToString (), column = dr ["Col"].ToString ();
						double result = taxEngine.GetValue (table, column);
						if (result != 1.0) {
							break; // Print it
						}
						drs [i] = null;
						break;
					}
				}

				DataTable dt = frm.EmptyTable (sc1 + "(S2)");
				AddRows (dt, drs, frm);
				frm.AddFormFromDT (dt, schedTitle, sc1 + "(S2)");
				// Clearing the heading means only the first schedule printed carries "Provincial
				// and Territorial Schedules".
				schedTitle = "";
			}
			if (Nzero (GetValue ("PS11", "Line13")) ||
				Nzero (GetValue ("PS11", "Line2")) ||
				Nzero (GetValue ("PS11", "Line3")) ||
				Nzero (GetValue ("PS11", "Line4")) ||
				Nzero (GetValue ("PS11", "Line20"))) {
				DataRow[] drs = provTab.Select ("Table = 'PS11'", "Field ASC");
				DataTable dt = frm.EmptyTable (sc1 + "(S11)");
				AddRows (dt, drs, frm);
				frm.AddFormFromDT (dt, schedTitle, sc1 + "(S11)");
				schedTitle = "";
			}

			sc1 = "Form ";
			if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == TaxFormLanguage.French) {
				sc1 = "Formulaire ";
			}
			string frmTitle = FormTitle;
			// Form 428 takes the P428 rows except polit, plus UserFederalTax rows and rows whose
			// TabOv is P428. The polit row goes to Form 479 instead.
			DataRow[] rws = provTab.Select ("(Table = 'P428' and Col <> 'polit') or Table = 'UserFederalTax' or TabOv = 'P428'", "Field ASC");
			if (PrintIt (rws)) {
				DataTable ds428 = frm.EmptyTable (sc1 + "428");
				AddRows (ds428, rws, frm);
				frm.AddFormFromDT (ds428, frmTitle, sc1 + "428");
				// Only printing 428 clears the heading. If 428 is skipped, 479 gets it, and
				// AddSpecificForms receives it as well.
				frmTitle = "";
			}
			rws = provTab.Select ("Table = 'P479' or Col = 'polit' or TabOv = 'P479'", "Field ASC");
			if (PrintIt (rws)) {
				DataTable ds479 = frm.EmptyTable ((sc1 + "479"));
				AddRows (ds479, rws, frm);
				frm.AddFormFromDT (ds479, frmTitle, sc1 + "479");
			}

			// Subclasses add the forms specific to a province
			AddSpecificForms (frm, provTab, frmTitle);
		}
		protected virtual void AddSpecificForms (ZenleRexDynamicFormMgr frm, DataTable tab, string title)
		{
		}

		/// <summary>
		/// The heading follows the current form language; anything other than English gets French.
		/// </summary>
		protected string ScheduleTitle {
			get {
				if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == TaxFormLanguage.English)
					return "Provincial and Territorial Schedules";
				else
					return "Annexes provinciales et territoriales";
			}
		}
		protected string FormTitle {
			get {
				if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == TaxFormLanguage.English)
					return "Provincial and Territorial forms";
				else
					return "Formulaires provinciaux et territoriaux";
			}
		}

		protected static string s2Enlabel = "Schedule 2: Amounts Transferred From Your Spouse or Common-law Partner";
		protected static string s2Frlabel = "Annexe 2: Montants transférés de votre époux ou conjoint de fait";
		protected static string s11Enlabel = "Schedule 11: Tuition and Education Amounts";
		protected static string s11Frlabel = "Annexe 11: Frais de scolarité et montant relatif aux études";
		protected static string wrkEnLabel = "Provincial Worksheet";
		protected static string wrkFrLabel = "Grilles de calcul provinciales";
	}
}
