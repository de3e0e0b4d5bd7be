/* Stand-in for shlwapi.dll off Windows (README, "Stand-ins"): IsOS, answered from the machine
   description that DSA_MACHINE names. gcc builds it into shlwapi.dll beside the program
   (Native.targets). */
#include "win32.h"
#include "machine.h"

#define OS_ANYSERVER 29

/* Whether the simulated PC runs a Windows Server edition: "Os": {"Server": true}; a client
   edition without it (or without a machine description). The code asks nothing else; other
   OS_* values answer FALSE, as Windows does for values it does not know. */
BOOL IsOS(DWORD osType)
{
    if (osType != OS_ANYSERVER)
    {
        return FALSE;
    }
    char *json = read_machine();
    if (json == NULL)
    {
        return FALSE;
    }
    const char *server = section_member(json, "Os", "Server");
    BOOL isServer = server != NULL && strncmp(server, "true", 4) == 0;
    free(json);
    return isServer;
}
