/*
 * Provides the common data of text form fields, namely font, style flags, position and size, input
 * limits and name, and packs them into a stream through a TaxFormWriterReader. Read restores every
 * field and then calls the abstract InitComp, so subclasses build their native control only once
 * all values are loaded. Draw, Print and PrintToPdf here only apply the language filter and leave
 * rendering to subclasses, which can shift output through the virtual offset properties. Two
 * static helpers validate input: a mod-10 check-digit test on an integer and a per-keystroke check
 * of a date typed one character at a time.
 */
using System;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	public abstract class TaxFormBaseText : TaxFormWinFormComponent
	{
        /// <summary>
        /// The justification values 2, 3 and 4 all fit in the bits below 8, so IS_BOLD never
        /// collides with them in TextAttr1.
        /// </summary>
        public const  int LEFT_JUSTIFIED = 2;
        public const  int MIDL_JUSTIFIED = 3;
        public const  int RIGH_JUSTIFIED = 4;
        protected const  int IS_BOLD = 8;

        protected bool isBold;
        protected bool isItalic;
        protected int size;
        protected int height;
        protected int width;
        protected STPoint origin;
        protected bool digitsOnly;
        protected bool digitsOnlyShowZero;
        protected bool _isDoubleShowZero;
        protected bool charsOnly;
        protected bool internalChgn;
        protected int justification;
        protected bool _isDouble;
        protected bool _isDouble2;
        protected bool _isDollar;
        protected bool _insideCtrl;
        protected int _valLanguage;
        protected bool _isLanguageAware;
        protected string fontFamilyName;
        protected int maxLength;
        protected string name;

        protected static int defaultSize = 13;
        /// <summary>
        /// These flags live in the separate TextAttr2 word, so their values may repeat those used
        /// in TextAttr1.
        /// </summary>
        protected static int IS_ITALIC = 1;
        protected static int IS_LANG_AWARE = 2;

        /// <summary>
        /// Called at the end of Read, after base.Read, so an implementation sees every field
        /// already restored.
        /// </summary>
        protected abstract void InitComp();

        public bool IsBold {
            get { return isBold;}
            set { isBold = value; }
        }

        /// <summary>
        /// Print boldness is true exactly when IsT1KFS is false; subclasses may override it.
        /// </summary>
        protected virtual bool PrtBold
        {
            get { 
                if (!IsT1KFS) 
                    return true; 
                else
                    return false;
            }
        }

        public override String ToString()
        {
            return "TaxFormText";
        }

        /// <summary>
        /// attr1 carries the bold flag, in a bit above the justification values, together with the
        /// justification value, and attr2 the italic and language-aware flags. Fields go out in the
        /// order Read takes them back.
        /// </summary>
        public override void Write(TaxFormWriterReader outFile)
        {
            int atr1 = 0;
            int atr2 = 0;

            if (isBold)
                atr1 |= IS_BOLD;
            // Justification is merged in unchanged, so bold text with justification 3 gives attr1
            // = 8 | 3 = 11.
            atr1 |= justification;
            if (isItalic)
                atr2 |= IS_ITALIC;
            if (_isLanguageAware)
                atr2 |= IS_LANG_AWARE;
            
            outFile.Write("FontFamily", fontFamilyName);
            outFile.Write("TextAttr1", atr1);
            outFile.Write("TextAttr2", atr2);
            outFile.Write("Location", origin);
            outFile.Write("MaxLength", maxLength);
            outFile.Write("Name", name);
            outFile.Write("Width", width);
            outFile.Write("Height", height);
            outFile.Write("FontSize", size);
            base.Write(outFile);
        }

        public override void Read(TaxFormWriterReader inFile)
        {
            fontFamilyName = inFile.ReadString("FontFamily");
            // Bold is taken from attr1's IS_BOLD bit, and justification keeps the rest of the word.
            justification = inFile.ReadInt("TextAttr1");
            isBold = ((justification & IS_BOLD) == IS_BOLD);
            // Clearing the bold bit turns a stored 11 back into justification 3.
            justification &= ~IS_BOLD;
            int atr2 = inFile.ReadInt("TextAttr2");
            isItalic = ((atr2 & IS_ITALIC) == IS_ITALIC);
            _isLanguageAware = ((atr2 & IS_LANG_AWARE) == IS_LANG_AWARE);
            origin = inFile.ReadPoint("Location");
            maxLength = inFile.ReadInt("MaxLength");
            name = inFile.ReadString("Name");
            width = inFile.ReadInt("Width");
            height = inFile.ReadInt("Height");
            size = inFile.ReadInt("FontSize");
            base.Read(inFile);
            // InitComp runs last so the control is built from the restored position, size and
            // font.
            InitComp();
        }

        /// <summary>
        /// The box extends width and height from origin, so origin is treated as the corner with
        /// the smallest coordinates.
        /// </summary>
        public override void Bbox(ref STPoint pt1, ref STPoint pt2)
        {
            pt1 = new STPoint(origin.X, origin.Y);
            pt2 = new STPoint(pt1.X + width, pt1.Y + height);
        }

        public bool DigitsOnly
        {
            get {return digitsOnly;}
            set{ digitsOnly = value;}
        }

        public bool IsLangAware
        {
            get { return _isLanguageAware; }
            set { _isLanguageAware = value; }
        }

        public bool CharsOnly
        {
            get {return charsOnly;}
            set{ charsOnly = value;}
        }

        public int Size
        {
            get {return size;}
        }

        public int MaxLength
        {
            get {return maxLength;}
            set{ maxLength = value;}
        }

        public override bool Within(STPoint pt1, STPoint pt2)
        {
            // Only origin is tested against the inclusive box, so a field is selected when its
            // origin lies inside, whatever its size.
            return origin.X >= pt1.X && origin.X <= pt2.X && origin.Y >= pt1.Y && origin.Y <= pt2.Y;
        }

        public override string ComponentName
        {
            get {return name;}
            set { name = value; }
        }

        public override TaxFormComponent Clone(STPointF pt1)
        {
            return this;
        }

        public override void Draw(TaxFormDrawContext ctx)
        {
            if (FormLanguage != TaxFormLanguage.ubth
                && FormLanguage != ctx.drawLg)
                return;
        }

        /// <summary>
        /// These offsets default to zero; subclasses override them to shift printed or PDF output.
        /// </summary>
        protected virtual int PRT_X_OFF { get { return 0; } }
        protected virtual int PRT_Y_OFF { get { return 0; } }

        protected virtual int PDF_X_OFF { get { return 0; } }
        protected virtual int PDF_Y_OFF { get { return 0; } }

        public override void Print(TaxFormDrawContext ctx, int xoff, int yoff)
        {
            if (FormLanguage != TaxFormLanguage.ubth
                && FormLanguage != ctx.drawLg)
                return;
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int xoff, int yoff)
        {
            if (FormLanguage != TaxFormLanguage.ubth && FormLanguage != ctx.drawLg)
                return;
        }

        /// <summary>
        /// Treats the last decimal digit of val as a check digit for the others. Weights run
        /// leftwards from it as 0, 2, 1, 2, 1 and so on, each product is written out as text and
        /// all resulting digits are summed, so a product of 14 counts as 1 + 4. The expected digit
        /// is 10 minus the sum modulo 10, with a sum divisible by 10 giving 0. For val 18: weight 2
        /// on the 1, product 2, sum 2, expected 8, which matches, so true. A negative val passes
        /// "-" to Convert.ToInt32, which throws a FormatException.
        /// </summary>
        public static bool CheckMod10(int val)
        {
            int j, n, i;
            String myNum;
            i = 0;
            n = 0;

            myNum = Convert.ToString(val);
            n = myNum.Length;
            int[] myArray = new int[n];
            int[] myWeightedArray = new int[n];
            int[] aa = new int[n];
            for (i = 0; i < n; i++)
                myArray[i] = Convert.ToInt32(myNum.Substring(i, 1));

            i = n - 1;
            j = 0;
            for (; i >= 0; i--)
                myWeightedArray[i] = (j++ % 2) + 1;

            myWeightedArray[n - 1] = 0;
            for (i = 0; i < n - 1; i++)
                aa[i] = myArray[i] * myWeightedArray[i];

            String string2 = "";
            for (i = 0; i < n - 1; i++)
                string2 += Convert.ToString(aa[i]);

            int[] ab = new int[string2.Length];
            for (i = 0; i < string2.Length; i++)
                ab[i] = Convert.ToInt32(string2.Substring(i, 1));

            int sum = 0;
            for (i = 0; i < string2.Length; i++)
                sum += ab[i];

            int bb = 10 - (sum % 10 != 0 ? sum % 10 : 10);

            return bb == myArray[n - 1];
        }

        /// <summary>
        /// Decides whether typing cc at position pos keeps text of the form yyyy?mm?dd plausible;
        /// positions 4 and 7 are not checked. The year must begin 19 or 20, the month tens digit
        /// must be 0 or 1 with units up to 2 after a 1, and the day tens digit may be at most 3
        /// with units up to 1 after a 3. len is pos when a character already sits at pos, otherwise
        /// -1.
        /// </summary>
        internal static bool IsValidDate(String txtIn, int pos, char cc)
        {
            char[] txtArr = txtIn.ToCharArray();
            int len = -1;
            if (txtArr.Length > pos)
                len = pos;
            switch (pos) {
                case 0:
                    // The first digit of an empty text must be 1 or 2; when a second digit already
                    // exists, the first must agree with it, 1 before 9 and 2 before 0.
                    if (txtArr.Length == 0 && (cc != '1' && cc != '2'))
                        return false;
                    else if (txtArr.Length > 1 && ((txtArr [1] == '9' && cc != '1') || (txtArr[1] == '0' && cc != '2')))
                        return false; 
                    break;
                case 1:
                    // The second digit must complete either 19 or 20.
                    if ((txtArr[0] == '1' && cc != '9') || (txtArr[0] == '2' && cc != '0'))
                        return false;
                    break;
                // After 20, any third digit is taken.
                case 2:
                    if (txtArr[1] == '0' && cc > '9')
                        return false;
                    break;
                case 3:
                    if (txtArr[2] == '0' && cc > '9')
                        return false;
                    break;
                case 5:
                    if (cc != '1' && cc != '0')
                        return false;
                    if (len > 0 && cc == '1' && txtArr[len] > '2')
                        return false;
                    break;
                case 6:
                    if (txtArr[5] == '1' && cc > '2')
                        return false;
                    break;
                case 8:
                    // A day tens digit above 3 is refused outright.
                    if (cc > '3')
                        return false;
                    if (cc == '3' && len > 0 && txtArr[len] > '1')
                        return false;
                    break;
                case 9:
                    if (txtArr[8] == '3' && cc > '1')
                        return false;
                    break;
            }
            return true;
        }

        public override bool SupportsTab
        {
            get { return true; }
        }

        protected override STPoint StartPoint
        {
            get { return origin; }
        }

	}
}
