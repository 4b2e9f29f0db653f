/* Stand-in for user32.dll (Windows) as the programs call it on Linux/Mono:
   SetProcessDPIAware (CalneRaNet, 012) and GetWindowRect (PlanBrowser, 018).
   SetProcessDPIAware: there is no per-process DPI virtualisation to switch off here, so the
   process is already "DPI aware" and the call succeeds, as it does on Windows.
   GetWindowRect: no window of another process can be looked up here, so every handle is one
   this user32 does not know; as Windows does for such a handle, it fails (FALSE) and leaves
   the rectangle unwritten. */
int SetProcessDPIAware(void)
{
    return 1;
}

int GetWindowRect(void *hWnd, void *rect)
{
    return 0;
}
