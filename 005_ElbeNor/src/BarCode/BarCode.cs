using Foundation;
using AppKit;
using CoreGraphics;


namespace BarCode
{
}
