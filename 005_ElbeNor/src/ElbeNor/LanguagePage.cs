/*
 * An empty view controller registered with the runtime, with no outlets or logic.
 */
using System;

using Foundation;
using AppKit;

namespace ElbeNor
{
	[Register ("LanguagePage")]
	public class LanguagePage : NSViewController
	{
		public LanguagePage (IntPtr handle) : base (handle)
		{
		}
		void ReleaseDesignerOutlets ()
		{
		}
	}
}
