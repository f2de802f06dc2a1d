/*
 * Contract for one tab page exposing its control, name, title and tag, with a callback hook and a
 * two-step reset.
 */
namespace ZenleRex.Forms
{
	public interface TabPageInterface
	{
		void InitCallBack(TabPageCallbackInterface callBack);
		object Tag { get; set; }
		object Control { get; }
		string Name { get; set; }
		string Title { get; }
		/// <summary>
		/// Write-only: callers can set the selection but cannot read it back.
		/// </summary>
		bool Selected { set; }
		void PreReset();
		void Reset();
	}
}
