/* Stand-in for kernel32.dll off Windows (README, "Stand-ins"): the kernel32 functions that the
   project's code P/Invokes. gcc builds it into a file named kernel32.dll beside each program
   (Native.targets); .NET on Linux loads it by that name. The last error is errno, which .NET
   reads back for SetLastError = true. Handles are file descriptors (win32.h). */
#include "win32.h"

#include <fcntl.h>
#include <stdio.h>
#include <sys/syscall.h>

#define LOAD_LIBRARY_SEARCH_APPLICATION_DIR 0x00000200u
#define LOAD_LIBRARY_SEARCH_USER_DIRS 0x00000400u
#define LOAD_LIBRARY_SEARCH_SYSTEM32 0x00000800u
#define LOAD_LIBRARY_SEARCH_DEFAULT_DIRS 0x00001000u

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define FILE_READ_DATA 0x0001u
#define FILE_WRITE_DATA 0x0002u
#define FILE_APPEND_DATA 0x0004u
#define OPEN_EXISTING 3
#define FILE_FLAG_BACKUP_SEMANTICS 0x02000000u
#define FILE_FLAG_OPEN_REPARSE_POINT 0x00200000u
#define FILE_ATTRIBUTE_DIRECTORY 0x10u
#define FILE_ATTRIBUTE_NORMAL 0x80u
#define FILE_ATTRIBUTE_REPARSE_POINT 0x400u

/* 100-nanosecond intervals between 1601-01-01 (FILETIME's start) and 1970-01-01. */
#define FILETIME_UNIX_EPOCH 116444736000000000ULL

typedef struct
{
    DWORD low;
    DWORD high;
} FILETIME;

typedef struct
{
    DWORD fileAttributes;
    FILETIME creationTime;
    FILETIME lastAccessTime;
    FILETIME lastWriteTime;
    DWORD volumeSerialNumber;
    DWORD fileSizeHigh;
    DWORD fileSizeLow;
    DWORD numberOfLinks;
    DWORD fileIndexHigh;
    DWORD fileIndexLow;
} BY_HANDLE_FILE_INFORMATION;

/* Sets the directories the process loads DLLs from. As on Windows, the flags must be one or more
   LOAD_LIBRARY_SEARCH_* values; anything else fails with ERROR_INVALID_PARAMETER. Here the
   program's own libraries are the only ones loaded, so accepted flags change nothing else. */
int SetDefaultDllDirectories(unsigned int directoryFlags)
{
    const unsigned int valid = LOAD_LIBRARY_SEARCH_APPLICATION_DIR | LOAD_LIBRARY_SEARCH_USER_DIRS
        | LOAD_LIBRARY_SEARCH_SYSTEM32 | LOAD_LIBRARY_SEARCH_DEFAULT_DIRS;
    if (directoryFlags == 0 || (directoryFlags & ~valid) != 0)
    {
        return (int)fail(ERROR_INVALID_PARAMETER, 0);
    }
    return 1;
}

/* Opens an existing file or directory (OPEN_EXISTING, the only disposition the code uses). A
   directory opens only with FILE_FLAG_BACKUP_SEMANTICS, as on Windows; with
   FILE_FLAG_OPEN_REPARSE_POINT a symbolic link (a reparse point here) is opened itself, not what
   it points to. Without data access the handle is for attributes only (O_PATH). POSIX has no
   share modes: other opens, renames and deletes are not refused while the handle is open, but
   the handle keeps referring to the same file. */
HANDLE CreateFileW(const WCHAR *fileName, DWORD desiredAccess, DWORD shareMode, void *securityAttributes,
    DWORD creationDisposition, DWORD flagsAndAttributes, HANDLE templateFile)
{
    (void)shareMode;
    (void)securityAttributes;
    (void)templateFile;
    if (fileName == NULL || creationDisposition != OPEN_EXISTING)
    {
        return fail(ERROR_INVALID_PARAMETER, INVALID_HANDLE_VALUE);
    }

    int reads = (desiredAccess & (GENERIC_READ | FILE_READ_DATA)) != 0;
    int writes = (desiredAccess & (GENERIC_WRITE | FILE_WRITE_DATA | FILE_APPEND_DATA)) != 0;
    int flags = O_CLOEXEC | (reads && writes ? O_RDWR : writes ? O_WRONLY : reads ? O_RDONLY : O_PATH);
    if (flagsAndAttributes & FILE_FLAG_OPEN_REPARSE_POINT)
    {
        flags |= O_NOFOLLOW;
    }

    char *path = utf8_of(fileName);
    if (path == NULL)
    {
        return fail(ERROR_NOT_ENOUGH_MEMORY, INVALID_HANDLE_VALUE);
    }
    int file = open(path, flags);
    int openError = errno;
    free(path);
    if (file < 0)
    {
        return fail(win32_error(openError), INVALID_HANDLE_VALUE);
    }

    struct stat status;
    if (fstat(file, &status) != 0 || (S_ISDIR(status.st_mode) && !(flagsAndAttributes & FILE_FLAG_BACKUP_SEMANTICS)))
    {
        close(file);
        return fail(ERROR_ACCESS_DENIED, INVALID_HANDLE_VALUE);
    }
    return file;
}

static FILETIME filetime_of(struct timespec time)
{
    unsigned long long ticks = FILETIME_UNIX_EPOCH + (unsigned long long)time.tv_sec * 10000000ULL + time.tv_nsec / 100;
    FILETIME result = { (DWORD)ticks, (DWORD)(ticks >> 32) };
    return result;
}

