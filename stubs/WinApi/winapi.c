/*
 * Stand-in for the Windows API under Mono, for this project's runs and tests.
 *
 * LanbeLio.Client keeps its real DllImports of user32.dll, comctl32.dll, kernel32.dll, ole32.dll,
 * shlwapi.dll (...); LanbeLio.Client.dll.config maps those names to this library, built with gcc
 * into libwinapi.so. It exports, in the Win32 calling shape, only the calls that the project's
 * DllImports reach. It is no Windows: it keeps a table of windows (handle, class, caption, parent,
 * rectangle, process id, enabled) that the Excel host stand-in fills, the subclass procedures of
 * those windows, the clipboard format listeners and the head of the clipboard viewer chain.
 *
 * Strings: Mono marshals CharSet.Unicode as UTF-16 (the ...W entries) and CharSet.Ansi as UTF-8
 * (the ...A entries, and the unsuffixed names that Mono tries first).
 * Errors are reported the way Mono reads SetLastError=true on Linux: through errno.
 *
 * Entries of the stand-in only (winapi_stub_*), for the host stand-in and the tests: create and
 * destroy windows, enable them, set their caption and the focus, report a clipboard change, make
 * the clipboard format listeners unavailable (as before Windows Vista), and register the host's
 * delivery procedure, which gets the messages sent to windows that are not
 * in the table (the Windows Forms windows of the process):
 *   int deliver(hwnd, msg, wParam, lParam, intptr_t *result)
 * returns nonzero when hwnd is a window of the host; with result NULL it only answers that.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

typedef intptr_t HWND;
typedef intptr_t LPARAM;
typedef intptr_t WPARAM;
typedef intptr_t LRESULT;
typedef int BOOL;
typedef uint16_t WCHAR;

typedef struct { int32_t left, top, right, bottom; } RECT;

typedef BOOL (*WNDENUMPROC)(HWND, LPARAM);
/* The project's ComCtl32.Win32SubClassProc returns int. */
typedef int (*SUBCLASSPROC)(HWND, uintptr_t, WPARAM, LPARAM, uintptr_t, uintptr_t);
typedef int (*DELIVERPROC)(HWND, uint32_t, WPARAM, LPARAM, LRESULT *);

#define WM_NULL 0x0000
#define WM_DESTROY 0x0002
#define WM_SETFOCUS 0x0007
#define WM_KILLFOCUS 0x0008
#define WM_DRAWCLIPBOARD 0x0308
#define WM_CHANGECBCHAIN 0x030D
#define WM_CLIPBOARDUPDATE 0x031D

#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002
#define SWP_NOZORDER 0x0004

#define ERROR_CALL_NOT_IMPLEMENTED 120
#define ERROR_MOD_NOT_FOUND 126
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define MK_E_UNAVAILABLE ((int32_t)0x800401E3)

struct subclass
{
    SUBCLASSPROC proc;
    uintptr_t id;
    uintptr_t refData;
    struct subclass *next; /* the subclass installed before this one */
};

struct window
{
    HWND hwnd;
    HWND parent;
    WCHAR *className;
    WCHAR *caption;
    RECT rect;
    int pid;
    int enabled;
    struct subclass *subclasses; /* the last installed first */
};

/* The subclass procedure running on this thread for a window, so that DefSubclassProc calls the next one. */
struct frame
{
    HWND hwnd;
    struct subclass *node;
    struct frame *up;
};

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static struct window **s_windows; /* in Z order, the top first */
static int s_count;
static int s_capacity;
static HWND s_nextHandle = 0x10010;
static HWND s_foreground;
static HWND s_focus;
static int s_listenersUnavailable;
static HWND *s_listeners;
static int s_listenerCount;
static HWND s_viewer;
static DELIVERPROC s_deliver;
static __thread struct frame *t_frames;

/* ---- strings ---- */

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

