/* The machine description (README, "Stand-ins") as the native stand-ins read it: the JSON file
   that DSA_MACHINE names, and the members of its objects. Included by the stand-ins that answer
   from it. */
#ifndef MACHINE_H
#define MACHINE_H

#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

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

/* Returns the text of the machine description that DSA_MACHINE names (the caller frees it), or
   NULL without one. */
static char *read_machine(void)
{
    const char *path = getenv("DSA_MACHINE");
    return path == NULL || *path == '\0' ? NULL : read_file(path);
}

/* Returns the value of the member named key of the description's section (a top-level object),
   or NULL. */
static const char *section_member(const char *json, const char *section, const char *key)
{
    const char *root = skip_space(json);
    const char *object = *root == '{' ? member(root, section) : NULL;
    return object != NULL && *object == '{' ? member(object, key) : NULL;
}

/* Copies the string value of the member named key of the description's section into text.
   Returns 1 when found and it fits; escapes are not read (the values read here have none). */
static inline int section_string(const char *json, const char *section, const char *key, char *text, size_t size)
{
    const char *value = section_member(json, section, key);
    if (value == NULL || *value != '"')
    {
        return 0;
    }
    const char *close = strchr(value + 1, '"');
    if (close == NULL || (size_t)(close - value - 1) >= size)
    {
        return 0;
    }
    memcpy(text, value + 1, close - value - 1);
    text[close - value - 1] = '\0';
    return 1;
}

#endif
