/* Stand-in for the Windows version off Windows (README, "Stand-ins"): loaded with LD_PRELOAD, it
   makes uname() report as its release the "Os" "Version" of the machine description that
   DSA_MACHINE names (e.g. "10.0.19045"). .NET on Linux reads Environment.OSVersion from that
   release, so the program sees the simulated PC's Windows version. Without DSA_MACHINE, or
   without that entry, uname() answers as it is. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <sys/utsname.h>

#include "machine.h"

/* Copies the "Os" "Version" of the machine description text into version. Returns 1 when found. */
static int os_version(const char *json, char *version, size_t size)
{
    const char *value = section_member(json, "Os", "Version");
    if (value == NULL || *value != '"')
    {
        return 0;
    }
    const char *close = strchr(value + 1, '"');
    if (close == NULL || (size_t)(close - value - 1) >= size)
    {
        return 0;
    }
    memcpy(version, value + 1, close - value - 1);
    version[close - value - 1] = '\0';
    return 1;
}

int uname(struct utsname *buf)
{
    int (*real_uname)(struct utsname *) = (int (*)(struct utsname *))dlsym(RTLD_NEXT, "uname");
    int result = real_uname(buf);
    if (result != 0)
    {
        return result;
    }
    char *json = read_machine();
    if (json != NULL)
    {
        char version[sizeof buf->release];
        if (os_version(json, version, sizeof version))
        {
            strcpy(buf->release, version);
        }
        free(json);
    }
    return result;
}
