// Stands in for Xamarin.Mac's AppKit controls and cells: each keeps its value, state and look; PerformClick raises Activated.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSControl : NSView
    {
        public NSControl() { }
        public NSControl(CGRect frameRect) : base(frameRect) { }
        public NSControl(IntPtr handle) : base(handle) { }

        public event EventHandler Activated;
        public virtual string StringValue { get; set; } = "";
        public NSAttributedString AttributedStringValue { get => new NSAttributedString(StringValue); set => StringValue = value.Value; }
        public float FloatValue { get => float.TryParse(StringValue, out var v) ? v : 0; set => StringValue = value.ToString(); }
        public virtual bool Enabled { get; set; } = true;
        public NSFont Font { get; set; }
        public NSTextAlignment Alignment { get; set; }
        public NSFormatter Formatter { get; set; }

        public virtual void PerformClick(NSObject sender) => Activated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Text fields here do not consult their formatter; subclasses keep AppKit's overridable members.</summary>
    public class NSFormatter : NSObject
    {
        public virtual string StringFor(NSObject value) => value?.ToString() ?? "";
        public virtual bool GetObjectValue(out NSObject obj, string str, out NSString error) { obj = new NSString(str); error = null; return true; }
        public virtual bool IsPartialStringValid(string partialString, out string newString, out NSString error) { newString = null; error = null; return true; }
    }

    public enum NSNumberFormatterStyle : ulong { None, Decimal, Currency, Percent }

    public class NSNumberFormatter : NSFormatter
    {
        public NSNumberFormatterStyle NumberStyle { get; set; }
        public bool AlwaysShowsDecimalSeparator { get; set; }
    }

    public class NSText : NSView
    {
        public virtual string Value { get; set; } = "";
        public void SelectAll(NSObject sender) { }
    }

    public class NSTextField : NSControl
    {
        public NSTextField() { }
        public NSTextField(CGRect frameRect) : base(frameRect) { }
        public NSTextField(IntPtr handle) : base(handle) { }

        public event EventHandler Changed;
        public event EventHandler EditingEnded;
        public event EventHandler<NSControlTextErrorEventArgs> DidFailToValidatePartialString;
        public NSColor TextColor { get; set; }
        public NSColor BackgroundColor { get; set; }
        public bool DrawsBackground { get; set; }
        public bool Bezeled { get; set; }
        public bool Bordered { get; set; }
        public bool Editable { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool AllowsEditingTextAttributes { get; set; }
        public NSLineBreakMode LineBreakMode { get; set; }
        public NSText CurrentEditor { get; private set; }

        /// <summary>The field editor finished: raises EditingEnded.</summary>
        public virtual void DidEndEditing(NSNotification notification) => EditingEnded?.Invoke(this, EventArgs.Empty);
        public void SelectText(NSObject sender) => CurrentEditor = new NSText { Value = StringValue };
        public void LockFocus() { }
    }

    public class NSControlTextErrorEventArgs : EventArgs
    {
        public string Str { get; set; }
        public string Error { get; set; }
    }

    public class NSSecureTextField : NSTextField
    {
        public NSSecureTextField() { }
        public NSSecureTextField(IntPtr handle) : base(handle) { }
    }

    public class NSCell : NSObject
    {
        public NSCell() { }
        public NSCell(string aString) { StringValue = aString; }
        public virtual string StringValue { get; set; } = "";
        public NSCellStateValue State { get; set; }
        public nint Tag { get; set; }
        public NSFont Font { get; set; }
        public NSTextAlignment Alignment { get; set; }
    }

    public class NSActionCell : NSCell
    {
        public NSActionCell() { }
        public NSActionCell(string aString) : base(aString) { }
        public event EventHandler Activated;
        public void PerformClick(NSObject sender) => Activated?.Invoke(this, EventArgs.Empty);
    }

    public class NSTextFieldCell : NSActionCell
    {
        public NSTextFieldCell() { }
        public NSTextFieldCell(string aString) : base(aString) { }
        public NSColor TextColor { get; set; }
        public bool Bordered { get; set; }
        public bool Editable { get; set; }
        public bool DrawsBackground { get; set; }
    }

    public class NSButtonCell : NSActionCell
    {
        public string Title { get => StringValue; set => StringValue = value; }
    }

    public class NSButton : NSControl
    {
        public NSButton() { }
        public NSButton(CGRect frameRect) : base(frameRect) { }
        public NSButton(IntPtr handle) : base(handle) { }

        NSButtonType buttonType;
        readonly NSButtonCell cell = new NSButtonCell();
        public void SetButtonType(NSButtonType aType) => buttonType = aType;
        public string Title { get => StringValue; set => StringValue = value; }
        public NSAttributedString AttributedTitle { get; set; }
        public NSCellStateValue State { get => cell.State; set => cell.State = value; }
        public NSBezelStyle BezelStyle { get; set; }
        public NSImage Image { get; set; }
        public NSCellImagePosition ImagePosition { get; set; }
        public bool Bordered { get; set; } = true;
        public NSCell SelectedCell => cell;

        /// <summary>Bindings are not kept.</summary>
        public void Bind(NSString binding, NSObject observable, string keyPath, NSDictionary options) { }

        /// <summary>Switch, radio and on/off buttons change state before the action runs, as a click does.</summary>
        public override void PerformClick(NSObject sender)
        {
            if (buttonType == NSButtonType.Switch || buttonType == NSButtonType.PushOnPushOff || buttonType == NSButtonType.OnOff)
                State = State == NSCellStateValue.On ? NSCellStateValue.Off : NSCellStateValue.On;
            else if (buttonType == NSButtonType.Radio)
                State = NSCellStateValue.On;
            base.PerformClick(sender);
        }
    }

    public class NSMatrix : NSControl
    {
        readonly List<NSCell> cells = new List<NSCell>();
        public NSMatrix() { }
        public NSMatrix(IntPtr handle) : base(handle) { }
        public NSMatrix(CGRect frameRect, NSMatrixMode mode, NSCell prototype, nint rows, nint columns) : base(frameRect)
        {
            for (long i = 0; i < (long)rows * columns; i++)
                cells.Add(prototype is NSTextFieldCell ? new NSTextFieldCell(prototype.StringValue) : new NSCell(prototype.StringValue));
        }

        public event EventHandler DoubleClick;
        public NSCell[] Cells => cells.ToArray();
        public NSCell SelectedCell { get; set; }
        public CGSize CellSize { get; set; }
        public NSColor CellBackgroundColor { get; set; }
        public bool DrawsBackground { get; set; }
        public bool DrawsCellBackground { get; set; }
    }

    public class NSColorWell : NSControl
    {
        public NSColor Color { get; set; } = NSColor.White;
    }

    public class NSDatePicker : NSControl
    {
        public NSDate DateValue { get; set; }
        public NSDate MinDate { get; set; }
        public NSDate MaxDate { get; set; }
    }

    public class NSPopUpButton : NSButton
    {
        readonly List<NSMenuItem> items = new List<NSMenuItem>();
        public NSPopUpButton() { }
        public NSPopUpButton(IntPtr handle) : base(handle) { }

        public nint IndexOfSelectedItem { get; private set; } = -1;
        public NSMenuItem SelectedItem => IndexOfSelectedItem >= 0 ? items[(int)IndexOfSelectedItem] : null;
        public new string Title => SelectedItem?.Title ?? "";

        public void AddItem(string title)
        {
            items.Add(new NSMenuItem(title));
            if (IndexOfSelectedItem < 0) IndexOfSelectedItem = 0;
        }

        public void AddItems(string[] itemTitles) { foreach (var t in itemTitles) AddItem(t); }
        public void RemoveAllItems() { items.Clear(); IndexOfSelectedItem = -1; }
        public nint IndexOfItem(string title) => items.FindIndex(i => i.Title == title);
        public void SelectItem(nint index) => IndexOfSelectedItem = index;
        public void SelectItem(string title) => IndexOfSelectedItem = IndexOfItem(title);
    }
}
