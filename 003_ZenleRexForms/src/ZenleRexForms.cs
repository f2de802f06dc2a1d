/*
 * Turns the forms that a subclass lists in AllForms into tab pages in a page collection, and keeps
 * those pages current while the tax engine works. AddForms and AddForm build tabs through
 * AddSimpleForm or AddMultiForm and mark each form loaded. RemoveForm clears that flag, and the
 * subclass hears about both changes through FormAdded and FormRemoved. The engine-taking
 * constructor subscribes to three static TaxApplication events. While a file loads, the loading
 * flag suppresses reloads after processing. Entering or repainting a tab records the shared
 * current form ID and rescales its pages. Dispose removes the handlers and disposes built pages.
 * The helpers read engine values and treat anything within 0.0099 of zero as zero.
 */
using System;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;
using System.Collections.Specialized;
using System.IO;
using System.Data;
using CoreGraphics;

namespace ZenleRex.Forms
{
	public abstract class ZenleRexForms : TabPageCallbackInterface
	{
		protected TabPageColInterface pageCol;
		protected int deviceWidth;
		protected int deviceHeight;
		protected string tfdFileRepository;
		private static char sep = System.IO.Path.DirectorySeparatorChar;
		/// <summary>
		/// True between the start-loading and end-loading events. The end-of-processing handler
		/// returns early while it is set.
		/// </summary>
		private bool isLoading;

		/// <summary>
		/// Reads the current engine on every access; the constructor's engine argument is not
		/// stored.
		/// </summary>
		protected TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }

		/// <summary>
		/// Subscribes to static events, so Dispose must be called to detach the handlers. Otherwise
		/// the static events keep this object reachable.
		/// </summary>
		public ZenleRexForms (TaxEngineManager taxEngine, TabPageColInterface pages, int deviceWidth, int deviceHeight)
		{
			pageCol = pages;
			this.deviceWidth = deviceWidth;
			this.deviceHeight = deviceHeight;
			isLoading = false;
			tfdFileRepository = ApplicationStorage.InstallDir + "Support" + sep + "Forms" + sep;
			TaxApplication.ProcessEndProcessing += taxEngine_ProcessEndProcessing;
			TaxApplication.ProcessStartLoading += taxEngine_ProcessStartLoading;
			TaxApplication.ProcessEndLoading += taxEngine_ProcessEndLoading;
		}

