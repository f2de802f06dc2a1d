/*
 * Puts a native AppKit button on a tax form page that, when clicked, jumps to the form named by
 * LinkedForm. InitComp creates the NSButton from the stored origin and size; the size and move
 * methods only change those fields, and Draw later converts them to view coordinates, picks the
 * English or French caption and restyles the title. A button linked to "TSLIP" gets an embedded
 * bitmap and a larger bold caption. Print and PrintToPdf draw nothing.
 */
using System;
using System.Reflection;
using ZenleRex.TaxEngine;

using AppKit;
using CoreGraphics;
using Foundation;

namespace ZenleRex.Graphics
{
    public class TaxFormButton : TaxFormBaseButton
    {
        static String assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

        NSButton buttonForm;
        bool _isTslip;
        float currentHeight;

        public TaxFormButton()
        {
        }

        /// <summary>
        /// Width and height are absolute differences, so the two corners may be given in either
        /// order; origin is always p1.
        /// </summary>
        public TaxFormButton(STPoint p1, STPoint p2, String nme, String EnText, String FrText)
        {
            origin = p1;
            width = Math.Abs(p2.X - p1.X);
            englishText = EnText;
            francaisText = FrText;
            componentName = nme;
            height = Math.Abs(p2.Y - p1.Y);
            InitComp();
        }

        public TaxFormButton(STPoint p1, String nme, String EnText, String FrText, int height, int width)
        {
            origin = p1;
            this.width = width;
            this.height = height;
            englishText = EnText;
            francaisText = FrText;
            componentName = nme;
            InitComp();
        }

        /// <summary>
        /// Produces a new "Clear"/"Effacer" button 175 units to the right, 22 high and 70 wide,
        /// named after this one with "2" appended.
        /// </summary>
        public override TaxFormComponent Clone(STPointF pt1)
        {
            return new TaxFormButton(new STPoint(origin.X+175, origin.Y), componentName + "2", "Clear", "Effacer", 22, 70);
        }

        protected override void InitComp()
        {
            CGRect rrct = new CGRect(origin.X, origin.Y, width, height);
            buttonForm = new NSButton(rrct);
            buttonForm.Title = englishText;
            buttonForm.SetButtonType(NSButtonType.MomentaryLightButton);
            buttonForm.BezelStyle = NSBezelStyle.RegularSquare;
            // LinkedForm is dereferenced here, so it must be non-null before InitComp runs.
            _isTslip = LinkedForm.Equals("TSLIP");
            if (_isTslip) {
                buttonForm.BezelStyle = NSBezelStyle.RegularSquare;
                buttonForm.Image = background;
            }
            // LinkedForm is read at click time, so a later change to it redirects navigation; an
            // empty name makes the click do nothing.
            buttonForm.Activated += delegate {
                if (LinkedForm.Length > 0) {
                    CurrentTaxEngineMgr.GotoForm(this, LinkedForm);
                }
            };
        }

        /// <summary>
        /// Each access loads the embedded bitmap resource again and sizes it to 100 by 100 points.
        /// </summary>
        static NSImage background
        {
            get {
            var img = NSImage.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream
                    (assemblyName + ".Raster.NoCheckCl.bmp"));
            img.Size = new CGSize(100f, 100f);
            return img;
            }
        }

        /// <summary>
        /// InitComp gives the copy its own NSButton rather than sharing this one's.
        /// </summary>
        public override TaxFormComponent Clone()
        {
            TaxFormButton rr = new TaxFormButton();
            rr.origin = new STPoint(origin.X, origin.Y);
            rr.width = width;
            rr.height = height;
            rr.FunctionName = FunctionName;
            rr.englishText = englishText;
            rr.francaisText = francaisText;
            rr.LinkedForm = LinkedForm;
            rr.InitComp();
            return rr;
        }

