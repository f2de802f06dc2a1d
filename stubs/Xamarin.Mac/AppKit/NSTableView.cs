// Stands in for Xamarin.Mac's AppKit tables, outlines, text views and array controllers: rows come from the data source, selection is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSTableColumn : NSObject
    {
        public string Identifier { get; set; }
    }

    public class NSTableView : NSControl
    {
        public NSTableView() { }
        public NSTableView(IntPtr handle) : base(handle) { }
        public event EventHandler DoubleClick;
        public virtual nint SelectedRow { get; protected set; } = -1;
        public virtual void ReloadData() { }
        public virtual void SelectRow(nint row, bool byExtendingSelection) => SelectedRow = row;
    }

    public class NSOutlineViewDataSource : NSObject
    {
        public virtual nint GetChildrenCount(NSOutlineView outlineView, NSObject item) => 0;
        public virtual NSObject GetChild(NSOutlineView outlineView, nint childIndex, NSObject ofItem) => null;
        public virtual bool ItemExpandable(NSOutlineView outlineView, NSObject item) => false;
        public virtual NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn forTableColumn, NSObject byItem) => null;
    }

    public class NSOutlineViewDelegate : NSObject
    {
        public virtual void SelectionDidChange(NSNotification notification) { }
        public virtual void ItemWillExpand(NSNotification notification) { }
        public virtual void ItemDidExpand(NSNotification notification) { }
        public virtual void ItemWillCollapse(NSNotification notification) { }
        public virtual void ItemDidCollapse(NSNotification notification) { }
        public virtual void WillDisplayCell(NSOutlineView outlineView, NSObject cell, NSTableColumn tableColumn, NSObject item) { }
    }

    /// <summary>Rows are the data source's items in display order: root items, then the children of expanded items under them.</summary>
    public class NSOutlineView : NSTableView
    {
        readonly HashSet<NSObject> expanded = new HashSet<NSObject>();
        public NSOutlineView() { }
        public NSOutlineView(IntPtr handle) : base(handle) { }
        public NSOutlineViewDataSource DataSource { get; set; }
        public NSOutlineViewDelegate Delegate { get; set; }

        List<NSObject> Rows()
        {
            var rows = new List<NSObject>();
            void Walk(NSObject parent)
            {
                for (nint i = 0; i < DataSource.GetChildrenCount(this, parent); i++)
                {
                    var child = DataSource.GetChild(this, i, parent);
                    rows.Add(child);
                    if (expanded.Contains(child))
                        Walk(child);
                }
            }
            if (DataSource != null)
                Walk(null);
            return rows;
        }

        public void ExpandItem(NSObject item)
        {
            var n = new NSNotification { Object = item };
            Delegate?.ItemWillExpand(n);
            expanded.Add(item);
            Delegate?.ItemDidExpand(n);
        }

        public NSObject ItemAtRow(nint row)
        {
            var rows = Rows();
            return row >= 0 && row < rows.Count ? rows[(int)row] : null;
        }

        public override void SelectRow(nint row, bool byExtendingSelection)
        {
            base.SelectRow(row, byExtendingSelection);
            Delegate?.SelectionDidChange(new NSNotification { Object = this });
        }
    }

    public class NSTextStorage : NSMutableAttributedString
    {
        public NSTextStorage() : base("") { }
    }

    public class NSTextView : NSText
    {
        public NSTextView() { }
                public NSTextStorage TextStorage { get; } = new NSTextStorage();
        public override string Value { get => TextStorage.Value; set => TextStorage.SetString(new NSAttributedString(value)); }
        public bool RichText { get; set; }
        public void InsertText(NSObject insertString) => TextStorage.Append(insertString as NSAttributedString ?? new NSAttributedString(insertString.ToString()));
        public void ScrollPoint(CGPoint point) { }
    }

    public class NSArrayController : NSObject
    {
        public NSArrayController() { }
        public NSArrayController(IntPtr handle) : base(handle) { }
        public NSObject Content { get; set; } = new NSMutableArray();
        NSMutableArray Items => (NSMutableArray)Content;
        public NSObject[] ArrangedObjects() => Items.ToArray();

        public nint SelectionIndex
        {
            get => SelectionIndexes.Count > 0 ? SelectionIndexes.FirstIndex : -1;
            set => SelectionIndexes = value >= 0 && value < Items.Count ? new NSIndexSet(value) : new NSIndexSet();
        }

        public NSIndexSet SelectionIndexes { get; set; } = new NSIndexSet();

        public NSObject[] SelectedObjects
        {
            get => SelectionIndexes.Indexes.Select(i => ArrangedObjects()[(int)i]).ToArray();
            set => SelectionIndexes = new NSIndexSet(value.Select(o => (nint)Items.IndexOf(o)).Where(i => i >= 0).ToArray());
        }

        public void AddObject(NSObject obj) { Items.Add(obj); SelectionIndex = Items.Count - 1; }
        public void Insert(NSObject obj, nint index) { Items.Insert((int)index, obj); SelectionIndex = index; }
        public void Remove(NSObject[] objects) { foreach (var o in objects) RemoveAt(Items.IndexOf(o)); }

        public void RemoveAt(nint index)
        {
            if (index < 0) return;
            Items.RemoveAt((int)index);
            SelectionIndex = Math.Min((int)index, (int)Items.Count - 1);
        }
    }
}
