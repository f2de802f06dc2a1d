// Stands in for Xamarin.Mac's AppKit drawing objects: colours, fonts, images, shadows, paragraph styles and the graphics context.
using System;
using System.IO;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSColorSpace : NSObject
    {
        public CGColorSpace ColorSpace { get; } = CGColorSpace.CreateDeviceRGB();
    }

    public class NSColor : NSObject
    {
        readonly nfloat[] components;
        NSColor(nfloat r, nfloat g, nfloat b, nfloat a) { components = new[] { r, g, b, a }; }

        public static NSColor FromCalibratedRgba(nfloat red, nfloat green, nfloat blue, nfloat alpha) => new NSColor(red, green, blue, alpha);
        public static NSColor FromDeviceRgba(nfloat red, nfloat green, nfloat blue, nfloat alpha) => new NSColor(red, green, blue, alpha);
        public static NSColor Black => new NSColor(0, 0, 0, 1);
        public static NSColor White => new NSColor(1, 1, 1, 1);
        public static NSColor Gray => new NSColor(0.5f, 0.5f, 0.5f, 1);
        public static NSColor DarkGray => new NSColor(1 / 3f, 1 / 3f, 1 / 3f, 1);
        public static NSColor LightGray => new NSColor(2 / 3f, 2 / 3f, 2 / 3f, 1);
        public static NSColor Red => new NSColor(1, 0, 0, 1);
        public static NSColor Green => new NSColor(0, 1, 0, 1);
        public static NSColor Blue => new NSColor(0, 0, 1, 1);
        public static NSColor Yellow => new NSColor(1, 1, 0, 1);

        public nint ComponentCount => components.Length;
        public NSColorSpace ColorSpace { get; } = new NSColorSpace();
        public void GetComponents(out nfloat[] components) => components = (nfloat[])this.components.Clone();
        public CGColor CGColor => new CGColor(ColorSpace.ColorSpace, components);
        public void Set() { }
    }

    [Flags]
    public enum NSFontTraitMask : ulong
    {
        Italic = 1, Bold = 2, Unbold = 4, NonStandardCharacterSet = 8, Narrow = 16, Expanded = 32, Condensed = 64,
        SmallCaps = 128, Poster = 256, Compressed = 512, FixedPitch = 1024, Unitalic = 1 << 24
    }

    public class NSFont : NSObject
    {
        public string FamilyName { get; }
        public NSFontTraitMask Traits { get; }
        public nfloat PointSize { get; }
        internal NSFont(string family, NSFontTraitMask traits, nfloat size) { FamilyName = family; Traits = traits; PointSize = size; }
    }

    public class NSFontManager : NSObject
    {
        public static NSFontManager SharedFontManager { get; } = new NSFontManager();
        public NSFont FontWithFamily(string family, NSFontTraitMask traits, nint weight, nfloat size) => new NSFont(family, traits, size);
    }

    /// <summary>An image keeps its size only; a missing stream gives a blank image.</summary>
    public class NSImage : NSObject
    {
        public static NSImage FromStream(Stream stream) => new NSImage();
        public CGSize Size { get; set; }
        public CGImage CGImage { get; } = new CGImage();
    }

    public class NSShadow : NSObject
    {
        public CGSize ShadowOffset { get; set; }
        public NSColor ShadowColor { get; set; }
        public nfloat ShadowBlurRadius { get; set; }
        public void Set() { }
    }

    public class NSParagraphStyle : NSObject
    {
        public static NSParagraphStyle DefaultParagraphStyle => new NSParagraphStyle();
        public NSTextAlignment Alignment { get; set; } = NSTextAlignment.Natural;
    }

    public class NSMutableParagraphStyle : NSParagraphStyle
    {
        public void SetParagraphStyle(NSParagraphStyle other) => Alignment = other.Alignment;
    }

    public static class NSStringAttributeKey
    {
        public static NSString Font { get; } = new NSString("NSFont");
        public static NSString ForegroundColor { get; } = new NSString("NSColor");
        public static NSString ParagraphStyle { get; } = new NSString("NSParagraphStyle");
        public static NSString KerningAdjustment { get; } = new NSString("NSKern");
        public static NSString UnderlineStyle { get; } = new NSString("NSUnderline");
        public static NSString Link { get; } = new NSString("NSLink");
    }

    /// <summary>The current context draws to the screen, except while NSPrintOperation runs a print.</summary>
    public class NSGraphicsContext : NSObject
    {
        static readonly NSGraphicsContext screen = new NSGraphicsContext(true);
        internal NSGraphicsContext(bool toScreen) { IsDrawingToScreen = toScreen; }
        public static NSGraphicsContext CurrentContext { get; internal set; } = screen;
        internal static void Reset() => CurrentContext = screen;
        public bool IsDrawingToScreen { get; }
        public CGContext GraphicsPort { get; } = new CGContext();
        public static void GlobalSaveGraphicsState() { }
        public static void GlobalRestoreGraphicsState() { }
    }

    public class NSCursor : NSObject
    {
        public static NSCursor PointingHandCursor { get; } = new NSCursor();
    }
}
