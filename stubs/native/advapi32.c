/* Stand-in for advapi32.dll off Windows (README, "Stand-ins"): duplicating a user's token and
   starting a program as that user. gcc builds it into advapi32.dll beside the program
   (Native.targets). */
#include "win32.h"

#include <fcntl.h>
#include <grp.h>
#include <pwd.h>
#include <signal.h>
#include <sys/syscall.h>
#include <sys/wait.h>

#define CREATE_UNICODE_ENVIRONMENT 0x00000400u

extern char **environ;

typedef struct
{
    HANDLE hProcess;
    HANDLE hThread;
    DWORD dwProcessId;
    DWORD dwThreadId;
} PROCESS_INFORMATION;

/* A token for the same user (a new handle of it); the access, attributes, impersonation level and
   token type make no difference here. */
BOOL DuplicateTokenEx(HANDLE existingToken, DWORD desiredAccess, void *tokenAttributes, int impersonationLevel,
    int tokenType, HANDLE *newToken)
{
    (void)desiredAccess;
    (void)tokenAttributes;
    (void)impersonationLevel;
    (void)tokenType;
    int copy = fcntl((int)existingToken, F_DUPFD_CLOEXEC, 3);
    if (copy < 0)
    {
        return (BOOL)fail_errno(FALSE);
    }
    *newToken = copy;
    return TRUE;
}

/* Frees a NULL-ended list of strings. */
static void free_list(char **list)
{
    for (char **item = list; list != NULL && *item != NULL; item++)
    {
        free(*item);
    }
    free(list);
}

/* Splits a command line into arguments by the rules of Windows' CommandLineToArgvW: white space
   separates them; the first (the program) ends at white space or, quoted, at the next quote;
   in the others 2n backslashes and a quote give n backslashes and open or close quoting, 2n+1
   give n backslashes and a quote, and within quotes "" gives a quote. Returns a NULL-ended list
   (free_list frees it), or NULL when out of memory. */
static char **arguments_of(const char *line)
{
    size_t capacity = strlen(line) / 2 + 2;
    char **arguments = calloc(capacity, sizeof *arguments);
    char *argument = malloc(strlen(line) + 1);
    if (arguments == NULL || argument == NULL)
    {
        free(arguments);
        free(argument);
        return NULL;
    }

    size_t count = 0;
    const char *p = line;
    while (*p == ' ' || *p == '\t')
    {
        p++;
    }
    while (*p != '\0')
    {
        size_t length = 0;
        int quoted = 0;
        if (count == 0)
        {
            if (*p == '"')
            {
                for (p++; *p != '\0' && *p != '"'; p++)
                {
                    argument[length++] = *p;
                }
                if (*p == '"')
                {
                    p++;
                }
            }
            else
            {
                for (; *p != '\0' && *p != ' ' && *p != '\t'; p++)
                {
                    argument[length++] = *p;
                }
            }
        }
        else
        {
            while (*p != '\0' && (quoted || (*p != ' ' && *p != '\t')))
            {
                size_t backslashes = 0;
                while (*p == '\\')
                {
                    backslashes++;
                    p++;
                }
                if (*p == '"')
                {
                    for (size_t i = 0; i < backslashes / 2; i++)
                    {
                        argument[length++] = '\\';
                    }
                    if (backslashes % 2 == 1)
                    {
                        argument[length++] = '"';
                    }
                    else if (quoted && p[1] == '"')
                    {
                        argument[length++] = '"';
                        p++;
                    }
                    else
                    {
                        quoted = !quoted;
                    }
                    p++;
                }
                else
                {
                    for (size_t i = 0; i < backslashes; i++)
                    {
                        argument[length++] = '\\';
                    }
                    if (*p != '\0' && (quoted || (*p != ' ' && *p != '\t')))
                    {
                        argument[length++] = *p++;
                    }
                }
            }
        }
        argument[length] = '\0';
        if ((arguments[count++] = strdup(argument)) == NULL)
        {
            free(argument);
            free_list(arguments);
            return NULL;
        }
        while (*p == ' ' || *p == '\t')
        {
            p++;
        }
    }
    free(argument);
    return arguments;
}

/* The "name=value" strings of an environment block (UTF-16 with CREATE_UNICODE_ENVIRONMENT, else
   8-bit), as a NULL-ended list (free_list frees it), or NULL when out of memory. */
static char **environment_of(const void *block, int unicode)
{
    size_t count = 0;
    const WCHAR *wide = block;
    const char *narrow = block;
    while (unicode ? wide[0] != 0 : narrow[0] != '\0')
    {
        count++;
        if (unicode)
        {
            while (*wide++ != 0)
            {
            }
        }
        else
        {
            narrow += strlen(narrow) + 1;
        }
    }

    char **list = calloc(count + 1, sizeof *list);
    if (list == NULL)
    {
        return NULL;
    }
    wide = block;
    narrow = block;
    for (size_t i = 0; i < count; i++)
    {
        if (unicode)
        {
            list[i] = utf8_of(wide);
            while (*wide++ != 0)
            {
            }
        }
        else
        {
            list[i] = strdup(narrow);
            narrow += strlen(narrow) + 1;
        }
        if (list[i] == NULL)
        {
            free_list(list);
            return NULL;
        }
    }
    return list;
}

