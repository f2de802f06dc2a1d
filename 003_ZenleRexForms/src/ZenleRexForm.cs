/*
 * Holds one tax form's entry: its name, English and French descriptions, one or more page files, a
 * row index, and the page objects built from those files. The tps array always matches formFiles
 * in length, except in the constructor that takes no files, where both stay null until a subclass
 * sets TpsFiles. Setting loaded to false also sets the stored scale back to 0. The next scale
 * check in ZenleRexForms.Reset then lays the pages out again. AddPrintForms adds each page file to
 * a print collection and returns a matching array of rows.
 */
using System;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;
namespace ZenleRex.Forms
{
	public class ZenleRexForm
	{
		/// <summary>
		/// Shared by all forms: the ID of the form whose tab was last entered or repainted. The
		/// end-of-processing handler in ZenleRexForms reloads only the form with this ID.
		/// </summary>
		public static int currentId;
		public string name;
		bool bloaded;
		public bool changed;
		public bool simple;
		public bool optional;
		public string frDesc;
		public string enDesc;
		public string[] formFiles;
		public int row;
		/// <summary>
		/// One page object per entry in formFiles. The slots stay null until the form's tab is
		/// built.
		/// </summary>
		public TaxFormPage[] tps;
		private int _id;
		/// <summary>
		/// 0 means no scale has been applied yet, so the first Reset always lays out the pages.
		/// </summary>
		private float _currentScale = 0;
		/// <summary>
		/// A single file marks the form simple, so it is built with AddSimpleForm as a one-page
		/// tab.
		/// </summary>
		public ZenleRexForm (int id, string name, string formFile, string enDesc, string frDesc, bool optional)
		{
			_id = id;
			this.name = name;
			simple = true;
			bloaded = false;
			changed = false;
			this.frDesc = frDesc;
			this.enDesc = enDesc;
			this.optional = optional;
			formFiles = new string[1];
			formFiles [0] = formFile;
			tps = new TaxFormPage[1];
			row = -1;
			_currentScale = 0;
		}
		/// <summary>
		/// Two files clear simple, so the form is built with AddMultiForm as a two-page tab.
		/// </summary>
		public ZenleRexForm (int id, string name, string formFile1, string formFile2, string enDesc, string frDesc, bool optional)
		{
			_id = id;
			this.name = name;
			formFiles = new string[2];
			tps = new TaxFormPage[2];
			formFiles [0] = formFile1;
			formFiles [1] = formFile2;
			simple = false;
			bloaded = false;
			changed = false;
			this.frDesc = frDesc;
			this.enDesc = enDesc;
			this.optional = optional;
			row = -1;
			_currentScale = 0;
		}

		/// <summary>
		/// The caller's array becomes formFiles by reference. Row comes from the caller, while the
		/// one- and two-file constructors set it to -1.
		/// </summary>
		public ZenleRexForm (int id, string name, int row, string[] fFiles, string enDesc, string frDesc, bool optional)
		{
			_id = id;
			this.name = name;
			formFiles = fFiles;
			tps = new TaxFormPage[fFiles.Length];
			simple = false;
			bloaded = false;
			changed = false;
			this.frDesc = frDesc;
			this.enDesc = enDesc;
			this.optional = optional;
			this.row = row;
			_currentScale = 0;
		}

		// Without the optional flag a form is optional: it opens only when asked for.
		public ZenleRexForm (int id, string name, string formFile, string enDesc, string frDesc)
			: this (id, name, formFile, enDesc, frDesc, true)
		{
		}

		public ZenleRexForm (int id, string name, string formFile1, string formFile2, string enDesc, string frDesc)
			: this (id, name, formFile1, formFile2, enDesc, frDesc, true)
		{
		}

		public ZenleRexForm (int id, string name, int row, string[] fFiles, string enDesc, string frDesc)
			: this (id, name, row, fFiles, enDesc, frDesc, true)
		{
		}

		/// <summary>
		/// Leaves formFiles and tps null. The subclass assigns them through TpsFiles, as
		/// ZenleRexS5Form does.
		/// </summary>
		public ZenleRexForm (int id, string name, int row, string enDesc, string frDesc, bool optional)
		{
			_id = id;
			this.name = name;
			simple = false;
			bloaded = false;
			changed = false;
			this.frDesc = frDesc;
			this.enDesc = enDesc;
			this.optional = optional;
			this.row = row;
			_currentScale = 0;
		}

		/// <summary>
		/// Replaces the file list and creates a new, empty page array of the same length. Any pages
		/// built earlier are no longer referenced here.
		/// </summary>
		protected string[] TpsFiles {
			set {
				formFiles = value;
				tps = new TaxFormPage[formFiles.Length];
			}
		}
		
		/// <summary>
		/// Renames files in place only when the count matches. An array of a different length is
		/// ignored and the old names stay.
		/// </summary>
		public string[] TaxForms
		{
			set {
				if (formFiles.Length != value.Length) {
					return;
				}
				for (int i = 0; i < value.Length; i++) {
					formFiles [i] = value [i];
				}
			}
		}
		
		public int ID {
			get { return _id; }
			set { _id = value; }
		}

		public bool loaded {
			get { return bloaded; }
			set {
				bloaded = value;
				if (bloaded == false) {
					_currentScale = 0;
				}
			}
		}

		/// <summary>
		/// Returns the text after the first colon with leading spaces trimmed. For example,
		/// "Schedule 3: Capital Gains" gives "Capital Gains", and text with no colon is returned
		/// whole.
		/// </summary>
		public string Desc {
			get {
				string sDesc;
				if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.English)
					sDesc = enDesc;
				else
					sDesc = frDesc;
				int i = sDesc.IndexOf (":");
				if (i == -1)
					return sDesc;
				else
					return sDesc.Substring (sDesc.IndexOf (":") + 1).TrimStart (' ');
			}
		}

		/// <summary>
		/// Returns the text before the first colon. For example, "Schedule 3: Capital Gains" gives
		/// "Schedule 3", which AddSimpleForm and AddMultiForm use as the tab title.
		/// </summary>
		public string ShortDesc {
			get {
				string sDesc;
				if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.English)
					sDesc = enDesc;
				else
					sDesc = frDesc;
				int i = sDesc.IndexOf (":");
				if (i == -1)
					return sDesc;
				else
					return sDesc.Substring (0, sDesc.IndexOf (":"));
			}
		}

		public float CurrentScale {
			get { return _currentScale; }
			set { _currentScale = value; }
		}

		#region loading_printing_forms

		//Used by multi-forms
		public virtual int[] AddPrintForms (System.Collections.Specialized.StringCollection col)
		{
			// Gives one entry per file, each holding this form's row, so the two arrays stay
			// parallel.
			int[] rows = new int[formFiles.GetLength(0)];
			int j = 0;
			foreach (string s in formFiles) {
				col.Add (s);
				rows [j++] = row;
			}
			return rows;
		}
		#endregion
	}
}
