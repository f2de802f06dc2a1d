using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using CoreGraphics;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	/// <summary>
	/// Data source for the side panel tree. TaxPayers[0] is the single root node; its children are
	/// either single returns (SIN set) or couple nodes (SIN 0) holding exactly two returns.
	/// </summary>
	public class TaxExplorer : NSOutlineViewDataSource, ZenleRex.ITaxExplorer
	{
		public delegate void SelectionChangedEventHandler(object sender, TaxPayer tp);

		#region Variables Privadas
		private NSOutlineView _treeView;
		#endregion

		#region Eventos
		public event SelectionChangedEventHandler SelectionChanged;
		#endregion

		public TaxExplorer (NSOutlineView treeView)
		{
			TaxPayers = new List<TaxPayer>();
			// The root holds SIN 0 and no processor, so it never matches a real return in the SIN
			// searches below.
			TaxPayers.Add (new TaxPayer ("Tax returns", "", 0, null));

			_treeView = treeView;
			_treeView.DataSource = this;
			// Capturar el evento sobre la clase base para que pase a la propiedad _treeView del propietario
			_treeView.Activated += (object sender, EventArgs e) => {
				if (SelectionChanged != null) {
					// Double-clicking a row raises SelectionChanged; plain selection changes are
					// not forwarded from the delegate.
					SelectionChanged(this, SelectedRow);
				}
			};

			_treeView.Delegate = new TaxExplorerDelegate (this);

		}

		#region Propiedades p√∫blicas

		/// <summary>
		/// Declaracioness de impuestos de la aplicacion
		/// </summary>
		/// <value>The tax payer list.</value>
		public List<TaxPayer> TaxPayers { get; set; }

		/// <summary>
		/// Retorna el indice de la declaracion actual
		/// </summary>
		public int SelectedIndex { 
			get {
				// NSOutlineView returns -1 when no row is selected.
				return (int)_treeView.SelectedRow;
			}
		}

		/// <summary>
		/// Retorna la declaracion actual
		/// </summary>
		public TaxPayer SelectedRow {
			get {
				int idx = SelectedIndex;

				if (idx == -1) return null;

				return (TaxPayer) _treeView.ItemAtRow (SelectedIndex);
			}
		}


		/////////
		public void UpdateCurrentReturnSin(int newsin) {
			TaxPayer tp = SelectedRow;
			// Throws if no row is selected, since SelectedRow is then null.
			tp.SIN = newsin;
		}

		public void UpdateCurrentReturn(int newsin, TaxProcessor proc) {
			TaxPayer tp = SelectedRow;
			tp.SIN = newsin;
			tp.Processor = proc;
		}

		public void UpdateSin(int oldsin, int newsin) {
			// Only the first match is renamed, so a SIN is expected to be unique across all
			// returns.
			if (TaxPayers[0].Children.Count == 0) return;

			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count != 0) {
					// Couple nodes are assumed to hold exactly two children; index 1 is read
					// without a count check.
					if (tpp.Children[0].SIN == oldsin) {
						tpp.Children[0].SIN = newsin;
						break;
					}

					if (tpp.Children[1].SIN == oldsin) {
						tpp.Children[1].SIN = newsin;
						break;
					}
				} else {
					if (tpp.SIN == oldsin) {
						tpp.SIN = newsin;
						break;
					}
				}
			}
		}
		#endregion

		#region override NSOutlineViewDataSource

		public override nint GetChildrenCount (NSOutlineView outlineView, NSObject item)
		{
			if (item != null)
				return (item as TaxPayer).Children.Count;
			return TaxPayers.Count;
		}

		public override NSObject GetObjectValue (NSOutlineView outlineView, NSTableColumn forTableColumn, NSObject byItem)
		{
			if (byItem != null) {

				TaxPayer tp = (TaxPayer) byItem;
				string col = forTableColumn.Identifier.ToString ();
			
				if (col == "Fname") {
					return new NSString (tp.FirstName);
				} else if (col == "Lname") {
					return new NSString (tp.LastName);
				}
			}

			// Reached for the invisible root call and for any column other than Fname or Lname.
			return new NSString ("Empty list");
		}

		public override NSObject GetChild (NSOutlineView outlineView, nint childIndex, NSObject ofItem)
		{
			if (ofItem == null)
				return TaxPayers [(int)childIndex];
			
			return (ofItem as TaxPayer).Children [(int)childIndex];
		}

		public override bool ItemExpandable (NSOutlineView outlineView, NSObject item)
		{
			if (item == null)
				return false;
			
			return (item as TaxPayer).Children.Count > 0;
		}
		#endregion

		public void Refresh ()
		{
			ReloadAndExpand ();
		}

		/// <summary>
		/// Recarga todos los datos y expande las secciones nod Tax_returns y Pair_returns
		/// </summary>
		private void ReloadAndExpand ()
		{
			_treeView.ReloadData ();
			_treeView.ExpandItem (TaxPayers [0]);
			// The root is expanded first so couple nodes under it have visible rows to expand.
			if (TaxPayers[0].Children == null) return;
			foreach (TaxPayer tp in TaxPayers[0].Children) {
				// A Children list that is present but empty still triggers ExpandItem; it has no
				// effect on a leaf.
				if (tp.Children != null) _treeView.ExpandItem (tp);
			}
		}

		/// <summary>
		/// Computes the flat row number of a return as shown when every node is expanded. Row 0 is
		/// the root, so with children [A, couple(B,C)] A is row 1, the couple row 2, B row 3 and C
		/// row 4.
		/// </summary>
		private int IndexOfTP (TaxPayer tax_p)
		{
			int idx = 0;

			if (TaxPayers[0].Children.Count == 0) return idx;

			// Skips the root row.
			idx++;
			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count != 0) {
					// Skips the couple row itself, so the first partner sits one row below it.
					idx++;
					if (tpp.Children[0].SIN == tax_p.SIN) return idx;
					if (tpp.Children[1].SIN == tax_p.SIN) return idx+1;
					// Moves past both partners to the next top-level node.
					idx += 2;
				}
				else {
					if (tpp.SIN == tax_p.SIN) return idx;
					idx++;
				}
			}
			// Row 0 (the root) is returned when no match is found, as well as for an empty list.
			return 0;
		}

		/// <summary>
		/// Same row counting as IndexOfTP, keyed by SIN instead of a TaxPayer.
		/// </summary>
		private int IndexOfSIN (int sin)
		{
			int idx = 0;

			if (TaxPayers[0].Children.Count == 0) return idx;

			idx++;
			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count != 0) {
					idx++;
					if (tpp.Children[0].SIN == sin) return idx;
					if (tpp.Children[1].SIN == sin) return idx+1;
					idx += 2;
				}
				else {
					if (tpp.SIN == sin) return idx;
					idx++;
				}
			}
			return 0;
		}

		/// <summary>
		/// Retorna  la clase TaxPayer asociada al SIN
		/// </summary>
		/// <returns>The f or sin.</returns>
		/// <param name="sin">Sin.</param>
		public TaxPayer TPforSIN (int sin)
		{
			if (TaxPayers [0].Children.Count == 0) return null;

			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count > 0) {
					if (tpp.Children[0].SIN == sin) return tpp.Children[0];
					if (tpp.Children[1].SIN == sin) return tpp.Children[1];
					// A couple node has SIN 0 itself, so it is skipped rather than compared.
					continue;
				}
				if (tpp.SIN == sin) return tpp;
			}

			return null;
		}

		/// <summary>
		/// Verifica si existe o no la declaracion identificada por el SIN
		/// </summary>
		/// <returns><c>true</c>, existe la declaracion, <c>false</c> no existe.</returns>
		/// <param name="sin">SIN de la declaracion</param>
		public bool SinExists (int sin)
		{
			if (TaxPayers[0].Children.Count == 0)
				return false;

			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count > 0) {
					if (tpp.Children[0].SIN == sin) return true;
					if (tpp.Children[1].SIN == sin) return true;
					continue;
				}
				if (tpp.SIN == sin) return true;
			}
			return false;
		}


		/// <summary>
		/// Agrega una Declaracion e individuo en una seccion separada.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="sin">Sin.</param>
		/// <param name="processor">Processor.</param>
		public void AddReturn (string name, int sin, TaxProcessor processor)
		{
			// The SIN doubles as the last-name column text.
			TaxPayer tp = new TaxPayer (name, sin.ToString(), sin, processor);

			TaxPayers [0].Children.Add (tp);

			// Rows must be reloaded and expanded before IndexOfTP's row number matches the view.
			ReloadAndExpand ();

			_treeView.SelectRow (IndexOfTP (tp), false);

			if (SelectionChanged != null) SelectionChanged (this, SelectedRow);
		}

		/// <summary>
		/// Junta dos declaraciones en una entrada del Tree, la declaracion actual y otra declaracion SIN
		/// </summary>
		/// <param name="retname">Retname.</param>
		/// <param name="name">Name.</param>
		/// <param name="sin">Sin.</param>
		/// <param name="processor">Processor.</param>
		public void LinkReturn (string retname, string name, int sin, TaxProcessor processor)
		{
			TaxPayer child = new TaxPayer (name, sin.ToString(), sin, processor);

			TaxPayer tp = new TaxPayer (retname, "", 0, null);

			tp.Children.Add (child);
			// Pairs the new return with the last top-level entry, which is then moved inside the
			// new couple node; the list must not be empty.
			int lst = TaxPayers[0].Children.Count - 1;
			tp.Children.Add (TaxPayers[0].Children[lst]);
			TaxPayers[0].Children.RemoveAt (lst);
			TaxPayers [0].Children.Add (tp);

			ReloadAndExpand ();

			// Selects the newly created partner, which is the couple's first child.
			_treeView.SelectRow (IndexOfTP (tp.Children[0]), false);
		}

		/// <summary>
		/// Junta dos declaraciones en una entrada del Tree, la declaracion actual y otra declaracion SIN
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="sin">Sin.</param>
		public void LinkReturn (string name, int sin)
		{
			TaxPayer sel_tp = TPforSIN (sin);
			if (sel_tp == null) return;

			TaxPayer cur_tp = SelectedRow;
			if (cur_tp == null) return;

			// Both returns must be top-level singles; Remove does nothing for a return already
			// inside a couple, which would then sit in two places.
			TaxPayers[0].Children.Remove (sel_tp);
			TaxPayers[0].Children.Remove (cur_tp);

			// The couple node keeps SIN 0 and no processor; the delegate uses SIN 0 plus an '&' in
			// its name to draw the couple icon.
			TaxPayer tp = new TaxPayer (name, "", 0, null);

			tp.Children.Add (sel_tp);
			tp.Children.Add (cur_tp);
			TaxPayers [0].Children.Add (tp);

			ReloadAndExpand ();

			_treeView.SelectRow (IndexOfTP (cur_tp), false);
		}

		/// <summary>
		/// Elimina la asociacion de dos declaraciones de la lista en la seccion de asociaciones
		/// Solo saca del objeto contenedor las dos declaraciones y lo presenta en secciones separadas
		/// </summary>
		public void UnlinkReturns ()
		{
			TaxPayer cur_tp = SelectedRow;

			if (cur_tp == null) return;

			// idx counts top-level entries only, so it is the position to remove from
			// TaxPayers[0].Children.
			int idx = 0;

			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count != 0) {
					if (tpp.Children[0].SIN == cur_tp.SIN || tpp.Children[1].SIN == cur_tp.SIN) {
						TaxPayer tp1 = tpp.Children[0];
						TaxPayer tp2 = tpp.Children[1];

						// Children are removed from the highest index down so index 0 stays valid.
						tpp.Children.RemoveAt (1);
						tpp.Children.RemoveAt (0);

						TaxPayers[0].Children.RemoveAt (idx);
						// The split returns move to the end of the list, not back to the couple's
						// old position.
						TaxPayers[0].Children.Add (tp1);
						TaxPayers[0].Children.Add (tp2);

						ReloadAndExpand ();

						_treeView.SelectRow (IndexOfTP (cur_tp), false);

						// Returning right away keeps the foreach from continuing over the modified
						// list.
						return;
					}

					idx++;
				} else idx++;
			}
		}

		/// <summary>
		/// Retorna la cantidad de declaraciones que hay en la ultima seccion - declaraciones
		/// </summary>
		/// <value>The returns count.</value>
		public int ReturnsCount {
			get {
				return TaxPayers[0].Children.Count;
			}
		}

		/// <summary>
		/// Selecciona la declaracion de acuerdo al indice dado, contando todas las declaraciones del ultimo grupo
		/// </summary>
		/// <param name="idx">Idx.</param>
		public void Select (int idx)
		{
			// no tomo en cuenta los retornos que estan en las secciones de asociaciones
			int cuenta = 0;
			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count != 0) {
					if (cuenta == idx) {
						// A couple counts as two returns; its first partner's row is taken from
						// the flat row count of the expanded tree.
						_treeView.SelectRow (IndexOfTP (tpp.Children[0]), false);
						break;
					}
					cuenta += 2;
				}
				else {
					if (cuenta == idx) {
						_treeView.SelectRow (IndexOfTP (tpp), false);
						break;
					}
					cuenta++;
				}
			}
			// Notifica el cambio de seleccion
			if (SelectionChanged != null) {
				SelectionChanged (this, SelectedRow);
			}
		}

		/// <summary>
		/// Elimna la selecciona y de la declaraciones el numero de SIN
		/// </summary>
		/// <param name="sin">Sin.</param>
		public void RemoveReturn (int sin)
		{
			if (TaxPayers[0].Children.Count == 0) return;

			int idx = -1;

			int cuenta = 0;
			foreach (TaxPayer tpp in TaxPayers[0].Children) {
				if (tpp.Children.Count != 0) {
					if (tpp.Children[0].SIN == sin) {
						idx = cuenta;
					}

					if (tpp.Children[1].SIN == sin) {
						idx = cuenta;
					}
					cuenta++;
				}
				else {
					if (tpp.SIN == sin) idx = cuenta;
					cuenta++;
				}
			}

			// No match leaves the list unchanged but the tree is still reloaded.
			if (idx != -1) TaxPayers[0].Children.RemoveAt (idx);

			ReloadAndExpand ();
		}
	}
}
