/*
 * Shows tax forms as a three-branch tree in an NSOutlineView. FormsExplorer creates three fixed
 * root Form nodes (federal, provincial, T slips) and adds or removes leaf Forms under them by list
 * index 0, 1 and 2. It also answers the outline view's data-source queries from that same list,
 * and after each add it reloads the view and expands the roots. FormsExplorerDelegate loads the
 * embedded images once into static fields. It then picks each row's icon from the Form's type and
 * whether the Form has children. Activating a row raises SelectionChanged with the selected Form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using AppKit;
using CoreGraphics;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	/// <summary>
	/// Form derives from NSObject so its instances can be handed to the outline view as items; the
	/// view passes those same objects back to the data-source methods, which cast them to Form.
	/// </summary>
	public class Form : NSObject
	{
		public string FormName {get;set;}
		public string DisplayName {get;set;}
		/// <summary>
		/// Type selects the row icon in FormsExplorerDelegate.WillDisplayCell.
		/// </summary>
		public FormType Type {get;set;}
		/// <summary>
		/// The constructor always creates an empty list, so Children is non-null for every Form
		/// built here; root nodes hold the added forms and leaves keep it empty.
		/// </summary>
		public List<Form> Children {get;set;}

		public Form(string name, string dispName, FormType type){
			Type = type;
			FormName = name;
			DisplayName = dispName;
			Children = new List<Form> ();
		}
	}
	/// <summary>
	/// FormsExplorer serves as the outline view's data source and owns the list of root nodes that
	/// every data-source answer is read from.
	/// </summary>
	public class FormsExplorer : NSOutlineViewDataSource
	{
		private NSOutlineView _treeView;

		#region Public methods
		public delegate void SelectionChangedEventHandler(object sender, Form frm);
		public event SelectionChangedEventHandler SelectionChanged;

		public FormsExplorer (NSOutlineView treeView)
		{
			// The order of these three roots matters: Clear, the Add and Remove methods and
			// ExpandTree all reach them by the fixed indexes 0 (federal), 1 (provincial) and 2 (T
			// slips).
			Forms = new List<Form> ();
			Forms.Add (new Form ("Federal forms", "Federal forms", FormType.FEDERAL));
			Forms.Add (new Form ("Provincial forms", "Provincial forms", FormType.PROVINCIAL));
			Forms.Add (new Form ("T Slips", "T Slips", FormType.TSLIP));
			_treeView = treeView;
			// The view keeps using this object and the new delegate for every later query, so they
			// must be set before ExpandTree reloads it.
			_treeView.DataSource = this;
			_treeView.Delegate = new FormsExplorerDelegate (this);

			// The view's Activated action reports whatever row is currently selected, read through
			// SelectedRow at the moment the event fires.
			_treeView.Activated += (sender, e) =>     {
				if(SelectionChanged != null)
				{
					SelectionChanged(this, SelectedRow);
				}
			};

		}

		public List<Form> Forms {get;set;}

		/// <summary>
		/// Only the children are emptied; the three roots stay in place so the index layout remains
		/// valid for later adds.
		/// </summary>
		public void Clear()
		{
			Forms [0].Children.Clear ();
			Forms [1].Children.Clear ();
			Forms [2].Children.Clear ();
			ExpandTree ();
		}
		public void AddFedForm(string name, string dispName)
		{
			Form form = new Form (name, dispName, FormType.FEDERAL);
			Forms [0].Children.Add (form);
			ExpandTree ();
		}
		/// <summary>
		/// Removes the first federal child whose FormName matches name exactly, using a
		/// case-sensitive comparison; if nothing matches, the list is left unchanged.
		/// </summary>
		public void RemoveFedForm(string name)
		{
			Form form = null;
			foreach (Form f in Forms[0].Children) {
				if (f.FormName.Equals (name)) {
					form = f;
					break;
				}
			}
			if (form != null)
				Forms [0].Children.Remove (form);
		}
		public void AddProvForm(string name, string dispName)
		{
			Form form = new Form (name, dispName, FormType.PROVINCIAL);
			Forms [1].Children.Add (form);
			ExpandTree ();
		}
		public void RemoveProvForm(string name)
		{
			Form form = null;
			foreach (Form f in Forms[1].Children) {
				if (f.FormName.Equals (name)) {
					form = f;
					break;
				}
			}
			if (form != null)
				Forms [1].Children.Remove (form);
		}
		public void AddTslip(string name, string dispName)
		{
			Form form = new Form (name, dispName, FormType.TSLIP);
			Forms [2].Children.Add (form);
			ExpandTree ();
		}

		/// <summary>
		/// ReloadData runs first so the view sees the current children before the roots are
		/// expanded; roots with no children are not expandable (see ItemExpandable), so they stay
		/// flat.
		/// </summary>
		private void ExpandTree()
		{
			_treeView.ReloadData ();
			_treeView.ExpandItem (Forms[0]);
			_treeView.ExpandItem (Forms[1]);
			_treeView.ExpandItem (Forms[2]);
		}
		public void Refresh()
		{
			ReloadAndExpand ();
		}
		private void ReloadAndExpand()
		{
			_treeView.ReloadData ();
			ExpandTree ();
		}
		/// <summary>
		/// NSOutlineView's SelectedRow is -1 when no row is selected.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return (int)_treeView.SelectedRow;
			}
		}
		public Form SelectedRow
		{
			get
			{
				return (Form)_treeView.ItemAtRow(SelectedIndex);
			}
		}

		/// <summary>
		/// A null item means the invisible top level, so the count there is the number of roots,
		/// three after construction.
		/// </summary>
		public override nint GetChildrenCount (NSOutlineView outlineView, NSObject item)
		{
			if(item != null)
				return (item as Form).Children.Count;
			return Forms.Count;
		}

		/// <summary>
		/// Only the column whose identifier is "Form" shows DisplayName; any other column, or a
		/// null item, gets the text "Empty list".
		/// </summary>
		public override NSObject GetObjectValue (NSOutlineView outlineView, NSTableColumn forTableColumn, NSObject byItem)
		{
			if (byItem != null) {
				Form e = (Form)byItem;
				string id = forTableColumn.Identifier.ToString();
				if (id == "Form") {
					return (NSString)e.DisplayName;
				}
			}
			return (NSString)"Empty list";
		}

		/// <summary>
		/// With a null parent, childIndex selects a root, for example 1 returns the provincial
		/// root; otherwise it indexes into that Form's Children.
		/// </summary>
		public override NSObject GetChild (NSOutlineView outlineView, nint childIndex, NSObject ofItem)
		{
			if(ofItem == null)
				return Forms [(int)childIndex];
			return (ofItem as Form).Children [(int)childIndex];
		}

		/// <summary>
		/// A node is expandable only while it has children, so a root emptied by Clear is drawn as
		/// a leaf.
		/// </summary>
		public override bool ItemExpandable (NSOutlineView outlineView, NSObject item)
		{
			if (item == null)
				return false;
			return (item as Form).Children.Count > 0;
		}
		#endregion
	}

	public class FormsExplorerDelegate : NSOutlineViewDelegate
	{
		static NSImage caflag;
		static NSImage folder;
		static NSImage form;
		static NSImage tslip;
		static NSImage ab;
		static NSImage bc;
		static NSImage mb;
		static NSImage nb;
		static NSImage nl;
		static NSImage ns;
		static NSImage nt;
		static NSImage nu;
		static NSImage on;
		static NSImage pe;
		static NSImage sk;
		static NSImage yt;
		static NSImage qc;

		/// <summary>
		/// Because _isInit is static, the images are loaded once and shared by every delegate
		/// instance.
		/// </summary>
		static bool _isInit;
		FormsExplorer _main;

		/// <summary>
		/// Resource names are built from the assembly name plus ".images.TaxExplorer." plus a file
		/// name; for an assembly named ElbeNor, the form icon is
		/// "ElbeNor.images.TaxExplorer.form.png". Only the first four images are resized; the
		/// province images keep their stored size.
		/// </summary>
		static void Init()
		{
			if (_isInit)
				return;
			string assembPath = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.IO.Stream s = assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.canadaflag.gif");
			caflag = NSImage.FromStream (s);
			caflag.Size = new CGSize (28, 16);

			s = assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.forms.png");
			folder = NSImage.FromStream (s);
			folder.Size = new CGSize (24, 24);

			s = assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.form.png");
			form = NSImage.FromStream (s);
			form.Size = new CGSize (16, 16);

			s = assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.tslip.png");
			tslip = NSImage.FromStream (s);
			tslip.Size = new CGSize (16, 16);

			ab = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.ab.png"));
			bc = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.bc.png"));
			mb = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.mb.png"));
			nb = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.nb.png"));
			nl = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.nl.png"));
			ns = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.ns.png"));
			nt = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.nt.png"));
			nu = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.nu.png"));
			on = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.on.png"));
			pe = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.pe.png"));
			sk = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.sk.png"));
			yt = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.yt.png"));
			qc = NSImage.FromStream(assembly.GetManifestResourceStream (assembPath + ".images.TaxExplorer.pq_flag.png"));


			_isInit = true;
		}
		#region Constructors

		public FormsExplorerDelegate (FormsExplorer main)
		{
			_main = main;
			Init();
		}
		#endregion

		#region Override Methods

		/// <summary>
		/// These notification overrides are left empty, so expand, collapse and selection changes
		/// cause no extra work here.
		/// </summary>
		public override void SelectionDidChange (Foundation.NSNotification notification)
		{
		}

		public override void ItemWillExpand (Foundation.NSNotification notification)
		{
		}

		public override void ItemDidExpand (Foundation.NSNotification notification)
		{
		}

		public override void ItemWillCollapse (Foundation.NSNotification notification)
		{
		}

		public override void ItemDidCollapse (Foundation.NSNotification notification)
		{
		}

		/// <summary>
		/// The icon depends on the Form type and on whether it has children. A federal root with
		/// children gets the flag, but after Clear it falls back to the plain form icon. A
		/// provincial root with children takes its image from the current engine's ProvSymbol; if
		/// the symbol matches no case, the cell keeps whatever image it already had. Cells that are
		/// not ImageAndTextCell are left untouched.
		/// </summary>
		public override void WillDisplayCell (NSOutlineView outlineView, Foundation.NSObject cell, NSTableColumn tableColumn, Foundation.NSObject item)
		{
			ImageAndTextCell cell1 = cell as ImageAndTextCell;
			if (cell1 == null)
				return;
			Form f = item as Form;
			if (f == null)
				return;
			if (f.Type == FormType.FEDERAL) {
				if (f.Children == null || f.Children.Count == 0)
					cell1.Image = form;
				else
					cell1.Image = caflag;
			} else if (f.Type == FormType.PROVINCIAL) {
				if (f.Children == null || f.Children.Count == 0)
					cell1.Image = form;
				else {
					switch (TaxApplication.CurrentEngineManager.ProvSymbol) {
					case "AB":
						cell1.Image = ab;
						break;
					case "BC":
						cell1.Image = bc;
						break;
					case "MB":
						cell1.Image = mb;
						break;
					case "NB":
						cell1.Image = nb;
						break;
					case "NL":
						cell1.Image = nl;
						break;
					case "NS":
						cell1.Image = ns;
						break;
					case "NT":
						cell1.Image = nt;
						break;
					case "NU":
						cell1.Image = nu;
						break;
					case "ON":
						cell1.Image = on;
						break;
					case "PE":
						cell1.Image = pe;
						break;
					case "SK":
						cell1.Image = sk;
						break;
					case "YT":
						cell1.Image = yt;
						break;
					case "QC":
						cell1.Image = qc;
						break;
					}
				}
			} else if (f.Type == FormType.TSLIP) {
				if (f.Children == null || f.Children.Count == 0)
					cell1.Image = tslip;
				else
					cell1.Image = folder;
			}
		}
		#endregion
	}
}
