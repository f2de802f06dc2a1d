using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using PdfSharp.Drawing;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// One form page of a return, width by height in the units of where it is shown or printed (a
    /// landscape layout swaps them). The page comes from a layout file or is a page already built
    /// (EQY); a layout file that cannot be read is reported as CannotFindPage and the page stays
    /// empty. JP fills its fields from the return, RP and AP draw it on a printer page or a PDF
    /// page at (x, y), UP tells a landscape page; the catalogs touch printed pages up
    /// (DeleteWhithin, ShiftY, AppendList, SubstLabel). On screen it paints itself at its size.
    /// </summary>
    public class ZOS : UserControl
    {
        private readonly TaxEngineManager taxFile;
        private readonly EQY displayList;
        private int deviceWidth;
        private int deviceHeight;

        public ZOS(TaxEngineManager taxFile, int row, int width, int height, int pageIndex, string fileName, bool bIsInternet)
        {
            this.taxFile = taxFile;
            try
            {
                EQY page = new EQY();
                page.Initialize(fileName, taxFile, row);
                displayList = page;
            }
            catch (Exception)
            {
                taxFile.ReportError1(TaxEngineSeverity.Error, MSGID.CannotFindPage, fileName);
                displayList = new EQY();
            }
            Initialize(width, height, bIsInternet);
        }

        public ZOS(TaxEngineManager taxFile, int row, int width, int height, int pageIndex, EQY page, bool bIsInternet)
        {
            this.taxFile = taxFile;
            displayList = page;
            displayList.Initialize(taxFile, row);
            Initialize(width, height, bIsInternet);
        }

        /// <summary>bIsInternet: the page follows the zoom (JQY.WU).</summary>
        private void Initialize(int width, int height, bool bIsInternet)
        {
            bool landscape = UP;
            deviceWidth = landscape ? height : width;
            deviceHeight = landscape ? width : height;
            float zoom = bIsInternet ? JQY.WU / 100f : 1f;
            Size = new Size((int)(deviceWidth * zoom), (int)(deviceHeight * zoom));
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public bool UP
        {
            get { return displayList.IsLandscape; }
        }

        public void JP()
        {
            displayList.ReInitialize();
        }

        public void RP(Graphics graphics, int x, int y)
        {
            Draw(new XOS(graphics, (float)deviceHeight / displayList.WorldHeight, x, y));
        }

        public void AP(XGraphics graphics, int x, int y)
        {
            Draw(new XOS(graphics, (float)deviceHeight / displayList.WorldHeight, x, y));
        }

        /// <summary>An empty page (no layout read) draws nothing.</summary>
        private void Draw(XOS page)
        {
            if (displayList.WorldHeight != 0)
                displayList.Print(page, 0, 0);
        }

        /// <summary>Takes out the parts that lie within pt1..pt2.</summary>
        public void DeleteWhithin(STPoint pt1, STPoint pt2)
        {
            ArrayList within = new ArrayList();
            foreach (TaxFormComponent part in displayList)
                if (part.Within(pt1, pt2))
                    within.Add(part);
            foreach (object part in within)
                displayList.Remove(part);
        }

        /// <summary>Moves the parts that lie within pt1..pt2 down by y_off.</summary>
        public void ShiftY(STPoint pt1, STPoint pt2, float y_off)
        {
            foreach (TaxFormComponent part in displayList)
                if (part.Within(pt1, pt2))
                    part.PlusY(y_off);
        }

        /// <summary>Adds the parts of another layout file (its first row) to this page.</summary>
        public void AppendList(string fileName)
        {
            EQY more = new EQY();
            more.Initialize(fileName, taxFile, 0);
            foreach (TaxFormComponent part in more)
                displayList.Add(part);
        }

        /// <summary>Every label at loc whose text is oldVal gets newVal.</summary>
        public void SubstLabel(STPoint loc, string oldVal, string newVal)
        {
            foreach (object part in displayList)
            {
                TaxFormLabel label = part as TaxFormLabel;
                if (label != null && (int)label.Location.X == loc.X && (int)label.Location.Y == loc.Y && label.Label.Equals(oldVal))
                    label.Label = newVal;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(new XOS(e.Graphics, (float)ClientSize.Height / displayList.WorldHeight, 0, 0));
        }
    }
}
