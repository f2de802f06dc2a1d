/*
 * Provides the base for button components. It keeps an origin, a size and English and French text,
 * saves and loads them in a fixed field order, and implements the component's move, resize, bounds
 * and distance operations. Subclasses build the control in InitComp, which runs once all fields
 * are loaded. Draw and PrintToPdf do nothing here.
 */
using System;

namespace ZenleRex.Graphics
{
    public abstract class TaxFormBaseButton : TaxFormWinFormComponent
	{
		protected  int height ;
		protected  int width ;
		protected STPoint origin ;
		protected  string englishText ;
		protected  string francaisText ;

		public override string ToString()
		{
			return "TaxFormButton";
		}

		public override void Write( TaxFormWriterReader outFile )
		{
			outFile.Write( "Location", origin );
			outFile.Write( "Name", componentName );
			outFile.Write( "TextEn",  englishText );
			outFile.Write( "TextFr", francaisText );
			outFile.Write( "Width", width );
			outFile.Write( "Height", height );
			
			base.Write( outFile );
		}

		/// <summary>
		/// Fields are read in Write's order. InitComp comes last so it sees the loaded values.
		/// </summary>
		public override void Read( TaxFormWriterReader inFile )
		{
			origin = inFile.ReadPoint( "Location" );
			componentName = inFile.ReadString( "Name" );
			englishText = inFile.ReadString( "TextEn" );
			francaisText = inFile.ReadString( "TextFr" );
			width = inFile.ReadInt( "Width" );
			height = inFile.ReadInt( "Height" );
			base.Read( inFile );
			InitComp();
		}

		protected abstract void InitComp();

		/// <summary>
		/// pt2 is the origin plus width and height; for example, origin (10,20) with size 80×25
		/// gives (90,45).
		/// </summary>
		public override void Bbox( ref STPoint pt1, ref STPoint pt2 )
		{
			pt1 = origin;
			pt2 = new STPoint( pt1.X + width, pt1.Y + height );
		}

		/// <summary>
		/// Only the origin is tested, so a button counts as within when its origin lies inside the
		/// rectangle, even if its body extends past it.
		/// </summary>
		public override bool Within( STPoint pt1, STPoint pt2 )
		{
			return origin.X >= pt1.X  &&
					origin.X <= pt2.X &&
					origin.Y >= pt1.Y &&
					origin.Y <= pt2.Y ;
		}

		public override void PlusWidth()
		{
			width += 1;
		}

		public override void MinusWidth()
		{
			width -= 1;
		}

		public override void PlusHeight()
		{
			height += 1;
		}

		public override void MinusHeight()
		{
			height -= 1;
		}
		
		public override void PlusX( float dlt )
		{
			origin = new STPoint( origin.X + (int)dlt, origin.Y );
		}

		public override void MinusX( float dlt )
		{
			origin = new STPoint( origin.X - (int)dlt, origin.Y );
		}

		public override void PlusY( float dlt )
		{
			origin = new STPoint( origin.X, origin.Y + (int)dlt );
		}

		public override void MinusY( float dlt )
		{
			origin = new STPoint( origin.X, origin.Y - (int)dlt );
		}

		/// <summary>
		/// Straight-line distance to the origin, truncated to an int; for example, a point 3 across
		/// and 4 down gives 5.
		/// </summary>
		public override int DistanceTo( STPoint pt )
		{
			int ox = origin.X;
			int oy = origin.Y;
			return (int)Math.Sqrt( ( pt.X - ox ) * ( pt.X - ox ) + ( pt.Y - oy ) * ( pt.Y - oy ));
		}

		public override void Draw( TaxFormDrawContext ctx )
		{
		}

		public override void PrintToPdf( TaxFormDrawContext ctx, int x_off, int y_off )
		{
		}


	}
}
