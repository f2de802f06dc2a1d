/*
 * A macOS sheet dialog that lets the user move optional federal and provincial tax forms between
 * an "available" list and an "added" list. WindowDidLoad fills four array controllers from the two
 * form collections given to the constructor, placing each optional form by its loaded flag.
 * Buttons and double-clicks run the add and remove actions, which move the selected row across and
 * set that form's changed flag. ShowModal runs the sheet and returns true only when OK closes it,
 * but changed flags set while the sheet was open stay set after Cancel.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Drawing;
using System.IO;

using Foundation;
using AppKit;
using CoreGraphics;
using ObjCRuntime;

using ZenleRex.TaxEngine;
using ZenleRex.Forms;

namespace ElbeNor
{
	[Register("TaxForms")]
	public class TaxForms : AppKit.NSWindowController
	{
		/// <summary>
		/// The two collections the lists are built from and whose forms get their changed flags
		/// set; WindowDidLoad reads both, so they must be supplied through the second constructor
		/// before the window loads.
		/// </summary>
		ZenleRexForms fedForms = null;
		ZenleRexForms provForms = null;
		/// <summary>
		/// Reset to false by ShowModal and set to true only by OKBnt, so any other way of ending
		/// the modal loop returns false.
		/// </summary>
		bool _diagResult = false;

		#region Object naming support
		// Called when created from unmanaged code
		public TaxForms(IntPtr handle) : base(handle)
		{
		}
		// Call to load from the XIB/NIB file
		public TaxForms (ZenleRexForms fed, ZenleRexForms prov) : base ("TaxForms")
		{
			this.fedForms = fed;
			this.provForms = prov;
		}
		public override void AwakeFromNib ()
		{
 			base.AwakeFromNib();

			// The arrow icons come from resources embedded in the running assembly under
			// MainWindow.assemblyName; both add buttons share one down-arrow image and both remove
			// buttons share one up-arrow image, each sized to 32 by 32 points.
			var arr = System.Reflection.Assembly.GetExecutingAssembly();
			Stream img = arr.GetManifestResourceStream (MainWindow.assemblyName + ".images.ArrowDown.png");
			NSImage arrowImg = NSImage.FromStream (img);
			arrowImg.Size = new CoreGraphics.CGSize (32f, 32f);
			this._fedAddBnt.Image = this._provAddBnt.Image = arrowImg;
			img = arr.GetManifestResourceStream (MainWindow.assemblyName + ".images.ArrowUp.png");
			arrowImg = NSImage.FromStream (img);
			arrowImg.Size = new CoreGraphics.CGSize (32f, 32f);
			this._fedRmBnt.Image = this._provRmBnt.Image = arrowImg;

			// A double-click on a row does the same as the matching move button; null is passed as
			// the sender because the actions do not read it.
			this._fedAvailForms.DoubleClick += (object sender, EventArgs e) =>
			{
				this.FedAdd (null);
			};
			this._fedAddedForms.DoubleClick += (object sender, EventArgs e) =>
			{
				this.FedRemove (null);
			};
			this._provAvailForms.DoubleClick += (object sender, EventArgs e) =>
			{
				this.ProvAdd (null);
			};
			this._provAddedForms.DoubleClick += (object sender, EventArgs e) =>
			{
				this.ProvRemove (null);
			};

		}
		#region ShowModal
		/// <summary>
		/// BeginSheet attaches the window to NewParent, and RunModalForWindow blocks until OKBnt or
		/// CancelBnt calls StopModal, so the return reads the result only after the user has
		/// chosen.
		/// </summary>
		public bool ShowModal (NSWindow NewParent)
		{
			this._diagResult = false;
			NSApplication.SharedApplication.BeginSheet (this.Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow (this.Window);
			return this._diagResult;
		}
		#endregion
		#endregion

		#region Dialog Properties
		TaxEngineManager taxEngine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}
		#endregion

		#region Public Methods
		public override void WindowDidLoad()
		{
			base.WindowDidLoad ();

			// bT1163 becomes true only when the provincial collection has more than one form and
			// the first form's ShortDesc contains one of the four codes; otherwise the federal
			// form whose ShortDesc is exactly "T1163" is left out of both lists.
			bool bT1163 = false;
			{
				if (provForms.AllForms.Length > 1) {
					string frm = provForms.AllForms[0].ShortDesc;
					if (frm.IndexOf ("ON428") != -1 || frm.IndexOf ("PE428") != -1 || frm.IndexOf ("SK428") != -1 || frm.IndexOf ("AB428") != -1)
						bT1163 = true;
				}
			}
			// Null and non-optional federal forms are skipped; each remaining form goes to the
			// added list when loaded and to the available list when not.
			for (int i = 0; i < fedForms.AllForms.Length; i++) {
				if (fedForms.AllForms [i] == null || !fedForms.AllForms [i].optional)
					continue;
				if (!bT1163 && fedForms.AllForms [i].ShortDesc.Equals ("T1163"))
					continue;
				
				if (!fedForms.AllForms [i].loaded)
					AddItem (_fedAvailArrayControler, fedForms.AllForms [i].ShortDesc, fedForms.AllForms [i].Desc);
				else
					AddItem (_fedAddedArrayControler, fedForms.AllForms [i].ShortDesc, fedForms.AllForms [i].Desc);
			}
			ZenleRexForm[] aProvForms = provForms.AllForms;
	
			int len = aProvForms.Length;
			// For QC only the first QC_MAX_PUB_FORMID entries are listed; every entry below len is
			// dereferenced directly, so those entries must be non-null and the array must be at
			// least that long.
			if (TaxApplication.CurrentEngineManager.ProvSymbol.Equals ("QC"))
				len = ZenleRexQCForms.QC_MAX_PUB_FORMID;

			for (int i = 0; i < len; i++) {	
				if (!aProvForms[i].optional)
					continue;

				if (!aProvForms[i].loaded)
					AddItem (_provAvailArrayControler, aProvForms[i].ShortDesc, aProvForms[i].Desc);
				else
					AddItem (_provAddedArrayControler, aProvForms[i].ShortDesc, aProvForms[i].Desc);
			}
		}
		/// <summary>
		/// Each row is a dictionary keyed "Form" and "Desc"; the move actions read these same keys
		/// back to find the matching form, so the keys must stay in step.
		/// </summary>
		void AddItem (NSArrayController arrayControler, string frm, string desc)
		{
			List <NSString> objList = new List<NSString > ();
			objList.Add (new NSString (frm)); objList.Add (new NSString (desc));
			List <NSString> kytList = new List<NSString > ();
			kytList.Add (new NSString ("Form")); kytList.Add (new NSString ("Desc"));
			NSMutableDictionary dict = NSMutableDictionary.FromObjectsAndKeys (objList.ToArray (), kytList.ToArray ());
			arrayControler.AddObject (dict);
		}
	
		[Action("CancelBnt:")]
		void CancelBnt (NSObject sender)
		{
			// StopModal ends the loop in ShowModal, then EndSheet and OrderOut detach and hide the
			// sheet; _diagResult stays false, so ShowModal reports cancel.
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
		[Action("FedAdd:")]
		void FedAdd (NSObject sender)
		{
			// Returns when nothing is selected or the selection is past the arranged rows;
			// SelectionIndex gives the first selected row, so one row moves per call.
			if (_fedAvailArrayControler.SelectionIndexes.Count == 0 || _fedAvailArrayControler.SelectionIndex >= this._fedAvailArrayControler.ArrangedObjects ().Length)
				return;
			// Any exception in the move is swallowed without a message, so a failure partway keeps
			// whatever steps already ran.
			try {
				NSDictionary dict = this._fedAvailArrayControler.ArrangedObjects () [this._fedAvailArrayControler.SelectionIndex] as NSDictionary;
				string frm = ((NSString) dict ["Form"]).ToString();
				string desc = ((NSString) dict ["Desc"]).ToString();
				// The row is matched by both ShortDesc and Desc and only the first optional match
				// is used. changed is true when the form's new side differs from its loaded state:
				// adding an unloaded form gives true, and adding back a loaded form that was
				// removed gives false.
				for (int i = 0; i < fedForms.AllForms.Length; i++) {
					if (fedForms.AllForms [i] != null && fedForms.AllForms [i].optional &&
					    frm.Equals (fedForms.AllForms [i].ShortDesc) && desc.Equals (fedForms.AllForms [i].Desc)) {
					    AddItem (_fedAddedArrayControler, frm, desc);
						// The source index is still the selection read above, because AddItem only
						// touches the other controller.
						_fedAvailArrayControler.RemoveAt ((int) this._fedAvailArrayControler.SelectionIndex);
						if (fedForms.AllForms [i].loaded)
							fedForms.AllForms [i].changed = false;
						else
							fedForms.AllForms [i].changed = true;

						break;
					} 
				}
			} catch (Exception)
			{}
		}
		[Action("FedRemove:")]
		void FedRemove (NSObject sender)
		{
			if (_fedAddedArrayControler.SelectionIndexes.Count == 0 ||
				_fedAddedArrayControler.SelectionIndex >= this._fedAddedArrayControler.ArrangedObjects ().Length)
				return;
			try {
				NSDictionary dict = this._fedAddedArrayControler.ArrangedObjects () [this._fedAddedArrayControler.SelectionIndex] as NSDictionary;
				string frm = ((NSString) dict ["Form"]).ToString();
				string desc = ((NSString) dict ["Desc"]).ToString();
				for (int i = 0; i < fedForms.AllForms.Length; i++) {
					if (fedForms.AllForms [i] != null && fedForms.AllForms [i].optional &&
					    frm.Equals (fedForms.AllForms [i].ShortDesc) && desc.Equals (fedForms.AllForms [i].Desc)) {
						AddItem (_fedAvailArrayControler, frm, desc);
						_fedAddedArrayControler.RemoveAt ((int) this._fedAddedArrayControler.SelectionIndex);
						// Mirror of FedAdd: removing a loaded form marks it changed, while
						// removing an unloaded form that was added earlier clears changed.
						if (!fedForms.AllForms [i].loaded)
							fedForms.AllForms [i].changed = false;
						else
							fedForms.AllForms [i].changed = true;
						break;
					} 
				}
			} catch(Exception)
			{ }
		}
		[Action("OKBnt:")]
		void OKBnt (NSObject sender)
		{
			// The only place the result becomes true, and it is set before StopModal so ShowModal
			// returns it.
			this._diagResult = true;
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
		[Action("ProvAdd:")]
		void ProvAdd (NSObject sender)
		{
			if (_provAvailArrayControler.SelectionIndexes.Count == 0 || _provAvailArrayControler.SelectionIndex >= this._provAvailArrayControler.ArrangedObjects ().Length)
				return;
			try {
				NSDictionary dict = this._provAvailArrayControler.ArrangedObjects () [this._provAvailArrayControler.SelectionIndex] as NSDictionary;
				string frm = ((NSString) dict ["Form"]).ToString();
				string desc = ((NSString) dict ["Desc"]).ToString();
				// Unlike WindowDidLoad, this search checks for null and scans the whole provincial
				// array, with no QC limit.
				for (int i = 0; i < provForms.AllForms.Length; i++) {
					if (provForms.AllForms [i] != null && provForms.AllForms [i].optional &&
					    frm.Equals (provForms.AllForms [i].ShortDesc) && desc.Equals (provForms.AllForms [i].Desc)) {
					    AddItem (_provAddedArrayControler, frm, desc);
						_provAvailArrayControler.RemoveAt ((int) this._provAvailArrayControler.SelectionIndex);
						// Same rule as the federal side: changed is true only when an unloaded
						// form is added.
						if (provForms.AllForms [i].loaded)
							provForms.AllForms [i].changed = false;
						else
							provForms.AllForms [i].changed = true;
						break;
					} 
				}
			} catch (Exception) {
			}
		}
		[Action("ProvRemove:")]
		void ProvRemove (NSObject sender)
		{
			if (_provAddedArrayControler.SelectionIndexes.Count == 0 || _provAddedArrayControler.SelectionIndex >= this._provAddedArrayControler.ArrangedObjects ().Length)
				return;
			try {
				NSDictionary dict = this._provAddedArrayControler.ArrangedObjects () [this._provAddedArrayControler.SelectionIndex] as NSDictionary;
				string frm = ((NSString) dict ["Form"]).ToString();
				string desc = ((NSString) dict ["Desc"]).ToString();
				for (int i = 0; i < provForms.AllForms.Length; i++) {
					if (provForms.AllForms [i] != null && provForms.AllForms [i].optional &&
					    frm.Equals (provForms.AllForms [i].ShortDesc) && desc.Equals (provForms.AllForms [i].Desc)) {
						AddItem (_provAvailArrayControler, frm, desc);
						_provAddedArrayControler.RemoveAt ((int) this._provAddedArrayControler.SelectionIndex);
						// A loaded provincial form removed from the added list is marked changed;
						// an unloaded one returns to its original state.
						if (!provForms.AllForms [i].loaded)
							provForms.AllForms [i].changed = false;
						else
							provForms.AllForms [i].changed = true;
						break;
					} 
				}
			} catch (Exception) {
			}
		}
		#endregion


		#region Outlets
		/// <summary>
		/// Outlets connected from the TaxForms nib: for each side, an available and an added table,
		/// each with its array controller, plus the add and remove buttons.
		/// </summary>
		[Outlet]
		private NSButton _fedAddBnt {get; set;}
		[Outlet]
		private NSArrayController _fedAddedArrayControler {get; set;}
		[Outlet]
		private NSTableView _fedAddedForms {get; set;}
		[Outlet]
		private NSArrayController _fedAvailArrayControler {get; set;}
		[Outlet]
		private NSTableView _fedAvailForms {get; set;}
		[Outlet]
		private NSButton _fedRmBnt {get; set;}
		[Outlet]
		private NSButton _provAddBnt {get; set;}
		[Outlet]
		private NSArrayController _provAddedArrayControler {get; set;}
		[Outlet]
		private NSTableView _provAddedForms {get; set;}
		[Outlet]
		private NSArrayController _provAvailArrayControler {get; set;}
		[Outlet]
		private NSTableView _provAvailForms {get; set;}
		[Outlet]
		private NSButton _provRmBnt {get; set;}


		/// <summary>
		/// Disposes each outlet and sets it to null; the null checks make a repeated call do
		/// nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (_fedAvailForms != null) {
				_fedAvailForms.Dispose ();
				_fedAvailForms = null;
			}
			if (_provAvailForms != null) {
		       _provAvailForms.Dispose ();
				_provAvailForms = null;
			}
			if (_provAddedForms != null) {
				_provAddedForms.Dispose ();
				_provAddedForms = null;
			}
			if (_fedAddedForms != null) {
		       _fedAddedForms.Dispose ();
				_fedAddedForms = null;
			}

			if (_fedAvailArrayControler != null) {
				_fedAvailArrayControler.Dispose ();
				_fedAvailArrayControler = null;
			}
			if (_fedAddedArrayControler != null) {
		       _fedAddedArrayControler.Dispose ();
				_fedAddedArrayControler = null;
			}
			if (_provAvailArrayControler != null) {
		       _provAvailArrayControler.Dispose ();
				_provAvailArrayControler = null;
			}
			if (_provAddedArrayControler != null) {
				_provAddedArrayControler.Dispose ();
				_provAddedArrayControler = null;
			}

			if (_fedAddBnt != null) {
				_fedAddBnt.Dispose ();
				_fedAddBnt = null;
			}
			if (_fedRmBnt != null) {
				_fedRmBnt.Dispose ();
				_fedRmBnt = null;
			}
			if (_provAddBnt != null) {
				_provAddBnt.Dispose ();
				_provAddBnt = null;
			}
			if (_provRmBnt != null) {
				_provRmBnt.Dispose ();
				_provRmBnt = null;
			}
		}
		#endregion

	}
}
