/*
 * Builds a paginated report as a list of ReportPage element collections, which the Pages property
 * returns. The constructor reads a layout file once and keeps chosen SectionBlock and TextItem
 * elements as templates. Each public placement method then takes the AS result of a template,
 * fills its children from FormContext values or RowItem data, shifts the children relative to the
 * shared vertical cursor currentY, and adds them to currentPage. StartNewPageIfNeeded ends the
 * current page once the cursor reaches 1500. Row descriptions for CreateEmptyTable and
 * AppendTableRows come from a static DataSet read from an embedded XML resource, with some rows
 * blanked according to AppPreferences.
 */
namespace App.Catalog {
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Reflection;

    public partial class ReportBuilder {
        /// <summary>
        /// Page that placed elements go to; null until a placement method or LayoutElements creates
        /// the first page, and replaced each time StartNewPageIfNeeded starts a new one.
        /// </summary>
        private ElementCollection currentPage;
        /// <summary>
        /// Every page in creation order, the first one included; the Pages getter returns this same
        /// list.
        /// </summary>
        private ArrayList pages;
        private FormContext context;
        /// <summary>
        /// Vertical placement cursor shared by all placement methods; -1 means no row has set a
        /// position yet, and placement code then takes the first section's P as the start.
        /// </summary>
        private int currentY;
        /// <summary>
        /// Set by the Pages getter once the FootNote.xml elements have been appended, so later
        /// reads don't append them again.
        /// </summary>
        private bool footnoteAdded;
        /// <summary>
        /// Elements read from the layout file in Initialize; the template fields below are picked
        /// out of it.
        /// </summary>
        private ElementCollection layout;
        private SectionBlock headerPlacement;
        private SectionBlock titlePrefix;
        private SectionBlock titleLine1;
        private SectionBlock titleDescription;
        private SectionBlock headerLinePlacement;
        private SectionBlock entityName;
        private SectionBlock entityCode;
        /// <summary>
        /// Templates for the two title columns placed by AddTitle; the Drilldown pair below serves
        /// AddFootnote and SetFootnote.
        /// </summary>
        private TextItem footnoteLeft;
        private TextItem footnoteDrilldownLeft;
        private TextItem footnoteRight;
        private TextItem footnoteDrilldownRight;
        /// <summary>
        /// Row templates chosen by row kind in AddSection and AddDetailSection;
        /// dateRowParagraphDrilldown is also used per value row in AddValueRows.
        /// </summary>
        private SectionBlock descriptionStart;
        private SectionBlock descriptionStartDrilldown;
        private SectionBlock sameAsStart;
        private SectionBlock sameAsStartDrilldown;
        private SectionBlock dataStart;
        private SectionBlock dataStartDrilldown;
        private SectionBlock dateRowParagraph;
        private SectionBlock dateRowParagraphDrilldown;
        /// <summary>
        /// Elements from the layout that AddDetailSection adds to its page before the title,
        /// without any vertical shift.
        /// </summary>
        private ElementCollection bottomElements;

        /// <summary>
        /// includeBottomLines selects which layout file Initialize reads and whether left or right
        /// TextItems with XE below 124 are collected into bottomElements.
        /// </summary>
        public ReportBuilder(FormContext context, bool includeBottomLines) {
            this.Initialize(context, includeBottomLines);
        }

        /// <summary>
        /// Same as passing false for includeBottomLines, so only non-text elements that pass the KS
        /// test end up in bottomElements.
        /// </summary>
        public ReportBuilder(FormContext context) {
            this.Initialize(context, false);
        }

        /// <summary>
        /// Prefix for the embedded resource name read by CutLines.
        /// </summary>
        protected static string AssemblyName=Assembly.GetExecutingAssembly().GetName().Name;

        /// <summary>
        /// Shared by every instance; null until the first read of CutLines, after which the same
        /// DataSet is returned.
        /// </summary>
        private static DataSet cutLinesData=null;

        /// <summary>
        /// Loads the DataSet on first access and returns the cached one on every later access, so
        /// the resource is read once per process.
        /// </summary>
        private static DataSet CutLines {
            get {
                if (cutLinesData!=null) {
                    return cutLinesData;
                }
                // The resource name is the assembly name followed by the fixed suffix, so the
                // embedded file must be under that exact name.
                Stream stream=Assembly.GetExecutingAssembly().GetManifestResourceStream(AssemblyName+@".Data.NonPrintableCutLines.xml");
                cutLinesData=new DataSet();
                cutLinesData.ReadXml(stream);
                return cutLinesData;
            }
        }

