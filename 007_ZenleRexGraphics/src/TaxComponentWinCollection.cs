/*
 * Provides the Mac form collection. It supplies the concrete component types, places native
 * controls as subviews of an NSView canvas, paints the form's back color before the shared layered
 * draw, and converts NSColor to CGColor with an optional cache. The canvas must be set through an
 * Initialize overload before loading, because controls are attached while primitives are read;
 * without a canvas they are not attached.
 */
using System;
using System.Collections.Generic;
using ZenleRex.TaxEngine;
using CoreGraphics;
using Foundation;
using AppKit;

namespace ZenleRex.Graphics
{
    public sealed class TaxComponentWinCollection : TaxComponentCollection
    {
        /// <summary>
        /// Parent view for native controls. It stays null until an Initialize overload sets it.
        /// </summary>
        private NSView Canves;
        /// <summary>
        /// Shared cache of converted colors. It is searched linearly and entries are never removed.
        /// </summary>
        public static List<GCColorItem> GCColorMap;
        /// <summary>
        /// Device RGB with components from 0 to 1; for example, 165/255 is about 0.647 for the
        /// gray.
        /// </summary>
        public static CGColor BLACK_cl = new CGColor(CGColorSpace.CreateDeviceRGB(), new nfloat[] { 0f, 0f, 0f, 1.0f });
        public static CGColor WHITE_cl = new CGColor(CGColorSpace.CreateDeviceRGB(), new nfloat[] { 1.0f, 1.0f, 1.0f, 1.0f });
        public static CGColor GRAY_cl = new CGColor(CGColorSpace.CreateDeviceRGB(), new nfloat[] { (165/255f), (165/255f), (165/255f), 1.0f });
        public static CGColor fedFormBackColor = new CGColor(CGColorSpace.CreateDeviceRGB(), new nfloat[] { (229/255f), (244/255f), (243/255f), 1.0f });
        public static CGColor provFormBackColor = new CGColor(CGColorSpace.CreateDeviceRGB(), new nfloat[] { (252/255f), (234/255f), (235/255f), 1.0f });

        /// <summary>
        /// Returns a cached CGColor whose components each lie within 0.0001 of the NSColor's, or
        /// builds one in the color's own space and caches it. The color space is not part of the
        /// match, so equal components in different spaces share one entry.
        /// </summary>
        public static CGColor GetCGcolor2(NSColor cls)
        {
            if (GCColorMap == null)
            {
                GCColorMap = new List<GCColorItem>(); 
            }
            nint componentCount = cls.ComponentCount;
            nfloat[] cmpts = new nfloat[componentCount];
            float[] f_cmpts = new float[componentCount];
            CGColorSpace cs = cls.ColorSpace.ColorSpace;
            cls.GetComponents(out cmpts);
            for (nint i=0; i<componentCount; i++) 
            {
                f_cmpts[i] = (float)cmpts[i];
            }
            foreach (GCColorItem cc in GCColorMap)
            {
                if (cc.IsEqual(f_cmpts))
                {
                    return cc.color;
                }
            }
            CGColor CG = new CGColor(cs, cmpts);
            GCColorMap.Add(new GCColorItem(f_cmpts, CG));
            return CG;
        }


        private static int _ssVersionNumber = -1;

        /// <summary>
        /// Colors are cached on osx 10.6 to avoid leaking CGColor instances
        /// </summary>
        public static CGColor GetCGcolor(NSColor cls)
        {
            // The OS check runs once, and the result is kept in the static field: 1 for cached
            // conversion and 2 for direct conversion.
            if (_ssVersionNumber == -1)
            {
                string osver = Foundation.NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
                if (osver.Contains("10.6")) {
                    _ssVersionNumber = 1;
                }
                else 
                {
                    _ssVersionNumber = 2;
                }
            }
            if (_ssVersionNumber == 1)
            {
                return GetCGcolor2(cls);
            }
            else {
                return cls.CGColor;
            }
        }
        public TaxComponentWinCollection ( ) : base   ( )
        {
        }
        public TaxComponentWinCollection( bool isFed, int width, int height ) : base ( isFed, width, height ) 
        {
        }

        /// <summary>
        /// The canvas is set before loading because ReadPrimitive attaches controls as it reads.
        /// </summary>
        public void Initialize( NSView canves, string fName, ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row )
        {
            Canves = canves;
            base.Initialize(fName, taxEngine, row);
        }
        public void Initialize(NSView canves, ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row)
        {
            Canves = canves;
            Initialize(taxEngine, row);
        }

        /// <summary>
        /// Builds a new collection with the same fed flag and world size, and Init copies borders,
        /// transparency and items. The copy has no canvas.
        /// </summary>
        public TaxComponentCollection Clone()
        {
            TaxComponentWinCollection col = new TaxComponentWinCollection(isFedForm, worldWidth, worldHeight);
            Init(col);
            return col;
        }

        CGColor ToCGColor(NSColor cls) 
        {
            return GetCGcolor(cls);
        }

