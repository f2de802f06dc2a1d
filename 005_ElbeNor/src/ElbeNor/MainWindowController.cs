using System;

using AppKit;
using Foundation;

namespace ElbeNor
{
	[Register ("MainWindowController")]
	public class MainWindowController : NSWindowController
	{
		#region Constructors

		// Called when created from unmanaged code
		public MainWindowController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindowController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public MainWindowController () : base ("MainWindow")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed window accessor
		public new MainWindow Window {
			get {
				// The cast fails with an InvalidCastException if the loaded window is not a
				// MainWindow, so every Window caller depends on the nib's window class.
				return (MainWindow)base.Window;
			}
		}

        /// <summary>
        /// Only forwards to the base class, so the window loads exactly as the base controller
        /// would load it.
        /// </summary>
        public override void WindowWillLoad()
        {
            base.WindowWillLoad();
        }

        void ReleaseDesignerOutlets ()
		{
		}
	}
}