/* Describes the file the handle refers to: a directory, a reparse point (a symbolic link opened
   itself) or a plain file; its times (Linux keeps no creation time: the status change time
   stands for it), device, size, number of links (hard links) and index (inode). */
BOOL GetFileInformationByHandle(HANDLE file, BY_HANDLE_FILE_INFORMATION *information)
{
    struct stat status;
    if (fstat((int)file, &status) != 0)
    {
        return (BOOL)fail_errno(FALSE);
    }

    DWORD attributes = 0;
    if (S_ISDIR(status.st_mode))
    {
        attributes |= FILE_ATTRIBUTE_DIRECTORY;
    }
    if (S_ISLNK(status.st_mode))
    {
        attributes |= FILE_ATTRIBUTE_REPARSE_POINT;
    }
    information->fileAttributes = attributes == 0 ? FILE_ATTRIBUTE_NORMAL : attributes;
    information->creationTime = filetime_of(status.st_ctim);
    information->lastAccessTime = filetime_of(status.st_atim);
    information->lastWriteTime = filetime_of(status.st_mtim);
    information->volumeSerialNumber = (DWORD)status.st_dev;
    information->fileSizeHigh = (DWORD)((unsigned long long)status.st_size >> 32);
    information->fileSizeLow = (DWORD)status.st_size;
    information->numberOfLinks = (DWORD)status.st_nlink;
    information->fileIndexHigh = (DWORD)((unsigned long long)status.st_ino >> 32);
    information->fileIndexLow = (DWORD)status.st_ino;
    return TRUE;
}

/* Copies text, as UTF-16, into buffer when it holds it with its NUL: then returns its length
   without the NUL; else the size needed with the NUL (ERROR_INSUFFICIENT_BUFFER where the
   function reports it). */
static DWORD copy_out(const char *text, WCHAR *buffer, DWORD capacity)
{
    size_t units = utf16_of(text, buffer, capacity);
    return units < capacity ? (DWORD)units : (DWORD)(units + 1);
}

/* Reads the path the link names into target. Returns FALSE, with the last error set, when it
   cannot. */
static BOOL read_link(const char *link, char *target, size_t size)
{
    ssize_t length = readlink(link, target, size - 1);
    if (length < 0)
    {
        return (BOOL)fail_errno(FALSE);
    }
    if ((size_t)length == size - 1)
    {
        return (BOOL)fail(ERROR_FILENAME_EXCED_RANGE, FALSE);
    }
    target[length] = '\0';
    return TRUE;
}

/* The path the handle's file has now, links resolved. There are no drive letters here: the path
   is the POSIX one, e.g. "/usr/share/Intel/DSA". */
DWORD GetFinalPathNameByHandleW(HANDLE file, WCHAR *filePath, DWORD filePathLength, DWORD flags)
{
    (void)flags;
    char link[64];
    char target[4096];
    snprintf(link, sizeof link, "/proc/self/fd/%d", (int)file);
    if (!read_link(link, target, sizeof target))
    {
        return 0;
    }
    return copy_out(target, filePath, filePathLength);
}

/* A handle of the running process pid (a pidfd); NULL with ERROR_INVALID_PARAMETER when there is
   none, as on Windows. */
HANDLE OpenProcess(DWORD desiredAccess, BOOL inheritHandle, DWORD processId)
{
    (void)desiredAccess;
    (void)inheritHandle;
    long process = syscall(SYS_pidfd_open, (pid_t)processId, 0);
    return process < 0 ? fail_errno(0) : process;
}

/* The full path of the program the process runs. */
BOOL QueryFullProcessImageNameW(HANDLE process, DWORD flags, WCHAR *exeName, DWORD *size)
{
    (void)flags;
    /* The pidfd's fdinfo names its process: "Pid:\t<pid>". */
    char path[64];
    snprintf(path, sizeof path, "/proc/self/fdinfo/%d", (int)process);
    FILE *info = fopen(path, "r");
    if (info == NULL)
    {
        return (BOOL)fail(ERROR_INVALID_HANDLE, FALSE);
    }
    char line[256];
    long pid = -1;
    while (fgets(line, sizeof line, info) != NULL)
    {
        if (strncmp(line, "Pid:", 4) == 0)
        {
            pid = strtol(line + 4, NULL, 10);
        }
    }
    fclose(info);
    if (pid <= 0)
    {
        /* Not a process handle, or its process has ended. */
        return (BOOL)fail(ERROR_INVALID_HANDLE, FALSE);
    }

    char target[4096];
    snprintf(path, sizeof path, "/proc/%ld/exe", pid);
    if (!read_link(path, target, sizeof target))
    {
        return FALSE;
    }
    DWORD written = copy_out(target, exeName, *size);
    if (written >= *size)
    {
        return (BOOL)fail(ERROR_INSUFFICIENT_BUFFER, FALSE);
    }
    *size = written;
    return TRUE;
}

/* Closes a handle. NULL is no handle on Windows, so it is refused rather than closing
   descriptor 0. */
BOOL CloseHandle(HANDLE handle)
{
    if (handle == 0 || close((int)handle) != 0)
    {
        return (BOOL)fail(ERROR_INVALID_HANDLE, FALSE);
    }
    return TRUE;
}
