/* Stand-in for the host application SystemDesk, which is not rebuilt here. Installed as
   <installation folder>/Bin/SystemDesk.exe: called with a switch such as /regserver or
   /unregserver it appends the switch to automation.txt in the installation folder and
   exits with 0; called with nothing it runs until it is ended. */
#include <libgen.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    char exe[PATH_MAX], file[PATH_MAX + 16];
    FILE *out;

    if (argc < 2)
        for (;;)
            pause();
    if (!realpath("/proc/self/exe", exe))
        return 1;
    snprintf(file, sizeof file, "%s/automation.txt", dirname(dirname(exe)));
    if (!(out = fopen(file, "a")))
        return 1;
    fprintf(out, "%s\n", argv[1]);
    return fclose(out) != 0;
}