        public String Title
        {
            // Needs InitComp to have run, since it writes to buttonForm, and restyles the title at
            // the current font size.
            set {
                englishText = value;
                buttonForm.Title = englishText;
                SetButtonAttr();
            }
        }

        void SetButtonAttr()
        {
            NSMutableAttributedString title = new NSMutableAttributedString(buttonForm.Title);
            NSRange r = new NSRange(0, buttonForm.Title.Length);
            var fontMgr = NSFontManager.SharedFontManager;
            // Font size comes from currentHeight, which Draw sets; before the first Draw it is 0.
            var fnt = fontMgr.FontWithFamily("Arial", _isTslip ? NSFontTraitMask.Bold : NSFontTraitMask.Unbold, 2, currentHeight);
            title.AddAttribute(NSStringAttributeKey.Font, fnt, r);
            title.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Blue, r);
            NSMutableParagraphStyle titleStyle = new NSMutableParagraphStyle();
            titleStyle.Alignment = NSTextAlignment.Center;
            title.AddAttribute(NSStringAttributeKey.ParagraphStyle, titleStyle, r);
            buttonForm.AttributedTitle = title;
        }

        public override void Dispose()
        {
        }

        public override String ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        public override Object WinForm
        {
            get { return buttonForm; }
        }

        /// <summary>
        /// Size and position edits change only the stored fields; the native frame catches up on
        /// the next Draw.
        /// </summary>
        public override void PlusWidth()
        {
            ++width;
        }

        public override void MinusWidth()
        {
            --width;
        }

        public override void PlusHeight()
        {
            ++height;
        }

        public override void MinusHeight()
        {
            --height;
        }

        public override void PlusX(float dlt)
        {
            origin = new STPoint(origin.X + (int)dlt, origin.Y);
        }

        public override void MinusX(Single dlt)
        {
            origin = new STPoint(origin.X - (int)dlt, origin.Y);
        }

        public override void PlusY(Single dlt)
        {
            origin = new STPoint(origin.X, origin.Y + (int)dlt);
        }

        public override void MinusY(Single dlt)
        {
            origin = new STPoint(origin.X, origin.Y - (int)dlt);
        }

        public override int DistanceTo(STPoint pt)
        {
            // Distance is measured from origin alone and truncated to int.
            int x = origin.X;
            int y = origin.Y;
            return (int)Math.Sqrt((pt.X - x) * (pt.X - x) + (pt.Y - y) * (pt.Y - y));
        }

        public override void Draw(TaxFormDrawContext ctx)
        {
            if (FormLanguage != TaxFormLanguage.ubth
                && FormLanguage != ctx.drawLg)
                return;

            // The cast throws InvalidCastException for any other context type.
            TaxFormMacDrawContext drwCtx = (TaxFormMacDrawContext)ctx;
            // AppKit's y axis runs upward, so the form's top-edge y becomes a bottom-edge view y:
            // with WorldHeight 1000, origin.Y 100 and height 22 the frame starts at 878 times
            // yScale.
            CGPoint pt = new CGPoint(origin.X * ctx.xScale, (drwCtx.WorldHeight - origin.Y - height) * ctx.yScale);
            buttonForm.SetFrameOrigin(pt);
            buttonForm.SetFrameSize(new CGSize((int)(width * drwCtx.xScale), (int)(height * drwCtx.yScale)));
            // Any language other than eng shows the French caption.
            if (drwCtx.drawLg == TaxFormLanguage.eng)
                buttonForm.Title = englishText;
            else
                buttonForm.Title = francaisText;

            // Caption size is half the scaled height, so a height of 22 at yScale 1 gives 11
            // points, or 13.2 for a TSLIP button.
            currentHeight = height * drwCtx.yScale / 2;
            if (_isTslip) {
                currentHeight *= 1.2f;
            }
            SetButtonAttr();
        }

        public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }

        public override void Print(TaxFormDrawContext ctx, int x_off, int y_off)
        {
        }
    }
}