static WCHAR *wdup(const WCHAR *s)
{
    size_t n = s ? wlen(s) : 0;
    WCHAR *d = malloc((n + 1) * sizeof(WCHAR));
    if (n)
        memcpy(d, s, n * sizeof(WCHAR));
    d[n] = 0;
    return d;
}

static WCHAR wlower(WCHAR c)
{
    return (c >= 'A' && c <= 'Z') ? (WCHAR)(c + 32) : c;
}

static int wicmp(const WCHAR *a, const WCHAR *b)
{
    while (*a && wlower(*a) == wlower(*b))
    {
        a++;
        b++;
    }
    return (int)wlower(*a) - (int)wlower(*b);
}

/* UTF-16 to UTF-8; out may be NULL to measure. Returns the number of bytes (without the NUL). */
static size_t to_utf8(const WCHAR *s, char *out)
{
    size_t n = 0;
    for (; *s; s++)
    {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        unsigned char b[4];
        int k;
        if (c < 0x80)
        {
            b[0] = (unsigned char)c;
            k = 1;
        }
        else if (c < 0x800)
        {
            b[0] = (unsigned char)(0xC0 | (c >> 6));
            b[1] = (unsigned char)(0x80 | (c & 0x3F));
            k = 2;
        }
        else if (c < 0x10000)
        {
            b[0] = (unsigned char)(0xE0 | (c >> 12));
            b[1] = (unsigned char)(0x80 | ((c >> 6) & 0x3F));
            b[2] = (unsigned char)(0x80 | (c & 0x3F));
            k = 3;
        }
        else
        {
            b[0] = (unsigned char)(0xF0 | (c >> 18));
            b[1] = (unsigned char)(0x80 | ((c >> 12) & 0x3F));
            b[2] = (unsigned char)(0x80 | ((c >> 6) & 0x3F));
            b[3] = (unsigned char)(0x80 | (c & 0x3F));
            k = 4;
        }
        if (out)
            memcpy(out + n, b, k);
        n += k;
    }
    if (out)
        out[n] = 0;
    return n;
}

/* Copies s into a buffer of max units (UTF-16) as GetWindowTextW does; returns the units copied. */
static int copy_w(const WCHAR *s, WCHAR *buffer, int max)
{
    if (max <= 0)
        return 0;
    int n = (int)wlen(s);
    if (n > max - 1)
        n = max - 1;
    memcpy(buffer, s, n * sizeof(WCHAR));
    buffer[n] = 0;
    return n;
}

/* Copies s into a buffer of max bytes (UTF-8) as GetWindowTextA does; returns the bytes copied. */
static int copy_a(const WCHAR *s, char *buffer, int max)
{
    if (max <= 0)
        return 0;
    char *u = malloc(to_utf8(s, NULL) + 1);
    to_utf8(s, u);
    int n = (int)strlen(u);
    if (n > max - 1)
        n = max - 1;
    memcpy(buffer, u, n);
    buffer[n] = 0;
    free(u);
    return n;
}

/* ---- the table (callers hold s_lock) ---- */

static int index_of(HWND hwnd)
{
    for (int i = 0; i < s_count; i++)
        if (s_windows[i]->hwnd == hwnd)
            return i;
    return -1;
}

static struct window *find(HWND hwnd)
{
    int i = hwnd ? index_of(hwnd) : -1;
    return i < 0 ? NULL : s_windows[i];
}

/* The descendants of parent (0: all windows) in the order EnumChildWindows gives them: depth first. */
static int collect(HWND parent, HWND *list, int n)
{
    for (int i = 0; i < s_count; i++)
    {
        if (s_windows[i]->parent != parent)
            continue;
        list[n++] = s_windows[i]->hwnd;
        n = collect(s_windows[i]->hwnd, list, n);
    }
    return n;
}

/* ---- messages ---- */

static int host_window(HWND hwnd)
{
    DELIVERPROC deliver = s_deliver;
    return hwnd && deliver && deliver(hwnd, WM_NULL, 0, 0, NULL);
}

