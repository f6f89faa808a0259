/*
 * Starts the Windows Forms app, enabling visual styles before frmMain runs as the main window.
 */
using System;
using System.Windows.Forms;

namespace DPP_Intro_Editor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmMain());
		}
	}
}
