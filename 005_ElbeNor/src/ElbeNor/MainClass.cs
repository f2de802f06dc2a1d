/*
 * Prepares the process and then runs AppKit. The first phase loads a framework binary from the
 * bundle's Frameworks folder, fixes the thread culture to en-US with "." as decimal mark, no
 * grouping and two decimals, and loads the engine's messages. The second phase starts the
 * application loop. Each phase has its own catch that writes the message and stack trace to a text
 * file in the user's Personal folder, so a setup failure is logged and the app still starts.
 */
using System;
using System.Runtime.InteropServices;
using ObjCRuntime;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using AppKit;

namespace ElbeNor
{
    class MainClass
    {
        /// <summary>
        /// NSApplicationLoad from the Cocoa framework, called through P/Invoke before
        /// NSApplication.Init.
        /// </summary>
        [DllImport("/System/Library/Frameworks/Cocoa.framework/Cocoa", EntryPoint = "NSApplicationLoad")]
        static extern bool NSApplicationLoad();

        static void Main (string[] args)
        {
            try
            {
                // Walks up two parent levels from the base directory to find the folder that holds
                // Frameworks.
                DirectoryInfo d = Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).ToString());

                string spFrameworkBin = d?.ToString() + "/Frameworks/Sparkle.Framework/Sparkle";

                // Mode 0 is passed and the returned handle is not used later; the call only loads
                // the library into the process.
                IntPtr n4 = Dlfcn.dlopen(spFrameworkBin, 0);
                // With these settings 1234.5 formats with "N" as "1234.50", not "1,234.50".
                NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
                numberFormatInfo.NumberDecimalSeparator = ".";
                numberFormatInfo.NumberGroupSeparator = "";
                numberFormatInfo.NumberDecimalDigits = 2;
                CultureInfo culture = CultureInfo.CreateSpecificCulture("en-US");
                culture.NumberFormat = numberFormatInfo;
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                ZenleRex.TaxEngine.TaxEngineNLS.InitAllMessages();
            }
            catch(Exception e)
            {
                string errorMsg = e.Message + "\n\n";
                errorMsg += e.StackTrace;
                // The name joins day, hour, minute and second without padding: the 5th at 9:07:03
                // gives "ZenleRexErrorReport5973.txt".
                DateTime dt = DateTime.Now;
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                                + Path.DirectorySeparatorChar
                                + "ZenleRexErrorReport"+dt.Day.ToString()+dt.Hour.ToString()+dt.Minute.ToString()+dt.Second.ToString()+".txt";
                StreamWriter sw = File.CreateText(path);
                sw.Write(errorMsg);
                sw.Close();
            }
            try
            {
                // NSApplication.Main runs the event loop and returns only when it ends; an
                // exception escaping the loop is written as a crash report.
                NSApplicationLoad();
                NSApplication.Init ();
                NSApplication.Main (args);
            }
            catch (Exception error)
            {
                string errorMsg = error.Message + "\n\n";
                errorMsg += error.StackTrace;
                DateTime dt = DateTime.Now;
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                                + Path.DirectorySeparatorChar
                                + "ZenleRexCrashReport"+dt.Day.ToString()+dt.Hour.ToString()+dt.Minute.ToString()+dt.Second.ToString()+".txt";
                StreamWriter sw = File.CreateText(path);
                sw.Write(errorMsg);
                sw.Close();
            }
        }
    }
}
