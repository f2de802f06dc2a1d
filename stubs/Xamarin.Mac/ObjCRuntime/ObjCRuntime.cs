// Stands in for Xamarin.Mac's ObjCRuntime: selectors by name and dlopen (no native frameworks are loaded here).
using System;

namespace ObjCRuntime
{
    public class Selector
    {
        public Selector(string name) { Name = name; }
        public string Name { get; }
    }

    public static class Dlfcn
    {
        public static IntPtr dlopen(string path, int mode) => IntPtr.Zero;
    }
}
