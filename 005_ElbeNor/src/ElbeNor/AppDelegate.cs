/*
 * Creates the main window controller at launch, routes each menu action by the sending item's tag
 * to a method on that controller's window, and switches menu items and the recent-returns submenu
 * on or off as callers report whether a return is open. A file the system asks to open before
 * launch finishes is held and then opened once the window is shown; later requests go straight to
 * the window. Quitting is allowed or cancelled by the window's DoExit answer. TaxPayer is a small
 * data holder with names, a number, a processor and a list of child payers.
 */
using System;
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;
using System.Collections.Generic;
using System.Diagnostics;

namespace ElbeNor
{
	/// <summary>
	/// Register makes the class visible to the Objective-C runtime under the name "AppDelegate", so
	/// the nib can refer to it by that name.
	/// </summary>
	[Register ("AppDelegate")]
	public class AppDelegate:NSApplicationDelegate
	{
		/// <summary>
		/// Created in DidFinishLaunching; the menu actions and ApplicationShouldTerminate all reach
		/// the window through it, so they rely on launch having finished.
		/// </summary>
		MainWindowController mainWindowController;
        /// <summary>
        /// Holds one pending path when OpenFile arrives before the window exists;
        /// DidFinishLaunching opens it after showing the window.
        /// </summary>
        string _fileToOpen = null;
		public AppDelegate ()
		{
		}

		/// <summary>
		/// The window is made key before any pending file is opened, so OpenRecentReturn works on a
		/// window that is already shown.
		/// </summary>
		public override void DidFinishLaunching (NSNotification notification)
		{
			mainWindowController = new MainWindowController ();
			mainWindowController.Window.MakeKeyAndOrderFront (this);
            if (!string.IsNullOrEmpty(_fileToOpen))
                mainWindowController.Window.OpenRecentReturn(_fileToOpen);
            // Removes whatever the last two Edit items are at run time, by position: with 10 items
            // it removes index 9, then the new last item at index 8. If there is no "Edit" item
            // the lookup fails and the catch lets launch go on.
            try
            {
                NSMenu mnuEdit = NSApplication.SharedApplication.MainMenu.ItemWithTitle("Edit").Submenu;
                mnuEdit.RemoveItemAt(mnuEdit.Count -1);
                mnuEdit.RemoveItemAt(mnuEdit.Count -1);
            }
            catch (Exception)
            {

            }
		}

        /// <summary>
        /// DoExit decides: true ends the app at once, false cancels the quit and the app keeps
        /// running.
        /// </summary>
        public override NSApplicationTerminateReply ApplicationShouldTerminate(NSApplication sender)
        {
            if (mainWindowController.Window.DoExit())
            {
                return NSApplicationTerminateReply.Now;
            }
            return NSApplicationTerminateReply.Cancel;
        }

        /// <summary>
        /// Returns true in both branches, so AppKit treats a deferred open as handled.
        /// </summary>
        public override bool OpenFile(NSApplication sender, string filename)
        {
            if (mainWindowController != null && mainWindowController.Window != null)
                mainWindowController.Window.OpenRecentReturn(filename);
            else
                _fileToOpen = filename;
            return true;
        }

        public override void OpenFiles(NSApplication sender, string[] filenames)
        {
            // Each file goes through OpenFile, so it opens at once after launch or is held until
            // launch.
            foreach (string filename in filenames)
                OpenFile(sender, filename);
        }

        /// <summary>
        /// Turning off AutoEnablesItems on the File submenu keeps AppKit's menu validation from
        /// switching these items back on, so the Enabled values set here and in ReturnOpen stay as
        /// set.
        /// </summary>
        public void MenuNoReturns()
        {
            _menuFile.Submenu.AutoEnablesItems = false;

            _menuCRA.Enabled = _menuFileSave.Enabled = _menuFileSaveAs.Enabled = _menuFilePrint.Enabled = _menuFileClose.Enabled = _viewMenu.Enabled = _toolsMenu.Enabled = false;
        }

        /// <summary>
        /// Re-enables the same seven items that MenuNoReturns disables.
        /// </summary>
        public void ReturnOpen()
        {
            _menuCRA.Enabled = _menuFileSave.Enabled = _menuFileSaveAs.Enabled = _menuFilePrint.Enabled = _menuFileClose.Enabled = _viewMenu.Enabled = _toolsMenu.Enabled = true;
        }

        /// <summary>
        /// Empties the recent submenu; SetRencentTitle then appends entries one at a time.
        /// </summary>
        public void DisableRecentReturns()
        {
            _openRecentMenu.RemoveAllItems();
        }

