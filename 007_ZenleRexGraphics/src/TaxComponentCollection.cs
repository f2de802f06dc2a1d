/*
 * Holds a form's drawable components in an untyped list, rebuilds them from a binary form file,
 * writes them back, and draws or prints them in a fixed layered order. Subclasses supply the
 * concrete component types through the abstract factory methods and may attach native controls
 * through the three virtual parent hooks, which ReadPrimitive and Initialize call while loading.
 * Loading runs from Initialize through ReadPrimitive once per primitive, and saving runs from
 * SaveToFile through SaveIt. The watermark switch and event are static, so every collection shares
 * them.
 */
using System;
using System.Collections;
using System.Data;

namespace ZenleRex.Graphics
{
    public abstract class TaxComponentCollection : MarshalByRefObject, IDataParameterCollection, IList, ICollection, IEnumerable
    {
        public delegate void PrintWaterMarkEventHandler(TaxFormMacDrawContext drwCtxt);

        /// <summary>
        /// Static: setting it turns the watermark on for every collection. The event is raised only
        /// while this is true and at least one handler is attached.
        /// </summary>
        public static bool WaterMarkNeeded = false;
        public static event PrintWaterMarkEventHandler PrintWaterMark;

        /// <summary>
        /// Written into each saved header and compared exactly on load, so a file carrying any
        /// other string is refused.
        /// </summary>
        protected static string VERSION = "V1.1";

        /// <summary>
        /// Backing list for every collection member below. It holds plain objects, and the draw and
        /// print passes cast each item to TaxFormComponent.
        /// </summary>
        protected ArrayList parms;
        protected int worldWidth = 0;
        protected int worldHeight = 0;
        protected bool isFedForm = false;
        public bool isTransparent = false;
        protected bool isLandscape = false;
        protected int startBorderX;
        protected int startBorderY;
        protected int borderWidth;
        protected int borderHeight;
        /// <summary>
        /// Factory methods ReadPrimitive uses to create the concrete component for each type code
        /// it reads, which lets a subclass choose platform types.
        /// </summary>
        protected abstract TaxFormBaseRectangle NewTaxFormRectangle ();
        protected abstract TaxFormBaseLabel NewTaxFormLabel ();
        protected abstract TaxFormBaseClearArea NewTaxFormClearArea ();
        protected abstract TaxFormBaseCheckBox NewTaxFormCheckBox ();
        protected abstract TaxFormBaseImage NewTaxFormImage ();
        protected abstract TaxFormBaseText NewTaxFormText ();
        protected abstract TaxFormBaseInputLine NewTaxFormInputLine ();
        protected abstract TaxFormBaseDate NewTaxFormDate ();
        protected abstract TaxFormBaseLine NewTaxFormLine ();
        protected abstract TaxFormBasePolygon NewTaxFormPolygon ();
        protected abstract TaxFormBaseCells NewTaxFormCells ();
        protected abstract TaxFormBaseButton NewTaxFormButton();
        protected abstract TaxFormBaseLink NewTaxFormLink();

        /// <summary>
        /// Type codes of the last and second-to-last primitive read, updated at the end of each
        /// ReadPrimitive call.
        /// </summary>
        private int previousID, previousID1;
      
        /// <summary>
        /// World width and height stay zero until Initialize reads a file.
        /// </summary>
        public TaxComponentCollection()
        {
            this.parms = new ArrayList();
        }

        public TaxComponentCollection( bool isFed, int width, int height )
        {
            this.worldWidth = width;
            this.worldHeight = height;
            this.isFedForm = isFed;
            this.parms = new ArrayList();
        }

