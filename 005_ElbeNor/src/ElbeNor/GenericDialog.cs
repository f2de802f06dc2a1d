/*
 * Hosts a client view that implements DataInfoInterface inside a window loaded from the
 * "GenericDialog" nib and runs that window as a modal sheet. The caller calls SetClient and then
 * ShowModal. OK calls the client's Commit and Cancel calls its Cancel; both stop the modal loop
 * and close the sheet. ShowModal returns true only when OK ended the dialog.
 */
using System;
using System.Linq;
using Foundation;
using AppKit;

namespace ElbeNor
{
	[Register ("GenericDialog")]
	public class GenericDialog : NSWindowController
	{
		/// <summary>
		/// Both button actions call _clientView without a null check, so SetClient must be called
		/// before the dialog is shown.
		/// </summary>
		private DataInfoInterface _clientView;
		private bool _dialogReturn;
		#region Constructors

		// Called when created from unmanaged code
		public GenericDialog (IntPtr handle) : base (handle)
		{
		}
		
		// Call to load from the XIB/NIB file
		public GenericDialog () : base ("GenericDialog")
		{
		}
		#endregion



		#region Public methods
		/// <summary>
		/// RunModalForWindow blocks until StopModal is called in one of the button actions;
		/// _dialogReturn has already been set by then, so it reports which button was pressed.
		/// </summary>
		public bool ShowModal(NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet (Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow (Window);
			return _dialogReturn;
		}

		/// <summary>
		/// The client must also be an NSViewController, because its View is what gets added to the
		/// host scroll view.
		/// </summary>
		public void SetClient(DataInfoInterface client)
		{
			_clientView = client;
			_clientView.SetParent (Window);
			_hostView.AddSubview((_clientView as NSViewController).View);
		}

		#endregion

		#region Outlets
		[Outlet]
		private NSButton _cancelBnt { get; set; }

		[Outlet]
		private NSScrollView _hostView { get; set; }

		[Outlet]
		private NSButton _okBnt { get; set; }
		#endregion

		#region Actions
		[Action ("CancelPressed:")]
		private void CancelPressed (Foundation.NSObject sender)
		{
			_clientView.Cancel ();
			_dialogReturn = false;
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet (Window);
			Window.OrderOut (sender);
		}
		
		[Action ("OKPressed:")]
		private void OKPressed (Foundation.NSObject sender)
		{
			// Commit runs before the modal loop stops, so the client's changes are applied by the
			// time ShowModal returns true.
			_clientView.Commit ();
			_dialogReturn = true;
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet (Window);
			Window.OrderOut (sender);
		}
		#endregion
		
		/// <summary>
		/// Disposes each outlet that is still set and nulls it, so calling this again skips outlets
		/// already released.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_okBnt != null) {
				_okBnt.Dispose ();
				_okBnt = null;
			}
			if (_cancelBnt != null) {
				_cancelBnt.Dispose ();
				_cancelBnt = null;
			}
			if (_hostView != null) {
				_hostView.Dispose ();
				_hostView = null;
			}
		}
	}
}