/* In the new process (between fork and exec only calls that are safe there): becomes the user
   (groups, group, user), goes to the working directory and runs the program; on failure reports
   errno through the pipe. */
static void run_as(int report, uid_t user, gid_t group, gid_t *groups, int groupCount, const char *directory,
    const char *program, char **arguments, char **environment)
{
    if (setgroups((size_t)groupCount, groups) == 0 && setgid(group) == 0 && setuid(user) == 0
        && (directory == NULL || chdir(directory) == 0))
    {
        execve(program, arguments, environment);
    }
    int error = errno;
    ssize_t written = write(report, &error, sizeof error);
    (void)written;
    _exit(127);
}

/* Starts the program as the token's user, with the given environment (this process's when none)
   and working directory (this process's when none), and returns at once its process (a pidfd)
   and main thread handles and ids. The program is started in a session of its own and does not
   stay this process's child. There is no desktop here: the startup information (window, desktop)
   and the console flags make no difference, and the program shares this process's standard
   streams. */
BOOL CreateProcessAsUserW(HANDLE token, const WCHAR *applicationName, WCHAR *commandLine, void *processAttributes,
    void *threadAttributes, BOOL inheritHandles, DWORD creationFlags, void *environment, const WCHAR *currentDirectory,
    void *startupInfo, PROCESS_INFORMATION *processInformation)
{
    (void)processAttributes;
    (void)threadAttributes;
    (void)inheritHandles;
    (void)startupInfo;
    uid_t user;
    gid_t group;
    if (!token_user(token, &user, &group))
    {
        return FALSE;
    }
    struct passwd *account = getpwuid(user);
    if (account == NULL)
    {
        return (BOOL)fail(ERROR_INVALID_HANDLE, FALSE);
    }
    int groupCount = 0;
    getgrouplist(account->pw_name, group, NULL, &groupCount);
    gid_t *groups = malloc((size_t)(groupCount + 1) * sizeof *groups);

    char *line = utf8_of(commandLine != NULL ? commandLine : applicationName);
    char **arguments = line != NULL ? arguments_of(line) : NULL;
    char *program = applicationName != NULL ? utf8_of(applicationName)
        : arguments != NULL && arguments[0] != NULL ? strdup(arguments[0]) : NULL;
    char *directory = utf8_of(currentDirectory);
    char **ownEnvironment = environment != NULL ? environment_of(environment, (creationFlags & CREATE_UNICODE_ENVIRONMENT) != 0) : NULL;
    char **childEnvironment = environment != NULL ? ownEnvironment : environ;
    int pipeEnds[2] = { -1, -1 };
    BOOL started = FALSE;
    int error = ERROR_NOT_ENOUGH_MEMORY;

    if (groups != NULL && arguments != NULL && program != NULL && (currentDirectory == NULL || directory != NULL)
        && childEnvironment != NULL)
    {
        getgrouplist(account->pw_name, group, groups, &groupCount);
        if (pipe2(pipeEnds, O_CLOEXEC) != 0)
        {
            error = win32_error(errno);
        }
        else
        {
            /* No signal handler of this process may run in the new one. */
            sigset_t all;
            sigset_t previous;
            sigfillset(&all);
            pthread_sigmask(SIG_SETMASK, &all, &previous);
            pid_t child = fork();
            if (child == 0)
            {
                struct sigaction byDefault = { 0 };
                byDefault.sa_handler = SIG_DFL;
                for (int signal = 1; signal < NSIG; signal++)
                {
                    sigaction(signal, &byDefault, NULL);
                }
                sigset_t none;
                sigemptyset(&none);
                sigprocmask(SIG_SETMASK, &none, NULL);
                setsid();
                /* The program runs in a grandchild, which init adopts and reaps. */
                pid_t program_pid = fork();
                if (program_pid == 0)
                {
                    run_as(pipeEnds[1], user, group, groups, groupCount, directory, program, arguments, childEnvironment);
                }
                int report[2] = { program_pid, program_pid < 0 ? errno : 0 };
                ssize_t written = write(pipeEnds[1], report, sizeof report);
                (void)written;
                _exit(0);
            }
            int forkError = errno;
            pthread_sigmask(SIG_SETMASK, &previous, NULL);
            close(pipeEnds[1]);

            int report[2] = { -1, ECHILD };
            int execError;
            if (child < 0)
            {
                error = win32_error(forkError);
            }
            else if (read(pipeEnds[0], report, sizeof report) != sizeof report || report[0] < 0)
            {
                error = win32_error(report[1]);
            }
            else if (read(pipeEnds[0], &execError, sizeof execError) == sizeof execError)
            {
                error = win32_error(execError);
            }
            else
            {
                long process = syscall(SYS_pidfd_open, (pid_t)report[0], 0);
                processInformation->hProcess = process;
                processInformation->hThread = process < 0 ? -1 : fcntl((int)process, F_DUPFD_CLOEXEC, 3);
                processInformation->dwProcessId = (DWORD)report[0];
                processInformation->dwThreadId = (DWORD)report[0];
                started = TRUE;
            }
            if (child > 0)
            {
                waitpid(child, NULL, 0);
            }
            close(pipeEnds[0]);
        }
    }

    free(groups);
    free(line);
    free_list(arguments);
    free(program);
    free(directory);
    free_list(ownEnvironment);
    return started ? TRUE : (BOOL)fail(error, FALSE);
}
