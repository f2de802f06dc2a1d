// Stands in for Xamarin.Mac's AppKit application object, menus, screens and file panels. There is no event loop:
// Main creates the delegate registered as "AppDelegate", fills its outlets and calls DidFinishLaunching; a modal
// loop returns when StopModal is called (from a WillRunModal handler or earlier) or at once.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public enum NSApplicationTerminateReply : ulong { Cancel, Now, Later }

    public class NSApplicationDelegate : NSObject
    {
        public virtual void DidFinishLaunching(NSNotification notification) { }
        public virtual NSApplicationTerminateReply ApplicationShouldTerminate(NSApplication sender) => NSApplicationTerminateReply.Now;
        public virtual bool OpenFile(NSApplication sender, string filename) => false;
        public virtual void OpenFiles(NSApplication sender, string[] filenames) { }
    }

    public class NSApplication : NSResponder
    {
        public static NSApplication SharedApplication { get; } = new NSApplication();
        const int ModalResponseStop = -1000, ModalResponseAbort = -1001;
        nint? stopCode;

        public static void Init() { }

        public static void Main(string[] args)
        {
            var app = SharedApplication;
            app.WeakDelegate = (NSObject)Nib.Create(Nib.Registered("AppDelegate"));
            Nib.FillOutlets(app.WeakDelegate, null);
            app.WeakDelegate.AwakeFromNib();
            (app.WeakDelegate as NSApplicationDelegate)?.DidFinishLaunching(new NSNotification { Object = app });
        }

        public NSObject WeakDelegate { get; set; }
        public NSApplicationDelegate Delegate { get => WeakDelegate as NSApplicationDelegate; set => WeakDelegate = value; }
        public NSMenu MainMenu { get; set; } = new NSMenu();

        /// <summary>Stand-in hook: runs when a modal loop starts, so a caller can act on the window and stop the loop.</summary>
        public event Action<NSWindow> WillRunModal;

        public nint RunModalForWindow(NSWindow theWindow)
        {
            theWindow.MakeKeyAndOrderFront(this);
            WillRunModal?.Invoke(theWindow);
            var code = stopCode ?? ModalResponseAbort;
            stopCode = null;
            return code;
        }

        public void StopModal() => StopModalWithCode(ModalResponseStop);
        public void StopModalWithCode(nint returnCode) => stopCode = returnCode;
        public void BeginSheet(NSWindow sheet, NSWindow docWindow) => sheet.MakeKeyAndOrderFront(this);
        public void EndSheet(NSWindow sheet) { }
        public void EndSheet(NSWindow sheet, nint returnCode) { }
        public void Stop(NSObject sender) { }
        public void Terminate(NSObject sender) => Delegate?.ApplicationShouldTerminate(this);
    }

    public class NSMenuItem : NSObject
    {
        public NSMenuItem() { }
        public NSMenuItem(string title) { Title = title; }
        public event EventHandler Activated;
        public string Title { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public nint Tag { get; set; }
        public NSMenu Submenu { get; set; }
        public void PerformClick() => Activated?.Invoke(this, EventArgs.Empty);
    }

    public class NSMenu : NSObject
    {
        readonly List<NSMenuItem> items = new List<NSMenuItem>();
        public NSMenu() { }
        public NSMenu(IntPtr handle) : base(handle) { }
        public bool AutoEnablesItems { get; set; } = true;
        public nint Count => items.Count;
        public void AddItem(NSMenuItem newItem) => items.Add(newItem);
        public void RemoveItemAt(nint index) => items.RemoveAt((int)index);
        public void RemoveAllItems() => items.Clear();
        public NSMenuItem ItemWithTitle(string title) => items.Find(i => i.Title == title);
    }

    public class NSScreen : NSObject
    {
        public static NSScreen MainScreen { get; } = new NSScreen();
        public CGRect Frame { get; } = new CGRect(0, 0, 1440, 900);
        public NSDictionary DeviceDescription => NSDictionary.FromObjectsAndKeys(
            new NSObject[] { new NSValue { CGSizeValue = Frame.Size }, new NSValue { PointerValue = new IntPtr(1) } },
            new NSObject[] { new NSString("NSDeviceSize"), new NSString("NSScreenNumber") });
    }

    public enum NSFileHandlingPanelButton : long { Cancel = 0, OK = 1 }

    /// <summary>The chosen file is DirectoryUrl + NameFieldStringValue; a WillRunModal handler sets them and stops the loop with code 1 (OK).</summary>
    public class NSSavePanel : NSPanel
    {
        public static NSSavePanel SavePanel => new NSSavePanel();
        public string[] AllowedFileTypes { get; set; }
        public NSUrl DirectoryUrl { get; set; }
        public string NameFieldStringValue { get; set; } = "";
        public bool CanHide { get; set; }
        public bool HidesOnDeactivate { get; set; }
        public NSUrl Url => new NSUrl(System.IO.Path.Combine(DirectoryUrl?.Path ?? "", NameFieldStringValue));

        public nint RunModal()
        {
            var code = NSApplication.SharedApplication.RunModalForWindow(this);
            return code == (nint)(long)NSFileHandlingPanelButton.OK ? code : (nint)(long)NSFileHandlingPanelButton.Cancel;
        }
    }

    public class NSOpenPanel : NSSavePanel
    {
        public static NSOpenPanel OpenPanel => new NSOpenPanel();
        public bool AllowsMultipleSelection { get; set; }
    }
}
