/*
 * Shows a bitmap from the assembly's embedded "Raster" resources in an NSImageView and redraws it
 * in place on a tax form. Decoded images live in one static dictionary keyed by resource name and
 * shared by all instances, so each resource is read once. Initialize must run before Draw or
 * Print, because it fills the cache and creates the view. When printing, Draw swaps in the image
 * named by BWImage (when that name is not empty) and fits it to the component's width. Print then
 * paints the view's current image straight into the CoreGraphics context.
 */
using System;
using AppKit;
using Foundation;
using CoreGraphics;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using ZenleRex.TaxEngine;

namespace ZenleRex.Graphics
{
	public class TaxFormImage : TaxFormBaseImage
	{
        private static string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
		/// <summary>
		/// This cache is created lazily by whichever of Initialize or InitializeForPrint runs
		/// first.
		/// </summary>
		private static Dictionary <string,object> ImageList;
		private NSImageView imageForm;

		/// <summary>A constructor for TaxFormImage.</summary>
		public TaxFormImage ()
		{

		}

		public TaxFormImage (STPoint p1, STPoint p2, string name, string fileName)
		{
		}

		/// <summary>Returns the bitmap read from the given stream</summary>
		/// <param name="s">Stream of a bitmap resource</param>
		/// <returns>A scaled bitmap</returns>
		private NSImage ImageFromStream(Stream s)
		{
			NSImage bmp = NSImage.FromStream (s);
			// The cached image takes the size of the instance that first loads it, and each
			// instance then resets the size on its own view.
			bmp.Size = size;
			return bmp;
		}

		/// <summary>Delayed initialization for attributes that need a graphics context</summary>
		protected override void Initialize ()
		{
			if (ImageList == null)
				ImageList = new Dictionary<string, object> ();
			CGRect frame;
			if (!ImageList.ContainsKey (fileName)) {
				Stream fileReader = Assembly.GetExecutingAssembly ().GetManifestResourceStream (assemblyName + ".Raster." + fileName);
				// The stream is closed only after the image is decoded from it.
				ImageList [fileName] = ImageFromStream (fileReader);
				fileReader.Close ();
				fileReader.Dispose ();
			}
			frame = new CGRect((float)origin.X, (float)origin.Y, (float)size.Width, (float)size.Height);
			imageForm = new NSImageView (frame);
			imageForm.Image = (NSImage)ImageList [fileName];
			// The shared cached image is resized to this instance's size.
			if (imageForm.Image != null)
				imageForm.Image.Size = size;
		}
		
		public CGSize ImgSize
		{
			get {return size;}
			set {size = value;}
		}

		public override String ComponentName
		{
			set {componentName = value;}
			get {return componentName;}
		}

		public override Object WinForm
		{
			get { return imageForm; }
		}

		public override void PlusWidth ()
		{
		}

		public override void MinusWidth ()
		{
		}

		public override void PlusHeight ()
		{
		}


		public override void MinusHeight ()
		{
		}


		public override void PlusX (float dlt)
		{
		}


		public override void MinusX (float dlt)
		{
		}


		public override void PlusY (float dlt)
		{
		}


		public override void MinusY (float dlt)
		{
		}

		private void InitializeForPrint ()
		{
			if (ImageList == null)
				ImageList = new Dictionary<string, object> ();
			String altImg =  BWImage (fileName);
			// An empty alternate name leaves the screen image in place.
			if (altImg.Length == 0) return;

			if (!ImageList.ContainsKey (altImg)) {
				Stream fileReader = Assembly.GetExecutingAssembly ().GetManifestResourceStream (assemblyName + ".Raster." + altImg);
				ImageList [altImg] = ImageFromStream (fileReader);
				fileReader.Close ();
				fileReader.Dispose ();
			}
			imageForm.Image = (NSImage)ImageList [altImg];
			if (imageForm.Image != null) {
				CGSize sz = imageForm.Image.Size;
				float ratio = 1;
				// The aspect ratio is kept at the component's width. For example, a 200×100 bitmap
				// with size.Width 50 becomes 50×25.
				ratio = (float)sz.Height / (float)sz.Width;
				imageForm.Image.Size = new CGSize(size.Width, size.Width * ratio);
			}
		}

		public override void Draw (TaxFormDrawContext ctx)
		{
			// Check whether we need to draw according to the current language
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
			{
				// Filtered-out images are hidden rather than removed, so they reappear when the
				// language matches again.
				imageForm.Hidden = true;
				return;
			}
			imageForm.Hidden = false;
			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			if (mctx.IsPrinting)
				InitializeForPrint ();
			else
				imageForm.Image = (NSImage)ImageList [fileName];
			// The Y value is flipped so the image's bottom edge sits at WorldHeight − origin.Y −
			// height before scaling.
			CGPoint pt1 = new CGPoint(origin.X*ctx.xScale, 
				((float)mctx.WorldHeight - origin.Y - size.Height)* ctx.yScale);
			imageForm.SetFrameOrigin(pt1);
			imageForm.SetFrameSize(new CGSize(size.Width * ctx.xScale, 
				size.Height * ctx.yScale));
		}

		public override void Print (TaxFormDrawContext ctx, int xoff, int yoff)
		{
			if (FormLanguage != TaxFormLanguage.Both && FormLanguage != ctx.drawLg)
				return;
			TaxFormMacDrawContext mctx = (TaxFormMacDrawContext)ctx;
			CGPoint pt1 = new CGPoint(origin.X*mctx.xScale, 
				((float)mctx.WorldHeight - origin.Y - size.Height)* ctx.yScale);

			// This draws whatever image the view holds at the time, which after PrePrint is the
			// print image when one exists.
			mctx.context.DrawImage (new CGRect (pt1, new CGSize (size.Width * ctx.xScale, 
				size.Height * ctx.yScale)),
				imageForm.Image.CGImage);
		}

		public override void PrePrint (TaxFormDrawContext drwCtx)
		{
			// PrePrint runs Draw with the print context, so the print image is chosen before Print
			// paints it.
			Draw (drwCtx);
		}

		public override void PrintToPdf (TaxFormDrawContext ctx, int x_off, int y_off)
		{
		}
	}
}
