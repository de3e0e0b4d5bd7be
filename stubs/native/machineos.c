/* Stand-in for the Windows version off Windows (README, "Stand-ins"): loaded with LD_PRELOAD, it
   makes uname() report as its release the "Os" "Version" of the machine description that
   DSA_MACHINE names (e.g. "10.0.19045"). .NET on Linux reads Environment.OSVersion from that
   release, so the program sees the simulated PC's Windows version. Without DSA_MACHINE, or
   without that entry, uname() answers as it is. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

/* Reads the whole file at path into a new string, or returns NULL. */
static char *read_file(const char *path)
{
    FILE *file = fopen(path, "rb");
    if (file == NULL)
    {
        return NULL;
    }
    char *text = NULL;
    size_t length = 0;
    char chunk[4096];
    size_t count;
    while ((count = fread(chunk, 1, sizeof chunk, file)) > 0)
    {
        char *grown = realloc(text, length + count + 1);
        if (grown == NULL)
        {
            free(text);
            fclose(file);
            return NULL;
        }
        text = grown;
        memcpy(text + length, chunk, count);
        length += count;
    }
    fclose(file);
    if (text != NULL)
    {
        text[length] = '\0';
    }
    return text;
}

/* Skips white space. */
static const char *skip_space(const char *p)
{
    while (isspace((unsigned char)*p))
    {
        p++;
    }
    return p;
}

/* Returns the value of the member named key of the object that starts at p ('{'), at that
   object's own level, or NULL. Names with escapes are not matched: the ones read here have none. */
static const char *member(const char *p, const char *key)
{
    size_t keyLength = strlen(key);
    int depth = 0;
    for (; *p != '\0'; p++)
    {
        if (*p == '{' || *p == '[')
        {
            depth++;
        }
        else if (*p == '}' || *p == ']')
        {
            if (--depth == 0)
            {
                return NULL;
            }
        }
        else if (*p == '"')
        {
            const char *start = p + 1;
            const char *end = start;
            while (*end != '\0' && *end != '"')
            {
                end += (*end == '\\' && end[1] != '\0') ? 2 : 1;
            }
            if (*end == '\0')
            {
                return NULL;
            }
            const char *after = skip_space(end + 1);
            if (depth == 1 && *after == ':' && (size_t)(end - start) == keyLength
                && strncmp(start, key, keyLength) == 0)
            {
                return skip_space(after + 1);
            }
            p = end;
        }
    }
    return NULL;
}

/* Copies the "Os" "Version" of the machine description text into version. Returns 1 when found. */
static int os_version(const char *json, char *version, size_t size)
{
    const char *root = skip_space(json);
    const char *os = *root == '{' ? member(root, "Os") : NULL;
    const char *value = os != NULL && *os == '{' ? member(os, "Version") : NULL;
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
    const char *path = getenv("DSA_MACHINE");
    if (result != 0 || path == NULL || *path == '\0')
    {
        return result;
    }
    char *json = read_file(path);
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
