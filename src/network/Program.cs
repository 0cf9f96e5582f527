using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace network
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The planners' scripts and sheets and the simulation's traces write numbers with a
			// '.' decimal point whatever the system's locale, as their readers expect.
			CultureInfo.DefaultThreadCurrentCulture=CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentCulture=CultureInfo.InvariantCulture;
			Application.EnableVisualStyles();
			Application.Run(new Form1());
		}
	}
}