static int is_window(HWND hwnd)
{
    pthread_mutex_lock(&s_lock);
    int found = find(hwnd) != NULL;
    pthread_mutex_unlock(&s_lock);
    return found || host_window(hwnd);
}

/* Runs the subclass procedure node and, through DefSubclassProc, those installed before it. */
static LRESULT call_subclass(HWND hwnd, struct subclass *node, uint32_t msg, WPARAM wParam, LPARAM lParam)
{
    if (!node)
        return 0; /* the window's own procedure: the stand-in's windows do nothing with their messages */
    struct frame f = { hwnd, node, t_frames };
    t_frames = &f;
    LRESULT result = node->proc(hwnd, msg, wParam, lParam, node->id, node->refData);
    t_frames = f.up;
    return result;
}

static LRESULT send_message(HWND hwnd, uint32_t msg, WPARAM wParam, LPARAM lParam)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    struct subclass *top = w ? w->subclasses : NULL;
    pthread_mutex_unlock(&s_lock);
    if (w)
        return call_subclass(hwnd, top, msg, wParam, lParam);
    LRESULT result = 0;
    DELIVERPROC deliver = s_deliver;
    if (hwnd && deliver)
        deliver(hwnd, msg, wParam, lParam, &result);
    return result;
}

/* ================= user32.dll ================= */

EXPORT LRESULT SendMessageW(HWND hwnd, uint32_t msg, WPARAM wParam, LPARAM lParam)
{
    return send_message(hwnd, msg, wParam, lParam);
}

EXPORT BOOL IsWindow(HWND hwnd)
{
    return is_window(hwnd);
}

EXPORT BOOL IsWindowEnabled(HWND hwnd)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    BOOL enabled = w && w->enabled;
    pthread_mutex_unlock(&s_lock);
    return enabled;
}

EXPORT BOOL EnumChildWindows(HWND parent, WNDENUMPROC callback, LPARAM lParam)
{
    pthread_mutex_lock(&s_lock);
    HWND list[s_count + 1];
    int n = collect(parent, list, 0);
    pthread_mutex_unlock(&s_lock);
    for (int i = 0; i < n; i++)
    {
        pthread_mutex_lock(&s_lock);
        int alive = find(list[i]) != NULL;
        pthread_mutex_unlock(&s_lock);
        if (alive && !callback(list[i], lParam))
            break;
    }
    return n > 0;
}

EXPORT BOOL EnumWindows(WNDENUMPROC callback, LPARAM lParam)
{
    pthread_mutex_lock(&s_lock);
    HWND list[s_count + 1];
    int n = 0;
    for (int i = 0; i < s_count; i++)
        if (!s_windows[i]->parent)
            list[n++] = s_windows[i]->hwnd;
    pthread_mutex_unlock(&s_lock);
    for (int i = 0; i < n; i++)
        if (!callback(list[i], lParam))
            break;
    return 1;
}

EXPORT HWND FindWindowExW(HWND parent, HWND childAfter, const WCHAR *className, const WCHAR *windowName)
{
    HWND found = 0;
    pthread_mutex_lock(&s_lock);
    int i = childAfter ? index_of(childAfter) + 1 : 0;
    for (; i < s_count && !found; i++)
    {
        struct window *w = s_windows[i];
        if (w->parent == parent && (!className || !wicmp(className, w->className))
            && (!windowName || !wicmp(windowName, w->caption)))
            found = w->hwnd;
    }
    pthread_mutex_unlock(&s_lock);
    return found;
}

EXPORT HWND FindWindowW(const WCHAR *className, const WCHAR *windowName)
{
    return FindWindowExW(0, 0, className, windowName);
}

EXPORT int GetClassNameW(HWND hwnd, WCHAR *buffer, int max)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int n = w ? copy_w(w->className, buffer, max) : 0;
    pthread_mutex_unlock(&s_lock);
    if (!w)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return n;
}

