/* Stand-in for Windows starting a program file (README, "Stand-ins"): loaded with LD_PRELOAD, an
   execve() of a PE image (a file that begins with "MZ"), which Linux refuses (it has no execute
   bit, or is no format Linux runs), runs it as Windows would run it: a .NET program, by
   `dotnet exec` with the runtime configuration beside this library
   (peimage.runtimeconfig.json); access() finds such a file runnable when it can be read. Windows
   needs no mode bit to start a downloaded .exe; with this, neither does a program here. Anything
   else is run, or refused, as it is. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <sys/syscall.h>
#include <unistd.h>

extern char **environ;

static char runtime_config[PATH_MAX];

/* Finds the runtime configuration at load time: the program may start a file from a child that
   shares its memory (vfork), where the loader must not be asked. */
__attribute__((constructor)) static void find_runtime_config(void)
{
    Dl_info info;
    if (dladdr((void *)find_runtime_config, &info) != 0 && info.dli_fname != NULL)
    {
        const char *slash = strrchr(info.dli_fname, '/');
        int folder = slash == NULL ? 0 : (int)(slash - info.dli_fname + 1);
        snprintf(runtime_config, sizeof runtime_config, "%.*speimage.runtimeconfig.json", folder, info.dli_fname);
    }
}

static int is_pe_image(const char *path)
{
    char magic[2];
    int fd = open(path, O_RDONLY | O_CLOEXEC);
    if (fd < 0)
    {
        return 0;
    }
    ssize_t count = read(fd, magic, sizeof magic);
    close(fd);
    return count == 2 && magic[0] == 'M' && magic[1] == 'Z';
}

/* The dotnet host on the search path of envp (else of this process) into host. Returns 1 when found. */
static int find_dotnet(char *const envp[], char *host, size_t size)
{
    const char *path = NULL;
    for (char *const *variable = envp != NULL ? envp : environ; *variable != NULL && path == NULL; variable++)
    {
        if (strncmp(*variable, "PATH=", 5) == 0)
        {
            path = *variable + 5;
        }
    }
    while (path != NULL && *path != '\0')
    {
        const char *end = strchrnul(path, ':');
        if (end > path && snprintf(host, size, "%.*s/dotnet", (int)(end - path), path) < (int)size && access(host, X_OK) == 0)
        {
            return 1;
        }
        path = *end == ':' ? end + 1 : end;
    }
    return 0;
}

/* A PE image that can be read can be run, as on Windows. */
int access(const char *path, int mode)
{
    int result = (int)syscall(SYS_faccessat, AT_FDCWD, path, mode);
    if (result != 0 && errno == EACCES && (mode & X_OK) != 0 && is_pe_image(path))
    {
        return (int)syscall(SYS_faccessat, AT_FDCWD, path, (mode & ~X_OK) | R_OK);
    }
    return result;
}

int execve(const char *path, char *const argv[], char *const envp[])
{
    syscall(SYS_execve, path, argv, envp);
    int error = errno;
    char host[PATH_MAX];
    if ((error == EACCES || error == ENOEXEC) && runtime_config[0] != '\0' && is_pe_image(path)
        && find_dotnet(envp, host, sizeof host))
    {
        int argc = 0;
        while (argv[argc] != NULL)
        {
            argc++;
        }
        /* dotnet exec --runtimeconfig <configuration> <program> <its arguments> */
        char *arguments[argc + 5];
        arguments[0] = "dotnet";
        arguments[1] = "exec";
        arguments[2] = "--runtimeconfig";
        arguments[3] = runtime_config;
        arguments[4] = (char *)path;
        for (int i = 1; i <= argc; i++)
        {
            arguments[4 + i] = argv[i];
        }
        syscall(SYS_execve, host, arguments, envp);
    }
    errno = error;
    return -1;
}