        /// <summary>
        /// Returns a copy of the named table from CutLines, or null when no such table exists,
        /// after blanking DESCRIPTION and NOTES on rows that AppPreferences switches off.
        /// </summary>
        private static DataTable LoadTable(string tableName) {
            try {
                DataTable table=null;
                
                DataTable source=CutLines.Tables[tableName];
                // DataTable.Copy gives a separate table, so the blanking below changes only this
                // copy and the cached DataSet keeps its original text for later calls.
                if (source!=null) {table=source.Copy();}

                if (table==null) {return null;}

                // Each rule applies when AppPreferences.NV.MU returns exactly 1; for SCHEDULEF
                // this blanks LINECODE 'AD' rows, and for SCHEDULER it blanks 'DP' rows.
                if (tableName.Equals(@"SCHEDULEF")) {
                    if (AppPreferences.NV.MU(@"F", @"ADDELDERLY")==1) {
                        foreach (DataRow row in table.Select("LINECODE='AD'")) {
                            row["DESCRIPTION"]="";row["NOTES"]="";
                        }
                    }
                } else if (tableName.Equals(@"SCHEDULER")) {
                    if (AppPreferences.NV.MU(@"R", @"LEGAL_999")==1) {
                        foreach (DataRow row in table.Select("LINECODE='DP'")) {
                            row["DESCRIPTION"]="";row["NOTES"]="";
                        }
                    }
                } else if (tableName.Equals(@"U_EVA_FORM")) {
                    if (AppPreferences.NV.MU(@"U_EVA_FORM", @"SAFHARBOR")==1) {
                        // The four U_EVA_FORM checks are independent, so with SAFHARBOR and
                        // CONTROLLED both at 1, rows with ATTRNODENO 0 and 3 are blanked while 1
                        // and 2 keep their text.
                        foreach (DataRow row in table.Select("ATTRNODENO=0")) {
                            row["DESCRIPTION"]="";row["NOTES"]="";
                        }
                    }
                    if (AppPreferences.NV.MU(@"U_EVA_FORM", @"NONUSTIER")==1) {
                        foreach (DataRow row in table.Select("ATTRNODENO=1")) {
                            row["DESCRIPTION"]="";row["NOTES"]="";
                        }
                    }
                    if (AppPreferences.NV.MU(@"U_EVA_FORM", @"AFFTAXEXP")==1) {
                        foreach (DataRow row in table.Select("ATTRNODENO=2")) {
                            row["DESCRIPTION"]="";row["NOTES"]="";
                        }
                    }
                    if (AppPreferences.NV.MU(@"U_EVA_FORM", @"CONTROLLED")==1) {
                        foreach (DataRow row in table.Select("ATTRNODENO=3")) {
                            row["DESCRIPTION"]="";row["NOTES"]= "";
                        }
                    }
                }
                

                return table;
            } catch (Exception) {
                throw;
            }
        }



