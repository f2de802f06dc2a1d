using System;
using System.Reflection;
using System.IO;
using Foundation;
using AppKit;
using CoreGraphics;

namespace ElbeNor
{
	/// <summary>
	/// Clase que administra las interacciones con el control presentado en la parte izquierda de la aplicacion
	/// donde se hace la seleccion de la declaracion a trabajar
	/// </summary>
	public class TaxExplorerDelegate : NSOutlineViewDelegate
	{
		#region Variables privadas
		/// <summary>
		/// Icons are static and shared by every delegate instance, loaded once by Init.
		/// </summary>
		static NSImage rootNode;
		static NSImage user;
		static NSImage user_off;
		static NSImage users;
		static NSImage users_off;

		static bool _isInit;
		TaxExplorer _main;

		/// <summary>
		/// Este metodo se llama para cargar los iconos que se utilizan en el control para manejar
		/// las declaraciones visualmente
		/// </summary>
		static void Init ()
		{
			// Later delegates reuse the icons already loaded.
			if (_isInit) return;
			// Resource names are prefixed with the assembly name, the default namespace for
			// embedded resources.
			String appName = Assembly.GetExecutingAssembly ().GetName ().Name;
			Assembly currentAsm = System.Reflection.Assembly.GetExecutingAssembly ();
			Stream resStream = currentAsm.GetManifestResourceStream (appName + ".images.TaxExplorer.users_root.png");
			rootNode = NSImage.FromStream(resStream);
			rootNode.Size = new CGSize(24,24);

			resStream = currentAsm.GetManifestResourceStream (appName + ".images.TaxExplorer.user.png");
			user = NSImage.FromStream (resStream);
			user.Size = new CGSize (20, 20);

			resStream = currentAsm.GetManifestResourceStream (appName + ".images.TaxExplorer.users.png");
			users = NSImage.FromStream (resStream);
			users.Size = new CGSize (20, 16);

			resStream = currentAsm.GetManifestResourceStream (appName + ".images.TaxExplorer.user_off.png");
			user_off = NSImage.FromStream (resStream);
			user_off.Size = new CGSize (18, 18);

			resStream = currentAsm.GetManifestResourceStream (appName + ".images.TaxExplorer.users_off.png");
			users_off = NSImage.FromStream (resStream);
			users_off.Size = new CGSize (26, 18);

			_isInit = true;
		}
		#endregion

		#region Constructores e inicializacion
		public TaxExplorerDelegate (TaxExplorer main) : base ()
		{
			_main = main;

			Init ();
		}
		#endregion

		#region Eventos

		/// <summary>
		/// Left empty; selection is reported by TaxExplorer through the Activated event.
		/// </summary>
		public override void SelectionDidChange (NSNotification notification)
		{
			// Capturar en la clase TaxExplorer el evento de cambio de seleccion
		}

		public override void ItemWillExpand (NSNotification notification)
		{
		}

		public override void ItemDidExpand (NSNotification notification)
		{
		}

		public override void ItemWillCollapse (NSNotification notification)
		{
		}

		public override void ItemDidCollapse (NSNotification notification)
		{
		}

		/// <summary>
		/// Chooses the icon per row: user for the selected return, users for a couple holding it,
		/// users_off for other couples, rootNode for the root and user_off for other returns.
		/// </summary>
		public override void WillDisplayCell (NSOutlineView outlineView, NSObject cell, NSTableColumn tableColumn, NSObject item)
		{
			ImageAndTextCell c = cell as ImageAndTextCell;

			if (c == null)
				return;

			TaxPayer tp = item as TaxPayer;

			if (tp == null)
				return;

			// With no selection no icon is assigned, so cells keep whatever image they had.
			if (_main.SelectedRow == null) return;

			if (_main.SelectedRow.SIN == tp.SIN) c.Image = user;
			else if (tp.SIN == 0) {
				if (tp.FirstName.Contains ("&")) {
					if (tp.Children[0].SIN == _main.SelectedRow.SIN) {
						c.Image = users;
					}
					else if (tp.Children[1].SIN == _main.SelectedRow.SIN) {
						c.Image = users;
					}
					else c.Image = users_off;
				}
				else c.Image = rootNode;
			}
			else c.Image = user_off;

		}
		#endregion
	}
}
