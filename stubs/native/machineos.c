/* Stand-in for what Windows itself gives every program off Windows (README, "Stand-ins"), loaded
   with LD_PRELOAD:
   - the Windows version: uname() reports as its release the "Os" "Version" of the machine
     description that DSA_MACHINE names (e.g. "10.0.19045"). .NET on Linux reads
     Environment.OSVersion from that release, so the program sees the simulated PC's Windows
     version. Without DSA_MACHINE, or without that entry, uname() answers as it is.
   - exit codes: Windows keeps the whole exit code of a process (32 bits) for any process that
     opens it, where Linux keeps 8 bits, for the parent alone. The program records the code it
     exits with (returned from main, or given to exit or _exit) in the run folder's "Processes"
     folder, in a file named by its process id, where the stand-in of .NET's Process
     (WindowsStandIn) reads it. The run folder is that of the registry file (DSA_REGISTRY), as
     for the other stand-ins; without it, "dsa" in the temporary folder. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/utsname.h>
#include <unistd.h>

#include "machine.h"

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
        if (section_string(json, "Os", "Version", version, sizeof version))
        {
            strcpy(buf->release, version);
        }
        free(json);
    }
    return result;
}

/* Appends text to the path at *length when it fits (size counts the NUL). */
static int append(char *path, size_t *length, size_t size, const char *text)
{
    size_t count = strlen(text);
    if (*length + count >= size)
    {
        return 0;
    }
    memcpy(path + *length, text, count + 1);
    *length += count;
    return 1;
}

/* Writes the decimal form of value into text (at least 12 characters). */
static void decimal(long value, char *text)
{
    char digits[12];
    int count = 0;
    unsigned long magnitude = value < 0 ? 0ul - (unsigned long)value : (unsigned long)value;
    do
    {
        digits[count++] = (char)('0' + magnitude % 10);
        magnitude /= 10;
    } while (magnitude != 0);
    if (value < 0)
    {
        *text++ = '-';
    }
    while (count > 0)
    {
        *text++ = digits[--count];
    }
    *text = '\0';
}

/* The path of this process's exit code file; its folder is made, open to all users (each
   program writes its own file there), where it is missing. Only calls that are safe between
   fork and exec. Returns 0 when the path does not fit. */
static int exit_code_path(char *path, size_t size)
{
    const char *registry = getenv("DSA_REGISTRY");
    size_t length = 0;
    path[0] = '\0';
    if (registry != NULL && *registry != '\0')
    {
        const char *slash = strrchr(registry, '/');
        if (slash == NULL)
        {
            append(path, &length, size, ".");
        }
        else if ((size_t)(slash - registry) + 1 < size)
        {
            memcpy(path, registry, (size_t)(slash - registry));
            path[length = (size_t)(slash - registry)] = '\0';
        }
    }
    else
    {
        const char *temporary = getenv("TMPDIR");
        append(path, &length, size, temporary != NULL && *temporary != '\0' ? temporary : "/tmp");
        append(path, &length, size, "/dsa");
    }
    char id[12];
    decimal(getpid(), id);
    if (!append(path, &length, size, "/Processes"))
    {
        return 0;
    }
    if (mkdir(path, 01777) == 0)
    {
        chmod(path, 01777);
    }
    return append(path, &length, size, "/") && append(path, &length, size, id);
}

/* Writes the exit code to this process's file, which any user may then replace (a later process
   with the same id may be another user's). */
static void record_exit_code(int code)
{
    char path[4096];
    if (!exit_code_path(path, sizeof path))
    {
        return;
    }
    int file = open(path, O_WRONLY | O_CREAT | O_TRUNC | O_CLOEXEC, 0666);
    if (file >= 0)
    {
        char text[12];
        decimal(code, text);
        fchmod(file, 0666);
        ssize_t written = write(file, text, strlen(text));
        (void)written;
        close(file);
    }
}

static int (*program_main)(int, char **, char **);
static void (*real_exit)(int);
static void (*real_exit_now)(int);

/* Finds the C library's exit and _exit once, at load: _exit may be called between fork and
   exec, where the loader may not be. */
__attribute__((constructor)) static void find_exits(void)
{
    real_exit = (void (*)(int))dlsym(RTLD_NEXT, "exit");
    real_exit_now = (void (*)(int))dlsym(RTLD_NEXT, "_exit");
}

static int main_recording_exit_code(int argc, char **argv, char **envp)
{
    int code = program_main(argc, argv, envp);
    record_exit_code(code);
    return code;
}

/* Starts the program's main through a wrapper that records what it returns, after emptying the
   file an earlier process of the same id left. */
int __libc_start_main(int (*main)(int, char **, char **), int argc, char **argv, void (*init)(void),
    void (*fini)(void), void (*rtldFini)(void), void *stackEnd)
{
    int (*real_start)(int (*)(int, char **, char **), int, char **, void (*)(void), void (*)(void), void (*)(void),
        void *) = dlsym(RTLD_NEXT, "__libc_start_main");
    char path[4096];
    if (exit_code_path(path, sizeof path) && unlink(path) != 0)
    {
        int file = open(path, O_WRONLY | O_TRUNC | O_CLOEXEC);
        if (file >= 0)
        {
            close(file);
        }
    }
    program_main = main;
    return real_start(main_recording_exit_code, argc, argv, init, fini, rtldFini, stackEnd);
}

void exit(int code)
{
    record_exit_code(code);
    real_exit(code);
    __builtin_unreachable();
}

void _exit(int code)
{
    record_exit_code(code);
    real_exit_now(code);
    __builtin_unreachable();
}
