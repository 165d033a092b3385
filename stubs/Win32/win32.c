/*
 * Stand-in for the Win32 DLLs user32, kernel32, shell32 and ole32 on Linux (built into out/libwin32.so,
 * reached from Mono through the <dllmap> lines of each calling assembly's .config).
 * It exports only the entry points the code's DllImport lines bind to and does what Linux allows:
 * a per-thread message queue (GetMessage, PostThreadMessage), memory figures from /proc/meminfo,
 * full-width to half-width mapping (LCMapStringW), file type names from the shared MIME database
 * (SHGetFileInfoW), a process-wide table of registered class objects (ole32). No window of this
 * library exists, so window calls answer as for a window that is not there; LoadLibrary loads no
 * Windows DLL. Errors are left in errno, which Mono hands to Marshal.GetLastWin32Error.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/resource.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>

#define API __attribute__((visibility("default")))
#if defined(__i386__)
#define STDMETHODCALLTYPE __attribute__((stdcall))
#else
#define STDMETHODCALLTYPE
#endif

typedef int BOOL;
typedef uint32_t UINT, DWORD, ULONG;
typedef int32_t HRESULT;
typedef uint16_t WCHAR;
typedef void *HWND, *HMODULE;
typedef uintptr_t WPARAM;
typedef intptr_t LPARAM, LRESULT;

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_MOD_NOT_FOUND 126
#define ERROR_INVALID_FLAGS 1004
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_INVALID_THREAD_ID 1444
#define WM_QUIT 0x0012

static DWORD tick_count(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (DWORD)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

/* ---- kernel32 ---------------------------------------------------------------------------- */

API DWORD GetCurrentThreadId(void)
{
    return (DWORD)syscall(SYS_gettid);
}