EXPORT int GetClassNameA(HWND hwnd, char *buffer, int max)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int n = w ? copy_a(w->className, buffer, max) : 0;
    pthread_mutex_unlock(&s_lock);
    if (!w)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return n;
}

EXPORT int GetWindowTextW(HWND hwnd, WCHAR *buffer, int max)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int n = w ? copy_w(w->caption, buffer, max) : 0;
    pthread_mutex_unlock(&s_lock);
    if (!w && max > 0)
        buffer[0] = 0;
    return n;
}

EXPORT int GetWindowTextA(HWND hwnd, char *buffer, int max)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int n = w ? copy_a(w->caption, buffer, max) : 0;
    pthread_mutex_unlock(&s_lock);
    if (!w && max > 0)
        buffer[0] = 0;
    return n;
}

EXPORT int GetWindowTextLengthW(HWND hwnd)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int n = w ? (int)wlen(w->caption) : 0;
    pthread_mutex_unlock(&s_lock);
    return n;
}

EXPORT int GetWindowTextLengthA(HWND hwnd)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int n = w ? (int)to_utf8(w->caption, NULL) : 0;
    pthread_mutex_unlock(&s_lock);
    return n;
}

EXPORT BOOL GetWindowRect(HWND hwnd, RECT *rect)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    if (w)
        *rect = w->rect;
    pthread_mutex_unlock(&s_lock);
    if (!w)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return w != NULL;
}

EXPORT uint32_t GetWindowThreadProcessId(HWND hwnd, uint32_t *processId)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    int pid = w ? w->pid : 0;
    pthread_mutex_unlock(&s_lock);
    if (processId)
        *processId = (uint32_t)pid;
    return (uint32_t)pid; /* a Linux process's main thread has the process id as its thread id */
}

EXPORT HWND GetForegroundWindow(void)
{
    return s_foreground;
}

EXPORT BOOL SetForegroundWindow(HWND hwnd)
{
    if (!is_window(hwnd))
        return 0;
    s_foreground = hwnd;
    return 1;
}

EXPORT BOOL SetWindowPos(HWND hwnd, HWND insertAfter, int x, int y, int cx, int cy, uint32_t flags)
{
    pthread_mutex_lock(&s_lock);
    int i = hwnd ? index_of(hwnd) : -1;
    if (i >= 0)
    {
        struct window *w = s_windows[i];
        if (!(flags & SWP_NOMOVE))
        {
            w->rect.right += x - w->rect.left;
            w->rect.bottom += y - w->rect.top;
            w->rect.left = x;
            w->rect.top = y;
        }
        if (!(flags & SWP_NOSIZE))
        {
            w->rect.right = w->rect.left + cx;
            w->rect.bottom = w->rect.top + cy;
        }
        if (!(flags & SWP_NOZORDER) && insertAfter == 0) /* HWND_TOP */
        {
            memmove(s_windows + 1, s_windows, i * sizeof(*s_windows));
            s_windows[0] = w;
        }
    }
    pthread_mutex_unlock(&s_lock);
    if (i < 0)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return i >= 0;
}

