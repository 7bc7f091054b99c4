/*
 * Stand-in for the Windows calls the LORRIRIA indexer makes through P/Invoke:
 * kernel32 FindFirstFileW / FindNextFileW / FindClose (LocationScanner) and
 * ole32 StgIsStorageFile (NativeMethods). Built by build.sh into bin/ as
 * libkernel32.so and libole32.so; ixvoTra.Common.dll.config maps the dll names.
 * Paths arrive as UTF-16; backslashes become '/' and a drive letter is dropped.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fnmatch.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define FILE_ATTRIBUTE_READONLY  0x01
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_NORMAL    0x80
#define S_OK                     0
#define S_FALSE                  1
#define STG_E_FILENOTFOUND       ((int32_t)0x80030002)

typedef struct { uint32_t dwLowDateTime, dwHighDateTime; } FILETIME;

/* WIN32_FIND_DATAW as LocationScanner.FindData declares it */
typedef struct {
    uint32_t dwFileAttributes;
    FILETIME ftCreationTime;
    FILETIME ftLastAccessTime;
    FILETIME ftLastWriteTime;
    uint32_t nFileSizeHigh;
    uint32_t nFileSizeLow;
    uint32_t dwReserved0;
    uint32_t dwReserved1;
    uint16_t cFileName[260];
    uint16_t cAlternateFileName[14];
} WIN32_FIND_DATAW;

typedef struct {
    DIR *dir;
    char *path;
    char *pattern;
} FIND_HANDLE;

