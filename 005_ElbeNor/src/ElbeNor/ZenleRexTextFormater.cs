using AppKit;
using Foundation;

namespace ElbeNor
{
    /// <summary>
    /// Limits what can be typed in a field: at most maxLength characters, and only those its type
    /// takes (digits; an amount with one point; the letter-digit halves of a postal code).
    /// </summary>
    [Register("ZenleRexTextFormater")]
    public class ZenleRexTextFormater : NSFormatter
    {
        private int _maxLength;
        private ZenleRexTextFormaterType _type;

        public ZenleRexTextFormater(int maxLength, ZenleRexTextFormaterType type)
        {
            _maxLength = maxLength;
            _type = type;
        }

        public override string StringFor(NSObject value)
        {
            return value == null ? "" : value.ToString();
        }

        public override bool GetObjectValue(out NSObject obj, string str, out NSString error)
        {
            obj = new NSString(str);
            error = null;
            return true;
        }

        public override bool IsPartialStringValid(string partialString, out string newString, out NSString error)
        {
            newString = null;
            error = null;
            if (partialString.Length > _maxLength)
                return false;
            for (int i = 0; i < partialString.Length; i++)
            {
                char c = partialString[i];
                switch (_type)
                {
                case ZenleRexTextFormaterType.INT_ONLY:
                    if (!char.IsDigit(c)) return false;
                    break;
                case ZenleRexTextFormaterType.AMOUNT:
                    if (!char.IsDigit(c) && !(c == '.' && partialString.IndexOf('.') == i)) return false;
                    break;
                case ZenleRexTextFormaterType.PC1:
                    // A1A
                    if (i % 2 == 0 ? !char.IsLetter(c) : !char.IsDigit(c)) return false;
                    break;
                case ZenleRexTextFormaterType.PC2:
                    // 1A1
                    if (i % 2 == 0 ? !char.IsDigit(c) : !char.IsLetter(c)) return false;
                    break;
                }
            }
            return true;
        }
    }
}
