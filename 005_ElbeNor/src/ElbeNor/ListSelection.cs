/*
 * Lets the user pick one entry from a list and stores it into the tax-engine cell given at
 * construction as table, column and row index. The list type picks the source: relation names in
 * the form language for TPS, or NAICS codes with descriptions. Init loads the entries into the
 * array controller as one-key dictionaries under "Name". OKPressed reads the selected entry back
 * and writes either its text or the code pulled out of it, while Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register("ListSelection")]
    public partial class ListSelection : NSWindowController
    {
        /// <summary>
        /// Target cell and list type, set by the constructor and read by Init and OKPressed.
        /// </summary>
        string _tableName;
        string _colName;
        /// <summary>
        /// For TPS, -1 selects the SetData overload without a row index; NAICS always passes this
        /// value as the row.
        /// </summary>
        int _index;
        ZenleRex.ListSelectionType _type;

        public ListSelection (IntPtr handle) : base (handle)
        {
        }
        private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }

        // Call to load from the XIB/NIB file
        public ListSelection (ZenleRex.ListSelectionType type, string tableName, string colName, int	index) :
        base ("ListSelection")
        {
            _tableName = tableName;
            _colName = colName;
            _index = index;
            _type = type;
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }
        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        }

        /// <summary>
        /// Empty strings are skipped, so the blank padding from NAICS_all never appears in the
        /// list.
        /// </summary>
        void AddNewCode(string code)
        {
            if (code.Length > 0)
            {
                List<NSString> tmp = new List<NSString>();
                tmp.Add(new NSString(code));
                List<NSString> keys = new List<NSString>();
                keys.Add(new NSString("Name"));
                NSMutableDictionary dic = NSMutableDictionary.FromObjectsAndKeys(tmp.ToArray(), keys.ToArray());
                this._listArrayControler.AddObject(dic);
            }
        }
        void Init()
        {
            // The controller content is emptied before the entries for this type are added.
            NSMutableArray arrCtl = (NSMutableArray)this._listArrayControler.Content;
            arrCtl.RemoveAllObjects();
            string[] strList = null;
            switch (this._type)
            {
                case ZenleRex.ListSelectionType.TPS:
                    if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.English)
                        strList = ZenleRex.ChildInfo.Relation_en;
                    else
                        strList = ZenleRex.ChildInfo.Relation_fr;
                    break;
                case ZenleRex.ListSelectionType.NAICS:
                    strList = this.NAICS_all;
                    break;
            }
            if (strList != null && strList.Length > 0)
            {
                foreach (string str in strList)
                {
                    AddNewCode(str);
                }
                // Selects the first entry so that OK has a selection without a click.
                this._listArrayControler.SelectionIndex = 0;
            }
        }
        /// <summary>
        /// Builds one "'CODE':  description" string per row of the NAICS2017 table, using DESC_FR
        /// for French and DESC_EN otherwise; code 1111 with description X becomes "'1111':  X".
        /// </summary>
        private string[] NAICS_all
        {
            get
            {
                System.Data.DataTable tbl;
                string show = "DESC_EN";
                if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.French)
                    show = "DESC_FR";
                tbl = ZenleRex.TaxEngine.TaxFormProcessor.GetNAICStable("NAICS2017");
                int num = tbl.Rows.Count;
                string[] strNAICS = new string[num];
                int i = 0;
                foreach (System.Data.DataRow row in tbl.Rows)
                {
                    if (i >= num)
                        break;
                    strNAICS[i++] = "'" + row["CODE"].ToString() + "':  " + row[show].ToString();
                }
                // Any unfilled slots become empty strings, which AddNewCode ignores.
                while (i < num)
                    strNAICS[i++] = "";
                return strNAICS;
            }
        }
        partial void CancelPressed(Foundation.NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }
        partial void OKPressed(Foundation.NSObject sender)
        {
            if (this._listArrayControler.SelectionIndexes.Count > 0)
            {
                switch (this._type)
                {
                    case ZenleRex.ListSelectionType.TPS:
                        // The TPS entry "----" is stored as an empty string.
                        string str2 = ((NSDictionary)this._listArrayControler.SelectedObjects[0])["Name"].ToString();
                        if (str2.Equals("----"))
                            str2 = "";
                        if (_index == -1)
                            ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(_tableName, _colName, str2);
                        else
                            ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(_tableName, _colName, _index, str2);
                        break;
                    case ZenleRex.ListSelectionType.NAICS:
                        // Only text that contains a colon is used: splitting on single quotes and
                        // taking element 1 gives the text between the first two quotes, so an
                        // entry holding "'1111':  X" stores "1111".
                        string NAICS = this._listArrayControler.SelectedObjects[0].ToString();
                        if (NAICS.Contains(":"))
                        {
                            string code = NAICS.Trim().Split('\'')[1];
                            ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(_tableName, _colName, _index, code);
                        }
                        break;
                }
            }
            // The sheet closes whether or not anything was selected or written.
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }
    }
}
