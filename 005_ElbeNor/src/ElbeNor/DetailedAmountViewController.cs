/*
 * Shows the Desc/Amount rows of one tax-engine table as an editable list held in an
 * NSArrayController, and writes the list back on request. When the nib loads, InitGrid copies each
 * row whose amount is not near zero into the controller. Each row is a dictionary keyed by DESC
 * and AMOUNT, with the amount stored as text formatted "#.##". The add, update and remove actions
 * go through one shared EditAmount sheet, and each ends with ReCalc, which parses the amount texts
 * to refresh the total label and Total. Commit blanks the engine table's existing rows and writes
 * the list back inside one transaction, then refreshes the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
    public partial class DetailedAmountViewController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public DetailedAmountViewController(IntPtr handle) : base(handle)
        {

        }

        // Constructor using the xib name
        private NSWindow _parentWindow;
        /// <summary>
        /// Name of the tax-engine table whose "Desc" and "Amount" columns InitGrid reads and Commit
        /// writes.
        /// </summary>
        private String tableName;
        /// <summary>
        /// The parent window is where every EditAmount sheet opened from this list is attached.
        /// </summary>
        public DetailedAmountViewController(string tabName, NSWindow parent) : base("DetailedAmountViewController", null)
        {
            tableName = tabName;
            _parentWindow = parent;
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Setup the arrayController binding
            NSObject[] vObjs = new List<NSObject>() { NSNumber.FromBoolean(true) }.ToArray();
            // One options dictionary, with NSRaisesForNotApplicableKeys set to true, is shared by
            // the three bindings below.
            NSObject[] kObjs = new List<NSString>() { new NSString("NSRaisesForNotApplicableKeys") }.ToArray();
            NSDictionary withNotRaisesForNotApplicable = NSDictionary.FromObjectsAndKeys(vObjs, kObjs);
            // The buttons' enabled state follows the array controller's canAdd and canRemove as
            // the selection changes. Update also binds to canRemove, so it is enabled under the
            // same condition as Remove.
            _addBnt.Bind(new NSString("enabled"), _arrayControler, "canAdd", withNotRaisesForNotApplicable);
            _removeBnt.Bind(new NSString("enabled"), _arrayControler, "canRemove", withNotRaisesForNotApplicable);
            _updateBnt.Bind(new NSString("enabled"), _arrayControler, "canRemove", withNotRaisesForNotApplicable);

            // Runs here because the array controller outlet is connected only once the nib has
            // loaded.
            InitGrid(0);
        }

        #endregion
        /// <summary>
        /// Read on each use, so every call goes to whatever TaxApplication.CurrentEngineManager
        /// holds at that moment.
        /// </summary>
        private TaxEngineManager taxEngine
        {
            get
            {
                return TaxApplication.CurrentEngineManager;
            }
        }
        /// <summary>
        /// Appends to whatever the controller already holds; it does not clear it first.
        /// </summary>
        public void InitGrid(double otherAmount)
        {
            bool hasData = true;
            for (int i = 0; i < taxEngine.RowCount(tableName); i++)
            {
                double val = taxEngine.GetValue(tableName, "Amount", i);
                // Amounts within 0.0001 of zero count as empty and are skipped. For example,
                // 0.00005 is skipped, while 0.25 is added with the text ".25", because "#.##"
                // drops the leading zero.
                if (val >= 0.0001 || val <= -0.0001)
                {
                    List<NSString> Objs = new List<NSString>() { new NSString(taxEngine.GetString(tableName, "Desc", i)), new NSString($"{val:#.##}") };
                    // Keys fixes the order as desc then amount, matching the order of the values
                    // in Objs.
                    NSMutableDictionary NewRow = NSMutableDictionary.FromObjectsAndKeys(Objs.ToArray(), Keys.ToArray());
                    _arrayControler.AddObject(NewRow);
                    hasData = false;
                }
            }
            // hasData ends false once any row was added, and only then is the first row selected.
            if (!hasData) _arrayControler.SelectionIndex = 0;
            ReCalc();
        }
        /// <summary>
        /// Created on first use and reused by add, inspect and update. Its DialogResult is read
        /// right after each ShowModal.
        /// </summary>
        EditAmount myEditController = null;
        partial void AddEntry(NSObject sender)
        {
            if (myEditController == null)
                myEditController = new EditAmount();
            // Null starting values open the sheet with blank fields; on OK the returned row is
            // appended and made the sole selection.
            NSMutableDictionary results = myEditController.ShowModal(null, _parentWindow);
            if (myEditController.DialogResult)
            {
                _arrayControler.AddObject(results);
                _arrayControler.SelectedObjects = new NSObject[1] { results };
            }
            ReCalc();
        }

        /// <summary>
        /// Opens the edit sheet once per element of sender, each time on the current first selected
        /// row; an accepted edit replaces that row in place.
        /// </summary>
        partial void inspect(NSArray sender)
        {
            uint count = (uint)sender.Count;
            for (int i = 0; i < count; i++)
            {
                if (myEditController == null)
                    myEditController = new EditAmount();
                // The index is taken before Remove so that Insert can put the edited row back at
                // the same position.
                int selected = (int)_arrayControler.SelectionIndex;
                NSDictionary current = _arrayControler.SelectedObjects[0] as NSDictionary;
                NSMutableDictionary edited = myEditController.ShowModal(current, _parentWindow);
                if (myEditController.DialogResult)
                {
                    NSObject[] oldRows = _arrayControler.SelectedObjects;
                    _arrayControler.Remove(oldRows);
                    _arrayControler.Insert(edited, selected);
                }
            }
            ReCalc();
        }

        partial void RemoveEntry(NSObject sender)
        {
            // With nothing selected there is no row to act on, so the action returns without
            // recalculating.
            if (_arrayControler.SelectionIndexes.Count == 0) return;
            // Only the row at SelectionIndex, the first selected one, is removed, even when
            // several rows are selected.
            _arrayControler.RemoveAt(_arrayControler.SelectionIndex);
            ReCalc();
        }

        partial void UpdateEntry(NSObject sender)
        {
            if (_arrayControler.SelectionIndexes.Count == 0) return;
            if (myEditController == null)
                myEditController = new EditAmount();
            // Captured before Remove, which drops the row and shifts the later indexes, so that
            // Insert restores the old position.
            int idx = (int)_arrayControler.SelectionIndex;
            NSDictionary val = _arrayControler.SelectedObjects[0] as NSDictionary;
            NSMutableDictionary results = myEditController.ShowModal(val, _parentWindow);
            if (myEditController.DialogResult)
            {
                NSObject[] Objs = _arrayControler.SelectedObjects;
                _arrayControler.Remove(Objs);
                _arrayControler.Insert(results, idx);
            }
            ReCalc();
        }

        /// <summary>
        /// Amounts are stored as formatted strings, read back in the culture that formatted them; rows
        /// that do not parse add nothing. The total is kept both as a number for Total and as
        /// display text.
        /// </summary>
        private void ReCalc()
        {
            try
            {
                double tot = 0;
                for (int i = 0; i < _arrayControler.ArrangedObjects().Length; i++)
                {
                    NSDictionary dic = _arrayControler.ArrangedObjects()[i] as NSDictionary;
                    String value = (NSString)dic[AMOUNT];
                    if(double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out  double val))
                    {
                        tot += val;
                    }
                }
                _totalVal = tot;
                // For example, rows "12.5" and ".25" give 12.75, shown as "12.75". An empty list
                // gives 0, which "#.##" shows as an empty string.
                _total.StringValue = $"{tot:#.##}";
            }
            catch (Exception ex)
            {

            } 
        }

        /// <summary>
        /// List row i goes to engine row i, and a row whose amount does not parse leaves that
        /// engine row blank. The engine rows are blanked first so that rows left over from a longer
        /// earlier list are cleared.
        /// </summary>
        public void Commit()
        {
            try
            {
                taxEngine.StartTransaction();
                for (int i = 0; i < taxEngine.RowCount(tableName); i++)
                {
                    taxEngine.SetData(tableName, "Desc", i, "");
                    taxEngine.SetData(tableName, "Amount", i, 0.0);
                }
                for (int i = 0; i < _arrayControler.ArrangedObjects().Length; i++)
                {
                    NSDictionary dic = _arrayControler.ArrangedObjects()[i] as NSDictionary;
                    string desc = (NSString)dic[DESC];
                    String value = (NSString)dic[AMOUNT];
                    if (double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out double val))
                    {
                        // Descriptions are cut to their first 127 characters.
                        if (desc.Length > 127)
                            desc = desc.Substring(0, 127);
                        taxEngine.SetData(tableName, "Desc", i, desc);
                        taxEngine.SetData(tableName, "Amount", i, val);
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
            finally
            {
                // Runs in finally, so the transaction is ended even if a write throws partway
                // through.
                taxEngine.CommitTransaction();

            }
            taxEngine.RefreshTable(tableName);
        }
        /// <summary>
        /// DESC and AMOUNT are the row keys that EditAmount also reads and writes.
        /// </summary>
        internal static NSString DESC = new NSString("desc");
        internal static NSString AMOUNT = new NSString("amount");
        /// <summary>
        /// Every FromObjectsAndKeys call passes its values in this order: description, then amount.
        /// </summary>
        internal static List<NSString> Keys = new List<NSString>() { DESC, AMOUNT };
        /// <summary>
        /// Set only by ReCalc, so it reflects the list as of the last add, edit or remove.
        /// </summary>
        private double _totalVal = 0;
        public double Total { get { return _totalVal; } }
    }
}