        /// <summary>
        /// Resets the cursor and page list, reads the layout file, and sorts its elements into the
        /// template fields and bottomElements.
        /// </summary>
        private void Initialize(FormContext context, bool includeBottomLines) {
            this.context = context;
            this.currentPage = null;
            // -1 marks that nothing has been placed, which LayoutElements, AddValueRows and the
            // sentinel checks rely on.
            this.currentY = -1;

            this.pages = new ArrayList();

            this.footnoteAdded = false;                 

            //	Only bottom area specification needed		
            layout = new ReportPage();
            
            // Both branches create an empty bottomElements; they differ only in which layout file
            // NV receives.
            if (includeBottomLines) {
                layout.NV(ZenleRex.TaxEngine.ApplicationStorage.InstallDir+@"taxview\Data\bottomcutline.xml", this.context, 0);
                this.bottomElements = new ReportPage();
            } else { 
                layout.NV(ZenleRex.TaxEngine.ApplicationStorage.InstallDir+@"taxview\Data\wideaddisplinebottomcutline.xml", this.context, 0); 
                this.bottomElements = new ReportPage();
            }
        	
            // Every layout element falls into one of three groups: SectionBlocks matched by GN,
            // TextItems matched by side and NE, and all other elements tested with KS.
            foreach (ReportElement element in layout) {

                if (element is SectionBlock) {
                    SectionBlock section=element as SectionBlock;

                    // GN must equal a case label exactly; SectionBlocks with other names are
                    // ignored, and a later section with a repeated name replaces the earlier one.
                    switch (((IElementGroup)section).GN) {
                        
                        case@"Header_Placement":
                            this.headerPlacement=section;
                            break;    
                        
        
                            case @"Title_Prefix":
                                this.titlePrefix=section;
                                break;


                                case @"Title_Line_1":
                                    this.titleLine1=section;
                                    break;


                                        case @"Title_Descrip":
                                            this.titleDescription=section;
                                            break;


                                            case @"Header_Line_Placement":
                                                this.headerLinePlacement=section;
                                                break;


                                                case @"Entity_Name":
                                                    this.entityName=section;
                                                    break;


                                                    case @"Entity_Code":
                                                    this.entityCode=section;
                                                    break;


                                                    case @"Description_Start":
                                                        this.descriptionStart=section;
                                                        break;


                                                        case @"Description_Start_Drilldown":
                                                            this.descriptionStartDrilldown=section;
                                                            break;


                                                            case @"Same_As_Start":
                                                                this.sameAsStart=section;
                                                                break;


                                                                case @"Same_As_Start_Drilldown":
                                                                    this.sameAsStartDrilldown=section;
                                                                    break;


                                                                    case @"Data_Start":
                                                                        this.dataStart=section;
                                                                        break;


                                                                        case @"Data_Start_Drilldown":
                                                                            this.dataStartDrilldown=section;
                                                                            break;


                                                                            case @"DateRow_Paragraph":
                                                                                this.dateRowParagraph=section;
                                                                            break;

                                                                            case @"DateRow_Paragraph_Drilldown":
                                                                                this.dateRowParagraphDrilldown=section;
                                                                            break;

                    }
                    
                } else if (element is TextItem) {
                    TextItem text=element as TextItem;
                    // Left and right TextItems are handled alike: a footnote name fills the side's
                    // template, and any other text may join bottomElements.
                    if (((ReportElement)text).PX==ColumnSide.Left) {
                        if (text.NE.Equals(@"First_Footnote_Line")) {
                            this.footnoteLeft=text;
                        } else if (text.NE.Equals(@"First_Footnote_Line_Drilldown")) {
                            this.footnoteDrilldownLeft=text;
                        } else if (includeBottomLines) {
                            // Only TextItems with XE strictly below 124 qualify, so 123.9 is added
                            // and 124.0 is not; with includeBottomLines false none are added.
                            if (text.XE<124.0f) {
                                this.bottomElements.Add(text);
                            }
                        }
                    } else if (text.NE.Equals(@"First_Footnote_Line")) {
                        this.footnoteRight=text;
                    } else if (text.NE.Equals("First_Footnote_Line_Drilldown")) {
                        this.footnoteDrilldownRight=text;
                    } else if (includeBottomLines) {
                        if (text.XE<124.0f) {
                            this.bottomElements.Add(text);
                        }
                    }
                } else {
                    // Elements that are neither SectionBlock nor TextItem are added to
                    // bottomElements when KS returns true for the bounds (0,0) and (1300,130),
                    // whatever includeBottomLines is.
                    if (element.KS(new ElementBounds(0, 0), new ElementBounds(1300, 130))) {
                        this.bottomElements.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// True only for the codes 119, 1164 and 125, compared exactly; LayoutElements uses it to
        /// place those sections even when their value is zero.
        /// </summary>
        private bool IsAlwaysShownLine(string code) {
            foreach (string line in new string[] {@"119", @"1164", @"125"}) {
                if (line.Equals(code)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads an element file, orders its SectionBlocks from top to bottom, and appends those
        /// with a blank GN or GH, a non-zero value, or an always-shown code, below the current
        /// cursor.
        /// </summary>
        public void LayoutElements(string fileName) {
            ElementCollection source=new ReportPage();
            source.NV(fileName, this.context, 0);

            ElementCollection sorted=new ReportPage(source.AP, source.RP, source.WP);

            // The gap grows near the page end: at currentY 1410, 1435 reaches 1425, so the gap is
            // 75 and the check is at 1485, which keeps the page and moves the cursor to 1435; at
            // 1450 the check is at 1525 and a new page starts at 50.
            int gap=25;
            if (this.currentY+gap>=1425) {
                gap=75;

            }

            // Skipped on the first call, when the cursor is still -1 and no page may exist yet.
            if (this.currentY!=-1) {
                if (!this.StartNewPageIfNeeded(this.currentY+gap)) {
                    this.currentY=this.currentY+25;
                }
            }
            bool found;
            // Loop until sorted
            while (true) {
                found=false;
                int top=10000;
                ElementBounds topLeft=new ElementBounds();
                ElementBounds bottomRight=new ElementBounds();
                ReportElement topmost=null;
                foreach (ReportElement element in source) {
                    if (element is SectionBlock) {
                        SectionBlock section=element as SectionBlock;
                        found=true;
                        ((ReportElement)section).TS(ref topLeft, ref bottomRight);
                        // The comparison is strict, so of two sections with equal P the one met
                        // first in source is taken.
                        if (top>topLeft.P) {
                            top=topLeft.P;
                            topmost=section;
                        }
                    }
                }
                if (!found) {
                    break;
                }
                // sorted gets the children of the AS result and then that section; elements of
                // source that are not SectionBlocks never reach sorted and so are never placed.
                SectionBlock copy=((ReportElement)topmost).AS() as SectionBlock;
                foreach (ReportElement child in ((IElementGroup)copy).CH) {
                    sorted.Add(child);
                }
                sorted.Add(copy);
                // Removing the chosen section and its children from source guarantees that the
                // loop ends after one pass per section.
                foreach (ReportElement child in ((IElementGroup)topmost).CH) {
                    source.Remove(child);
                }
                source.Remove(topmost);
            }
            // The first page takes the AP, RP and WP settings of the file just read.
            if (this.currentPage==null) {
                this.currentPage=new ReportPage(source.AP, source.RP, source.WP);
                this.pages.Add(this.currentPage);
            }
            ElementBounds sectionTop=new ElementBounds();
            ElementBounds sectionBottom=new ElementBounds();
            foreach (ReportElement element in sorted) {
                if (element is SectionBlock) {
                    SectionBlock section=element as SectionBlock;
                    // Sections missing GN or GH go to the page as they are, with no shift, and the
                    // cursor is set 70 below their own P.
                    if ((string.IsNullOrEmpty(((IElementGroup)section).GN) || string.IsNullOrEmpty(((IElementGroup)section).GH))) {
                        foreach (ReportElement child in ((IElementGroup)section).CH) {
                            this.currentPage.Add(child);
                        }
                        this.currentPage.Add(section);
                        ((ReportElement)section).TS(ref sectionTop, ref sectionBottom);
                        this.currentY=sectionTop.P+70;
                    } else if (!IsZeroValue(this.context.MU(((IElementGroup)section).GN, ((IElementGroup)section).GH)) || this.IsAlwaysShownLine(((IElementGroup)section).GH )) {
                            ((ReportElement)section).TS(ref sectionTop, ref sectionBottom);
                            // Other sections reach this branch only when context.MU(GN, GH) isn't
                            // zero by IsZeroValue or GH is an always-shown code; skipped sections
                            // leave the cursor unchanged.
                            if (this.currentY==-1) {
                                this.currentY=sectionTop.P;
                            }
                            SectionBlock copy=((ReportElement)section).AS() as SectionBlock;
                            foreach (ReportElement child in ((IElementGroup)copy).CH) {
                                // The difference goes to CB when the section's P exceeds the
                                // cursor and to XB otherwise; with P 300 and currentY 120, each
                                // child gets CB(180).
                                if (sectionTop.P>this.currentY) {
                                    child.CB((float)(sectionTop.P-this.currentY));
                                } else {
                                    child.XB((float)(this.currentY-sectionTop.P));
                                }
                                this.currentPage.Add(child);
                                // Only FlagElement children placed by this method have SX set to
                                // true.
                                if (child is FlagElement) {
                                    ((child as FlagElement)).SX=true;
                                }
                            }
                            // Each placed section advances the cursor by 25; the result of the
                            // page check doesn't matter here, since a new page already sets the
                            // cursor to 50.
                            this.currentY=this.currentY+25;
                            this.currentPage.Add(copy);this.StartNewPageIfNeeded(this.currentY);
                        }
                }
            }
        }

        /// <summary>
        /// At y of 1500 or more, starts a page with the current page's AP, RP and WP, sets the
        /// cursor to 50 and returns true; for 1499 it returns false and changes nothing.
        /// </summary>
        private bool StartNewPageIfNeeded(int y) {
            if (y>=1500) {
                this.currentPage=new ReportPage(this.currentPage.AP, this.currentPage.RP, this.currentPage.WP);
                this.pages.Add(this.currentPage);
                this.currentY=50;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the column layout of the SCHEDULER table through Clone and renames it, giving a
        /// table shaped for AddRow under any name.
        /// </summary>
        public DataTable CreateEmptyTable(string tableName) {
            DataTable table=LoadTable(@"SCHEDULER").Clone();
            table.TableName=tableName;
            table.Rows.Clear();
            return table;
        }

        /// <summary>
        /// Adds one row whose P, C or E column holds a dash; any other column value leaves all
        /// three blank, so "C" gives CARRYFORWARDS "-" and "X" gives no dash.
        /// </summary>
        public void AddRow(DataTable table, string lineCode, string description, string notes, string column) {
            DataRow row=table.NewRow();
            row["LINECODE"]=lineCode;
            row["DESCRIPTION"]=description;
            row["NOTES"]=notes;
            // All three columns start as empty strings so that only the selected column carries
            // the dash.
            row["PREEVALUATIONS"]=row["CARRYFORWARDS"]=row["EVALUATIONS"]="";switch (column) {
                case @"P":
                    row["PREEVALUATIONS"]="-";
                    break;
        

                case @"C":
                    row["CARRYFORWARDS"]="-";
                    break;
        

                case @"E":
                    row["EVALUATIONS"]="-";
                    break;
            }
            table.Rows.Add(row);
        }

        /// <summary>
        /// The table reaches JP with the preference-based blanking of LoadTable already applied.
        /// </summary>
        public void AppendTableRows(string tableName, string caption, string footnote) {

            this.JP(LoadTable(tableName), caption, footnote);
        }

        /// <summary>
        /// For U_EVA_FORM only, appends " Investor" to names found in the list by exact comparison,
        /// so "NONUSTIER" becomes "NONUSTIER Investor"; other tables and names come back unchanged.
        /// </summary>
        private string AppendInvestorSuffix(string tableName, string name) {
            if (!tableName.Equals("U_EVA_FORM")) {
                return name;
            }

            foreach (string item in new string[] {@"SAFHARBOR", @"NONUSTIER", @"AFFTAXEXP", @"CONTROLLED", @"TRANSFEREX", @"SAlECUST", @"SRVPROVEXM", @"PROPTRANSEX", @"OTHERCOST01", @"OTHERCOST02", @"OTHERCOST03", @"OTHERCOST04", @"OTHERCOST05", @"OTHERCOST06"}) {
                if (item.Equals(name)) {
                    return name+@" Investor";
                }
            }

            return name;
        }

        /// <summary>
        /// Counts rows of context.NZ(tableName) with a FINALVALUE that is neither DBNull nor zero
        /// by IsZeroValue; a null table gives 0.
        /// </summary>
        private int CountNonZeroRows(string tableName) {
            int count=0;
            DataTable table=this.context.NZ(tableName);
            if (table==null) {
                return count;
            }
            foreach (DataRow row in table.Rows) {
                if (!row.IsNull("FINALVALUE")) {
                    // The unboxing cast needs FINALVALUE to hold a double; any other stored type
                    // throws InvalidCastException.
                    if (!IsZeroValue((double)row["FINALVALUE"])) {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Places one dateRowParagraphDrilldown section per row that CountNonZeroRows would count,
        /// binding its FlagElements to that row's FINALVALUE through CALCORDER.
        /// </summary>
        private void AddValueRows(string tableName) {
            ElementBounds topLeft=new ElementBounds();
            ElementBounds bottomRight=new ElementBounds();

            bool isSafeHarbor=tableName.Equals(@"SAFHARBOR");
            // context.NZ must return a table here; FillFieldSections calls this only after
            // CountNonZeroRows found rows, which implies a non-null table.
            foreach (DataRow row in this.context.NZ(tableName).Rows) {
                if (!row.IsNull("FINALVALUE")) {
                    
                    if (!IsZeroValue((double)row["FINALVALUE"])) {
                        // Each qualifying row gets a fresh AS result of the template, so values
                        // set on one row's children don't carry over to the next.
                        SectionBlock section=((ReportElement)this.dateRowParagraphDrilldown).AS() as SectionBlock;
                        foreach (ReportElement child in ((IElementGroup)section).CH) {
                            if (child is FlagElement) {
                                ((ValueElement)(child as FlagElement)).GN=tableName;

                                FlagElement flag=child as FlagElement;
                                ((ValueElement)(child as FlagElement)).MN="FINALVALUE";
                                ((ValueElement)flag).FX=(int)row["CALCORDER"];
                            } else if (child is TextItem) {
                                TextItem text=child as TextItem;
                                if (text.NE.StartsWith(@"<Descrip")) {
                                    text.NE=!row.IsNull("DESCRIPTION")?row["DESCRIPTION"].ToString():"";
                                    // For the SAFHARBOR table the sequence is added to the text,
                                    // so DESCRIPTION "Line A" with SEQUENCENO 3 becomes "Line A
                                    // (SH3)"; without SEQUENCENO the text stays as it is.
                                    if (isSafeHarbor) {
                                        if (!row.IsNull("SEQUENCENO")) {
                                            text.NE+= @" (SH"+row["SEQUENCENO"].ToString()+@")";
                                        }
                                    }
                                }
                            }
                        }
                        ((ReportElement)section).TS(ref topLeft, ref bottomRight);
                        // When nothing has set the cursor yet, the first row stays at its template
                        // P.
                        if (this.currentY==-1) {
                            this.currentY=topLeft.P;
                        }
                        
                        foreach (ReportElement child in ((IElementGroup)section).CH) {
                            // Same shift rule as in LayoutElements: CB for a template below the
                            // cursor, XB for one at or above it.
                            if (topLeft.P>this.currentY) {
                                child.CB((float)(topLeft.P-this.currentY));
                            } else {
                                child.XB((float)(this.currentY-topLeft.P));
                            }
                            this.currentPage.Add(child);
                        }
                        // Rows are 25 apart, and each row checks for a page break after it is
                        // placed.
                        this.currentPage.Add(section);this.currentY=this.currentY+25;
                        this.StartNewPageIfNeeded(this.currentY);
                    }
                }
            }
        }

        /// <summary>
        /// Places a two-column title row at the cursor from the footnoteLeft and footnoteRight
        /// templates and moves the cursor down 25.
        /// </summary>
        private void AddTitle(string leftText, string rightText) { 
            ElementBounds topLeft=new ElementBounds();ElementBounds bottomRight=new ElementBounds();

            // Reserves 75 ahead: at currentY 1430 the check at 1505 starts a new page and the
            // title goes at 50; at 1000 the title goes at 1025 and the cursor ends at 1050.
            if (!this.StartNewPageIfNeeded(this.currentY+25+50)) { this.currentY=this.currentY+25; }
            TextItem left=((ReportElement) this.footnoteLeft).AS() as TextItem;
            left.NE=leftText;
            ((ReportElement)left).TS(ref topLeft , ref bottomRight );
            if (topLeft.P>this.currentY) { 
                ((ReportElement)left).CB((float)(topLeft.P-this.currentY)); 
            }else { 
                ((ReportElement)left).XB((float)(this.currentY-topLeft.P)); 
            }
            this.currentPage.Add(left);
            TextItem right=((ReportElement)this.footnoteRight).AS() as TextItem;
            right.NE=rightText;
            ((ReportElement)right).TS(ref topLeft , ref bottomRight );
            if (topLeft.P>this.currentY) { 
                ((ReportElement)right).CB((float)(topLeft.P-this.currentY)); 
            } else { 
                ((ReportElement)right).XB((float)(this.currentY-topLeft.P)); 
            }
            this.currentPage.Add(right);
            this.currentY=this.currentY+25;
        }

        /// <summary>
        /// Does nothing for null or empty text; otherwise places the same text in both drilldown
        /// footnote columns and advances the cursor.
        /// </summary>
        private void AddFootnote(string text) {
            
            if (!string.IsNullOrEmpty(text)) { 
                // Reserves only 50 ahead, against 75 in AddTitle, so a footnote may still fit
                // where a title would start a new page.
                ElementBounds topLeft=new ElementBounds();ElementBounds bottomRight=new ElementBounds();if (!this.StartNewPageIfNeeded(this.currentY+50)) {
                    this.currentY=this.currentY+25;
                }
                TextItem left=((ReportElement) this.footnoteDrilldownLeft).AS() as TextItem;
                left.NE=text;
                ((ReportElement)left).TS(ref topLeft , ref bottomRight );
                if (topLeft.P>this.currentY) {
                    ((ReportElement)left).CB((float)(topLeft.P-this.currentY));
            } else {
                    ((ReportElement)left).XB((float)(this.currentY-topLeft.P));
                }
                this.currentPage.Add(left);
                TextItem right=((ReportElement) this.footnoteDrilldownRight).AS() as TextItem;
                right.NE=text;
                ((ReportElement)right).TS(ref topLeft , ref bottomRight );
                if (topLeft.P>this.currentY) {
                    ((ReportElement)right).CB((float)(topLeft.P-this.currentY));
                } else { 
                    ((ReportElement)right).XB((float)(this.currentY-topLeft.P));
                }
                this.currentPage.Add(right);
                this.currentY=this.currentY+25;
            }
        }

        /// <summary>
        /// Unlike AddFootnote, the items keep the template positions and the cursor doesn't move;
        /// AddDetailSection follows this call with a 55-unit advance.
        /// </summary>
        private void SetFootnote(string text) {

            if (!string.IsNullOrEmpty(text)) { 

                // Copies of the template items are added, so each call places its own text items
                // on the page.
                TextItem left=((ReportElement)this.footnoteDrilldownLeft).AS() as TextItem;
                left.NE=text;this.currentPage.Add(left);
                TextItem right=((ReportElement)this.footnoteDrilldownRight).AS() as TextItem;
                right.NE=text;this.currentPage.Add(right);
            }
        }

        /// <summary>
        /// Builds the fixed, ordered list of seven specs that FillFieldSections walks; its O member
        /// names the table to read and b the footnote text.
        /// </summary>
        private FieldSpecList BuildFieldSpecs() {
            FieldSpecList specs=new FieldSpecList();
            specs.O(new FieldSpec(@"SAFHARBOR", @"Safe Harbor Test % - Average Net Tax Expense", @"Safe Harbor % - (Tangible Operating Profit / Operating Assets)", ""));
            specs.O(new FieldSpec(@"NONUSTIER", @"Non-U.S. Tier % - Average Non-U.S. Net Tax Expense", @"Non-U.S. Tier % - (Non-U.S. Tangible Operating Profit / Non-U.S. Operating Assets)", ""));
            specs.O(new FieldSpec(@"SAFHARBOR", StringTable.V(1965), @"US Safe Harbor % - (US Tangible Operating Profit / US Operating Assets)", @"Safe_Harbor_Test_%_-_US_Avg_NetTaxExp_US_TOP_U-SH"));
            specs.O(new FieldSpec(StringTable.V(2034), StringTable.V(2057), StringTable.V(2104), ""));
            specs.O(new FieldSpec(StringTable.V(2179), StringTable.V(2204) + FormContext.V, StringTable.V(2321) + FormContext.V, ""));
            specs.O(new FieldSpec(@"NONUSTIER", StringTable.V(2447) + Convert.ToString(FormContext.P+1), StringTable.V(2568) + Convert.ToString(FormContext.P+1), ""));
            specs.O(new FieldSpec(@"U_EVA_FORM", @"U.S. Tier Evaluation", @"", ""));
            return specs;
        
        }

        /// <summary>
        /// Adds one shared title, then a footnote and value rows for each spec whose table has
        /// non-zero rows; specs without such rows add nothing.
        /// </summary>
        public void FillFieldSections() {
            bool titleAdded=false;
            // The title text depends only on AppPreferences.B: "1.  Consolidated" for
            // ColumnSide.Right and "1.  Combined" otherwise.
            string title=AppPreferences.B==ColumnSide.Right?@"1.  Consolidated":@"1.  Combined";
            if (this.currentPage==null) { 
                this.currentPage=new ReportPage(true, 1275, 1650); 
                this.pages.Add(this.currentPage); }
            foreach (FieldSpec spec in BuildFieldSpecs()) { 
                // The title goes in once, before the first spec with rows; with a cursor still at
                // -1, AddTitle's check at 74 keeps the page and places the title at 24.
                if (this.CountNonZeroRows(spec.O)!=0) { 
                    if (!titleAdded) { 
                        this.AddTitle(title, title); 
                    } titleAdded=true; this.AddFootnote(spec.b); 
                    this.AddValueRows(spec.O); 
                } 
            } 
        }

        /// <summary>
        /// Appends an optional title, an optional footnote and one section per RowItem, chosen by
        /// the item's S, with a page check after each row.
        /// </summary>
        public void AddSection(string leftTitle, string rightTitle, string footnote, RowSource rows) {
            // leftTitle must not be null because its Length is read; an empty string skips the
            // title.
            ElementBounds topLeft=new ElementBounds();ElementBounds bottomRight=new ElementBounds();if (leftTitle.Length!=0) { this.AddTitle(leftTitle, rightTitle); }
            this.AddFootnote(footnote);
            foreach (RowItem item in rows) {
                SectionBlock section=null;
                // P and C share the descriptionStart template, E uses sameAsStart, D uses
                // descriptionStartDrilldown, and T uses dataStartDrilldown.
                switch (item.S) {
                    case @"P":
                        section=((ReportElement)this.descriptionStart).AS() as SectionBlock;
                        break;
        
                    case @"C":
                        section=((ReportElement)this.descriptionStart).AS() as SectionBlock;
                        break;
        
                    case @"E":
                        section=((ReportElement)this.sameAsStart).AS() as SectionBlock;
                        break;

                    case @"D":
                        section=((ReportElement)this.descriptionStartDrilldown).AS() as SectionBlock;
                        break;
        
                    case @"T":
                        section=((ReportElement)this.dataStartDrilldown).AS() as SectionBlock;
                        break;
        
                }
                // ValueElements are bound to the item's c, U and B; text placeholders starting
                // "<Descrip" get O in the left column and P in the right, and "<Same" gets V
                // unchanged.
                foreach (ReportElement child in ((IElementGroup)section).CH) {
                    if (child is ValueElement) { 
                        (child as ValueElement).GN=item.c; 
                        (child as ValueElement).MN=item.U; 
                        (child as ValueElement).FX=item.B; 
                        } else if (child is TextItem) {
                            TextItem text=child as TextItem;
                            if (text.NE.StartsWith(@"<Descrip")) { 
                                text.NE=((ReportElement)text).PX==ColumnSide.Left?item.O:item.P;
                            } else if (text.NE.StartsWith(@"<Same")) {
                                text.NE=item.V;
                        }
                    }
                }
                ((ReportElement)section).TS(ref topLeft, ref bottomRight);
                // Children are shifted to the cursor with the CB/XB rule, then the section is
                // added after them.
                foreach (ReportElement child in ((IElementGroup)section).CH) {
                    if (topLeft.P>this.currentY) {
                        child.CB((float)(topLeft.P-this.currentY));
                    } else {
                        child.XB((float)(this.currentY-topLeft.P));
                    }
                    this.currentPage.Add(child);
                }
                this.currentPage.Add(section);
                this.currentY=this.currentY+25;
                this.StartNewPageIfNeeded(this.currentY);
            }
        }

        /// <summary>
        /// Starts at a cursor of 0 and places bottomElements, an optional title, a footnote and one
        /// section per RowItem, all on the current page.
        /// </summary>
        public void AddDetailSection(string leftTitle, string rightTitle, string footnote, RowSource rows) {
            // The cursor is reset to 0 whatever earlier calls left, so this section is laid out
            // from the top of the current page.
            ElementBounds topLeft=new ElementBounds();ElementBounds bottomRight=new ElementBounds();this.currentY=0;
            if (this.currentPage==null) { this.currentPage=new ReportPage(true, 1275, 1650); this.pages.Add(this.currentPage); }
            // bottomElements themselves are added, not AS results, and without any shift.
            foreach (ReportElement element in this.bottomElements) {
                this.currentPage.Add(element);
            }
            if (leftTitle.Length!=0) { this.AddTitle(leftTitle, rightTitle); }
            SetFootnote(footnote);
            // With a title the cursor goes 0 to 25 in AddTitle, 50 after it, and 105 here, so the
            // first row sits at 105 and the next at 135; without a title the first row is at 55.
            this.currentY=this.currentY+55;
            foreach (RowItem item in rows) {
                SectionBlock section=null;
                string kind=item.S;
                // Kinds map to templates: P to descriptionStart, T to dataStartDrilldown, C, D and
                // StringTable.V(3188) to descriptionStartDrilldown, A to dateRowParagraph, and DA,
                // E, StringTable.V(3196) and StringTable.V(3206) to dataStart.
                if (kind==@"P") {
                    section=((ReportElement)this.descriptionStart).AS() as SectionBlock;
                } else if (kind==@"T") {
                    section=((ReportElement)this.dataStartDrilldown).AS() as SectionBlock;
                } else if (kind==@"C" || kind==StringTable.V(3188) || kind==@"D") {
                    section=((ReportElement)this.descriptionStartDrilldown).AS() as SectionBlock;
                } else if (kind==@"A") {
                    section=((ReportElement)this.dateRowParagraph).AS() as SectionBlock;
                } else if (kind==StringTable.V(3196) || kind==@"DA" || kind==StringTable.V(3206) || kind==@"E") {
                    section=((ReportElement)this.dataStart).AS() as SectionBlock;
                }
                // An unknown kind ends the whole method, so rows after it are not placed while
                // earlier rows stay on the page.
                if (section==null) { return; }
                foreach (ReportElement child in ((IElementGroup)section).CH) {
                    if (child is ValueElement) {
                        ValueElement value=child as ValueElement;
                        value.GN=item.c;value.MN=item.U;value.FX=item.B;
                        // LabelElements also get TN as "<Table." plus a source chosen by kind; for
                        // kinds with no branch the source stays empty and TN is "<Table.".
                        if (child is LabelElement) { 
                            string source="";
                            kind=item.S;
                            if (kind==StringTable.V(3196)) {
                                source=@"Dates.PreviousPeriodDate";
                            } else if (kind==@"DA") {
                                source=@"Dates.PeriodDate";
                            } else if (kind==StringTable.V(3206)) {
                                source=StringTable.V(3206);
                            } else if (kind==@"E") {
                                source=@"CharCounts.StringCount1";
                            } value.TN = @"<Table."+source; }
                        } else if (child is TextItem) {
                            TextItem text=child as TextItem;
                            if (text.NE.StartsWith("<Descrip")) { 
                                text.NE=((ReportElement)text).PX==ColumnSide.Left?item.O:item.P; 
                            } else if (text.NE.StartsWith(@"<Same")) { 
                                text.NE=@"same as "+item.V; 
                            } 
                        }
                }
                ((ReportElement)section).TS(ref topLeft, ref bottomRight);
                // Same CB/XB shift against the cursor as the other placement methods.
                foreach (ReportElement child in ((IElementGroup)section).CH) {
                    if (topLeft.P>this.currentY) {
                        child.CB((float)(topLeft.P-this.currentY));
                    } else {
                        child.XB((float)(this.currentY-topLeft.P));
                    }
                    this.currentPage.Add(child);
                }
                // Rows here are 30 apart with no page check, so every row stays on the page where
                // the section began.
                this.currentPage.Add(section);this.currentY=this.currentY+30;
            }
        }

        /// <summary>
        /// Treats values strictly between -0.001 and 0.001 as zero: 0.0005 is zero, while 0.001 and
        /// -0.001 are not.
        /// </summary>
        protected bool IsZeroValue(double value) {
            return value>-0.001&&value<0.001;
        }

        /// <summary>
        /// On the first read with at least one page, appends the FootNote.xml elements to the last
        /// page; pages created after that read never receive them.
        /// </summary>
        public ArrayList Pages {
            get {
                if (this.pages.Count>=1) {
                    if (!this.footnoteAdded) {
                        ElementCollection lastPage=this.pages[this.pages.Count-1] as ElementCollection;
                        // The footnote elements go through NV into a separate ReportPage first and
                        // are then added one by one to the last page.
                        ReportPage footnotes = new ReportPage(); footnotes.NV(ZenleRex.TaxEngine.ApplicationStorage.InstallDir+@"taxview\Data\FootNote.xml", this.context, 0);
                        foreach (ReportElement element in footnotes) {
                            lastPage.Add(element);
                        }
                        this.footnoteAdded=true;
                    }
                }
                return this.pages;
            }
        }
    }
}
