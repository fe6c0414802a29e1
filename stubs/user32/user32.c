/* Stand-in for Windows' user32.dll: the one function of Common.WinAPI the project calls, SetProcessDPIAware
   (AddinModule's constructor). Built into libuser32.so beside the program, where Mono finds DllImport("user32.dll").
   GetForegroundWindow and ShowWindow are declared in Common.WinAPI but never called, so they are not here. */

/* Marks the process DPI aware so Windows does not scale its windows. X11 does not scale a program's windows, so
   there is nothing to change; like Windows, it reports success (TRUE). */
int SetProcessDPIAware(void)
{
    return 1;
}
