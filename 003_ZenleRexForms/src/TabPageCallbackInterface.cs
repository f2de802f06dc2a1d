/*
 * Callbacks for entering, focusing and repainting a page, each receiving the sender; passed to
 * TabPageInterface.InitCallBack.
 */
namespace ZenleRex.Forms
{
	public interface TabPageCallbackInterface
	{
		void OnEnter(object sender);
		void OnGotFocus(object sender);
		void OnRepaint(object sender);
	}
}
