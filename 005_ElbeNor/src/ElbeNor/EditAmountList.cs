/*
 * A sheet window that hosts a DetailedAmountViewController for one table and reports whether OK
 * was clicked. AwakeFromNib creates the detail controller, with this window as the parent of its
 * edit sheets, and adds its view to the content view. ShowModal then blocks until OK or Cancel. On
 * OK the list is committed right away when the sheet was built with commit set; otherwise the
 * caller may call Commit afterwards, which writes only after OK. Total passes through the list's
 * current total.
 */
using System;
using System.Linq;
using AppKit;
using Foundation;

namespace ElbeNor
{
    public partial class EditAmountList : NSWindowController
    {
        private string _tableName;
        DetailedAmountViewController detail;
        private bool _dialogReturn = false;
        /// <summary>
        /// When true, OKClick writes the list to the engine before closing the sheet.
        /// </summary>
        private bool _commitOnOk = false;
        // Called when created from unmanaged code
        public EditAmountList(IntPtr handle) : base(handle) { }

        public EditAmountList(string tabName, bool commit) : base("EditAmountList") {
            _tableName = tabName;
            _commitOnOk = commit;
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            detail = new DetailedAmountViewController(_tableName, Window);
            // The view is placed 30 points from the content view's origin along the y axis.
            detail.View.SetFrameOrigin(new CoreGraphics.CGPoint(0, 30));
            _contentView.AddSubview(detail.View);
        }

        public bool ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(Window);
            return _dialogReturn;
        }

        /// <summary>
        /// Does nothing after Cancel, so edits made in a cancelled sheet never reach the engine.
        /// </summary>
        public void Commit() { if (_dialogReturn) detail.Commit(); }

        partial void CancelClick(NSObject sender)
        {
            _dialogReturn = false;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            Window.OrderOut(sender);
        }

        partial void OKClick(NSObject sender)
        {
            _dialogReturn = true;
            if(_commitOnOk)
                detail.Commit(); 
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            Window.OrderOut(sender);
        }
        /// <summary>
        /// Reads the detail controller created in AwakeFromNib, so it needs the nib to be loaded
        /// first.
        /// </summary>
        public double Total{get { return detail.Total; }   }

    }
}
