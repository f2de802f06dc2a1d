// Stands in for Xamarin.Mac's AppKit windows and controllers. There are no nib files: loading a nib builds the
// window (the class registered under the nib name, if it is a window) and creates every [Outlet] property from its
// declared type, then calls AwakeFromNib.
using System;
using System.Linq;
using System.Reflection;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    static class Nib
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Type Registered(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
            .FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == name);

        internal static object Create(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
                return null;
            var ctor = type.GetConstructor(Members, null, Type.EmptyTypes, null);
            if (ctor != null)
                return ctor.Invoke(null);
            ctor = type.GetConstructor(Members, null, new[] { typeof(IntPtr) }, null);
            return ctor?.Invoke(new object[] { IntPtr.Zero });
        }

        /// <summary>
        /// Creates the owner's empty outlets; views are placed in the container. Menu items get an empty submenu, as menu
        /// titles have; windows get the owner as delegate, the object their buttons send actions to.
        /// </summary>
        internal static void FillOutlets(object owner, NSView container)
        {
            for (var t = owner.GetType(); t != null && t != typeof(NSObject); t = t.BaseType)
                foreach (var p in t.GetProperties(Members | BindingFlags.DeclaredOnly))
                {
                    if (!p.IsDefined(typeof(OutletAttribute)) || p.GetSetMethod(true) == null || p.GetValue(owner) != null)
                        continue;
                    var value = Create(p.PropertyType);
                    if (value is NSMenuItem item)
                        item.Submenu = new NSMenu();
                    if (value is NSWindow window)
                        window.WeakDelegate = (NSObject)owner;
                    if (value is NSView view && container != null)
                        container.AddSubview(view);
                    p.SetValue(owner, value);
                }
        }
    }

    public class NSWindow : NSResponder
    {
        NSView contentView;
        public NSWindow() { ContentView = new NSView(); }
        public NSWindow(IntPtr handle) : base(handle) { ContentView = new NSView(); }
        public NSWindow(NSCoder coder) : base(coder) { ContentView = new NSView(); }

        public NSView ContentView
        {
            get => contentView;
            set { contentView = value; value.ownerWindow = this; }
        }

        public string Title { get; set; } = "";
        public CGRect Frame { get; private set; }
        public bool IsVisible { get; set; }
        public bool ViewsNeedDisplay { get; set; }
        public NSColor BackgroundColor { get; set; }
        public NSWindowController WindowController { get; set; }
        public NSObject WeakDelegate { get; set; }
        public void SetFrame(CGRect frameRect, bool display) => Frame = frameRect;
        public void MakeKeyAndOrderFront(NSObject sender) => IsVisible = true;
        public void OrderOut(NSObject sender) => IsVisible = false;
        public void Zoom(NSObject sender) { }
        public event EventHandler WillClose;

        public void Close()
        {
            WillClose?.Invoke(this, EventArgs.Empty);
            IsVisible = false;
        }
    }

    public class NSPanel : NSWindow
    {
        public NSPanel() { }
        public NSPanel(IntPtr handle) : base(handle) { }
        public bool FloatingPanel { get; set; }
    }

    public class NSWindowController : NSResponder
    {
        readonly string windowNibName;
        NSWindow window;

        public NSWindowController() { }
        public NSWindowController(IntPtr handle) : base(handle) { }
        public NSWindowController(NSCoder coder) : base(coder) { }
        public NSWindowController(string windowNibName) { this.windowNibName = windowNibName; }

        /// <summary>The nib loads on first use, after the subclass's constructor has run.</summary>
        public NSWindow Window
        {
            get
            {
                if (window == null && windowNibName != null)
                {
                    WindowWillLoad();
                    var type = Nib.Registered(windowNibName);
                    window = type != null && typeof(NSWindow).IsAssignableFrom(type) ? (NSWindow)Nib.Create(type) : new NSWindow();
                    window.WindowController = this;
                    Nib.FillOutlets(window, window.ContentView);
                    Nib.FillOutlets(this, window.ContentView);
                    window.AwakeFromNib();
                    AwakeFromNib();
                    WindowDidLoad();
                }
                return window;
            }
        }

        public virtual void WindowWillLoad() { }
        public virtual void WindowDidLoad() { }
    }

    public class NSViewController : NSResponder
    {
        NSView view;

        public NSViewController() { }
        public NSViewController(IntPtr handle) : base(handle) { }
        public NSViewController(NSCoder coder) : base(coder) { }
        public NSViewController(string nibNameOrNull, NSBundle nibBundleOrNull) { }

        public NSView View
        {
            get
            {
                if (view == null)
                    LoadView();
                return view;
            }
            set => view = value;
        }

        public virtual void LoadView()
        {
            view = new NSView { NextResponder = this };
            Nib.FillOutlets(this, view);
            AwakeFromNib();
        }
    }
}
