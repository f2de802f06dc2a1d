/*
 * A macOS scroll view stacks one or more tax form pages vertically inside a single document view.
 * Each page draws its component list either to the screen, as a white sheet with a drop shadow and
 * a gray border, or into a print context. The scroll view gives all its pages one shared page ID
 * and reloads them when the tax engine finishes processing. It also hooks two static events that
 * NeedsRefresh raises in order: RequireRefresh first, so pages rescale, then EndRefresh, so the
 * canvas is resized, scrolled to the top and redrawn. The static CurrentPageID records which
 * scroll view last drew, which lets inactive views skip reloads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
using System.Collections.Generic;
using Foundation;
using AppKit;
using CoreGraphics;

namespace ZenleRex.Graphics
{
    public class TaxFormScrollableCanves : NSScrollView
    {
        /// <summary>
        /// Counter shared by every instance; Init hands out the current value and increments it, so
        /// the first view gets ID 0.
        /// </summary>
        static int NextPageID = 0;
        /// <summary>
        /// Holds -1 until some view draws; while it is -1, the end-processing handler of every view
        /// reloads its pages.
        /// </summary>
        public static int CurrentPageID = -1;
        int _pageID;
        TaxFormPage[] _tfps;
        NSView _canves;
        /// <summary>
        /// The anonymous handlers are kept in fields so that Dispose can unsubscribe exactly the
        /// same delegate instances.
        /// </summary>
        ProcessEndRefresh _endRefreshHandler;
        ProcessRequireRefresh _requireRefreshHandler;

        public static event ProcessRequireRefresh RequireRefresh;
        public delegate void ProcessRequireRefresh();

        public static event ProcessEndRefresh EndRefresh;
        public delegate void ProcessEndRefresh();

        /// <summary>
        /// The order matters: the RequireRefresh handlers change page frame sizes through
        /// ResetScale, and the EndRefresh handlers then read those new Bounds to size the canvas.
        /// </summary>
        public static void NeedsRefresh()
        {
            if (RequireRefresh != null)
            {
                RequireRefresh();
            }
            if (EndRefresh != null)
            {
                EndRefresh();
            }
        }

        /// <summary>
        /// A view built from a single page marks that page as loaded, while the array constructor
        /// below marks every page as not loaded.
        /// </summary>
        public TaxFormScrollableCanves(TaxFormPage tfp)
        {
            _tfps = new TaxFormPage[1];
            _tfps[0] = tfp;
            tfp.IsLoaded = true;
            Init();
        }
        public TaxFormScrollableCanves(TaxFormPage[] tfps)
        {
            _tfps = tfps;
            foreach (TaxFormPage tfp in _tfps)
            {
                tfp.IsLoaded = false;
            }
            Init();
        }

        private void Init()
        {
            HasVerticalScroller = true;
            HasHorizontalScroller = true;
            AutohidesScrollers = false;
            WantsLayer = false;
            _pageID = NextPageID++;
            _canves = new NSView();
            // SetCanvesSize runs here before the pages are added, and again in the EndRefresh
            // handler after rescaling, so the page positions follow the current page sizes.
            SetCanvesSize();
            foreach (TaxFormPage tfp in _tfps)
            {
                 _canves.AddSubview(tfp);
                tfp.PageID = _pageID;
            }
            this.DocumentView = _canves;
            scrollup();
            
            // Dispose removes this subscription with a new delegate built from the same target and
            // method, which .NET delegate equality treats as equal.
            ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessing += new ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessingEventHandler(taxEngine_ProcessEndProcessing);
            EndRefresh += 
                _endRefreshHandler = delegate
                {
                    // Any exception during resize, scroll or invalidation is swallowed, so one
                    // failing view does not stop the other handlers on the static event.
                    try
                    {
                        SetCanvesSize();

                        scrollup();

                        foreach (TaxFormPage _tfp in _tfps)
                            _tfp.NeedsDisplay = true;
                    }
                    catch (Exception)
                    {
                    }
                };
            RequireRefresh +=   _requireRefreshHandler = delegate
                {
                    foreach (TaxFormPage _tfp in _tfps)
                        _tfp.ResetScale();
                };
        }

        /// <summary>
        /// The canvas uses AppKit's default unflipped coordinates, with the origin at the bottom
        /// left, so the top of the canvas is shown by scrolling to its height minus the visible
        /// height; for example, a 2240-point canvas in a 600-point view scrolls to y = 1640.
        /// </summary>
        private void scrollup()
        {
            if (HasVerticalScroller)
            {
                VerticalScroller.FloatValue = 0;
                ContentView.ScrollPoint(new CGPoint(0, _canves.Frame.Size.Height - ContentSize.Height));
            }

        }
        /// <summary>
        /// The width is the widest page plus 20, and the height is the sum of every page height
        /// plus 20 each. For example, two 800x1100 pages give an 820x2240 canvas. Origins are then
        /// laid out downward from the top, so the first page sits at y = 1120 and the second at y =
        /// 0, and array order reads from top to bottom.
        /// </summary>
        void SetCanvesSize()
        {
            float width = 0, height = 0;
            foreach (TaxFormPage _tfp in _tfps)
            {
                if (width < (float)_tfp.Bounds.Width + 20)
                    width = (float)_tfp.Bounds.Width + 20;
                height += (float)_tfp.Bounds.Height + 20;
            }
            _canves.SetFrameSize(new CGSize(width, height));

            nfloat x = height;
            foreach (TaxFormPage _tfp in _tfps)
            {
                x = x - ((float)_tfp.Bounds.Height + 20);

                CGPoint ptl = new CGPoint(0, x);
                _tfp.SetFrameOrigin(ptl);
            }
        }



        /// <summary>
        /// Nothing is reloaded while SuspendUI is set or when the event comes from an engine
        /// manager other than the current one. A sender that is not an engine manager passes this
        /// check.
        /// </summary>
        void taxEngine_ProcessEndProcessing(Object sender)
        {
            if (ZenleRex.TaxEngine.TaxApplication.SuspendUI)
                return;
            ZenleRex.TaxEngine.TaxEngineManager te = sender as ZenleRex.TaxEngine.TaxEngineManager;
            if (te != null)
            {
                if (te != ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager)
                    return;
            }
            // A reload happens when this view is the current one, when no view is current yet, or
            // when FormsRefreshOption is 2.
            if (_pageID == CurrentPageID || CurrentPageID == -1 || TaxFormPage.FormsRefreshOption == 2)
            {
                foreach (TaxFormPage _tfp in _tfps)
                    _tfp.Reload();
            }

        }

        /// <summary>
        /// The first draw after another view became current reloads every page. The view then
        /// claims CurrentPageID, unless it holds a single T-slip page, which reloads but never
        /// becomes current.
        /// </summary>
        public override void DrawRect(CGRect dirtyRect)
        {
            Superview.DrawRect(dirtyRect);
            
            if (_pageID == CurrentPageID)
                return;
            foreach (TaxFormPage _tfp in _tfps)
                _tfp.Reload();
            if (_tfps.Length != 1 || !(_tfps[0].ForTslips))
                CurrentPageID = _pageID;
        }

        /// <summary>
        /// Unsubscribes the engine handler and both static-event handlers so the static events stop
        /// referencing this view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessing -= new ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessingEventHandler(taxEngine_ProcessEndProcessing);
                EndRefresh -= _endRefreshHandler;
                RequireRefresh -= _requireRefreshHandler;
            }
            base.Dispose(disposing);
        }
    }


    /// <summary>
    /// A single page view that draws a TaxComponentWinCollection display list scaled from its world
    /// size to its device size.
    /// </summary>
    public class TaxFormPage : NSView
    {
        /// <summary>
        /// The value 2 makes screen draws reinitialize the display list and makes scroll views
        /// reload on every end-processing event.
        /// </summary>
        public static int FormsRefreshOption = 1;
        public static Boolean IsPrinting = false;
        TaxComponentWinCollection displayList;

        /// <summary>
        /// These defaults are replaced by Initialize; the page constructor that fails to load its
        /// layout skips Initialize and keeps them.
        /// </summary>
        int deviceWidth=800;
        int deviceHeight=1100;

        private System.ComponentModel.Container components;

        float xScale;
        float yScale;

        Boolean scalable = true;
        /// <summary>
        /// The scale currently applied to the frame, where 1.0 means unscaled; ResetScale compares
        /// it against the global factor.
        /// </summary>
        float scaleFactor = 1.0F;
        ZenleRex.TaxEngine.TaxEngineManager taxEngine;
        float _pageIndex;
        Boolean _forTslips;
        int _pageID;

        /// <summary>
        /// If the layout file fails to load, CannotFindPage is reported and the page continues with
        /// an empty 1275x1650 list.
        /// </summary>
        public TaxFormPage(ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row, int devidth, int devHeight, float pageIndex, String fileName, Boolean scalable)
        {   
            this.taxEngine = taxEngine;

            try
            {
                TaxComponentWinCollection displayList = new TaxComponentWinCollection();
                displayList.Initialize(this, fileName, taxEngine, row);
                this.displayList = displayList;
                Initialize(row, devidth, devHeight, pageIndex, scalable);
            }
            catch (Exception ex)
            {
                taxEngine.ReportError1(ZenleRex.TaxEngine.TaxEngineSeverity.Error, ZenleRex.TaxEngine.MSGID.CannotFindPage, fileName);
                // A page that cannot be loaded goes on blank, letter size, so printing still draws
                // what does not come from the layout, such as the 2D barcode.
                this.displayList = new TaxComponentWinCollection(true, 1275, 1650);
                Initialize(row, devidth, devHeight, pageIndex, scalable);
            }
        }

        /// <summary>
        /// Builds a T-slip page from a caller-supplied collection; any exception from Initialize
        /// propagates to the caller.
        /// </summary>
        public TaxFormPage(ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row, int devidth, int devHeight, int pageIndex, TaxComponentWinCollection pmtvCol, Boolean scalable)
        {
            this.taxEngine = taxEngine;
            _forTslips = true;
            displayList = pmtvCol;
            displayList.Initialize(this, taxEngine, row);
            Initialize(row, devidth, devHeight, pageIndex, scalable);
        }

        /// <summary>
        /// The device size comes from the list's world size. On a load failure Initialize is
        /// skipped, so displayList stays null and DrawRect returns without drawing.
        /// </summary>
        public TaxFormPage(ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row, int pageIndex, String fileName, Boolean scalable)
        {
            this.taxEngine = taxEngine;
            try
            {
                TaxComponentWinCollection displayList = new TaxComponentWinCollection();
                displayList.Initialize(this, fileName, taxEngine, row);
                this.displayList = displayList;
            }
            catch (Exception ex)
            {
                taxEngine.ReportError1(ZenleRex.TaxEngine.TaxEngineSeverity.Error, ZenleRex.TaxEngine.MSGID.CannotFindPage, fileName);
                return;
            }
            Initialize(row, displayList.WorldWidth, displayList.WorldHeight, pageIndex, scalable);
        }

        /// <summary>
        /// Loads another layout with row 0 and appends its components; if loading fails, the error
        /// is reported and the loop still runs over the new collection.
        /// </summary>
        public void AppendList(String fileName)
        {
            TaxComponentWinCollection displayList = new TaxComponentWinCollection();
            try
            {
                displayList.Initialize(this, fileName, taxEngine, 0);
            }
            catch (Exception)
            {
                taxEngine.ReportError1(ZenleRex.TaxEngine.TaxEngineSeverity.Error, ZenleRex.TaxEngine.MSGID.CannotFindPage, fileName);
            }

            foreach (TaxFormComponent cmp in displayList)
            {
                AddComponent(cmp);
            }
        }

        public Boolean ForTslips
        {
            get
            {
                return _forTslips;
            }
        }

        /// <summary>
        /// TaxFormComponent.ScaleFactor is a percentage: 125 gives a rescale of 1.25, turning an
        /// 800x1100 page into a 1000x1375 frame. The 0.001 tolerance avoids resizing when the
        /// factor has not changed, and non-scalable pages keep their size.
        /// </summary>
        public void ResetScale()
        {
            float swidth = deviceWidth;
            float sheight = deviceHeight;
            float rescale = TaxFormComponent.ScaleFactor / 100.0F;
            if (scalable)
            {
                if (scaleFactor > rescale - 0.001 && scaleFactor < rescale + 0.001)
                {
                    //do nothing
                }
                else
                {
                    swidth *= rescale;
                    sheight *= rescale;
                    scaleFactor = rescale;
                    SetFrameSize(new CGSize((int)swidth, (int)sheight));
                }
            } 
       }


        /// <summary>
        /// A non-screen or printing draw only builds _printCtxt and returns without drawing;
        /// PrePrint and Print are what pass that context to the display list.
        /// </summary>
        public override void DrawRect(CGRect dirtyRect)
        {
            if (displayList == null)
                return;
            if (FormsRefreshOption == 2 && NSGraphicsContext.CurrentContext.IsDrawingToScreen)
                displayList.ReInitialize(); // for clearing calculated fields

           
            if (IsPrinting || !NSGraphicsContext.CurrentContext.IsDrawingToScreen)
            {
                _printCtxt = new TaxFormMacDrawContext();
                _printCtxt.IsPrinting = true;
                _printCtxt.context = NSGraphicsContext.CurrentContext.GraphicsPort;
                _printCtxt.context.TextMatrix = CGAffineTransform.MakeIdentity();
                _printCtxt.DeviceWidth = deviceWidth * scaleFactor;
                _printCtxt.DeviceHeight = deviceHeight * scaleFactor;
                _printCtxt.xScale = _printCtxt.DeviceWidth / displayList.WorldWidth;
                _printCtxt.yScale = _printCtxt.DeviceHeight / displayList.WorldHeight;
                _printCtxt.xScale = _printCtxt.yScale;
                _printCtxt.drawLg = ZenleRex.TaxEngine.TaxFormLanguage.English;
                _printCtxt.WorldWidth = displayList.WorldWidth;
                _printCtxt.WorldHeight = displayList.WorldHeight; 

                return;
            }
                
            TaxFormMacDrawContext myctxt = new TaxFormMacDrawContext();
            myctxt.IsPrinting = false;
            myctxt.context = NSGraphicsContext.CurrentContext.GraphicsPort;
            myctxt.context.TextMatrix = CGAffineTransform.MakeIdentity();

            // The sheet is inset 10 points on each side. Saving and restoring the graphics state
            // limits the shadow to the filled sheet, so it does not affect the border stroke or
            // the form contents.
            var ractForm = new CGRect(Bounds.X+10, Bounds.Y+10, Bounds.Width-20, Bounds.Height-20);
            NSGraphicsContext.GlobalSaveGraphicsState();
            NSColor.White.Set ();
            myctxt.context.FillRect(Bounds);
            NSShadow shadow = new NSShadow();
            shadow.ShadowOffset = new CGSize(5,-5);
            shadow.ShadowColor = NSColor.DarkGray;
            shadow.ShadowBlurRadius = 5;
            shadow.Set ();
            myctxt.context.FillRect(ractForm);
            NSGraphicsContext.GlobalRestoreGraphicsState();
          
            myctxt.context.BeginPath ();
            myctxt.context.AddRect(ractForm); 
            myctxt.context.SetLineWidth(1);
            myctxt.context.SetStrokeColor(TaxComponentWinCollection.GRAY_cl);
            myctxt.context.StrokePath();
            shadow.Dispose();

            myctxt.DeviceWidth = deviceWidth *scaleFactor;
            myctxt.DeviceHeight = deviceHeight *scaleFactor;
            myctxt.drawLg = ZenleRex.TaxEngine.TaxFormLanguage.English;
            // xScale is overwritten with yScale, so both axes scale by height; for example, a
            // device height of 1100 with a world height of 1650 gives about 0.667 on each axis.
            myctxt.xScale = myctxt.DeviceWidth / displayList.WorldWidth;
            myctxt.yScale = myctxt.DeviceHeight / displayList.WorldHeight;
            myctxt.xScale = myctxt.yScale;
            myctxt.WorldWidth = displayList.WorldWidth;
            myctxt.WorldHeight = displayList.WorldHeight; 
            if (displayList != null)
                displayList.Draw(myctxt, false);
        }
        /// <summary>
        /// Returns at once when drawing to the screen; otherwise it builds a print context and
        /// prints the list at offset 0,0.
        /// </summary>
        public void Print()
        {

              if (NSGraphicsContext.CurrentContext.IsDrawingToScreen)
                return;
            _printCtxt = new TaxFormMacDrawContext();
            _printCtxt.IsPrinting = true;
            _printCtxt.context = NSGraphicsContext.CurrentContext.GraphicsPort;
            _printCtxt.context.TextMatrix = CGAffineTransform.MakeIdentity();
            _printCtxt.DeviceWidth = deviceWidth * scaleFactor;
            _printCtxt.DeviceHeight = deviceHeight * scaleFactor;
            _printCtxt.xScale = _printCtxt.DeviceWidth / displayList.WorldWidth;
            _printCtxt.yScale = _printCtxt.DeviceHeight / displayList.WorldHeight;
            _printCtxt.xScale = _printCtxt.yScale;
            _printCtxt.drawLg = ZenleRex.TaxEngine.TaxFormLanguage.English;
            _printCtxt.WorldWidth = displayList.WorldWidth;
            _printCtxt.WorldHeight = displayList.WorldHeight; 
            displayList.Print(_printCtxt, 0, 0);
        }
        /// <summary>
        /// Holds the most recent print context, which is set by DrawRect's print branch, by Print
        /// and by PrePrint.
        /// </summary>
        public TaxFormMacDrawContext _printCtxt;
        /// <summary>
        /// Returns null on a screen context; otherwise it returns the context it just passed to the
        /// display list's PrePrint.
        /// </summary>
        public TaxFormMacDrawContext PrePrint()
        {
              if (NSGraphicsContext.CurrentContext.IsDrawingToScreen)
                return null;
            _printCtxt = new TaxFormMacDrawContext();
            _printCtxt.IsPrinting = true;
            _printCtxt.context = NSGraphicsContext.CurrentContext.GraphicsPort;
            _printCtxt.context.TextMatrix = CGAffineTransform.MakeIdentity();
            _printCtxt.DeviceWidth = deviceWidth * scaleFactor;
            _printCtxt.DeviceHeight = deviceHeight * scaleFactor;
            _printCtxt.xScale = _printCtxt.DeviceWidth / displayList.WorldWidth;
            _printCtxt.yScale = _printCtxt.DeviceHeight / displayList.WorldHeight;
            _printCtxt.xScale = _printCtxt.yScale;
            _printCtxt.drawLg = ZenleRex.TaxEngine.TaxFormLanguage.English;
            _printCtxt.WorldWidth = displayList.WorldWidth;
            _printCtxt.WorldHeight = displayList.WorldHeight; 
            displayList.PrePrint(_printCtxt);
            return _printCtxt;
        }
        public Boolean IsLoaded
        {
            set
            {
                isLoaded = value;
            }
        }

        /// <summary>
        /// Landscape lists swap the device width and height.
        /// </summary>
        public void Initialize(int row, int devidth, int devHeight, float pageIndex, Boolean scalable)
        {
            if (displayList.IsLandscape)
            {
                deviceWidth = devHeight;
                deviceHeight = devidth; // swap the measurement
            }
            else
            {
                deviceWidth = devidth;
                deviceHeight = devHeight;
            }

            this._pageIndex = pageIndex;
            // The page has no scroll view ID until TaxFormScrollableCanves assigns one through
            // PageID.
            _pageID = -1;
            SetFrameSize(new CGSize(deviceWidth, deviceHeight));
            // The origin uses the unswapped height plus a 20-point gap: a pageIndex of 2 with a
            // height of 1100 gives y = 2240. A scroll view overwrites this origin in
            // SetCanvesSize.
            SetFrameOrigin(new CGPoint(0, (devHeight + 20) * pageIndex));
            xScale = (float)deviceWidth / (float)displayList.WorldWidth;
            yScale = (float)deviceHeight / (float)displayList.WorldHeight;
            this.scalable = scalable;
            WantsLayer = false;
            // Runs last, so the frame set above is rescaled by the global factor.
            ResetScale();

        }

        Boolean isLoaded;
        public int PageID
        {
            set
            {
                _pageID = value;
            }
        }
        public CGPoint Location
        {
            set
            {
                SetFrameOrigin(value);
            }
        }
        public CGSize Size
        {
            set
            {
                SetFrameSize(value);
            }
        }
        /// <summary>
        /// While SuspendUI is set, the page is only marked loaded; otherwise the list is rebuilt
        /// only if the current engine manager is open.
        /// </summary>
        public void Reload()
        {
            if (ZenleRex.TaxEngine.TaxApplication.SuspendUI)
            {
                isLoaded = true;
                return;
            }
            if (displayList != null && ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.IsOpen)
                displayList.ReInitialize();
        }

        public object Tag { get; set; }    //object storage


        public Boolean IsLandscape
        {
            get
            {
                return displayList.IsLandscape;
            }
        }

        /// <summary>
        /// Moves by y_off every component that lies within the rectangle spanned by pt1 and pt2.
        /// </summary>
        public void ShiftY(STPoint pt1, STPoint pt2, float y_off)
        {
            foreach (TaxFormComponent tfc in displayList)
            {
                if (tfc.Within(pt1, pt2))
                {
                    tfc.PlusY(y_off);
                }
            }
        }

        /// <summary>
        /// Matches are gathered first, so displayList is not changed while it is being enumerated.
        /// Components backed by a native view also remove that view from its superview.
        /// </summary>
        public void DeleteWhithin(STPoint pt1, STPoint pt2)
        {
            TaxComponentCollection delList = new TaxComponentWinCollection();
            foreach (TaxFormComponent tfc in displayList)
            {
                if (tfc.Within(pt1, pt2))
                    delList.Add(tfc);
            }

            foreach (Object cmp in delList)
            {
                if (cmp is TaxFormWinFormComponent)
                {
                    TaxFormWinFormComponent wfcmp = cmp as TaxFormWinFormComponent;
                    if (wfcmp.WinForm != null)
                        (wfcmp.WinForm as NSView).RemoveFromSuperview();
                }
                displayList.Remove(cmp);
            }
        }

        public void AddComponent(TaxFormComponent cmp)
        {
            displayList.Add(cmp);
        }

        /// <summary>
        /// A label matches only when its integer-truncated location equals loc exactly and its text
        /// equals oldVal.
        /// </summary>
        public void SubstLabel(CGPoint loc, String oldVal, String newVal)
        {
            foreach (Object o in displayList)
            {
                TaxFormLabel strform = o as TaxFormLabel;
                if (strform != null && (int)strform.Location.X == loc.X && (int)strform.Location.Y == loc.Y && strform.Label.Equals(oldVal))
                {
                    strform.Label = newVal;
                }
            }
        }
        public CGSize GraphicsBound
        {
            get
            {
                return new CGSize((float)displayList.BorderWidth, (float)displayList.BorderHeight);
            }
        }



        Boolean _AutoUpdate;
        /// <summary>
        /// Each call adds another set of subscriptions. During a linked-return refresh, the
        /// end-processing handler is removed at the start and re-added at the end, after one
        /// reinitialization.
        /// </summary>
        public void SetAutoRefresh()
        {
            ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessing += new ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessingEventHandler(taxEngine_ProcessEndProcessing);
            ZenleRex.TaxEngine.TaxApplication.RefreshLinkedReturnsToStart += new ZenleRex.TaxEngine.TaxApplication.ProcessRefreshLinkedReturnsToStartHandler(taxEngine_RefreshLinkedReturnsToStart);
            ZenleRex.TaxEngine.TaxApplication.RefreshLinkedReturnsEnd += new ZenleRex.TaxEngine.TaxApplication.ProcessRefreshLinkedReturnsEndHandler(taxEngine_RefreshLinkedReturnsEnd);

            _AutoUpdate = true;
        }
        private void taxEngine_ProcessEndProcessing(Object sender)
        {
            if (displayList != null && !ZenleRex.TaxEngine.TaxApplication.SuspendUI)
                displayList.ReInitialize();
        }

        private void taxEngine_RefreshLinkedReturnsEnd(Object sender)
        {
            if (displayList != null)
                displayList.ReInitialize();
            ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessing += new ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessingEventHandler(taxEngine_ProcessEndProcessing);
        }

        private void taxEngine_RefreshLinkedReturnsToStart(Object sender)
        {
            ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessing -= new ZenleRex.TaxEngine.TaxApplication.ProcessEndProcessingEventHandler(taxEngine_ProcessEndProcessing);
        }

        /// <summary>
        /// Disposes the display list and sets it to null, so later draws and reloads skip it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (displayList !=null)
                    displayList.Dispose();
                displayList = null;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
