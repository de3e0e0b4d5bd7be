/* Stand-in for userenv.dll off Windows (README, "Stand-ins"): the environment a process started
   as a user gets. gcc builds it into userenv.dll beside the program (Native.targets). */
#include "win32.h"

#include <pwd.h>

extern char **environ;

/* The system's variables, which Windows gives the programs of every user: here those of this
   process (the service's) that tell where the system's programs are and which machine this is:
   the search path, the Windows folders, the machine description and registry file, the preloaded
   library that makes programs see the simulated Windows (libmachineos.so), and where .NET is. */
static const char *const SYSTEM_VARIABLES[] =
{
    "PATH", "ProgramFiles", "SystemRoot", "DSA_MACHINE", "DSA_REGISTRY", "LD_PRELOAD", "DOTNET_ROOT"
};

/* Adds "name=value" to the list, replacing an entry of that name. Returns FALSE, with the last
   error set, when out of memory. */
static BOOL put(char ***list, size_t *count, const char *name, const char *value)
{
    size_t nameLength = strlen(name);
    char *entry = malloc(nameLength + strlen(value) + 2);
    if (entry == NULL)
    {
        return (BOOL)fail(ERROR_NOT_ENOUGH_MEMORY, FALSE);
    }
    strcpy(entry, name);
    entry[nameLength] = '=';
    strcpy(entry + nameLength + 1, value);
    for (size_t i = 0; i < *count; i++)
    {
        if (strncmp((*list)[i], name, nameLength) == 0 && (*list)[i][nameLength] == '=')
        {
            free((*list)[i]);
            (*list)[i] = entry;
            return TRUE;
        }
    }
    char **grown = realloc(*list, (*count + 1) * sizeof *grown);
    if (grown == NULL)
    {
        free(entry);
        return (BOOL)fail(ERROR_NOT_ENOUGH_MEMORY, FALSE);
    }
    grown[(*count)++] = entry;
    *list = grown;
    return TRUE;
}

/* Makes the environment block (UTF-16 "name=value" strings, each ended by NUL, then a NUL) of the
   token's user: with inherit, this process's environment first; then the system's variables, and
   confstr's search path where none is set; and the user's HOME, USER, LOGNAME and SHELL from the
   account. Without a token, only the system's part. DestroyEnvironmentBlock frees it. */
BOOL CreateEnvironmentBlock(void **environment, HANDLE token, BOOL inherit)
{
    char **list = NULL;
    size_t count = 0;
    BOOL made = TRUE;
    for (char **variable = environ; inherit && made && *variable != NULL; variable++)
    {
        char *separator = strchr(*variable, '=');
        if (separator != NULL)
        {
            char name[separator - *variable + 1];
            memcpy(name, *variable, sizeof name - 1);
            name[sizeof name - 1] = '\0';
            made = put(&list, &count, name, separator + 1);
        }
    }

    for (size_t i = 0; made && i < sizeof SYSTEM_VARIABLES / sizeof *SYSTEM_VARIABLES; i++)
    {
        const char *value = getenv(SYSTEM_VARIABLES[i]);
        if (value != NULL)
        {
            made = put(&list, &count, SYSTEM_VARIABLES[i], value);
        }
    }

    int hasPath = 0;
    for (size_t i = 0; i < count; i++)
    {
        hasPath |= strncmp(list[i], "PATH=", 5) == 0;
    }
    if (made && !hasPath)
    {
        char path[1024];
        confstr(_CS_PATH, path, sizeof path);
        made = put(&list, &count, "PATH", path);
    }

    if (made && token != 0)
    {
        uid_t user;
        gid_t group;
        struct passwd *account;
        if (!token_user(token, &user, &group) || (account = getpwuid(user)) == NULL)
        {
            made = (BOOL)fail(ERROR_INVALID_HANDLE, FALSE);
        }
        else
        {
            made = put(&list, &count, "HOME", account->pw_dir) && put(&list, &count, "USER", account->pw_name)
                && put(&list, &count, "LOGNAME", account->pw_name) && put(&list, &count, "SHELL", account->pw_shell);
        }
    }

    WCHAR *block = NULL;
    if (made)
    {
        size_t units = 1;
        for (size_t i = 0; i < count; i++)
        {
            units += utf16_of(list[i], NULL, 0) + 1;
        }
        block = malloc(units * sizeof(WCHAR));
        if (block != NULL)
        {
            WCHAR *next = block;
            for (size_t i = 0; i < count; i++)
            {
                next += utf16_of(list[i], next, units - (size_t)(next - block)) + 1;
            }
            *next = 0;
        }
    }
    for (size_t i = 0; i < count; i++)
    {
        free(list[i]);
    }
    free(list);
    if (block == NULL)
    {
        return made ? (BOOL)fail(ERROR_NOT_ENOUGH_MEMORY, FALSE) : FALSE;
    }
    *environment = block;
    return TRUE;
}

BOOL DestroyEnvironmentBlock(void *environment)
{
    free(environment);
    return TRUE;
}