EXPORT BOOL AddClipboardFormatListener(HWND hwnd)
{
    if (s_listenersUnavailable)
    {
        errno = ERROR_CALL_NOT_IMPLEMENTED;
        return 0;
    }
    if (!is_window(hwnd))
    {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    pthread_mutex_lock(&s_lock);
    int i = 0;
    while (i < s_listenerCount && s_listeners[i] != hwnd)
        i++;
    if (i == s_listenerCount)
    {
        s_listeners = realloc(s_listeners, (s_listenerCount + 1) * sizeof(HWND));
        s_listeners[s_listenerCount++] = hwnd;
    }
    pthread_mutex_unlock(&s_lock);
    return 1;
}

static int remove_listener(HWND hwnd)
{
    for (int i = 0; i < s_listenerCount; i++)
        if (s_listeners[i] == hwnd)
        {
            s_listeners[i] = s_listeners[--s_listenerCount];
            return 1;
        }
    return 0;
}

EXPORT BOOL RemoveClipboardFormatListener(HWND hwnd)
{
    pthread_mutex_lock(&s_lock);
    int removed = remove_listener(hwnd);
    pthread_mutex_unlock(&s_lock);
    return removed;
}

/* The new viewer goes to the head of the chain and gets WM_DRAWCLIPBOARD; returns the next viewer. */
EXPORT HWND SetClipboardViewer(HWND hwnd)
{
    HWND next = s_viewer;
    s_viewer = hwnd;
    send_message(hwnd, WM_DRAWCLIPBOARD, 0, 0);
    return next;
}

/* Removing the head makes next the head; otherwise the head gets WM_CHANGECBCHAIN to pass down the chain. */
EXPORT BOOL ChangeClipboardChain(HWND remove, HWND next)
{
    if (!remove)
        return 0;
    HWND head = s_viewer;
    if (head == remove)
    {
        s_viewer = next;
        return 1;
    }
    return !send_message(head, WM_CHANGECBCHAIN, remove, next);
}

/* ================= comctl32.dll ================= */

EXPORT BOOL SetWindowSubclass(HWND hwnd, SUBCLASSPROC proc, uintptr_t id, uintptr_t refData)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    if (w)
    {
        struct subclass *node = w->subclasses;
        while (node && !(node->proc == proc && node->id == id))
            node = node->next;
        if (node)
            node->refData = refData;
        else
        {
            node = calloc(1, sizeof(*node));
            node->proc = proc;
            node->id = id;
            node->refData = refData;
            node->next = w->subclasses;
            w->subclasses = node;
        }
    }
    pthread_mutex_unlock(&s_lock);
    return w != NULL;
}

/* The node is unlinked but kept: a procedure being run may still pass messages on through it. */
EXPORT BOOL RemoveWindowSubclass(HWND hwnd, SUBCLASSPROC proc, uintptr_t id)
{
    int removed = 0;
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    for (struct subclass **link = w ? &w->subclasses : NULL; link && *link; link = &(*link)->next)
        if ((*link)->proc == proc && (*link)->id == id)
        {
            *link = (*link)->next;
            removed = 1;
            break;
        }
    pthread_mutex_unlock(&s_lock);
    return removed;
}

EXPORT LRESULT DefSubclassProc(HWND hwnd, uint32_t msg, WPARAM wParam, LPARAM lParam)
{
    struct frame *f = t_frames;
    while (f && f->hwnd != hwnd)
        f = f->up;
    pthread_mutex_lock(&s_lock);
    struct subclass *next = f ? f->node->next : NULL;
    pthread_mutex_unlock(&s_lock);
    return call_subclass(hwnd, next, msg, wParam, lParam);
}

/* ================= kernel32.dll ================= */

/* A loaded file that dlopen can't load (a Windows DLL): its module handle. */
struct module
{
    struct module *next;
};

static struct module *s_modules;

EXPORT void *LoadLibraryW(const WCHAR *fileName)
{
    char path[to_utf8(fileName, NULL) + 1];
    to_utf8(fileName, path);
    void *handle = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    if (handle)
        return handle;
    if (access(path, R_OK) != 0)
    {
        errno = ERROR_MOD_NOT_FOUND;
        return NULL;
    }
    struct module *m = calloc(1, sizeof(*m));
    pthread_mutex_lock(&s_lock);
    m->next = s_modules;
    s_modules = m;
    pthread_mutex_unlock(&s_lock);
    return m;
}

EXPORT BOOL FreeLibrary(void *module)
{
    pthread_mutex_lock(&s_lock);
    struct module **link = &s_modules;
    while (*link && *link != module)
        link = &(*link)->next;
    struct module *m = *link;
    if (m)
        *link = m->next;
    pthread_mutex_unlock(&s_lock);
    if (m)
    {
        free(m);
        return 1;
    }
    return dlclose(module) == 0;
}