		/// <summary>
		/// Leaves pageCol null and subscribes to no events.
		/// </summary>
		public ZenleRexForms ()
		{
			isLoading = false;
			tfdFileRepository = ApplicationStorage.InstallDir + "Support" + sep + "Forms" + sep;
		}
		#region interface_refresh_methods
		/// <summary>
		/// Clears loaded on every form, which also zeroes each form's CurrentScale. Existing tabs
		/// are left as they are.
		/// </summary>
		public void InitForms ()
		{
			ZenleRexForm[] frms = AllForms;
			foreach (ZenleRexForm frm in frms) {
				if (frm != null)
					frm.loaded = false;
			}
		}
		/// <summary>
		/// Builds a one-page tab from the first file. FormAdded runs before loaded is set. Both
		/// Tags point back to the form so that OnEnter and OnRepaint can find it.
		/// </summary>
		private void AddSimpleForm (int idx)
		{
			ZenleRexForm frm = AllForms [idx];
			if (frm.loaded) {
				return;
			}
			// The file name is relative; it is joined to the Support/Forms folder under the
			// install directory.
			TaxFormPage tp = new TaxFormPage (taxEngine, frm.row, deviceWidth, deviceHeight, 0F, tfdFileRepository + frm.formFiles [0], true);
			TabPageInterface tpPanel = pageCol.CreatePage (frm.ShortDesc, tp);
			tpPanel.InitCallBack (this);
			tpPanel.Name = frm.name;
			pageCol.Add (tpPanel);
			tpPanel.Selected = true;
			FormAdded (tpPanel.Name);
			frm.tps [0] = tp;
			frm.loaded = true;
			tpPanel.Tag = frm;
			tp.Tag = frm;
		}
		/// <summary>
		/// Creates one page per file, passing its index i, and reloads the pages only after the tab
		/// joins the collection. Unlike AddSimpleForm, only the tab's Tag is set.
		/// </summary>
		private void AddMultiForm (int idx)
		{
			ZenleRexForm frm = AllForms [idx];
			if (frm.loaded) {
				return;
			}
			int j = frm.formFiles.GetLength (0);

			for (int i = 0; i < j; i++) {
				frm.tps [i] = new TaxFormPage (taxEngine, frm.row, deviceWidth, deviceHeight, i, tfdFileRepository + frm.formFiles [i], true);
			}
			TabPageInterface tpPanel = pageCol.CreatePage (frm.ShortDesc, frm.tps);
			tpPanel.InitCallBack (this);
			tpPanel.Name = frm.name;
			pageCol.Add (tpPanel);
			for (int i = 0; i < j; i++) {
				frm.tps [i].Reload ();
			}
			tpPanel.Selected = true;
			FormAdded (tpPanel.Name);
			frm.loaded = true;
			tpPanel.Tag = frm;
		}
		/// <summary>
		/// Builds only forms that are not optional and not yet loaded; optional forms wait for
		/// AddForm.
		/// </summary>
		public virtual void AddForms ()
		{
			ZenleRexForm[] frms = AllForms;
			for (int idx = 0; idx < frms.Length; idx++) {
				if (frms [idx] != null && frms [idx].optional == false && frms [idx].loaded == false) {
					if (frms [idx].simple) {
						AddSimpleForm (idx);
					} else {
						AddMultiForm (idx);
					}
				}
			}
		}
		/// <summary>
		/// Matches names exactly and case-sensitively, and skips loaded entries. If two forms share
		/// a name, the first unloaded one is built, and then it returns.
		/// </summary>
		public void AddForm (string frm)
		{
			ZenleRexForm[] frms = AllForms;
			for (int idx = 0; idx < frms.Length; idx++) {
				if (frms [idx] != null && frm.Equals (frms [idx].name) && frms [idx].loaded == false) {
					if (frms [idx].simple) {
						AddSimpleForm (idx);
					} else {
						AddMultiForm (idx);
					}
					return;
				}
			}
		}
		/// <summary>
		/// Form state changes only when the collection actually removed a tab. Every form with that
		/// name is then marked unloaded, which also resets its scale.
		/// </summary>
		public void RemoveForm (string frm)
		{
			if (pageCol.Remove (frm)) {
				ZenleRexForm[] frms = AllForms;
				for (int idx = 0; idx < frms.Length; idx++) {
					if (frms [idx] != null && frms [idx].name.Equals (frm)) {
						frms [idx].loaded = false;
					}
				}
				FormRemoved (frm);
			}
		}
		public ZenleRexForm FindForm (string name)
		{
			ZenleRexForm[] frms = AllForms;
			for (int idx = 0; idx < frms.Length; idx++) {
				if (frms [idx] != null && frms [idx].name.Equals (name)) {
					return frms [idx];
				}
			}
			return null;
		}
		/// <summary>
		/// Returns true when a tab already exists or a form by that name is known. added is set
		/// when AddForm was called, even if the form was already loaded.
		/// </summary>
		public virtual bool GoToForms (string toForm, out bool added)
		{
			added = false;
			TabPageInterface tpPanel = pageCol.Get (toForm);
			if (tpPanel != null) {
				tpPanel.Selected = true;
				return true;
			} else {
				ZenleRexForm[] frms = AllForms;
				for (int idx = 0; idx < frms.Length; idx++) {
					if (frms [idx] != null && frms [idx].name.Equals (toForm)) {
						AddForm (toForm);
						added = true;
						tpPanel = pageCol.Get (toForm);
						if (tpPanel != null)
							tpPanel.Selected = true;
						return true;
					}
				}
				return false;
			}
		}
		public virtual void UpdateLanguage (bool isFrensh)
		{
			if (pageCol == null || pageCol.Count == 0) {
				return;
			}
			pageCol.UpdateLanguage (isFrensh);
		}
		#endregion refresh_methods
		#region printing_forms

		// Print only selected forms
		public virtual StringCollection PrintForms {
			get { return new StringCollection (); }
		}

		// Print forms based on the worksheet
		public virtual StringCollection GetPrintForms (TaxProcessor processor)
		{
			return PrintForms;
		}

		public virtual StringCollection GetNonCondensedPrintForms (TaxProcessor processor)
		{
			throw (new ApplicationException ("Need to override this functions"));
		}
		// Print Record Summary only to be overriden by Federal Forms
		public virtual StringCollection GetRecordPrintForms (TaxProcessor processor)
		{
			return new StringCollection ();
		}

		public virtual void BuildCondensedPrintForms (TaxProcessor processor, ZenleRexDynamicFormMgr frm)
		{
			throw (new ApplicationException ("Need to override this functions"));
		}
		#endregion printing_forms
		/// <summary>
		/// Ignores events while a file loads, while the UI is suspended, or when they come from an
		/// engine other than the current one. A sender that is not an engine passes the check.
		/// </summary>
		private void taxEngine_ProcessEndProcessing (object sender)
		{
			if (isLoading || TaxApplication.SuspendUI)
				return;
			TaxEngineManager engine = sender as TaxEngineManager;
			if (engine != null && engine != TaxApplication.CurrentEngineManager) {
				return;
			}
			ZenleRexForm[] frms = AllForms;
			for (int i = 0; i < frms.Length; i++) {
				// Only the form whose ID equals the shared currentId is reloaded, so background
				// forms stay as they are until entered.
				if (frms [i] != null && ZenleRexForm.currentId == frms [i].ID && frms [i].loaded && frms [i].tps != null) {
					for (int j = 0; j < frms [i].tps.Length; j++) {
						frms [i].tps [j].Reload ();
					}
				}
			}
		}

		private void taxEngine_ProcessEndLoading (object sender)
		{
			isLoading = false;
		}

		private void taxEngine_ProcessStartLoading (object sender, string filename)
		{
			isLoading = true;
		}

