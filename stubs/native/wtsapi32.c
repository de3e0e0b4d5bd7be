/* Stand-in for wtsapi32.dll off Windows (README, "Stand-ins"): the Remote Desktop Services
   functions the service uses to find the logged-on user's session and that user's token. The
   sessions are session 0 ("Services", no user), as on Windows; then, where the machine
   description that DSA_MACHINE names has "Session": {"User": "<account>"}, that account of this
   machine logged on at the console (session 1), for a machine where nobody logs on (CI, a
   container); then those of utmp: one active session per logged-on user whose login process
   still runs, whose id is that process's id. gcc builds it into wtsapi32.dll beside the program
   (Native.targets). */
#include "win32.h"
#include "machine.h"

#include <pthread.h>
#include <pwd.h>
#include <signal.h>
#include <stdio.h>
#include <utmpx.h>

#define WTS_CURRENT_SERVER_HANDLE 0
#define SERVICES_SESSION 0
#define CONSOLE_SESSION 1

typedef enum
{
    WTSActive,
    WTSConnected,
    WTSConnectQuery,
    WTSShadow,
    WTSDisconnected,
    WTSIdle,
    WTSListen,
    WTSReset,
    WTSDown,
    WTSInit
} WTS_CONNECTSTATE_CLASS;

typedef struct
{
    DWORD SessionId;
    WCHAR *pWinStationName;
    WTS_CONNECTSTATE_CLASS State;
} WTS_SESSION_INFOW;

typedef struct
{
    DWORD id;
    char station[sizeof(((struct utmpx *)0)->ut_line) + 1];
    char user[sizeof(((struct utmpx *)0)->ut_user) + 1];
} Session;

/* utmp is read through one static position, so one reader at a time. */
static pthread_mutex_t utmp_lock = PTHREAD_MUTEX_INITIALIZER;

/* Reads the logged-on users' sessions into a new array (the caller frees it): the machine
   description's, then utmp's. Returns the count, or -1 when out of memory. */
static long user_sessions(Session **sessions)
{
    size_t count = 0;
    size_t capacity = 8;
    Session *result = malloc(capacity * sizeof *result);
    if (result == NULL)
    {
        return -1;
    }
    char *json = read_machine();
    if (json != NULL && section_string(json, "Session", "User", result[0].user, sizeof result[0].user))
    {
        result[0].id = CONSOLE_SESSION;
        strcpy(result[0].station, "Console");
        count++;
    }
    free(json);
    int outOfMemory = 0;
    pthread_mutex_lock(&utmp_lock);
    setutxent();
    struct utmpx *entry;
    while ((entry = getutxent()) != NULL)
    {
        /* An entry whose login process has ended is left over from an unclean logout. */
        if (entry->ut_type != USER_PROCESS || entry->ut_pid <= 0 || (kill(entry->ut_pid, 0) != 0 && errno == ESRCH))
        {
            continue;
        }
        if (count == capacity)
        {
            Session *grown = realloc(result, (capacity *= 2) * sizeof *result);
            if (grown == NULL)
            {
                outOfMemory = 1;
                break;
            }
            result = grown;
        }
        result[count].id = (DWORD)entry->ut_pid;
        snprintf(result[count].station, sizeof result[count].station, "%.*s", (int)sizeof entry->ut_line, entry->ut_line);
        snprintf(result[count].user, sizeof result[count].user, "%.*s", (int)sizeof entry->ut_user, entry->ut_user);
        count++;
    }
    endutxent();
    pthread_mutex_unlock(&utmp_lock);
    if (outOfMemory)
    {
        free(result);
        return -1;
    }
    *sessions = result;
    return (long)count;
}

/* Lists the sessions of this machine in one block that WTSFreeMemory frees: the array, then the
   station names. */
BOOL WTSEnumerateSessionsW(HANDLE server, DWORD reserved, DWORD version, WTS_SESSION_INFOW **sessionInfo, DWORD *count)
{
    if (server != WTS_CURRENT_SERVER_HANDLE || reserved != 0 || version != 1)
    {
        return (BOOL)fail(ERROR_INVALID_PARAMETER, FALSE);
    }
    Session *users;
    long userCount = user_sessions(&users);
    if (userCount < 0)
    {
        return (BOOL)fail(ERROR_NOT_ENOUGH_MEMORY, FALSE);
    }

    const char *services = "Services";
    size_t total = (size_t)userCount + 1;
    size_t units = utf16_of(services, NULL, 0) + 1;
    for (long i = 0; i < userCount; i++)
    {
        units += utf16_of(users[i].station, NULL, 0) + 1;
    }
    WTS_SESSION_INFOW *block = malloc(total * sizeof *block + units * sizeof(WCHAR));
    if (block == NULL)
    {
        free(users);
        return (BOOL)fail(ERROR_NOT_ENOUGH_MEMORY, FALSE);
    }

    WCHAR *names = (WCHAR *)(block + total);
    block[0].SessionId = SERVICES_SESSION;
    block[0].State = WTSDisconnected;
    block[0].pWinStationName = names;
    names += utf16_of(services, names, units) + 1;
    for (long i = 0; i < userCount; i++)
    {
        block[i + 1].SessionId = users[i].id;
        block[i + 1].State = WTSActive;
        block[i + 1].pWinStationName = names;
        names += utf16_of(users[i].station, names, units - (size_t)(names - (WCHAR *)(block + total))) + 1;
    }
    free(users);
    *sessionInfo = block;
    *count = (DWORD)total;
    return TRUE;
}

void WTSFreeMemory(void *memory)
{
    free(memory);
}

/* The token of the user logged on in the session. As on Windows, only the service (root here,
   SYSTEM there) may have it; session 0 has no user. */
BOOL WTSQueryUserToken(DWORD sessionId, HANDLE *token)
{
    if (geteuid() != 0)
    {
        return (BOOL)fail(ERROR_PRIVILEGE_NOT_HELD, FALSE);
    }
    if (sessionId == SERVICES_SESSION)
    {
        return (BOOL)fail(ERROR_NO_TOKEN, FALSE);
    }
    Session *users;
    long userCount = user_sessions(&users);
    if (userCount < 0)
    {
        return (BOOL)fail(ERROR_NOT_ENOUGH_MEMORY, FALSE);
    }
    BOOL found = FALSE;
    for (long i = 0; i < userCount && !found; i++)
    {
        if (users[i].id == sessionId)
        {
            struct passwd *account = getpwnam(users[i].user);
            if (account == NULL)
            {
                free(users);
                return (BOOL)fail(ERROR_NO_TOKEN, FALSE);
            }
            HANDLE userToken = token_of(account->pw_uid, account->pw_gid);
            if (userToken < 0)
            {
                free(users);
                return FALSE;
            }
            *token = userToken;
            found = TRUE;
        }
    }
    free(users);
    return found ? TRUE : (BOOL)fail(ERROR_FILE_NOT_FOUND, FALSE);
}