        /// <summary>
        /// Only ids 1 to 4 add an item; others are ignored. Each call appends, so callers clear the
        /// submenu first to avoid repeats. The handler captures id, so a click reopens the recent
        /// slot by number, not by title.
        /// </summary>
        public void SetRencentTitle(int id, string title)
        {
            if (id >= 1 && id <= 4)
            {
                NSMenuItem tmp = new NSMenuItem(title);
                tmp.Enabled = true;
                tmp.Tag = id;
                tmp.Activated += (sender, e) =>
                    {
                        mainWindowController.Window.OpenRecentReturn(id);
                    };
                _openRecentMenu.AddItem(tmp);
            }
        }

		/// <summary>
		/// Outlets are connected when the nib loads and stay null until then.
		/// </summary>
		[Outlet]
		NSMenuItem _AFRmenu { get; set; }

		[Outlet]
		NSMenuItem _menuCRA { get; set; }

		[Outlet]
		NSMenuItem _menuFile { get; set; }

		[Outlet]
		NSMenuItem _menuFileClose { get; set; }

		[Outlet]
		NSMenuItem _menuFileNetfile { get; set; }

		[Outlet]
		NSMenuItem _menuFileNew { get; set; }

		[Outlet]
		NSMenuItem _menuFileOpen { get; set; }

		[Outlet]
		NSMenuItem _menuFileOpenRecent { get; set; }

		[Outlet]
		NSMenuItem _menuFilePrint { get; set; }

		[Outlet]
		NSMenuItem _menuFileSave { get; set; }

		[Outlet]
		NSMenuItem _menuFileSaveAs { get; set; }

		[Outlet]
		NSMenuItem _menuToolsCloseUnusedFrms { get; set; }

		[Outlet]
		NSMenuItem _menuToolsDonations { get; set; }

		[Outlet]
		NSMenuItem _menuToolsLink { get; set; }

		[Outlet]
		NSMenuItem _menuToolsMedical { get; set; }

		[Outlet]
		NSMenuItem _menuToolsModify { get; set; }

		[Outlet]
		NSMenuItem _menuToolsOpenUsedFrms { get; set; }

		[Outlet]
		NSMenuItem _menuToolsOptions { get; set; }

		[Outlet]
		NSMenuItem _menuToolsPassword { get; set; }

		[Outlet]
		NSMenuItem _menuToolsRRSP { get; set; }

		[Outlet]
		NSMenuItem _menuToolsUnlink { get; set; }

		[Outlet]
		NSMenuItem _menuToolsUpdates { get; set; }

		[Outlet]
		NSMenuItem _menuToolsValidate { get; set; }

		[Outlet]
		NSMenuItem _menuViewZoom100 { get; set; }

		[Outlet]
		NSMenuItem _menuViewZoom150 { get; set; }

		[Outlet]
		NSMenuItem _menuViewZoom200 { get; set; }

		[Outlet]
		NSMenuItem _NOAmenu { get; set; }

		[Outlet]
		NSMenuItem _openRecent { get; set; }

		[Outlet]
		NSMenu _openRecentMenu { get; set; }

		[Outlet]
		NSMenuItem _openRecentRet1 { get; set; }

		[Outlet]
		NSMenuItem _openRecentRet2 { get; set; }

		[Outlet]
		NSMenuItem _openRecentRet3 { get; set; }

		[Outlet]
		NSMenuItem _openRecentRet4 { get; set; }

		[Outlet]
		NSMenuItem _toolsMenu { get; set; }

		[Outlet]
		NSMenuItem _viewMenu { get; set; }

		/// <summary>
		/// Selector names end in ":" to match the one-argument actions wired to menu items in the
		/// nib.
		/// </summary>
		[Action ("AboutZenleRex:")]
		void AboutZenleRex (NSObject sender)
		{
			mainWindowController.Window.ShowAboutPanel ();
		}

		/// <summary>
		/// Senders that are not menu items are ignored. Tags 1 to 5 pick the action; any other tag
		/// does nothing.
		/// </summary>
		[Action ("MenuCRA:")]
		void MenuCRA (NSObject sender)
		{
			NSMenuItem mnu = sender as NSMenuItem;
			if (mnu == null)
				return;
			switch ((long)mnu.Tag) {
			case 1:
				mainWindowController.Window.StartNetfile ();
				break;
			case 2:
				mainWindowController.Window.InvokeTDDWindow ();
				break;
			case 3:
				mainWindowController.Window.FileT1135Form ();
				break;
			case 4:
				mainWindowController.Window.InvokeNOAWindow ();
				break;
			case 5:
				mainWindowController.Window.InvokeReFile ();
				break;
			}
		}

