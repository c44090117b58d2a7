/* Stand-in for the three calls of Windows' user32.dll that LaunchController makes; Windows'
   window manager is not rebuilt here. Built as libuser32.so beside PrerequisitesAndSetup.exe,
   each call writes its name and the window handle it got to standard error. */
#include <stdint.h>
#include <stdio.h>

int32_t IsIconic(void *hwnd)
{
    fprintf(stderr, "IsIconic(%p)\n", hwnd);
    return 0;
}

int32_t OpenIcon(void *hwnd)
{
    fprintf(stderr, "OpenIcon(%p)\n", hwnd);
    return 1;
}

int32_t SetForegroundWindow(void *hwnd)
{
    fprintf(stderr, "SetForegroundWindow(%p)\n", hwnd);
    return 1;
}
