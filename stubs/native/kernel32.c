/* Stand-in for kernel32.dll off Windows (README, "Stand-ins"): the kernel32 functions that the
   project's code P/Invokes. gcc builds it into a file named kernel32.dll beside each program
   (Native.targets); .NET on Linux loads it by that name. The last error is errno, which .NET
   reads back for SetLastError = true. */
#include <errno.h>

#define LOAD_LIBRARY_SEARCH_APPLICATION_DIR 0x00000200u
#define LOAD_LIBRARY_SEARCH_USER_DIRS 0x00000400u
#define LOAD_LIBRARY_SEARCH_SYSTEM32 0x00000800u
#define LOAD_LIBRARY_SEARCH_DEFAULT_DIRS 0x00001000u
#define ERROR_INVALID_PARAMETER 87

/* Sets the directories the process loads DLLs from. As on Windows, the flags must be one or more
   LOAD_LIBRARY_SEARCH_* values; anything else fails with ERROR_INVALID_PARAMETER. Here the
   program's own libraries are the only ones loaded, so accepted flags change nothing else. */
int SetDefaultDllDirectories(unsigned int directoryFlags)
{
    const unsigned int valid = LOAD_LIBRARY_SEARCH_APPLICATION_DIR | LOAD_LIBRARY_SEARCH_USER_DIRS
        | LOAD_LIBRARY_SEARCH_SYSTEM32 | LOAD_LIBRARY_SEARCH_DEFAULT_DIRS;
    if (directoryFlags == 0 || (directoryFlags & ~valid) != 0)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    return 1;
}