EXPORT void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}

typedef struct
{
    uint32_t dwOSVersionInfoSize;
    uint32_t dwMajorVersion;
    uint32_t dwMinorVersion;
    uint32_t dwBuildNumber;
    uint32_t dwPlatformId;
    WCHAR szCSDVersion[128];
    uint16_t wServicePackMajor;
    uint16_t wServicePackMinor;
    uint16_t wSuiteMask;
    uint8_t wProductType;
    uint8_t wReserved;
} OSVERSIONINFOEXW;

/* Windows 10 (build 19045), a workstation. */
EXPORT BOOL GetVersionExW(OSVERSIONINFOEXW *info)
{
    uint32_t size = info->dwOSVersionInfoSize;
    if (size != sizeof(OSVERSIONINFOEXW) && size != offsetof(OSVERSIONINFOEXW, wServicePackMajor))
    {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memset((char *)info + sizeof(uint32_t), 0, size - sizeof(uint32_t));
    info->dwMajorVersion = 10;
    info->dwMinorVersion = 0;
    info->dwBuildNumber = 19045;
    info->dwPlatformId = 2; /* VER_PLATFORM_WIN32_NT */
    if (size == sizeof(OSVERSIONINFOEXW))
    {
        info->wSuiteMask = 0x0100; /* VER_SUITE_SINGLEUSERTS */
        info->wProductType = 1;    /* VER_NT_WORKSTATION */
    }
    return 1;
}

/* ================= ole32.dll ================= */

/* No object is running here and no COM moniker can be bound under Mono: there is no table to give. */
EXPORT int32_t GetRunningObjectTable(uint32_t reserved, void **table)
{
    *table = NULL;
    return MK_E_UNAVAILABLE;
}

/* ================= shlwapi.dll ================= */

/* Case-insensitive, with runs of digits compared by their numeric value, as Explorer sorts names. */
EXPORT int StrCmpLogicalW(const WCHAR *a, const WCHAR *b)
{
    while (*a && *b)
    {
        if (*a >= '0' && *a <= '9' && *b >= '0' && *b <= '9')
        {
            while (*a == '0')
                a++;
            while (*b == '0')
                b++;
            const WCHAR *da = a, *db = b;
            while (*a >= '0' && *a <= '9')
                a++;
            while (*b >= '0' && *b <= '9')
                b++;
            if (a - da != b - db)
                return a - da < b - db ? -1 : 1;
            for (; da < a; da++, db++)
                if (*da != *db)
                    return *da < *db ? -1 : 1;
            continue;
        }
        if (wlower(*a) != wlower(*b))
            return wlower(*a) < wlower(*b) ? -1 : 1;
        a++;
        b++;
    }
    return *a ? 1 : (*b ? -1 : 0);
}

/* ================= the stand-in's own entries ================= */

/* Creates a window of the table (a top-level one when parent is 0) and returns its handle: hwnd when it is not 0
   (the handle of a host window that stands for this one), else a new one. */
EXPORT HWND winapi_stub_create_window(HWND hwnd, HWND parent, const WCHAR *className, const WCHAR *caption,
                                      int x, int y, int width, int height, int processId, BOOL enabled)
{
    struct window *w = calloc(1, sizeof(*w));
    w->parent = parent;
    w->className = wdup(className);
    w->caption = wdup(caption);
    w->rect.left = x;
    w->rect.top = y;
    w->rect.right = x + width;
    w->rect.bottom = y + height;
    w->pid = processId;
    w->enabled = enabled;
    pthread_mutex_lock(&s_lock);
    w->hwnd = hwnd ? hwnd : s_nextHandle;
    if (!hwnd)
        s_nextHandle += 2;
    if (s_count == s_capacity)
    {
        s_capacity = s_capacity ? 2 * s_capacity : 16;
        s_windows = realloc(s_windows, s_capacity * sizeof(*s_windows));
    }
    s_windows[s_count++] = w;
    pthread_mutex_unlock(&s_lock);
    return w->hwnd;
}

/* Destroys a window of the table and its children: each gets WM_DESTROY, then leaves the table. */
EXPORT BOOL winapi_stub_destroy_window(HWND hwnd)
{
    pthread_mutex_lock(&s_lock);
    HWND list[s_count + 1];
    int n = 0;
    if (find(hwnd))
    {
        list[n++] = hwnd;
        n = collect(hwnd, list, n);
    }
    pthread_mutex_unlock(&s_lock);
    for (int i = 0; i < n; i++)
        send_message(list[i], WM_DESTROY, 0, 0);
    pthread_mutex_lock(&s_lock);
    for (int i = 0; i < n; i++)
    {
        int k = index_of(list[i]);
        if (k < 0)
            continue;
        struct window *w = s_windows[k];
        memmove(s_windows + k, s_windows + k + 1, (s_count - k - 1) * sizeof(*s_windows));
        s_count--;
        remove_listener(w->hwnd);
        if (s_focus == w->hwnd)
            s_focus = 0;
        if (s_foreground == w->hwnd)
            s_foreground = 0;
        free(w->className);
        free(w->caption);
        free(w); /* its subclass nodes stay allocated, as a running procedure may still use them */
    }
    pthread_mutex_unlock(&s_lock);
    return n > 0;
}

EXPORT BOOL winapi_stub_set_enabled(HWND hwnd, BOOL enabled)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    if (w)
        w->enabled = enabled;
    pthread_mutex_unlock(&s_lock);
    return w != NULL;
}