        /// <summary>
        /// Copies transparency, borders and items into newCol. Labels and label lines are cloned,
        /// but every other item is added as the same object, so both collections then hold it and a
        /// change through one shows in the other.
        /// </summary>
        protected void Init(TaxComponentCollection newCol)
        {
            newCol.IsTransparent = this.isTransparent;
            newCol.StartBorderX = this.startBorderX;
            newCol.StartBorderY = this.startBorderY;
            newCol.BorderWidth = this.borderWidth;
            newCol.BorderHeight = this.borderHeight;
            foreach (object o in this.parms)
            {
                TaxFormLabel tfl = o as TaxFormLabel;
                if (tfl != null)
                {
                    newCol.Add(tfl.Clone());
                }
                else
                {
                    TaxFormLabelLine tfll = o as TaxFormLabelLine;
                    if (tfll != null)
                    {
                        newCol.Add(tfll.Clone());
                    }
                    else
                    {
                        newCol.Add(o);
                    }
                }
            }
			
        }	

        public int WorldWidth 
        {
            get { return worldWidth; }
        }

        public bool IsFed 
        {
            set { this.isFedForm = value ; }
            get { return this.isFedForm; }
        }
		
        public bool IsTransparent 
        {
            set { this.isTransparent = value ; }
            get { return this.isTransparent; }
        }

        public bool IsLandscape
        {
            set { this.isLandscape = value; }
            get { return this.isLandscape; }
        }

        public int WorldHeight 
        {
            get { return worldHeight; }
        }

        public int StartBorderX 
        {
            get { return startBorderX; }
            set { startBorderX = value; }
        }
        public int StartBorderY 
        {
            get { return startBorderY; }
            set { startBorderY = value; }
        }
        public int BorderWidth 
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }
        
        public int BorderHeight 
        {
            get { return borderHeight; }
            set { borderHeight = value; }
        }

        #region Collection implementation
        
        public void CopyTo(Array array, int index)
        {
            this.parms.CopyTo( array, index);
        }
        public int Count
        {
            get
            {
                return this.parms.Count;
            }
        }
        public bool IsSynchronized
        {
            get
            {
                return this.parms.IsSynchronized;
            }
        }
        public object SyncRoot
        {
            get
            {
                return this.parms.SyncRoot;
            }
        }
        public IEnumerator GetEnumerator()
        {
            return this.parms.GetEnumerator();
        }
		
        #endregion

        #region IList implementation
		
        public int Add(Object value)
        {
            return this.parms.Add( value );
        }
        public void Clear()
        {
            this.parms.Clear();
        }
        public bool Contains(Object value)
        {
            return this.parms.Contains( value );
        }
        public int IndexOf(Object value)
        {
            return this.parms.IndexOf( value );
        }
        public void Insert(int index, Object value)
        {
            this.parms.Insert( index, value );
        }
        public void Remove(Object value)
        {
            this.parms.Remove( value );
        }
        public void RemoveAt(int index)
        {
            this.parms.RemoveAt( index );
        }
        public bool IsFixedSize
        {
            get { return this.parms.IsFixedSize; }
        }

        public bool IsReadOnly
        {
            get { return this.parms.IsReadOnly; }
        }
        public object this[int index]
        {
            get
            {
                return this.parms[ index ]; ;
            }
            set
            {
                this.parms[ index ] = value;
            }
        }

        #endregion
        #region IDataParameterCollection implementation

