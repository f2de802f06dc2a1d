/*
 * Declares an empty public class whose constructor does nothing.
 */
using ZenleRex.Forms;

namespace MacFormsManager
{
	public class MyClass
	{
		public MyClass()
		{
		}
	}
}
