/* Stand-in for mpr.dll (Windows networking) as CalneRaNet (012) calls it on Linux/Mono:
   WNetGetConnection (Unicode). Linux has no drive letters redirected to network shares, so
   every local name is answered as Windows answers a name that is not a redirected device:
   ERROR_BAD_DEVICE, with the buffer left as an empty string. */
#include <stdint.h>

#define ERROR_BAD_DEVICE 1200

int WNetGetConnectionW(const uint16_t *localName, uint16_t *remoteName, int *length)
{
    (void)localName;
    if (remoteName != 0 && length != 0 && *length > 0)
        remoteName[0] = 0;
    return ERROR_BAD_DEVICE;
}

int WNetGetConnection(const uint16_t *localName, uint16_t *remoteName, int *length)
{
    return WNetGetConnectionW(localName, remoteName, length);
}