        public bool Contains( string parameterName )
        {
            return true;
        }
        public int IndexOf( string parameterName )
        {
            return 0;
        }
        public void RemoveAt( string parameterName )
        {
        }
        public object this[ string parameterName ]
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// Paints in layers, with later layers over earlier ones: clear areas (skipped when
        /// seeThrough is true), the watermark, input lines, cells, then everything else. Each item
        /// is drawn inside its own try, so an item that fails or is not a TaxFormComponent is
        /// skipped and the rest still paint.
        /// </summary>
        public virtual void Draw( TaxFormDrawContext drwCtxt, bool seeThrough ) 
        {
            try 
            {
                if( !seeThrough ) 
                {
                    foreach( Object obj in this.parms ) 
                    {
                        try
                        {
                            if( obj is TaxFormClearArea )
                                ((TaxFormComponent)obj).Draw( drwCtxt ) ;
                        }
                        catch( Exception exc )
                        {
                        }
                    }
                }

                // The cast yields null for a context that is not the Mac type, and the handler
                // then receives that null.
                if( TaxComponentCollection.WaterMarkNeeded && TaxComponentCollection.PrintWaterMark != null )
                    TaxComponentCollection.PrintWaterMark( drwCtxt as TaxFormMacDrawContext );
		
                foreach( Object obj in this.parms ) 
                {
                    try
                    {
                        if( obj is TaxFormInputLine )
                            ((TaxFormComponent)obj).Draw( drwCtxt ) ;
                    }
                    catch( Exception exc )
                    {
                    }
                }

                foreach( Object obj in this.parms ) 
                {
                    try
                    {
                        if (obj is TaxFormCells)
                            ((TaxFormComponent)obj).Draw(drwCtxt);
                    }
                    catch( Exception exc )
                    {
                    }
                }

                foreach( Object obj in this.parms ) 
                {
                    try
                    {
                        // Leaves out the three types drawn in earlier passes, so no item is
                        // painted twice.
                        if( !( obj is TaxFormClearArea ) &&
                        !( obj is TaxFormInputLine ) && !(obj is TaxFormCells))
                            ((TaxFormComponent)obj).Draw( drwCtxt ) ;
                    }
                    catch( Exception exc )
                    {
                    }
                }
            }
            catch( Exception exc )
            {
            }
		}

