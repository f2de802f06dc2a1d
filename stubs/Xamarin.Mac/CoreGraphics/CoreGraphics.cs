// Stands in for Xamarin.Mac's CoreGraphics: geometry structs, colours, and a drawing context that keeps no pixels, only stroked lines.
using System;
using System.Collections.Generic;

namespace CoreGraphics
{
    public struct CGPoint
    {
        public nfloat X, Y;
        public CGPoint(nfloat x, nfloat y) { X = x; Y = y; }
        public CGPoint(double x, double y) { X = (nfloat)x; Y = (nfloat)y; }
        public static readonly CGPoint Empty;
    }

    public struct CGSize
    {
        public nfloat Width, Height;
        public CGSize(nfloat width, nfloat height) { Width = width; Height = height; }
        public CGSize(double width, double height) { Width = (nfloat)width; Height = (nfloat)height; }
    }

    public struct CGRect
    {
        public CGPoint Location;
        public CGSize Size;
        public CGRect(CGPoint location, CGSize size) { Location = location; Size = size; }
        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) : this(new CGPoint(x, y), new CGSize(width, height)) { }
        public CGRect(double x, double y, double width, double height) : this(new CGPoint(x, y), new CGSize(width, height)) { }
        public nfloat X { get => Location.X; set => Location.X = value; }
        public nfloat Y { get => Location.Y; set => Location.Y = value; }
        public nfloat Width { get => Size.Width; set => Size.Width = value; }
        public nfloat Height { get => Size.Height; set => Size.Height = value; }
    }

    public struct CGAffineTransform
    {
        public nfloat xx, yx, xy, yy, x0, y0;
        public static CGAffineTransform MakeIdentity() => new CGAffineTransform { xx = 1, yy = 1 };
    }

    public class CGColorSpace : IDisposable
    {
        public static CGColorSpace CreateDeviceRGB() => new CGColorSpace();
        public void Dispose() { }
    }

    public class CGColor : IDisposable
    {
        public CGColorSpace ColorSpace { get; }
        public nfloat[] Components { get; }
        public CGColor(CGColorSpace colorspace, nfloat[] components) { ColorSpace = colorspace; Components = components; }
        public void Dispose() { }
    }

    public class CGImage : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>Accepts every drawing call and renders nothing; it keeps each stroked path's lines, in device points.</summary>
    public class CGContext : IDisposable
    {
        readonly List<CGPoint[]> path = new List<CGPoint[]>();
        public List<CGPoint[][]> Strokes { get; } = new List<CGPoint[][]>();
        public CGAffineTransform TextMatrix { get; set; }
        public void SaveState() { }
        public void RestoreState() { }
        public void RotateCTM(nfloat angle) { }
        public void BeginPath() => path.Clear();
        public void AddLines(CGPoint[] points) => path.Add(points);
        public void AddRect(CGRect rect) { }
        public void StrokePath() { Strokes.Add(path.ToArray()); path.Clear(); }
        public void FillRect(CGRect rect) { }
        public void SetLineWidth(nfloat w) { }
        public void SetFillColor(CGColor color) { }
        public void SetStrokeColor(CGColor color) { }
        public void DrawImage(CGRect rect, CGImage image) { }
        public void Dispose() { }
    }
}
