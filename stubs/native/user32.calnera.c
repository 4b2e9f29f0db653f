/* Stand-in for user32.dll (Windows) as CalneRaNet (012) calls it on Linux/Mono:
   SetProcessDPIAware. There is no per-process DPI virtualisation to switch off here, so the
   process is already "DPI aware" and the call succeeds, as it does on Windows. */
int SetProcessDPIAware(void)
{
    return 1;
}
