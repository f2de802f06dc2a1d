/*
 * Shows the dependants flagged as children in a sheet and reports which one the user picked. Init
 * fills the bound array controller from the engine's Dependant table when the nib wakes, and
 * selects the first row if any were added. The selection action copies the controller's index into
 * T778Index, OK keeps that value and Cancel sets it back to -1. ShowModal blocks in a modal run
 * loop until either button stops it, so T778Index is final once ShowModal returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AppKit;
using Foundation;
using Drawing = System.Drawing;
using ZenleRex;
using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ElbeNor
{
    /// <summary>
    /// Modal sheet that lists the dependants marked as children and reports the selected row in
    /// T778Index. When there are no entries, T778Index stays -1, and Cancel sets it back to -1.
    /// </summary>
    [Register("DependantPicker")]
    public class DependantPicker : NSWindowController
    {
        public int T778Index = -1;
        #region Constructors

        // Called when created from unmanaged code
        public DependantPicker(nint handle) : base(handle)
        {
        }
        private TaxEngineManager taxEngine
        {
            get
            { return TaxApplication.CurrentEngineManager; }
        }
        // Call to load from the XIB/NIB file
        public DependantPicker() : base("DependantPicker")
        {
        }
        // Shared initialization code
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }

        /// <summary>
        /// BeginSheet attaches the window to NewParent as a sheet. RunModalForWindow does not
        /// return until okClicked or cancelClicked calls StopModal.
        /// </summary>
        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        }

        /// <summary>
        /// Adds a row only when both names are non-empty, so a dependant with either name blank is
        /// never listed. Each row is a dictionary whose single "Name" key holds the two names
        /// joined by one space, and the bound list reads that key.
        /// </summary>
        private void AddNewDep(string fName, string lName)
        {
			if (fName.Length > 0 && lName.Length > 0)
			{
				List<NSString> ar = new List<NSString>() { new NSString(fName + " " + lName) };
				List<NSString> key = new List<NSString>() { new NSString ("Name") };

				NSMutableDictionary dict;
				dict = NSMutableDictionary.FromObjectsAndKeys(ar.ToArray (), key.ToArray ());

			    _dependArrayControler.AddObject(dict);
			}

        }

        /// <summary>
        /// Runs from AwakeFromNib. It first clears any rows left from an earlier load, so the list
        /// is always rebuilt from the engine's current data.
        /// </summary>
        private void Init()
        {
            ((NSMutableArray)_dependArrayControler.Content).RemoveAllObjects();

            DataTable table = taxEngine.FindTable("Dependant");
            bool bAllEmpty = true;
            foreach (DataRow aRow in table.Rows)
            {
                DependantRow dep = aRow as DependantRow;
                // A row qualifies only if its child column is non-null and is not an empty string.
                if (dep != null && !dep.IschildNull() && dep.child.Length > 0)
                {
                    AddNewDep(dep.fname, dep.lname);
                    // The flag is cleared only once AddNewDep has actually listed an entry.
                    bAllEmpty = ((NSArray)_dependArrayControler.Content).Count == 0;
                }
            }

            // When at least one row is listed, the first row is selected and T778Index is set to
            // match. Pressing OK without clicking a row therefore still reports 0.
            if (!bAllEmpty)
            {
                T778Index = 0;
                _dependArrayControler.SelectionIndex = 0;
            }

        }
		[Outlet]
        NSArrayController _dependArrayControler { get; set; }
		[Outlet]
        NSScrollView nameList { get; set; }

        #endregion

        #region Actions
        [Action("cancelClicked:")]
        private void cancelClicked(NSObject sender)
        {
            // Cancel discards any selection, so -1 after ShowModal means no dependant was chosen.
            T778Index = -1;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }

        [Action("NamSltion:")]
        private void NamSltion(NSObject sender)
        {
            // The index counts only listed rows, which leave out non-child and unnamed dependants.
            // It need not match the row's position in the Dependant table.
            T778Index = (int)_dependArrayControler.SelectionIndex;
        }

        [Action("okClicked:")]
        private void okClicked(NSObject sender)
        {     
            //close modal
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }
        #endregion

        /// <summary>
        /// Each outlet is disposed and nulled only if it is set, so a second call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (_dependArrayControler != null)
            {
                _dependArrayControler.Dispose();
                _dependArrayControler = null;
            }

            if (nameList != null)
            {
                nameList.Dispose();
                nameList = null;
            }
        }
    }
}
