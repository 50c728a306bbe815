/*
 * Declares an empty class whose only constructor does nothing.
 */
using System.Windows.Forms;

namespace travelog
{
	class myDES
	{
		public myDES(){
			
		}
	}
}