EXPORT BOOL winapi_stub_set_caption(HWND hwnd, const WCHAR *caption)
{
    pthread_mutex_lock(&s_lock);
    struct window *w = find(hwnd);
    if (w)
    {
        free(w->caption);
        w->caption = wdup(caption);
    }
    pthread_mutex_unlock(&s_lock);
    return w != NULL;
}

/* Moves the keyboard focus: the window losing it gets WM_KILLFOCUS, the one getting it WM_SETFOCUS;
   the top-level window of the one getting it becomes the foreground window. */
EXPORT BOOL winapi_stub_set_focus(HWND hwnd)
{
    if (hwnd && !is_window(hwnd))
        return 0;
    HWND old = s_focus;
    s_focus = hwnd;
    pthread_mutex_lock(&s_lock);
    HWND top = hwnd;
    for (struct window *w = find(top); w && w->parent; w = find(top))
        top = w->parent;
    pthread_mutex_unlock(&s_lock);
    if (top)
        s_foreground = top;
    if (old && old != hwnd)
        send_message(old, WM_KILLFOCUS, hwnd, 0);
    if (hwnd && old != hwnd)
        send_message(hwnd, WM_SETFOCUS, old, 0);
    return 1;
}

/* The clipboard changed: WM_CLIPBOARDUPDATE to each format listener, WM_DRAWCLIPBOARD to the head of the
   viewer chain (each viewer passes it on to the next). */
EXPORT void winapi_stub_clipboard_changed(void)
{
    pthread_mutex_lock(&s_lock);
    int n = s_listenerCount;
    HWND listeners[n + 1];
    memcpy(listeners, s_listeners, n * sizeof(HWND));
    pthread_mutex_unlock(&s_lock);
    for (int i = 0; i < n; i++)
        send_message(listeners[i], WM_CLIPBOARDUPDATE, 0, 0);
    if (s_viewer)
        send_message(s_viewer, WM_DRAWCLIPBOARD, 0, 0);
}

/* Makes AddClipboardFormatListener fail (0) or work again (1). */
EXPORT void winapi_stub_set_format_listeners(BOOL available)
{
    s_listenersUnavailable = !available;
}

/* Registers the host's procedure for the windows that are not in the table. */
EXPORT void winapi_stub_set_delivery(DELIVERPROC deliver)
{
    s_deliver = deliver;
}
