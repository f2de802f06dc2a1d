// Stands in for Xamarin.Mac's Foundation.NSAttributedString family: the text and its attributes are kept, drawing does nothing.
using System;

namespace Foundation
{
    public class NSAttributedString : NSObject
    {
        public string Value { get; protected set; }
        public NSAttributedString(string str) { Value = str ?? ""; }

        /// <summary>Document data (HTML, RTF) is kept as its text.</summary>
        public NSAttributedString(NSData data, NSUrl baseUrl, out NSDictionary docAttributes)
        {
            Value = data.ToString();
            docAttributes = new NSDictionary();
        }

        public void DrawString(CoreGraphics.CGPoint point) { }
        public void DrawString(CoreGraphics.CGRect rect) { }
        public override string ToString() => Value;
    }

    public class NSMutableAttributedString : NSAttributedString
    {
        public NSMutableAttributedString(string str) : base(str) { }
        public void AddAttribute(NSString attributeName, NSObject value, NSRange range) { }
        public void SetString(NSAttributedString attrString) => Value = attrString.Value;
        public void Append(NSAttributedString attrString) => Value += attrString.Value;
    }
}
