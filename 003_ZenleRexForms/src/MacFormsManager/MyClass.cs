using ZenleRex.Forms;
using ZenleRex.Data;

namespace MacFormsManager
{
	/// <summary>
	/// Has no members.
	/// </summary>
	public class MyClass
	{
		public MyClass()
		{
		}
	}
}
