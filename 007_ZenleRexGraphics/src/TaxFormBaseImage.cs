/*
 * Holds the shared state and geometry of a fixed image on a tax form: its name, file name, origin
 * and size. Read loads these fields from a TaxFormWriterReader, strips a leading folder from the
 * file name, hands off to the base reader, and then calls the Initialize hook. Hit testing works
 * from the stored rectangle: Bbox, Within and a corner-distance measure in DistanceTo. Resizing,
 * moving, drawing and value methods do nothing here, so subclasses supply any behaviour they need.
 */
using System;
using System.Collections;
using System.Reflection;
using CoreGraphics;

namespace ZenleRex.Graphics
{
	public class TaxFormBaseImage : TaxFormWinFormComponent
	{
		protected int width, height;
		protected CGPoint origin;
		protected string name;
		protected string fileName;
		protected CGSize size;
		protected object panel;


		/// <summary>
		/// Resource names are built as this assembly's name plus ".Raster." plus the image file
		/// name.
		/// </summary>
		static protected string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
		/// <summary>
		/// Static, so every image instance shares this one table.
		/// </summary>
		static protected Hashtable imageList = new Hashtable();

		public CGSize ImgSize
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		public override string ComponentName
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		public override string ToString()
		{
			return "TaxFormImage";
		}

		public override void Write(TaxFormWriterReader outFile)
		{
			throw new Exception("Should not be used for teh Mac");
		}

		public override void Read(TaxFormWriterReader inFile)
		{
			// Keys are read in a fixed order: Name, FileName, Origin, Width, Height. Only then is
			// the base component's data read.
			name = inFile.ReadString("Name");
			fileName = inFile.ReadString("FileName");

			STPoint pt = inFile.ReadPoint("Origin");
			origin = new CGPoint(pt.X, pt.Y);
			width = inFile.ReadInt("Width");
			height = inFile.ReadInt("Height");

			// size is rebuilt from the integer width and height read above. Bbox uses width and
			// height, while DistanceTo and Within use size.
			size = new CGSize(width, height);

			// Any exception in this block is swallowed, including one from a null fileName, so
			// base.Read and Initialize still run.
			try
			{
				// need the for old version format. converted to .net version does not require this
				if (fileName.IndexOf("image\\") != -1)
					fileName = fileName.Substring(fileName.IndexOf("image") + 6);

				if (!imageList.Contains(fileName))
				{
					Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName + ".Raster." + fileName);
				}
			}
			catch (Exception)
			{
			}

			base.Read(inFile);
			// Runs after every field and the base data are loaded, so overrides see the complete
			// state.
			Initialize();
		}

		protected virtual void Initialize()
		{
		}

		public override void Bbox(ref STPoint pt1, ref STPoint pt2)
		{
			pt1 = new STPoint((int)origin.X, (int)origin.Y);
			pt2 = new STPoint(pt1.X + width, pt1.Y + height);
		}
		public override object WinForm
		{
			get
			{
				 return panel;
			}
		}
		public override void PlusWidth()
		{
		}

		public override void MinusWidth()
		{
		}

		public override void PlusHeight()
		{
		}

		public override void MinusHeight()
		{
		}



		public override void PlusX(float dlt)
		{
		}

		public override void MinusX(float dlt)
		{
		}

		public override void PlusY(float dlt)
		{
		}

		public override int DistanceTo(STPoint pt)
		{

			// Measures the distance from pt to each of the four corners and keeps the smallest.
			int d1 = (int)System.Math.Sqrt((double)((pt.X - origin.X) * (pt.X - origin.X) + (pt.Y - origin.Y) * (pt.Y - origin.Y)));
			int d2 = (int)System.Math.Sqrt((double)((pt.X - origin.X - size.Width) * (pt.X - origin.X - size.Width) + (pt.Y - origin.Y - size.Height) * (pt.Y - origin.Y - size.Height)));
			int d3 = (int)System.Math.Sqrt((double)((pt.X - origin.X - size.Width) * (pt.X - origin.X - size.Width) + (pt.Y - origin.Y) * (pt.Y - origin.Y)));
			int d4 = (int)System.Math.Sqrt((double)((pt.X - origin.X) * (pt.X - origin.X) + (pt.Y - origin.Y - size.Height) * (pt.Y - origin.Y - size.Height)));


			int res = d1 < d2 ? d1 : d2;


			res = res < d3 ? res : d3;
			res = res < d4 ? res : d4;

			// Distances under 20 snap to 0. For origin (100,100), size 50x30 and pt (155,100), the
			// corner distances are 55, 30, 5 and 62, so the minimum is 5, which returns 0.
			if (res < 20) res = 0;

			return res;
		}
		public override bool Within(STPoint pt1, STPoint pt2)
		{
			STPoint corner = new STPoint((int)(origin.X + size.Width), (int)(origin.Y + size.Height));
			// Both the origin and the opposite corner must lie inside the inclusive rectangle
			// pt1..pt2. pt1 is expected to be its top-left corner.
			return origin.X >= pt1.X && origin.X  <= pt2.X && origin.Y  >= pt1.Y && origin.Y  <= pt2.Y &&
				corner.X >= pt1.X && corner.X <= pt2.X && corner.Y >= pt1.Y && corner.Y <= pt2.Y;
		}

		public override void MinusY(float dlt)
		{
		}



		public override void InitValue()
		{
		}

		public override object GetValue()
		{
			return null;
		}

		public override void SetValue(object val)
		{
		}

		public override void Draw(TaxFormDrawContext ctx)
		{
		}

		/// <summary>
		/// Maps a colour image file name to its black-and-white counterpart. The string match is
		/// case-sensitive, and any unlisted name comes back unchanged.
		/// </summary>
		protected string BWImage(string CLImage)
		{
			switch (CLImage)
			{
				case "canadaflag.jpg":
					return "canadaflag.gif";
				case "ddcl.bmp":
					return "ddbw.bmp";
				case "ABlogo.jpg":
					return "ABLogoBW.jpg";
				case "BCLogo.jpg":
					return "BCLogoBW.jpg";
				case "MBLogo.jpg":
					return "MBLogoBW.jpg";
				case "NBLogo.jpg":
					return "NBLogoBW.jpg";
				case "NlLogo.jpg":
					return "NlLogoBW.jpg";
				case "NLLogoEn.jpg":
					return "NLLogoEnBW.jpg";
				case "NLLogoFr.jpg":
					return "NLLogoFrBW.jpg";
				case "NSLogo.jpg":
					return "NSLogoBW.jpg";
				case "NTLogoEn.jpg":
					return "NTLogoEnBW.jpg";
				case "NTLogoFr.jpg":
					return "NTLogoFrBW.jpg";
				case "NULogo.jpg":
					return "NULogoBW.jpg";
				case "OnLogo.jpg":
					return "OnLogoBw.jpg";
				case "PELogoEn.jpg":
					return "PELogoEnBW.jpg";
				case "PELogoFr.jpg":
					return "PELogoFrBW.jpg";
				case "SKLogoE.jpg":
					return "SKLogoEBW.jpg";
				case "SKLogoF.jpg":
					return "SKLogoFBW.jpg";
				case "YTLogo.jpg":
					return "YTLogoBW.jpg";
				case "QCLogo.jpg":
					return "QCLogoBW.jpg";
				case "canada.png":
					return "canadaBW.png";
			}
			return CLImage;
		}

 		public override void Print(TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}
		public override void PrintToPdf(TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}



		public override TaxFormComponent Clone(STPointF pt1)
		{
			return this;
		}
	}
}