		/// <summary>
		/// Tag 0 starts a new return with true passed in; tag 5 and any tag above 6 do nothing.
		/// </summary>
		[Action ("MenuFile:")]
		void MenuFile (NSObject sender)
		{
			NSMenuItem mnu = sender as NSMenuItem;
			if (mnu == null)
				return;
			switch ((long)mnu.Tag) {
			case 0:
				mainWindowController.Window.NewReturn (true);
				break;
			case 1:
				mainWindowController.Window.OpenReturn ();
				break;
			case 2:
				mainWindowController.Window.CloseReturn ();
				break;
			case 3:
				mainWindowController.Window.SaveReturn ();
				break;
			case 4:
				mainWindowController.Window.SaveAsReturn ();
				break;
			case 6:
				mainWindowController.Window.PrintReturn ();
				break;
			}
		}

		/// <summary>
		/// Tags 0 to 10 each map to one window method; tag 0 starts the wizard with false passed
		/// in.
		/// </summary>
		[Action ("MenuTools:")]
		void MenuTools (NSObject sender)
		{
			NSMenuItem mnu = sender as NSMenuItem;
			if (mnu == null)
				return;
			switch ((long)mnu.Tag) {
			case 0:
				mainWindowController.Window.StartWizard (false);
				break;
			case 1:
				mainWindowController.Window.RRSP ();
				break;
			case 2:
				mainWindowController.Window.MedicalExpenses ();
				break;
			case 3:
				mainWindowController.Window.CharitableDonations ();
				break;
			case 4:
				mainWindowController.Window.Validate ();
				break;
			case 5:
				mainWindowController.Window.LinkReturn ();
				break;
			case 6:
				mainWindowController.Window.UnLinkReturn ();
				break;
			case 7:
				mainWindowController.Window.OpenUsedForms ();
				break;
			case 8:
				mainWindowController.Window.CloseUnusedForms ();
				break;
			case 9:
				mainWindowController.Window.SetPassword ();
				break;
			case 10:
				mainWindowController.Window.SetOptions ();
				break;
			}
		}

		/// <summary>
		/// Tag picks the zoom percent: 0 is 50, 1 is 100, 2 is 150, 3 is 200 and 4 is 400.
		/// </summary>
		[Action ("MenuView:")]
		void MenuView (NSObject sender)
		{
			NSMenuItem mnu = sender as NSMenuItem;
			if (mnu == null)
				return;
			switch ((long)mnu.Tag) {
			case 0:
				mainWindowController.Window.Zoom (50);
				break;
			case 1:
				mainWindowController.Window.Zoom (100);
				break;
			case 2:
				mainWindowController.Window.Zoom (150);
				break;
			case 3:
				mainWindowController.Window.Zoom (200);
				break;
			case 4:
				mainWindowController.Window.Zoom (400);
				break;
			}
		}

		/// <summary>
		/// The help path is joined straight onto InstallDir with no separator added, so InstallDir
		/// needs a trailing one.
		/// </summary>
		[Action ("ShowHelp:")]
		void ShowHelp (NSObject sender)
		{
			Process.Start ("file:///"+ApplicationStorage.InstallDir + "Support/WebHelp/index.htm");
		}

		[Action ("ShowHowTo:")]
		void ShowHowTo (NSObject sender)
		{
			Process.Start ("file:///"+ApplicationStorage.InstallDir + "Support/WebHelp/scr/How_to_....htm");
		}

		[Action ("ShowTutorial:")]
		void ShowTutorial (NSObject sender)
		{
			Process.Start ("file:///"+ApplicationStorage.InstallDir + "Support/WebHelp/scr/Tutorials.htm");
		}

		/// <summary>
		/// Each outlet is disposed and then set to null; the null checks make a second call do
		/// nothing.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_menuCRA != null) {
				_menuCRA.Dispose ();
				_menuCRA = null;
			}

			if (_menuFile != null) {
				_menuFile.Dispose ();
				_menuFile = null;
			}

			if (_menuFileClose != null) {
				_menuFileClose.Dispose ();
				_menuFileClose = null;
			}

			if (_menuFileNetfile != null) {
				_menuFileNetfile.Dispose ();
				_menuFileNetfile = null;
			}

			if (_menuFileNew != null) {
				_menuFileNew.Dispose ();
				_menuFileNew = null;
			}

