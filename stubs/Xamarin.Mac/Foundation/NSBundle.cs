// Stands in for Xamarin.Mac's Foundation process-level objects: the main bundle, process info and Apple events.
using System;

namespace Foundation
{
    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();
        public string BundlePath => AppDomain.CurrentDomain.BaseDirectory;
    }

    public class NSProcessInfo : NSObject
    {
        public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo();
        public string OperatingSystemVersionString => Environment.OSVersion.VersionString;
    }

    public enum AEEventClass : uint { Internet = 0x4755524c }
    public enum AEEventID : uint { GetUrl = 0x4755524c }

    public class NSAppleEventDescriptor : NSObject
    {
        public string StringValue { get; set; }
        public NSAppleEventDescriptor ParamDescriptorForKeyword(uint keyword) => this;
    }

    /// <summary>Registers handlers; no Apple events arrive here.</summary>
    public class NSAppleEventManager : NSObject
    {
        public static NSAppleEventManager SharedAppleEventManager { get; } = new NSAppleEventManager();
        public void SetEventHandler(NSObject handler, ObjCRuntime.Selector handleEventSelector, AEEventClass eventClass, AEEventID eventID) { }
    }
}
