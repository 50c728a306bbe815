/*
 * Starts the application by running Form1's message loop on the main thread.
 */
using System;
using System.Windows.Forms;

namespace travelog
{
	class Program
	{
		[STAThread]
		static int Main()
		{
			Application.Run(new Form1());
			return 0;
		}
	}
}