typedef struct {
    DWORD dwLength, dwMemoryLoad;
    uint64_t ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile;
    uint64_t ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

/* Reads "Key: N kB" from a /proc file; 0 when the key is absent. */
static uint64_t proc_kb(const char *file, const char *key)
{
    char line[256];
    uint64_t kb = 0;
    size_t n = strlen(key);
    FILE *f = fopen(file, "r");
    if (!f)
        return 0;
    while (fgets(line, sizeof line, f))
        if (strncmp(line, key, n) == 0 && line[n] == ':') {
            kb = strtoull(line + n + 1, NULL, 10);
            break;
        }
    fclose(f);
    return kb * 1024;
}

API BOOL GlobalMemoryStatusEx(MEMORYSTATUSEX *m)
{
    struct rlimit as;
    uint64_t used;
    if (!m || m->dwLength != sizeof *m) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    m->ullTotalPhys = proc_kb("/proc/meminfo", "MemTotal");
    m->ullAvailPhys = proc_kb("/proc/meminfo", "MemAvailable");
    if (!m->ullTotalPhys) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    m->dwMemoryLoad = (DWORD)((m->ullTotalPhys - m->ullAvailPhys) * 100 / m->ullTotalPhys);
    m->ullTotalPageFile = m->ullTotalPhys + proc_kb("/proc/meminfo", "SwapTotal");
    m->ullAvailPageFile = m->ullAvailPhys + proc_kb("/proc/meminfo", "SwapFree");
    /* The user address space: the process limit if one is set, else what the pointer width allows. */
    if (getrlimit(RLIMIT_AS, &as) == 0 && as.rlim_cur != RLIM_INFINITY)
        m->ullTotalVirtual = as.rlim_cur;
    else
        m->ullTotalVirtual = sizeof(void *) == 8 ? (uint64_t)1 << 47 : (uint64_t)3 << 30;
    used = proc_kb("/proc/self/status", "VmSize");
    m->ullAvailVirtual = used < m->ullTotalVirtual ? m->ullTotalVirtual - used : 0;
    m->ullAvailExtendedVirtual = 0;
    return 1;
}

/* No Windows DLL can be loaded here, so no module handle is ever handed out. */
API HMODULE LoadLibraryW(const WCHAR *name)
{
    errno = name ? ERROR_MOD_NOT_FOUND : ERROR_INVALID_PARAMETER;
    return NULL;
}

API HMODULE LoadLibraryA(const char *name)
{
    errno = name ? ERROR_MOD_NOT_FOUND : ERROR_INVALID_PARAMETER;
    return NULL;
}

API void *GetProcAddress(HMODULE module, const char *name)
{
    (void)module;
    (void)name;
    errno = ERROR_INVALID_HANDLE;
    return NULL;
}

API BOOL FreeLibrary(HMODULE module)
{
    (void)module;
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

#define LCMAP_HALFWIDTH 0x00400000

/*
 * Half-width forms of U+30A1..U+30FC (katakana, the middle dot and the prolonged sound mark), as
 * the Unicode <narrow> decompositions of U+FF61..U+FF9F give them: the low byte is the half-width
 * code minus U+FF00, 0x100 adds the voiced sound mark U+FF9E, 0x200 the semi-voiced U+FF9F (taken
 * from the canonical decomposition, so "パ" becomes "ﾊﾟ"), 0 means there is no half-width form.
 */
static const uint16_t kana_half[] = {
    0x067, 0x071, 0x068, 0x072, 0x069, 0x073, 0x06A, 0x074, 0x06B, 0x075, /* U+30A1 */
    0x076, 0x176, 0x077, 0x177, 0x078, 0x178, 0x079, 0x179, 0x07A, 0x17A, /* U+30AB */
    0x07B, 0x17B, 0x07C, 0x17C, 0x07D, 0x17D, 0x07E, 0x17E, 0x07F, 0x17F, /* U+30B5 */
    0x080, 0x180, 0x081, 0x181, 0x06F, 0x082, 0x182, 0x083, 0x183, 0x084, /* U+30BF */
    0x184, 0x085, 0x086, 0x087, 0x088, 0x089, 0x08A, 0x18A, 0x28A, 0x08B, /* U+30C9 */
    0x18B, 0x28B, 0x08C, 0x18C, 0x28C, 0x08D, 0x18D, 0x28D, 0x08E, 0x18E, /* U+30D3 */
    0x28E, 0x08F, 0x090, 0x091, 0x092, 0x093, 0x06C, 0x094, 0x06D, 0x095, /* U+30DD */
    0x06E, 0x096, 0x097, 0x098, 0x099, 0x09A, 0x09B, 0x000, 0x09C, 0x000, /* U+30E7 */
    0x000, 0x066, 0x09D, 0x173, 0x000, 0x000, 0x19C, 0x000, 0x000, 0x166, /* U+30F1 */
    0x065, 0x070,                                                         /* U+30FB */
};

/* Writes the half-width form of c into out (one or two units) and returns how many. */
static int halfwidth(WCHAR c, WCHAR out[2])
{
    /* <wide> forms of U+FFE0..U+FFE6: cent, pound, not, macron, broken bar, yen, won. */
    static const WCHAR signs[] = { 0x00A2, 0x00A3, 0x00AC, 0x00AF, 0x00A6, 0x00A5, 0x20A9 };
    out[0] = c;
    if (c >= 0xFF01 && c <= 0xFF5E)
        out[0] = c - 0xFEE0;
    else if (c == 0x3000)
        out[0] = 0x0020;
    else if (c == 0xFF5F || c == 0xFF60)
        out[0] = c - 0xFF5F + 0x2985;
    else if (c >= 0xFFE0 && c <= 0xFFE6)
        out[0] = signs[c - 0xFFE0];
    else if (c == 0x3001 || c == 0x3002)
        out[0] = c == 0x3001 ? 0xFF64 : 0xFF61;
    else if (c == 0x300C || c == 0x300D)
        out[0] = c - 0x300C + 0xFF62;
    else if (c == 0x309B || c == 0x309C || c == 0x3099 || c == 0x309A)
        out[0] = (c & 1) ? 0xFF9E : 0xFF9F;
    else if (c >= 0x30A1 && c <= 0x30FC && kana_half[c - 0x30A1]) {
        uint16_t k = kana_half[c - 0x30A1];
        out[0] = 0xFF00 | (k & 0xFF);
        if (k & 0x300) {
            out[1] = (k & 0x100) ? 0xFF9E : 0xFF9F;
            return 2;
        }
    }
    return 1;
}

/*
 * Maps the string to half-width forms (LCMAP_HALFWIDTH, the one mapping the code asks for; other
 * flags fail with ERROR_INVALID_FLAGS). The locale does not change the mapping. With cchDest 0 it
 * returns the length needed; cchSrc -1 means a NUL-terminated source, the NUL counted.
 */
API int LCMapStringW(DWORD locale, DWORD flags, const WCHAR *src, int cchSrc, WCHAR *dest, int cchDest)
{
    WCHAR part[2];
    int i, n, len = 0;
    (void)locale;
    if (!src || cchSrc == 0 || cchDest < 0 || (cchDest > 0 && !dest)) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (flags != LCMAP_HALFWIDTH) {
        errno = ERROR_INVALID_FLAGS;
        return 0;
    }
    if (cchSrc < 0)
        for (cchSrc = 0; src[cchSrc++];)
            ;
    for (i = 0; i < cchSrc; i++) {
        n = halfwidth(src[i], part);
        if (cchDest) {
            if (len + n > cchDest) {
                errno = ERROR_INSUFFICIENT_BUFFER;
                return 0;
            }
            memcpy(dest + len, part, n * sizeof(WCHAR));
        }
        len += n;
    }
    return len;
}

/* ---- user32: the message queue ----------------------------------------------------------- */

typedef struct {
    int32_t x, y;
} POINT;

typedef struct {
    HWND hwnd;
    UINT message;
    WPARAM wParam;
    LPARAM lParam;
    DWORD time;
    POINT pt;
} MSG;

struct message {
    MSG msg;
    struct message *next;
};

/* One queue per thread that posted to or read from it; all guarded by one lock. */
struct queue {
    DWORD thread;
    pthread_cond_t ready;
    struct message *head, **tail;
    struct queue *next;
};

static pthread_mutex_t queues_lock = PTHREAD_MUTEX_INITIALIZER;
static struct queue *queues;

static struct queue *queue_of(DWORD thread)
{
    struct queue *q;
    for (q = queues; q; q = q->next)
        if (q->thread == thread)
            return q;
    q = calloc(1, sizeof *q);
    if (!q)
        return NULL;
    q->thread = thread;
    pthread_cond_init(&q->ready, NULL);
    q->tail = &q->head;
    q->next = queues;
    queues = q;
    return q;
}

static int thread_exists(DWORD thread)
{
    char path[64];
    snprintf(path, sizeof path, "/proc/self/task/%u", thread);
    return access(path, F_OK) == 0;
}

/* Posts to a thread of this process; a thread that does not exist here fails. */
API BOOL PostThreadMessage(DWORD thread, UINT message, WPARAM wParam, LPARAM lParam)
{
    struct message *m;
    struct queue *q;
    if (!thread_exists(thread)) {
        errno = ERROR_INVALID_THREAD_ID;
        return 0;
    }
    m = calloc(1, sizeof *m);
    if (!m)
        return 0;
    m->msg.message = message;
    m->msg.wParam = wParam;
    m->msg.lParam = lParam;
    m->msg.time = tick_count();
    pthread_mutex_lock(&queues_lock);
    q = queue_of(thread);
    if (q) {
        *q->tail = m;
        q->tail = &m->next;
        pthread_cond_signal(&q->ready);
    }
    pthread_mutex_unlock(&queues_lock);
    if (!q)
        free(m);
    return q != NULL;
}

/*
 * Waits for the next message of the calling thread within [min, max] (0, 0 takes any) and
 * removes it. Returns 0 for WM_QUIT, else nonzero; -1 for a window filter, as no window is here.
 */
API BOOL GetMessage(MSG *msg, HWND hwnd, UINT min, UINT max)
{
    struct message **p, *m = NULL;
    struct queue *q;
    if (!msg || (hwnd && hwnd != (HWND)-1)) {
        errno = msg ? ERROR_INVALID_WINDOW_HANDLE : ERROR_INVALID_PARAMETER;
        return -1;
    }
    pthread_mutex_lock(&queues_lock);
    q = queue_of(GetCurrentThreadId());
    while (q && !m) {
        for (p = &q->head; *p; p = &(*p)->next)
            if ((min == 0 && max == 0) || ((*p)->msg.message >= min && (*p)->msg.message <= max)) {
                m = *p;
                *p = m->next;
                if (!*p)
                    q->tail = p;
                break;
            }
        if (!m)
            pthread_cond_wait(&q->ready, &queues_lock);
    }
    pthread_mutex_unlock(&queues_lock);
    if (!m)
        return -1;
    *msg = m->msg;
    free(m);
    return msg->message != WM_QUIT;
}

/* Only key messages are translated, and no keyboard reaches this queue. */
API BOOL TranslateMessage(const MSG *msg)
{
    (void)msg;
    return 0;
}

/* Thread messages (no window) are not dispatched; the result is 0. */
API LRESULT DispatchMessage(const MSG *msg)
{
    (void)msg;
    return 0;
}

/* ---- user32: windows, none of which exists here ------------------------------------------ */

static BOOL no_window(void)
{
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

API BOOL SetForegroundWindow(HWND hwnd) { (void)hwnd; return no_window(); }
API BOOL ShowWindowAsync(HWND hwnd, UINT cmd) { (void)hwnd; (void)cmd; return no_window(); }
API BOOL ShowWindow(HWND hwnd, UINT cmd) { (void)hwnd; (void)cmd; return no_window(); }
API BOOL IsIconic(HWND hwnd) { (void)hwnd; return no_window(); }
API BOOL IsWindowVisible(HWND hwnd) { (void)hwnd; return no_window(); }
API BOOL GetWindowRect(HWND hwnd, void *rect) { (void)hwnd; (void)rect; return no_window(); }

API LRESULT SendMessage(HWND hwnd, UINT message, WPARAM wParam, LPARAM lParam)
{
    (void)hwnd;
    (void)message;
    (void)wParam;
    (void)lParam;
    return no_window();
}

/* The clipboard viewer chain of this process: its first window, as the viewers link it. */
static HWND clipboard_viewer;

API HWND SetClipboardViewer(HWND viewer)
{
    HWND next;
    pthread_mutex_lock(&queues_lock);
    next = clipboard_viewer;
    clipboard_viewer = viewer;
    pthread_mutex_unlock(&queues_lock);
    return next;
}

API BOOL ChangeClipboardChain(HWND remove, HWND next)
{
    pthread_mutex_lock(&queues_lock);
    if (clipboard_viewer == remove)
        clipboard_viewer = next;
    pthread_mutex_unlock(&queues_lock);
    return 0;
}

/* ---- shell32 ----------------------------------------------------------------------------- */

typedef struct {
    void *hIcon;
    int iIcon;
    DWORD dwAttributes;
    WCHAR szDisplayName[260];
    WCHAR szTypeName[80];
} SHFILEINFOW;

#define SHGFI_TYPENAME 0x400
#define SHGFI_USEFILEATTRIBUTES 0x10
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define MIME_DIR "/usr/share/mime/"

static void utf8_to_utf16(const char *s, WCHAR *out, int size)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && n < size - 1) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more ? 0x3F >> more : 0x7F;
        while (more-- && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (n + 2 > size - 1)
                break;
            c -= 0x10000;
            out[n++] = 0xD800 | (c >> 10);
            c = 0xDC00 | (c & 0x3FF);
        }
        out[n++] = (WCHAR)c;
    }
    out[n] = 0;
}

