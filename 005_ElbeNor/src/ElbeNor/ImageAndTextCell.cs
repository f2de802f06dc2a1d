using AppKit;
using Foundation;

namespace ElbeNor
{
    /// <summary>
    /// An outline cell that shows an icon before its text.
    /// </summary>
    [Register("ImageAndTextCell")]
    public class ImageAndTextCell : NSTextFieldCell
    {
        public NSImage Image { get; set; }
    }
}
