/*
 * Imports three user32 functions: one reads the foreground window, one sets a window's display
 * state and one marks the process DPI-aware.
 */
using System;
using System.Runtime.InteropServices;

namespace Common
{
	public static class WinAPI
	{
		[DllImport("user32.dll")]
		public static extern int GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, IntPtr showMode);

        [DllImport("user32.dll")]
        public static extern bool SetProcessDPIAware();
	}
}