static char *utf16_to_utf8(const WCHAR *s)
{
    size_t n = 0, i;
    char *out;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    if (!out)
        return NULL;
    for (i = 0, n = 0; s[i]; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            out[n++] = (char)c;
        else {
            int k = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
            out[n++] = (char)(((0xFF << (7 - k)) & 0xFF) | (c >> (6 * k)));
            while (k--)
                out[n++] = (char)(0x80 | ((c >> (6 * k)) & 0x3F));
        }
    }
    out[n] = 0;
    return out;
}

/* The MIME type whose longest "*.ext" glob ends the file name (globs2 lists higher weights first). */
static int mime_of(const char *name, char *mime, size_t size)
{
    char line[512];
    size_t best = 0, len = strlen(name);
    FILE *f = fopen(MIME_DIR "globs2", "r");
    if (!f)
        return 0;
    while (fgets(line, sizeof line, f)) {
        char *type = strchr(line, ':'), *glob;
        size_t n;
        if (line[0] == '#' || !type || !(glob = strchr(type + 1, ':')))
            continue;
        *glob++ = 0;
        glob[strcspn(glob, ":\n")] = 0;
        n = strlen(glob) - 1;
        if (glob[0] != '*' || glob[1] != '.' || strpbrk(glob + 1, "*?[") || n <= best || n >= len
            || strcasecmp(name + len - n, glob + 1) != 0)
            continue;
        best = n;
        snprintf(mime, size, "%s", type + 1);
    }
    fclose(f);
    return best > 0;
}