        /// <summary>
        /// Same layering idea as Draw but with offsets and without the seeThrough option. Cells
        /// have no pass of their own and print with the general items, while lines are held back
        /// and printed last.
        /// </summary>
        public virtual void Print( TaxFormDrawContext drwCtxt, int x_off, int y_off ) 
        {
            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if( obj is TaxFormClearArea )
                        ((TaxFormComponent)obj).Print( drwCtxt, x_off, y_off ) ;
                }
                catch( Exception exc )
                {
                }
            }
            
            if( TaxComponentCollection.WaterMarkNeeded && TaxComponentCollection.PrintWaterMark != null )
                TaxComponentCollection.PrintWaterMark( drwCtxt as TaxFormMacDrawContext );

            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if( obj is TaxFormInputLine )
                        ((TaxFormComponent)obj).Print( drwCtxt, x_off, y_off ) ;
                }
                catch( Exception exc )
                {
                }
            }
			
            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if( !(obj is TaxFormClearArea) && !(obj is TaxFormInputLine) && !(obj is TaxFormLine))
                        ((TaxFormComponent)obj).Print( drwCtxt, x_off, y_off ) ;
                }
                catch( Exception exc )
                {
                }
            }

            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if (obj is TaxFormLine)
                        ((TaxFormComponent)obj).Print(drwCtxt, x_off, y_off);
                }
                catch( Exception exc )
                {
                }
            }
        }	
        
        /// <summary>
        /// Follows Print's order without the watermark step.
        /// </summary>
        public void PrintToPdf( TaxFormDrawContext drwCtxt, int x_off, int y_off ) 
        {
            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if( obj is TaxFormClearArea )
                        ((TaxFormComponent)obj).PrintToPdf( drwCtxt, x_off, y_off ) ;
                }
                catch( Exception exc )
                {
                }
            }
			
            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if( obj is TaxFormInputLine )
                        ((TaxFormComponent)obj).PrintToPdf( drwCtxt, x_off, y_off ) ;
                }
                catch( Exception exc )
                {
                }
            }
			
            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if( !(obj is TaxFormClearArea) && !(obj is TaxFormInputLine) && !(obj is TaxFormLine))
                        ((TaxFormComponent)obj).PrintToPdf( drwCtxt, x_off, y_off ) ;
                }
                catch( Exception exc )
                {
                }
            }

            foreach( Object obj in this.parms ) 
            {
                try
                {
                    if (obj is TaxFormLine)
                        ((TaxFormComponent)obj).PrintToPdf(drwCtxt, x_off, y_off);
                }
                catch( Exception exc )
                {
                }
            }
        }	

        /// <summary>
        /// Asks each native-backed component to reload its value. Other items are skipped.
        /// </summary>
        public void ReInitialize() 
        {
            foreach( Object obj in this.parms ) 
            {
                TaxFormWinFormComponent comp = obj as TaxFormWinFormComponent;
                if( comp != null ) 
                    comp.InitValue();
            }
        }

        /// <summary>
        /// Disposes only the native-backed components. The list and its items are kept.
        /// </summary>
        public void Dispose()
        {
            foreach( Object obj in this.parms ) 
            {
                TaxFormWinFormComponent comp = obj as TaxFormWinFormComponent;
                if( comp != null ) 
                    comp.Dispose();
            }
        }

        /// <summary>
        /// Refuses a read-only file before changing anything. It then copies an existing file to
        /// name.back, overwriting any older backup, writes the new file from scratch, and deletes
        /// the backup. If writing throws, the .back copy stays beside the file.
        /// </summary>
        public void SaveToFile( string fileName )
        {
            string backup = fileName + ".back";
            if( System.IO.File.Exists( fileName ))
            {
                if( ( System.IO.File.GetAttributes( fileName ) & System.IO.FileAttributes.ReadOnly ) == System.IO.FileAttributes.ReadOnly )
                {
                    throw new ApplicationException( "File " + fileName + " is read only" );
                }
                System.IO.File.Copy( fileName, backup, true );
            }
            // FileMode.Create truncates an existing file, which is why the backup is taken first.
            TaxFormBinaryWriterReader wr = new TaxFormBinaryWriterReader( 
                new System.IO.BinaryWriter(new System.IO.FileStream(fileName, System.IO.FileMode.Create)));
            SaveIt( wr );
            wr.Flush();
            wr.Close();
            if( System.IO.File.Exists( backup )) {
                System.IO.File.Delete( backup );
		    }
        }

        private void SaveIt( TaxFormWriterReader wr )
        {
            // Header fields are written in the same order Initialize reads them, so both sides
            // must change together.
            wr.StartHeader() ;
            wr.Write( "Version", VERSION );
            wr.Write( "Date", DateTime.Now.ToString() );
            wr.Write( "WorldWidth", worldWidth ) ;
            wr.Write( "WorldHeight", worldHeight ) ;
            wr.Write( "StartBorderX", startBorderX );
            wr.Write( "StartBorderY", startBorderY );
            wr.Write( "BorderWidth", borderWidth );
            wr.Write( "BorderHeight", borderHeight );
            // One letter, then an optional L. B (transparent) wins over Y (fed), and N covers
            // everything else. For example, a fed landscape form gives YL, and a transparent fed
            // form gives BL, which reads back as not fed.
            string flags;
            if( isTransparent ) 
            {
                flags = "B";
            }
            else if( isFedForm ) 
            {
                flags = "Y";
            }
            else 
            {
                flags = "N";
            }
            if( isLandscape ) 
            {
                flags += "L";
            }
            wr.Write( "IsFedForm", flags );
            // Counts every item, including those with a parent, while the loop below writes only
            // parentless items. ReadPrimitive advances the reader's counter by the components a
            // TaxFormCRAPrintElm holds.
            wr.Write( "PrimitivesCount", parms.Count );
            wr.EndHeader();
            foreach( Object obj in this.parms ) 
            {
                TaxFormComponent comp = obj as TaxFormComponent;
                if( comp != null && !comp.HasParent ) 
                {
                    wr.NewForm( comp.GetId() );
                    comp.Write( wr );
                    wr.EndForm();
                }
			}
        }

        /// <summary>
        /// Rebuilds the collection from a form file. Backslashes in the path become slashes, the
        /// header is read in SaveIt's order, and then PrimitivesCount primitives are read through
        /// ReadPrimitive. The item list is replaced, not appended to.
        /// </summary>
        public void Initialize( string fName, ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row )
        {
            System.IO.BinaryReader inFile = new System.IO.BinaryReader( 
                new System.IO.FileStream( fName.Replace("\\","/"), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read));
            TaxFormBinaryWriterReader wr = new TaxFormBinaryWriterReader( inFile );
            string version = wr.ReadString( "Version" ) ;
            // Any mismatch, including a difference in letter case, throws before the list is
            // replaced.
            if( !version.Equals( VERSION )) 
            {
                throw new Exception( "Wrong form version" ) ;
            }
            string date = wr.ReadString( "Date" );
            int width = wr.ReadInt( "WorldWidth" );
            int height = wr.ReadInt( "WorldHeight" );
            int x = wr.ReadInt( "StartBorderX" );
            int y = wr.ReadInt( "StartBorderY" );
            int bw = wr.ReadInt( "BorderWidth" );
            int bh = wr.ReadInt( "BorderHeight" );
            string isfed = wr.ReadString( "IsFedForm" );
            bool land = false;
            // A two-letter flag such as YL carries landscape in its second letter. Only the first
            // letter is kept for the fed and transparent tests.
            if( isfed.Length == 2 ) 
            {
                if( isfed.Substring( 1 ).Equals( "L" )) 
                {
                    land = true;
                }
                isfed = isfed.Substring( 0, 1 );
            }
            int count = wr.ReadInt( "PrimitivesCount" );
            worldWidth = width;
            worldHeight = height;
            isFedForm = isfed.Equals( "Y" );
            parms = new ArrayList();
            this.IsLandscape = land;
            if( isfed.Equals( "B" )) 
            {
                isTransparent = true;
            }
            this.StartBorderX = x;
            this.StartBorderY = y;
            this.BorderWidth = bw;
            this.BorderHeight = bh;
            // Child index handed to AddPmtvToParent. It starts at 1 and ReadPrimitive advances it.
            int index = 1;
            for( int i=0; i<count; i++ ) 
            {
                try  
                {
                    // i is passed by ref so a primitive that brings its own components can move
                    // the loop past them. A primitive that throws is dropped, and reading goes on
                    // with the next one.
                    ReadPrimitive( taxEngine, row, wr, isfed, ref index, ref i );
                }
                catch( Exception exc ) {}
            }
            inFile.Close();
        }

        /// <summary>
        /// Re-attaches an already loaded list. Each native-backed component gets the next child
        /// index from 1, the engine, and the row; a row of -1 leaves the component's own row in
        /// place.
        /// </summary>
        public void Initialize( ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row )
        {
            int nextIndex = 1;
            foreach( Object obj in this.parms ) 
            {
                TaxFormWinFormComponent cmp = obj as TaxFormWinFormComponent;
                if( cmp != null ) 
                {
                    AddPmtvToParent( cmp, nextIndex++ );
                    cmp.CurrentTaxEngineMgr = taxEngine;
                    if( row != -1 )
                        cmp.Row = row;
                }
            }
        }

        /// <summary>
        /// Hooks for subclasses to attach, detach and color native controls. The base versions do
        /// nothing.
        /// </summary>
        protected virtual void AddPmtvToParent( TaxFormWinFormComponent prmtv, int nextIndex ){}
        protected virtual void RemovePmtvFromParent( TaxFormWinFormComponent prmtv ) {}
        protected virtual void SetPmtvParentColor( TaxFormWinFormComponent prmtv, string isfed ) {}
		
        /// <summary>
        /// Reads one primitive. A type code byte picks the factory, the new object reads its own
        /// fields, native-backed ones are attached and bound to the engine and row, and the object
        /// is added only if its AddIt says so. Returns the object, or null for an unknown code or a
        /// link.
        /// </summary>
        internal TaxFormComponent ReadPrimitive( ZenleRex.TaxEngine.TaxEngineManager taxEngine, int row, TaxFormBinaryWriterReader wr, string isfed, ref int nextIndex, ref int index )
        {
            TaxFormComponent currObj = null;
            byte primitiveId = wr.ReadByte( "PrimitiveName" );
            switch( primitiveId ) 
            {
                case 3 : // rectangle;
                    currObj = NewTaxFormRectangle();
                    break ;
                case 4 : // text;
                    currObj = NewTaxFormLabel();
                    break ;
                case 5 : // ClearArea;
                    currObj = NewTaxFormClearArea();
                    break ;
                case 6 : // CheckBox;
                    // The checkbox is attached here and, being native-backed, again after Read, so
                    // it uses two child indexes.
                    TaxFormBaseCheckBox check = NewTaxFormCheckBox();
                    AddPmtvToParent( check, nextIndex++ );
                    currObj = check;
                    break ;
                case 7 : // Image;
                    currObj = NewTaxFormImage();
                    break ;
                case 8 : // Text;
                    currObj = NewTaxFormText();
                    break ;
                case 9 : // InputLine;
                    currObj = NewTaxFormInputLine();
                    break ;
                case 10 : // CheckBoxNoPrint;
                    currObj = new TaxFormCheckBoxNoPrint();
                    break ;
                case 11 : // Date component;
                    TaxFormBaseDate date = NewTaxFormDate();
                    SetPmtvParentColor( date, isfed );
                    currObj = date;
                    break ;
                case 12 : // SIN component;
                    TaxFormSIN sin = new TaxFormSIN();
                    SetPmtvParentColor( sin, isfed );
                    currObj = sin;
                    break ;
                case 13 : // variable label;
                    currObj = new TaxFormRotatedLabel();
                    break ;
                case 14 : // Line;
                    currObj = NewTaxFormLine();
                    break ;
                case 15 : // Polygon;
                    currObj = NewTaxFormPolygon();
                    break ;
                case 16: // Cells;
                    TaxFormBaseCells cells = NewTaxFormCells();
                    SetPmtvParentColor( cells, isfed );
                    currObj = cells;
                    break ;
                case 17: // Button;
                    currObj = NewTaxFormButton();
                    break ;
                case 18: // LabelLine;
                    currObj = new TaxFormLabelLine();
                    break ;
                case 19: // TPFText;
                    currObj = new TaxFormTPFText();
                    break ;
                case 20: // Link;
                    // A link reads its data from the stream and is then dropped. Nothing is added,
                    // but it still counts as one primitive.
                    NewTaxFormLink().Read(wr);
                    currObj = null;
                    break ;
                case 21:
                    currObj = new TaxFormCRAPrintElm();
                    break ;
                default:
                    break ;
            }
            if( currObj != null ) 
            {
                TaxFormWinFormComponent winform = currObj as TaxFormWinFormComponent;
                // This element reads with the engine, row and this collection. It then advances
                // the caller's loop counter by the size of its component list, so those components
                // count toward PrimitivesCount.
                if( currObj is TaxFormCRAPrintElm ) 
                {
                    TaxFormCRAPrintElm elm = currObj as TaxFormCRAPrintElm;
                    elm.Read( taxEngine, row, wr, isfed, this, ref nextIndex );
                    index = index + elm.CompList.Count;
                }
                else 
                {
                    if( winform != null ) 
                    {
                        winform.Row = row;
                    }
                    currObj.Read( wr );
                }
                if( winform != null ) 
                {
                    AddPmtvToParent( winform, nextIndex++ );
                    winform.CurrentTaxEngineMgr = taxEngine;
                    winform.Row = row;
                    winform.InitValue();
                }
                // An item that declines to be added is detached from the native parent it was just
                // attached to.
                if( currObj.AddIt ) 
                {
                    Add(currObj);
                }
                else if( winform != null ) 
                {
                    RemovePmtvFromParent( winform );
                }
            }
            previousID1 = previousID;
            previousID = primitiveId;
            return currObj;
        }
    }
}
