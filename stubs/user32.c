/* Stand-in for the Windows desktop (user32.dll's SystemParametersInfo), built as libuser32.so
 * so that PrideRex's DllImport("user32") finds it under Mono. It accepts only
 * SPI_SETDESKWALLPAPER with a picture file that exists: it prints the path it was given and
 * returns 1. Anything else returns 0. */
#include <stdio.h>
#include <unistd.h>

#define SPI_SETDESKWALLPAPER 0x14

int SystemParametersInfo(int uAction, int uParam, const char *lpvParam, int fuWinIni)
{
    if (uAction != SPI_SETDESKWALLPAPER || lpvParam == NULL || access(lpvParam, F_OK) != 0)
        return 0;
    printf("%s\n", lpvParam);
    fflush(stdout);
    return 1;
}