/* The <comment> of a MIME type in the user's language (LC_ALL, LC_MESSAGES, LANG), else the plain one. */
static int mime_comment(const char *mime, char *out, size_t size)
{
    char path[512], lang[16] = "", tag[48], *text = NULL, *p, *end;
    const char *env = getenv("LC_ALL");
    long n;
    FILE *f;
    int found = 0;
    if (!env || !*env)
        env = getenv("LC_MESSAGES");
    if (!env || !*env)
        env = getenv("LANG");
    if (env)
        snprintf(lang, sizeof lang, "%.*s", (int)strcspn(env, "_.@"), env);
    snprintf(path, sizeof path, MIME_DIR "%s.xml", mime);
    if (!(f = fopen(path, "r")))
        return 0;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    if (n > 0 && (text = malloc(n + 1)) && fread(text, 1, n, f) == (size_t)n) {
        text[n] = 0;
        snprintf(tag, sizeof tag, "<comment xml:lang=\"%s\">", lang);
        p = strstr(text, tag);
        if (!p)
            p = strstr(text, strcpy(tag, "<comment>"));
        if (p && (end = strstr(p += strlen(tag), "</comment>"))) {
            /* Copies the text, turning the five XML entities back into characters. */
            static const char *ent[] = { "&amp;", "&", "&lt;", "<", "&gt;", ">", "&quot;", "\"", "&apos;", "'" };
            size_t k = 0, e;
            while (p < end && k < size - 1) {
                for (e = 0; e < 10 && strncmp(p, ent[e], strlen(ent[e])) != 0; e += 2)
                    ;
                out[k++] = e < 10 ? ent[e + 1][0] : *p;
                p += e < 10 ? strlen(ent[e]) : 1;
            }
            out[k] = 0;
            found = 1;
        }
    }
    free(text);
    fclose(f);
    return found;
}