		/// <summary>
		/// Records this form as current, reloads all its pages, then rescales.
		/// </summary>
		public void OnEnter (object sender)
		{
			TabPageInterface tpPanel = sender as TabPageInterface;
			if (tpPanel == null)
				return;
			ZenleRexForm frm = tpPanel.Tag as ZenleRexForm;

			if (frm == null)
				return;
			ZenleRexForm.currentId = frm.ID;

			for (int i = 0; i < frm.tps.Length; i++) {
				frm.tps [i].Reload ();
			}
			// Hack to correct the Page on the Mac
			Reset (frm, tpPanel);
		}
		public void OnGotFocus (object sender)
		{
			OnEnter (sender);
		}
		/// <summary>
		/// Detaches the three static handlers and disposes every non-null page of loaded forms.
		/// </summary>
		public void Dispose ()
		{
			TaxApplication.ProcessEndProcessing -= taxEngine_ProcessEndProcessing;
			TaxApplication.ProcessStartLoading -= taxEngine_ProcessStartLoading;
			TaxApplication.ProcessEndLoading -= taxEngine_ProcessEndLoading;
			ZenleRexForm[] frms = AllForms;
			for (int i = 0; i < frms.Length; i++) {
				if (frms [i] != null && frms [i].loaded && frms [i].tps != null) {
					for (int j = 0; j < frms [i].tps.Length; j++) {
						if (frms [i].tps [j] != null)
							frms [i].tps [j].Dispose ();
					}
				}
			}
		}
		/// <summary>
		/// s = ScaleFactor / 100, so a factor of 150 gives 1.5. With deviceHeight 1000 and
		/// deviceWidth 800, that gives xdim 1500 and ydim 1200. Page j is then placed at y = 1520 ×
		/// j with size 1220 × 1520, stacking the pages with 20-point gaps. Layout is skipped when
		/// the scale is unchanged.
		/// </summary>
		private void Reset (ZenleRexForm frm, TabPageInterface tpPanel)
		{
			float s = (float)TaxFormComponent.ScaleFactor / (float)100;
			if (frm.CurrentScale == s)
				return;
			frm.CurrentScale = s;
			tpPanel.PreReset ();
			int xdim = (int)(deviceHeight * s);
			int ydim = (int)(deviceWidth * s);
			for (int j = 0; j < frm.tps.Length; j++) {
				frm.tps [j].Location = new CGPoint (0, (xdim + 20) * j);
				frm.tps [j].Size = new CGSize ((ydim + 20), xdim + 20);
			}
			tpPanel.Reset ();
		}
		public void OnRepaint (object sender)
		{
			TabPageInterface tpPanel = sender as TabPageInterface;
			if (tpPanel == null)
				return;
			ZenleRexForm frm = tpPanel.Tag as ZenleRexForm;
			if (frm == null)
				return;
			ZenleRexForm.currentId = frm.ID;
			Reset (frm, tpPanel);
		}
		#region engine_utilities
		/// <summary>
		/// Unboxing needs the exact type, so only a boxed double or int converts; any other type,
		/// or null, gives 0.
		/// </summary>
		protected double ToDbl (object val)
		{
			try {
				return (double)val;
			} catch (Exception) {
			}
			try {
				return (int)val;
			} catch (Exception) {
			}
			return 0;
		}

		/// <summary>
		/// Parses the engine value's text. Text that does not parse, and magnitudes under 0.0099
		/// such as 0.005, both give 0.
		/// </summary>
		protected double GetValue (string tableName, string columnName)
		{
			Double dbl = 0.0;
			if (!Double.TryParse (taxEngine.GetData (tableName, columnName).ToString (), out dbl)) {
				return 0.0;
			} else if (Zero (dbl)) {
				return 0.0;
			} else {
				return dbl;
			}
		}

		protected  double GetValue(string tableName, string columnName, int row)
		{
			Double dbl = 0.0;
			if (!Double.TryParse(taxEngine.GetData(tableName, columnName, row).ToString(), out dbl))
			{
				return 0.0;
			}
			else if (Zero(dbl))
			{
				return 0.0;
			}
			else
			{
				return dbl;
			}
		}

		/// <summary>
		/// The bounds are open, so exactly ±0.0099 counts as non-zero.
		/// </summary>
		protected bool Zero (double val)
		{
			return (val > -0.0099 && val < 0.0099);
		}

		protected bool Nzero (double val)
		{
			return !(val > -0.0099 && val < 0.0099);
		}

		/// <summary>
		/// Any exception while reading gives an empty string.
		/// </summary>
		protected string GetString (string tableName, string columnName)
		{
			try {
				return taxEngine.GetData (tableName, columnName).ToString ();
			} catch (Exception) {
			}
			return "";
		}

		protected string GetString (DataRow row, string columnName)
		{
			try {
				return row [columnName].ToString ();
			} catch (Exception) {
			}
			return "";
		}

		#endregion engine_utilities
		/// <summary>
		/// Hooks run after a tab is added or removed; AllForms supplies the full list, whose
		/// entries may be null.
		/// </summary>
		public abstract void FormAdded (string name);
		public abstract void FormRemoved (string name);
		public abstract ZenleRexForm[] AllForms { get; }
	}
}