/* UTF-16 -> UTF-8, backslashes to '/', "X:" drive prefix dropped; caller frees */
static char *to_unix_path(const uint16_t *w)
{
    size_t n = 0, i, o = 0;
    char *s;
    if (w == NULL) return NULL;
    while (w[n]) n++;
    s = malloc(n * 3 + 1);
    if (s == NULL) return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[i + 1] - 0xDC00);
            i++;
        }
        if (c == '\\') c = '/';
        if (c < 0x80) s[o++] = (char)c;
        else if (c < 0x800) { s[o++] = 0xC0 | (c >> 6); s[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[o++] = 0xE0 | (c >> 12); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
        else { s[o++] = 0xF0 | (c >> 18); s[o++] = 0x80 | ((c >> 12) & 0x3F); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
    }
    s[o] = 0;
    if (o >= 2 && ((s[0] >= 'A' && s[0] <= 'Z') || (s[0] >= 'a' && s[0] <= 'z')) && s[1] == ':')
        memmove(s, s + 2, o - 1);
    return s;
}

/* UTF-8 -> UTF-16 into a fixed buffer, always terminated */
static void to_utf16(const char *s, uint16_t *w, size_t cap)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t o = 0;
    while (*p && o + 1 < cap) {
        uint32_t c;
        if (*p < 0x80) c = *p++;
        else if ((*p & 0xE0) == 0xC0 && p[1]) { c = ((p[0] & 0x1F) << 6) | (p[1] & 0x3F); p += 2; }
        else if ((*p & 0xF0) == 0xE0 && p[1] && p[2]) { c = ((p[0] & 0x0F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if ((*p & 0xF8) == 0xF0 && p[1] && p[2] && p[3]) { c = ((p[0] & 0x07) << 18) | ((p[1] & 0x3F) << 12) | ((p[2] & 0x3F) << 6) | (p[3] & 0x3F); p += 4; }
        else { c = '?'; p++; }
        if (c >= 0x10000) {
            if (o + 2 >= cap) break;
            c -= 0x10000;
            w[o++] = 0xD800 + (c >> 10);
            w[o++] = 0xDC00 + (c & 0x3FF);
        } else {
            w[o++] = (uint16_t)c;
        }
    }
    w[o] = 0;
}

static FILETIME to_filetime(struct timespec ts)
{
    FILETIME ft;
    uint64_t t = ((uint64_t)ts.tv_sec + 11644473600ULL) * 10000000ULL + (uint64_t)ts.tv_nsec / 100;
    ft.dwLowDateTime = (uint32_t)t;
    ft.dwHighDateTime = (uint32_t)(t >> 32);
    return ft;
}

/* next entry of the handle that matches its pattern, filled into data; 0 when none is left */
static int next_entry(FIND_HANDLE *h, WIN32_FIND_DATAW *data)
{
    struct dirent *e;
    while ((e = readdir(h->dir)) != NULL) {
        size_t len;
        char *full;
        struct stat st;
        if (strcmp(h->pattern, "*") != 0 && strcmp(h->pattern, "*.*") != 0
            && fnmatch(h->pattern, e->d_name, FNM_CASEFOLD) != 0)
            continue;
        len = strlen(h->path) + strlen(e->d_name) + 2;
        full = malloc(len);
        if (full == NULL) return 0;
        snprintf(full, len, "%s/%s", h->path, e->d_name);
        if (stat(full, &st) != 0) { free(full); continue; }
        free(full);
        memset(data, 0, sizeof(*data));
        if (S_ISDIR(st.st_mode))
            data->dwFileAttributes = FILE_ATTRIBUTE_DIRECTORY;
        else
            data->dwFileAttributes = (st.st_mode & 0222) ? FILE_ATTRIBUTE_NORMAL : FILE_ATTRIBUTE_READONLY;
        data->ftCreationTime = to_filetime(st.st_ctim);
        data->ftLastAccessTime = to_filetime(st.st_atim);
        data->ftLastWriteTime = to_filetime(st.st_mtim);
        data->nFileSizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
        data->nFileSizeLow = (uint32_t)st.st_size;
        to_utf16(e->d_name, data->cFileName, 260);
        return 1;
    }
    return 0;
}

void *FindFirstFileW(const uint16_t *lpFileName, WIN32_FIND_DATAW *lpFindFileData)
{
    FIND_HANDLE *h;
    char *s = to_unix_path(lpFileName), *slash;
    if (s == NULL) { errno = EINVAL; return (void *)(intptr_t)-1; }
    h = calloc(1, sizeof(*h));
    if (h == NULL) { free(s); return (void *)(intptr_t)-1; }
    slash = strrchr(s, '/');
    if (slash == NULL) {
        h->path = strdup(".");
        h->pattern = strdup(s);
    } else {
        h->pattern = strdup(slash + 1);
        *slash = 0;
        h->path = strdup(slash == s ? "/" : s);
    }
    free(s);
    h->dir = opendir(h->path);
    if (h->dir == NULL || !next_entry(h, lpFindFileData)) {
        int err = h->dir == NULL ? errno : ENOENT;
        if (h->dir) closedir(h->dir);
        free(h->path); free(h->pattern); free(h);
        errno = err;
        return (void *)(intptr_t)-1;
    }
    return h;
}

int FindNextFileW(void *hFindFile, WIN32_FIND_DATAW *lpFindFileData)
{
    FIND_HANDLE *h = hFindFile;
    if (h == NULL || h == (void *)(intptr_t)-1) { errno = EBADF; return 0; }
    if (!next_entry(h, lpFindFileData)) { errno = ENOENT; return 0; }
    return 1;
}

int FindClose(void *hFindFile)
{
    FIND_HANDLE *h = hFindFile;
    if (h == NULL || h == (void *)(intptr_t)-1) return 0;
    closedir(h->dir);
    free(h->path); free(h->pattern); free(h);
    return 1;
}

int32_t StgIsStorageFile(const uint16_t *pwcsName)
{
    static const unsigned char sig[8] = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
    unsigned char buf[8];
    size_t got;
    FILE *f;
    struct stat st;
    char *s = to_unix_path(pwcsName);
    if (s == NULL) return STG_E_FILENOTFOUND;
    if (stat(s, &st) != 0 || S_ISDIR(st.st_mode) || (f = fopen(s, "rb")) == NULL) { free(s); return STG_E_FILENOTFOUND; }
    free(s);
    got = fread(buf, 1, sizeof(buf), f);
    fclose(f);
    return (got == sizeof(buf) && memcmp(buf, sig, sizeof(sig)) == 0) ? S_OK : S_FALSE;
}