/*
 * Gives the file's type name (SHGFI_TYPENAME), as the desktop names the type in the shared MIME
 * database; a type it does not know is named "<EXT> File". Other requests fill nothing: no icons
 * exist here. Fails when the file does not exist, unless SHGFI_USEFILEATTRIBUTES is given.
 */
API uintptr_t SHGetFileInfoW(const WCHAR *path, DWORD attributes, SHFILEINFOW *info, UINT size, UINT flags)
{
    char *name, *base, *dot, mime[256] = "", type[256];
    struct stat st;
    int dir;
    if (!path || !info || size < sizeof *info) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (!(name = utf16_to_utf8(path)))
        return 0;
    if (flags & SHGFI_USEFILEATTRIBUTES)
        dir = (attributes & FILE_ATTRIBUTE_DIRECTORY) != 0;
    else if (stat(name, &st) == 0)
        dir = S_ISDIR(st.st_mode);
    else {
        free(name);
        return 0;
    }
    info->hIcon = NULL;
    if (flags & SHGFI_TYPENAME) {
        base = strrchr(name, '/');
        base = base ? base + 1 : name;
        if (dir)
            strcpy(mime, "inode/directory");
        else
            mime_of(base, mime, sizeof mime);
        if (!*mime || !mime_comment(mime, type, sizeof type)) {
            dot = strrchr(base, '.');
            if (dot && dot[1] && !dir) {
                char *c;
                snprintf(type, sizeof type, "%s File", dot + 1);
                for (c = type; *c != ' '; c++)
                    *c = (char)toupper((unsigned char)*c);
            } else
                strcpy(type, dir ? "Folder" : "File");
        }
        utf8_to_utf16(type, info->szTypeName, 80);
    }
    free(name);
    return 1;
}