			if (_menuFileOpen != null) {
				_menuFileOpen.Dispose ();
				_menuFileOpen = null;
			}

			if (_menuFileOpenRecent != null) {
				_menuFileOpenRecent.Dispose ();
				_menuFileOpenRecent = null;
			}

			if (_menuFilePrint != null) {
				_menuFilePrint.Dispose ();
				_menuFilePrint = null;
			}

			if (_menuFileSave != null) {
				_menuFileSave.Dispose ();
				_menuFileSave = null;
			}

			if (_menuFileSaveAs != null) {
				_menuFileSaveAs.Dispose ();
				_menuFileSaveAs = null;
			}

			if (_menuToolsCloseUnusedFrms != null) {
				_menuToolsCloseUnusedFrms.Dispose ();
				_menuToolsCloseUnusedFrms = null;
			}

			if (_menuToolsDonations != null) {
				_menuToolsDonations.Dispose ();
				_menuToolsDonations = null;
			}

			if (_menuToolsLink != null) {
				_menuToolsLink.Dispose ();
				_menuToolsLink = null;
			}

			if (_menuToolsMedical != null) {
				_menuToolsMedical.Dispose ();
				_menuToolsMedical = null;
			}

			if (_menuToolsModify != null) {
				_menuToolsModify.Dispose ();
				_menuToolsModify = null;
			}

			if (_menuToolsOpenUsedFrms != null) {
				_menuToolsOpenUsedFrms.Dispose ();
				_menuToolsOpenUsedFrms = null;
			}

			if (_menuToolsOptions != null) {
				_menuToolsOptions.Dispose ();
				_menuToolsOptions = null;
			}

			if (_menuToolsPassword != null) {
				_menuToolsPassword.Dispose ();
				_menuToolsPassword = null;
			}

			if (_menuToolsRRSP != null) {
				_menuToolsRRSP.Dispose ();
				_menuToolsRRSP = null;
			}

			if (_menuToolsUnlink != null) {
				_menuToolsUnlink.Dispose ();
				_menuToolsUnlink = null;
			}

			if (_menuToolsUpdates != null) {
				_menuToolsUpdates.Dispose ();
				_menuToolsUpdates = null;
			}

			if (_menuToolsValidate != null) {
				_menuToolsValidate.Dispose ();
				_menuToolsValidate = null;
			}

			if (_menuViewZoom100 != null) {
				_menuViewZoom100.Dispose ();
				_menuViewZoom100 = null;
			}

			if (_menuViewZoom150 != null) {
				_menuViewZoom150.Dispose ();
				_menuViewZoom150 = null;
			}

			if (_menuViewZoom200 != null) {
				_menuViewZoom200.Dispose ();
				_menuViewZoom200 = null;
			}

			if (_openRecent != null) {
				_openRecent.Dispose ();
				_openRecent = null;
			}

			if (_openRecentMenu != null) {
				_openRecentMenu.Dispose ();
				_openRecentMenu = null;
			}

			if (_openRecentRet1 != null) {
				_openRecentRet1.Dispose ();
				_openRecentRet1 = null;
			}

			if (_openRecentRet2 != null) {
				_openRecentRet2.Dispose ();
				_openRecentRet2 = null;
			}

			if (_openRecentRet3 != null) {
				_openRecentRet3.Dispose ();
				_openRecentRet3 = null;
			}

			if (_openRecentRet4 != null) {
				_openRecentRet4.Dispose ();
				_openRecentRet4 = null;
			}

			if (_toolsMenu != null) {
				_toolsMenu.Dispose ();
				_toolsMenu = null;
			}

			if (_viewMenu != null) {
				_viewMenu.Dispose ();
				_viewMenu = null;
			}

			if (_NOAmenu != null) {
				_NOAmenu.Dispose ();
				_NOAmenu = null;
			}

			if (_AFRmenu != null) {
				_AFRmenu.Dispose ();
				_AFRmenu = null;
			}
		}
	}

    /// <summary>
    /// An NSObject subclass, so instances can be handed to AppKit APIs that take Objective-C
    /// objects.
    /// </summary>
    public class TaxPayer:NSObject
    {
        #region fields
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int SIN { get; set; }
        public TaxProcessor Processor { get; set; }
        public List<TaxPayer> Children { get; set; }

        /// <summary>
        /// Children starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public TaxPayer(string fname,string lname,int sin,TaxProcessor proccesor)
        {
            this.FirstName = fname;
            this.LastName = lname;
            this.SIN = sin;
            this.Processor = proccesor; 
            this.Children = new List<TaxPayer>();
        }

        #endregion
    }
}
