using Foundation;
using CoreGraphics;
using AppKit;

namespace ZenleRex.Graphics
{
    /// <summary>
    /// Text field that shows its background and selects all of its text while it has focus.
    /// </summary>
    public class CustomTextField : NSTextField
    {
        public delegate void GottFocus();
        public delegate void LostFocus();
        /// <summary>
        /// Both events use the LostFocus delegate type and take no arguments.
        /// </summary>
        public event LostFocus ProcessLostFocus;
        public event LostFocus ProcessGotFocus;

        public CustomTextField(CGRect rect)
            : base(rect)
        {
        }

        /// <summary>
        /// The alignment rectangle is the frame unchanged.
        /// </summary>
        public override CGRect GetAlignmentRectForFrame(CGRect frame)
        {
            return (frame);
        }

        /// <summary>
        /// Always accepts focus and raises ProcessGotFocus before selecting the text.
        /// </summary>
        public override bool BecomeFirstResponder()
        {
            bool result = true;

            if (1==1)
            {
	            // If subclass has special event then do call
	            if (ProcessGotFocus != null)
	            	ProcessGotFocus();
	
	            // visual hint; change the BackColor				
              	DrawsBackground = true; 
				            
	            // When the editing is allowed the edit boxes will be highlighted
	            // We have to select the content of the edit box
				SelectText(this);
	            this.CurrentEditor.SelectAll(this);
            }

            return result;
        }

        public override bool ResignFirstResponder()
        {
            bool result = true;

            if (1==1)
            {
	            // visual hint; change the BackColor				
	            DrawsBackground = false; 

	            // If subclass has special event then do call
	            if (ProcessLostFocus != null)
	            	ProcessLostFocus();
            }

            return result;
        }
    }
}