        /// <summary>
        /// Returns without drawing anything, not even components, when the context has no graphics
        /// context. Otherwise, unless the form is transparent, fills the area inside the border
        /// with fedFormBackColor or provFormBackColor, then runs the base layers. For example,
        /// WorldWidth 850, startBorderX 25 and xScale 1 give a rectangle starting at x 25 that is
        /// 800 wide.
        /// </summary>
        public override void Draw( TaxFormDrawContext ctx, bool seeThrough ) 
        {
            int bw = borderWidth;
            int bh = borderHeight;
            if( this.isLandscape ) 
            {
                bw = borderHeight;
                bh = borderWidth;
            }
            TaxFormMacDrawContext drwCtxt = (TaxFormMacDrawContext)ctx;
            if( drwCtxt.context == null ) 
            {
                return;
            }
            STPoint pt1 = new STPoint( (int)(startBorderX * drwCtxt.xScale), 
                (int)((drwCtxt.WorldHeight - startBorderY)*drwCtxt.yScale));
            if( !this.isTransparent ) 
            {
                
                CGRect rect = new CGRect((startBorderX) * drwCtxt.xScale, (startBorderY) * drwCtxt.yScale, (drwCtxt.WorldWidth-(startBorderX*2))*drwCtxt.xScale, (drwCtxt.WorldHeight-(startBorderY*2))*drwCtxt.yScale);
                drwCtxt.context.SetFillColor(this.isFedForm ? fedFormBackColor : provFormBackColor);
                drwCtxt.context.FillRect(rect);
            }
            base.Draw( ctx, seeThrough );
        }

        /// <summary>
        /// Pulls each control's view out of its superview, then lets every item prepare for print.
        /// Each item is cast to TaxFormComponent for that call.
        /// </summary>
        public void PrePrint( TaxFormDrawContext drwCtxt )
        {
            foreach( Object obj in this.parms ) 
            {
                TaxFormWinFormComponent prim = obj as TaxFormWinFormComponent;
                if( prim != null && prim.WinForm != null ) 
                {
                    (prim.WinForm as NSView).RemoveFromSuperview();
                }
                (obj as TaxFormComponent).PrePrint( drwCtxt );
            }
        }
     
        /// <summary>
        /// Detaches the same native views as PrePrint, then runs the base print pass.
        /// </summary>
        public override void Print( TaxFormDrawContext drwCtxt, int x_off, int y_off ) 
        {
            foreach( Object obj in this.parms ) 
            {
                TaxFormWinFormComponent prim = obj as TaxFormWinFormComponent;
                if( prim != null && prim.WinForm != null ) 
                {
                    (prim.WinForm as NSView).RemoveFromSuperview();
                }
            }
            base.Print( drwCtxt, x_off, y_off );
        }  
        
         /// <summary>
         /// The index is not used here. A control joins the canvas only when both a canvas and its
         /// native view exist.
         /// </summary>
         protected override void AddPmtvToParent( TaxFormWinFormComponent prmtv, int nextIndex )
        {
            if (Canves != null && prmtv.WinForm != null)
            {
                Canves.AddSubview((NSView)prmtv.WinForm);
            }
        }

        protected override void RemovePmtvFromParent( TaxFormWinFormComponent prmtv )
        {
        }   

        protected override void SetPmtvParentColor( TaxFormWinFormComponent prmtv, string isfed )
        {
        }

        /// <summary>
        /// Each factory returns the Mac type for ReadPrimitive's matching type code.
        /// </summary>
        protected override TaxFormBaseRectangle NewTaxFormRectangle () 
        {
            return new TaxFormRectangle ();
        }
        protected override TaxFormBaseLabel NewTaxFormLabel () 
        {
            return new TaxFormLabel ();
        }
        protected override TaxFormBaseClearArea NewTaxFormClearArea () 
        {
            return new TaxFormClearArea ();
        }
        protected override TaxFormBaseCheckBox NewTaxFormCheckBox () 
        {
            return new TaxFormCheckBox ();
        }
        protected override TaxFormBaseImage NewTaxFormImage() 
        {
            return new TaxFormImage ();
        }
        protected override TaxFormBaseText NewTaxFormText() 
        {
            return new TaxFormText ();
        }
        protected override TaxFormBaseInputLine NewTaxFormInputLine() 
        {
            return new TaxFormInputLine ();
        }
        protected override TaxFormBaseDate NewTaxFormDate() 
        {
            return new TaxFormDate ();
        }
        protected override TaxFormBaseLine NewTaxFormLine() 
        {
            return new TaxFormLine ();
        }
        protected override TaxFormBaseCells NewTaxFormCells() 
        {
            return new TaxFormCells ();
        }
        protected override TaxFormBasePolygon NewTaxFormPolygon() 
        {
            return new TaxFormPolygon ();
        }
        protected override TaxFormBaseButton NewTaxFormButton() 
        {
            return new TaxFormButton ();
        }
        protected override TaxFormBaseLink NewTaxFormLink()
        {
            return new TaxFormLink();
        }
    }
}
