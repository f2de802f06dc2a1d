using System.IO;
using System.Linq;
using AppKit;
using Xunit;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace Tests.Graphics
{
    public class FormPageTests
    {
        /// <summary>Saves the page to a layout file and reads it back the way a form page loads it.</summary>
        static TaxComponentWinCollection SaveAndRead(TaxComponentWinCollection page, TaxEngineManager engine)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".tfd");
            try
            {
                page.SaveToFile(file);
                var read = new TaxComponentWinCollection();
                read.Initialize(file, engine, -1);
                return read;
            }
            finally
            {
                File.Delete(file);
            }
        }

        static TaxFormCheckBoxNoPrint CheckBox(int y, string column, FieldType type) =>
            new TaxFormCheckBoxNoPrint(new STPoint(40, y), new STPoint(52, y + 12), column, "Yes", "Oui") { TableName = "UserInfo", ColumnName = column, ComponentFieldType = type };

        [Fact]
        public void SavedPage_ReadsBackTheSameComponentsAndBindings()
        {
            var engine = TaxApplication.NewReturn(true);
            var page = new TaxComponentWinCollection(true, 850, 1100) { IsLandscape = true, StartBorderX = 20, BorderWidth = 810 };
            page.Add(new TaxFormLine(new STPoint(10, 10), new STPoint(400, 12)));
            page.Add(new TaxFormRectangle(new STPoint(5, 5), new STPoint(300, 80), 1f));
            page.Add(new TaxFormLabel(new STPointF(20, 30), "Total income", false, TaxFormLanguage.English));
            page.Add(new TaxFormButton(new STPoint(500, 40), new STPoint(620, 62), "L104", "Details", "Détails") { TableName = "UserIncome", ColumnName = "Line104", LinkedForm = "T1Line104" });
            page.Add(CheckBox(90, "Citizen", FieldType.InputOnly));

            var read = SaveAndRead(page, engine);

            Assert.Equal(page.Cast<object>().Select(c => c.ToString()), read.Cast<object>().Select(c => c.ToString()));
            Assert.True(read.IsFed && read.IsLandscape);
            Assert.Equal(810, read.BorderWidth);
            var button = read.OfType<TaxFormButton>().Single();
            Assert.Equal(("UserIncome", "Line104", "T1Line104", "Details"), (button.TableName, button.ColumnName, button.LinkedForm, ((NSButton)button.WinForm).Title));
            STPoint p1 = default, p2 = default;
            button.Bbox(ref p1, ref p2);
            Assert.Equal((500, 40, 620, 62), (p1.X, p1.Y, p2.X, p2.Y));
            var box = read.OfType<TaxFormCheckBoxNoPrint>().Single();
            Assert.Equal(("UserInfo", "Citizen", FieldType.InputOnly), (box.TableName, box.ColumnName, box.ComponentFieldType));
            Assert.Equal("Total income", read.OfType<TaxFormLabel>().Single().Label);
        }

        /// <summary>A text as a layout file holds it: with its font family and name.</summary>
        class LayoutText : TaxFormText
        {
            public LayoutText(bool bold, int justification) : base(new STPoint(100, 90), new STPoint(300, 102), "City", false)
            {
                fontFamilyName = "Arial";
                name = "City";
                IsBold = bold;
                Justification = justification;
            }
        }

        /// <summary>Saves one text to a layout file and reads it back.</summary>
        static TaxFormText SaveAndReadText(TaxFormText text) =>
            SaveAndRead(new TaxComponentWinCollection(true, 850, 1100) { text }, TaxApplication.NewReturn(true)).OfType<TaxFormText>().Single();

        [Fact]
        public void SavedBoldLeftText_ReadsBackLeftJustified()
        {
            var read = SaveAndReadText(new LayoutText(true, TaxFormBaseText.LEFT_JUSTIFIED));

            Assert.Equal((true, TaxFormBaseText.LEFT_JUSTIFIED, NSTextAlignment.Left), (read.IsBold, read.Justification, ((NSTextField)read.WinForm).Alignment));
        }

        [Fact]
        public void SavedPlainCentredText_ReadsBackPlain()
        {
            var read = SaveAndReadText(new LayoutText(false, TaxFormBaseText.MIDL_JUSTIFIED));

            Assert.Equal((false, TaxFormBaseText.MIDL_JUSTIFIED, NSTextAlignment.Center), (read.IsBold, read.Justification, ((NSTextField)read.WinForm).Alignment));
        }

        [Fact]
        public void SavedField_ReadsBackItsHelpId()
        {
            var box = CheckBox(90, "Citizen", FieldType.InputOnly);
            box.HelpId = 1001;

            var read = SaveAndRead(new TaxComponentWinCollection(true, 850, 1100) { box }, TaxApplication.NewReturn(true));

            Assert.Equal(1001, read.OfType<TaxFormCheckBoxNoPrint>().Single().HelpId);
        }

        [Fact]
        public void ReadingAPage_DropsTheBoxesMeantOnlyForLinkedReturns()
        {
            var engine = TaxApplication.NewReturn(true);
            var page = new TaxComponentWinCollection(true, 850, 1100) { CheckBox(90, "Citizen", FieldType.InputOnly), CheckBox(120, "ElectionsCanada", FieldType.LinkedOnly) };

            var read = SaveAndRead(page, engine);

            Assert.False(engine.IsLinkedReturns);
            Assert.Equal(new[] { "Citizen" }, read.OfType<TaxFormCheckBoxNoPrint>().Select(b => b.ColumnName));
        }

        [Fact]
        public void TypingIntoABoundText_ReachesTheEngineAndComesBack()
        {
            var engine = TaxApplication.NewReturn(true);
            var bound = new TaxFormText(new STPoint(100, 90), new STPoint(300, 102), "City", false) { TableName = "UserInfo", ColumnName = "City", ComponentFieldType = FieldType.InputOnly };
            var city = (TaxFormText)bound.Clone();
            var field = (NSTextField)city.WinForm;
            Assert.True(field.Editable);

            field.StringValue = "Regina";
            field.DidEndEditing(null);

            Assert.Equal("Regina", engine.GetString("UserInfo", "City"));
            engine.SetData("UserInfo", "City", "Moose Jaw");
            Assert.Equal("Moose Jaw", city.GetValue());
            city.InitValue();
            Assert.Equal("Moose Jaw", field.StringValue);
        }

        [Fact]
        public void ClickingABoxThatTheReturnMarks_ClearsTheMark()
        {
            var engine = TaxApplication.NewReturn(true);
            engine.SetData("UserInfo", "Citizen", "Y");
            var box = SaveAndRead(new TaxComponentWinCollection(true, 850, 1100) { CheckBox(90, "Citizen", FieldType.InputOnly) }, engine).OfType<TaxFormCheckBoxNoPrint>().Single();
            var button = (NSButton)box.WinForm;
            Assert.Equal("√", button.Title);

            button.PerformClick(null);

            Assert.Equal(" ", button.Title);
            Assert.Equal("N", engine.GetString("UserInfo", "Citizen"));
        }

        [Fact]
        public void FrenchAmountWithCents_IsStoredAsShownWhenEditingEnds()
        {
            var engine = TaxApplication.NewReturn(true);
            engine.SetData("UserSchedule4", "Line121_2", 1234.56);
            TaxFormLanguage language = TaxApplication.taxFormLanguage;
            try
            {
                TaxApplication.taxFormLanguage = TaxFormLanguage.French;
                TaxFormComponent.IsT1KFS = true;
                var line = (TaxFormInputLine)new TaxFormInputLine { TableName = "UserSchedule4", ColumnName = "Line121_2", ComponentFieldType = FieldType.InputOnly }.Clone();
                var field = (NSTextField)line.WinForm;
                Assert.Equal("1 234,56", field.StringValue.Trim());

                field.DidEndEditing(null);

                Assert.Equal(1234.56, engine.GetValue("UserSchedule4", "Line121_2"), 2);
            }
            finally
            {
                TaxFormComponent.IsT1KFS = false;
                TaxApplication.taxFormLanguage = language;
            }
        }

        [Fact]
        public void QuebecFormAmount_ShowsInTheQuebecStyle()
        {
            var engine = TaxApplication.NewReturn(true);
            engine.SetData("UserSchedule4", "Line121_2", 1234.5);
            var amount = new TaxFormTPFText(new STPoint(100, 90), new STPoint(300, 102), TaxFormTPFText.TEXT) { TableName = "UserSchedule4", ColumnName = "Line121_2", FunctionName = "DBL" };

            amount.InitValue();

            Assert.Equal("1 234,50", ((NSTextField)amount.WinForm).StringValue);
        }

        [Fact]
        public void HitTesting_MeasuresToLinesAndCorners()
        {
            var line = new TaxFormLine(new STPoint(0, 0), new STPoint(0, 100));
            Assert.Equal(5, line.DistanceTo(new STPoint(5, 50)));
            Assert.Equal(20, line.DistanceTo(new STPoint(5, 120)));
            Assert.True(line.Within(new STPoint(-1, -1), new STPoint(10, 100)));
            Assert.False(line.Within(new STPoint(-1, -1), new STPoint(10, 99)));

            var box = new TaxFormRectangle(new STPoint(0, 0), new STPoint(10, 10), 1f);
            Assert.Equal(5, box.DistanceTo(new STPoint(3, 4)));
            Assert.Equal(5, box.DistanceTo(new STPoint(13, 14)));
            // Only the first corner has to lie in the area.
            Assert.True(box.Within(new STPoint(0, 0), new STPoint(5, 5)));
        }

        [Fact]
        public void DeleteWithin_RemovesTheComponentsInTheAreaAndTheirViews()
        {
            var line = new TaxFormLine(new STPoint(10, 10), new STPoint(100, 10));
            var text = new TaxFormText(new STPoint(20, 40), new STPoint(120, 52), "Name", false);
            var outside = new TaxFormRectangle(new STPoint(300, 300), new STPoint(400, 400), 1f);
            var components = new TaxComponentWinCollection(true, 850, 1100) { line, text, outside };
            var page = new TaxFormPage(null, -1, 850, 1100, 0, components, true);
            Assert.Same(page, ((NSView)text.WinForm).Superview);

            page.DeleteWhithin(new STPoint(0, 0), new STPoint(200, 200));

            Assert.Equal(new object[] { outside }, components.Cast<object>());
            Assert.Null(((NSView)text.WinForm).Superview);
        }

        [Theory]
        [InlineData(46454286, true)]
        [InlineData(130692544, true)]
        [InlineData(46454287, false)]
        [InlineData(130692545, false)]
        public void CheckMod10_AcceptsOnlySinsWithTheRightCheckDigit(int sin, bool valid)
        {
            Assert.Equal(valid, TaxFormText.CheckMod10(sin));
        }
    }
}
