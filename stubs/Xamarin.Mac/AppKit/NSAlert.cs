// Stands in for Xamarin.Mac's NSAlert: its window (titled with the message, its text field holding the informative
// text, then its buttons) runs through NSApplication.RunModalForWindow, so a WillRunModal handler can press a button
// with StopModalWithCode (1000 for the first button, 1001 for the second, ...).
using System;
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
    public enum NSAlertStyle : ulong { Warning, Informational, Critical }

    public class NSAlert : NSObject
    {
        readonly List<NSButton> buttons = new List<NSButton>();
        readonly NSTextField text = new NSTextField();
        public NSAlert() { Window.ContentView.AddSubview(text); }
        public string MessageText { get; set; } = "";
        public string InformativeText { get; set; } = "";
        public NSAlertStyle AlertStyle { get; set; }
        public NSWindow Window { get; } = new NSPanel();
        public NSButton[] Buttons => buttons.ToArray();

        public NSButton AddButton(string title)
        {
            var button = new NSButton { Title = title, Tag = 1000 + buttons.Count };
            buttons.Add(button);
            Window.ContentView.AddSubview(button);
            return button;
        }

        public nint RunModal()
        {
            Window.Title = MessageText;
            text.StringValue = InformativeText;
            return NSApplication.SharedApplication.RunModalForWindow(Window);
        }

        public nint RunSheetModal(NSWindow window) => RunModal();
    }
}