/* ---- ole32: the class objects this process registers -------------------------------------- */

typedef struct IUnknown IUnknown;
struct IUnknownVtbl {
    HRESULT (STDMETHODCALLTYPE *QueryInterface)(IUnknown *self, const void *iid, void **out);
    ULONG (STDMETHODCALLTYPE *AddRef)(IUnknown *self);
    ULONG (STDMETHODCALLTYPE *Release)(IUnknown *self);
};
struct IUnknown {
    const struct IUnknownVtbl *lpVtbl;
};

#define S_OK 0
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define CO_E_OBJNOTREG ((HRESULT)0x800401FB)
#define REGCLS_SUSPENDED 4

struct class_object {
    DWORD cookie;
    unsigned char clsid[16];
    IUnknown *object;
    DWORD context, flags;
    struct class_object *next;
};

static pthread_mutex_t classes_lock = PTHREAD_MUTEX_INITIALIZER;
static struct class_object *classes;
static DWORD last_cookie;

/* Holds the class object (one reference) until it is revoked; REGCLS_SUSPENDED waits for resume. */
API HRESULT CoRegisterClassObject(const void *clsid, IUnknown *object, DWORD context, DWORD flags, DWORD *cookie)
{
    struct class_object *c;
    if (!clsid || !object || !cookie)
        return E_INVALIDARG;
    if (!(c = calloc(1, sizeof *c)))
        return E_OUTOFMEMORY;
    memcpy(c->clsid, clsid, 16);
    c->object = object;
    c->context = context;
    c->flags = flags;
    object->lpVtbl->AddRef(object);
    pthread_mutex_lock(&classes_lock);
    c->cookie = *cookie = ++last_cookie;
    c->next = classes;
    classes = c;
    pthread_mutex_unlock(&classes_lock);
    return S_OK;
}

API HRESULT CoResumeClassObjects(void)
{
    struct class_object *c;
    pthread_mutex_lock(&classes_lock);
    for (c = classes; c; c = c->next)
        c->flags &= ~REGCLS_SUSPENDED;
    pthread_mutex_unlock(&classes_lock);
    return S_OK;
}

API HRESULT CoRevokeClassObject(DWORD cookie)
{
    struct class_object **p, *c = NULL;
    pthread_mutex_lock(&classes_lock);
    for (p = &classes; *p; p = &(*p)->next)
        if ((*p)->cookie == cookie) {
            c = *p;
            *p = c->next;
            break;
        }
    pthread_mutex_unlock(&classes_lock);
    if (!c)
        return CO_E_OBJNOTREG;
    c->object->lpVtbl->Release(c->object);
    free(c);
    return S_OK;
}
