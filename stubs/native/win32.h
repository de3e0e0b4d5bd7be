/* What the Win32 stand-ins (README, "Stand-ins") share: Windows' types as the callers pass them,
   UTF-16 strings, the last error (errno, which .NET reads back for SetLastError = true) and
   handles. A handle here is a file descriptor: files and directories are open descriptors, a
   process is a pidfd and a user's token is a memory file owned by that user; CloseHandle closes
   any of them. */
#ifndef WIN32_H
#define WIN32_H

#define _GNU_SOURCE
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef intptr_t HANDLE;
typedef uint16_t WCHAR;

#define TRUE 1
#define FALSE 0
#define INVALID_HANDLE_VALUE ((HANDLE)-1)

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_FILENAME_EXCED_RANGE 206
#define ERROR_NO_TOKEN 1008
#define ERROR_PRIVILEGE_NOT_HELD 1314
#define ERROR_CANT_RESOLVE_FILENAME 1921

/* Sets the last error, and returns value. */
static inline long fail(int win32Error, long value)
{
    errno = win32Error;
    return value;
}

/* The Win32 error for the errno a POSIX call left. */
static inline int win32_error(int posixError)
{
    switch (posixError)
    {
    case ENOENT:
        return ERROR_FILE_NOT_FOUND;
    case ENOTDIR:
        return ERROR_PATH_NOT_FOUND;
    case EACCES:
    case EPERM:
        return ERROR_ACCESS_DENIED;
    case EBADF:
        return ERROR_INVALID_HANDLE;
    case ENOMEM:
        return ERROR_NOT_ENOUGH_MEMORY;
    case EINVAL:
    case ESRCH:
        return ERROR_INVALID_PARAMETER;
    case ENAMETOOLONG:
        return ERROR_FILENAME_EXCED_RANGE;
    case ELOOP:
        return ERROR_CANT_RESOLVE_FILENAME;
    default:
        return ERROR_GEN_FAILURE;
    }
}

/* Sets the last error from errno, and returns value. */
static inline long fail_errno(long value)
{
    return fail(win32_error(errno), value);
}

/* Returns the UTF-8 form of a NUL-ended UTF-16 string (the caller frees it), or NULL for NULL. */
static inline char *utf8_of(const WCHAR *text)
{
    if (text == NULL)
    {
        return NULL;
    }
    size_t units = 0;
    while (text[units] != 0)
    {
        units++;
    }
    char *result = malloc(units * 3 + 1);
    if (result == NULL)
    {
        return NULL;
    }
    char *out = result;
    for (size_t i = 0; i < units; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < units && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        }
        if (c < 0x80)
        {
            *out++ = (char)c;
        }
        else if (c < 0x800)
        {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *out++ = (char)(0xF0 | (c >> 18));
            *out++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = '\0';
    return result;
}

/* Writes the UTF-16 form of the UTF-8 text, NUL-ended, into buffer when capacity (in UTF-16
   units) holds it. Returns the number of units without the NUL. */
static inline size_t utf16_of(const char *text, WCHAR *buffer, size_t capacity)
{
    size_t units = 0;
    const unsigned char *p = (const unsigned char *)text;
    WCHAR encoded[2];
    while (*p != '\0')
    {
        uint32_t c;
        if (*p < 0x80)
        {
            c = *p++;
        }
        else if ((*p & 0xE0) == 0xC0 && p[1] != '\0')
        {
            c = ((p[0] & 0x1Fu) << 6) | (p[1] & 0x3Fu);
            p += 2;
        }
        else if ((*p & 0xF0) == 0xE0 && p[1] != '\0' && p[2] != '\0')
        {
            c = ((p[0] & 0x0Fu) << 12) | ((p[1] & 0x3Fu) << 6) | (p[2] & 0x3Fu);
            p += 3;
        }
        else if ((*p & 0xF8) == 0xF0 && p[1] != '\0' && p[2] != '\0' && p[3] != '\0')
        {
            c = ((p[0] & 0x07u) << 18) | ((p[1] & 0x3Fu) << 12) | ((p[2] & 0x3Fu) << 6) | (p[3] & 0x3Fu);
            p += 4;
        }
        else
        {
            /* Not UTF-8: the replacement character. */
            c = 0xFFFD;
            p++;
        }
        size_t count = 1;
        if (c >= 0x10000)
        {
            encoded[0] = (WCHAR)(0xD800 + ((c - 0x10000) >> 10));
            encoded[1] = (WCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF));
            count = 2;
        }
        else
        {
            encoded[0] = (WCHAR)c;
        }
        for (size_t i = 0; i < count; i++, units++)
        {
            if (units < capacity)
            {
                buffer[units] = encoded[i];
            }
        }
    }
    if (units < capacity)
    {
        buffer[units] = 0;
    }
    return units;
}

/* Returns a token of the user: a memory file owned by the user and the user's group, or -1 with
   the last error set. Only root (the service's SYSTEM here) can make another user's token. */
static inline HANDLE token_of(uid_t user, gid_t group)
{
    int token = memfd_create("token", MFD_CLOEXEC);
    if (token < 0)
    {
        return fail_errno(-1);
    }
    if (fchown(token, user, group) != 0)
    {
        int error = errno;
        close(token);
        return fail(error == EPERM ? ERROR_PRIVILEGE_NOT_HELD : win32_error(error), -1);
    }
    return token;
}

/* Reads the user and group of a token. Returns FALSE, with the last error set, when the handle is
   none. */
static inline BOOL token_user(HANDLE token, uid_t *user, gid_t *group)
{
    struct stat status;
    if (fstat((int)token, &status) != 0)
    {
        return (BOOL)fail(ERROR_INVALID_HANDLE, FALSE);
    }
    *user = status.st_uid;
    *group = status.st_gid;
    return TRUE;
}

#endif
