/*
 * Replacement for the Windows functions that the project calls in kernel32.dll and user32.dll,
 * so that it runs under Mono on Linux (each assembly's config file maps both DLLs to this
 * library). Only the called functions:
 *  - OpenFileMapping / MapViewOfFile / UnmapViewOfFile / CloseHandle: a named mapping is the file
 *    /dev/shm/<name>, open until its handle is closed; a view of it is mapped shared until unmapped.
 *  - PostMessage / SendMessage: a window message is an X11 ClientMessage of the atom
 *    "_SWF_PostMessageAtom" (format 32, l = {hWnd, msg, wParam, lParam, replyWindow}); Mono's
 *    Windows Forms delivers exactly this to the control's WndProc. SendMessage waits about 1 s
 *    for a ClientMessage "_STUB_SendMessageReply" whose l[0] is the result. WM_COPYDATA first
 *    copies the data bytes into the property "_STUB_COPYDATA" of the target window.
 *  - FindWindow: the X window whose WM_CLASS class and WM_NAME match.
 *  - RegisterHotKey / UnregisterHotKey: a key grab on the root window; a thread posts WM_HOTKEY.
 */
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define FILE_MAP_WRITE 0x0002
#define WM_COPYDATA 0x004A
#define WM_HOTKEY 0x0312
#define MOD_ALT 0x0001
#define MOD_CONTROL 0x0002
#define MOD_SHIFT 0x0004

/* ---------------------------------------------------------------- shared memory */

/* A mapping handle is the open file, until CloseHandle. */
struct mapping {
    int fd, write;
};

/* A view is a mapping of the file of its own, until UnmapViewOfFile. */
struct view {
    char *addr;
    size_t size;
    struct view *next;
};

static struct view *views;
static pthread_mutex_t view_lock = PTHREAD_MUTEX_INITIALIZER;

void *OpenFileMapping(unsigned int access, int inherit, const char *name)
{
    char path[512];
    struct stat st;
    struct mapping *m;
    int write = (access & FILE_MAP_WRITE) != 0;
    int fd;

    (void)inherit;
    snprintf(path, sizeof path, "/dev/shm/%s", name);
    fd = open(path, write ? O_RDWR : O_RDONLY);
    if (fd < 0)
        return NULL;
    if (fstat(fd, &st) != 0 || st.st_size == 0 || (m = malloc(sizeof *m)) == NULL) {
        close(fd);
        return NULL;
    }
    m->fd = fd;
    m->write = write;
    return m;
}

/* Maps from the offset to the end of the file where bytes is 0. */
void *MapViewOfFile(void *handle, unsigned int access, unsigned int offsetHigh, unsigned int offsetLow, unsigned int bytes)
{
    struct mapping *m = handle;
    struct stat st;
    struct view *v;
    off_t offset = (off_t)(((uint64_t)offsetHigh << 32) | offsetLow);
    char *addr;

    (void)access;
    if (m == NULL || fstat(m->fd, &st) != 0 || offset >= st.st_size || (v = malloc(sizeof *v)) == NULL)
        return NULL;
    v->size = bytes ? bytes : (size_t)(st.st_size - offset);
    addr = mmap(NULL, v->size, m->write ? PROT_READ | PROT_WRITE : PROT_READ, MAP_SHARED, m->fd, offset);
    if (addr == MAP_FAILED) {
        free(v);
        return NULL;
    }
    v->addr = addr;
    pthread_mutex_lock(&view_lock);
    v->next = views;
    views = v;
    pthread_mutex_unlock(&view_lock);
    return addr;
}

int UnmapViewOfFile(void *addr)
{
    struct view *v, **link;

    pthread_mutex_lock(&view_lock);
    for (link = &views; (v = *link) != NULL; link = &v->next) {
        if (v->addr == addr) {
            *link = v->next;
            break;
        }
    }
    pthread_mutex_unlock(&view_lock);
    if (v == NULL)
        return 0;
    munmap(v->addr, v->size);
    free(v);
    return 1;
}

int CloseHandle(void *handle)
{
    struct mapping *m = handle;

    if (m == NULL)
        return 0;
    close(m->fd);
    free(m);
    return 1;
}

/* ---------------------------------------------------------------- X11 */

static XErrorHandler previous_handler;
static pthread_once_t handler_once = PTHREAD_ONCE_INIT;
static __thread Display *call_display;
static __thread int call_error;
static Display *hotkey_display;
static int hotkey_error;

/* Errors on this library's own connections (a window that is gone) are noted, not fatal;
   all others go to the handler that was set before (Mono's). */
static int error_handler(Display *d, XErrorEvent *e)
{
    if (d == call_display)
        call_error = e->error_code;
    else if (d == hotkey_display)
        hotkey_error = e->error_code;
    else if (previous_handler != NULL)
        return previous_handler(d, e);
    return 0;
}

static void install_handler(void)
{
    previous_handler = XSetErrorHandler(error_handler);
}

static Display *open_display(void)
{
    pthread_once(&handler_once, install_handler);
    call_display = XOpenDisplay(NULL);
    call_error = 0;
    return call_display;
}

static void close_display(void)
{
    XCloseDisplay(call_display);
    call_display = NULL;
}

static int post(Display *d, long hWnd, long msg, long wParam, long lParam, Window reply)
{
    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = hWnd;
    ev.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = hWnd;
    ev.xclient.data.l[1] = msg;
    ev.xclient.data.l[2] = wParam;
    ev.xclient.data.l[3] = lParam;
    ev.xclient.data.l[4] = reply;
    XSendEvent(d, hWnd, False, NoEventMask, &ev);
    XSync(d, False);
    return 1;
}

int PostMessage(long hWnd, unsigned int msg, long wParam, long lParam)
{
    int ok;
    if (open_display() == NULL)
        return 0;
    post(call_display, hWnd, msg, wParam, lParam, 0);
    ok = call_error == 0;
    close_display();
    return ok;
}

struct copydata {
    uintptr_t dwData;
    uint32_t cbData;
    void *lpData;
};

long SendMessage(long hWnd, unsigned int msg, long wParam, long lParam)
{
    Display *d;
    Window reply;
    Atom reply_atom;
    long result = 0;
    int waited, answered = 0;

    if ((d = open_display()) == NULL)
        return 0;
    reply = XCreateSimpleWindow(d, DefaultRootWindow(d), 0, 0, 1, 1, 0, 0, 0);
    reply_atom = XInternAtom(d, "_STUB_SendMessageReply", False);
    if (msg == WM_COPYDATA && lParam != 0) {
        struct copydata *cds = (struct copydata *)lParam;
        XChangeProperty(d, hWnd, XInternAtom(d, "_STUB_COPYDATA", False), XA_STRING, 8, PropModeReplace,
                        cds->lpData, cds->cbData);
    }
    post(d, hWnd, msg, wParam, lParam, reply);
    for (waited = 0; call_error == 0 && !answered && waited < 1000; waited += 2) {
        XEvent ev;
        while (!answered && XPending(d)) {
            XNextEvent(d, &ev);
            if (ev.type == ClientMessage && ev.xclient.message_type == reply_atom) {
                result = ev.xclient.data.l[0];
                answered = 1;
            }
        }
        if (!answered)
            usleep(2000);
    }
    XDestroyWindow(d, reply);
    close_display();
    return result;
}

static Window find_window(Display *d, Window w, const char *cls, const char *title)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int n, i;
    XClassHint hint = { NULL, NULL };
    char *name = NULL;
    int match = 1;

    if (cls != NULL) {
        match = XGetClassHint(d, w, &hint) && hint.res_class != NULL && strcmp(hint.res_class, cls) == 0;
        if (hint.res_name != NULL)
            XFree(hint.res_name);
        if (hint.res_class != NULL)
            XFree(hint.res_class);
    }
    if (match && title != NULL) {
        match = XFetchName(d, w, &name) && name != NULL && strcmp(name, title) == 0;
        if (name != NULL)
            XFree(name);
    }
    if (match && (cls != NULL || title != NULL))
        return w;
    if (!XQueryTree(d, w, &root, &parent, &children, &n))
        return 0;
    for (i = 0; i < n && found == 0; i++)
        found = find_window(d, children[i], cls, title);
    if (children != NULL)
        XFree(children);
    return found;
}

long FindWindow(const char *cls, const char *title)
{
    Window found;
    if (open_display() == NULL)
        return 0;
    found = find_window(call_display, DefaultRootWindow(call_display), cls, title);
    close_display();
    return found;
}

/* ---------------------------------------------------------------- hotkeys */

struct hotkey {
    long hWnd;
    int id;
    unsigned int mods, vk;
    KeyCode code;
    struct hotkey *next;
};

static struct hotkey *hotkeys;
static pthread_mutex_t hotkey_lock = PTHREAD_MUTEX_INITIALIZER;
/* NumLock and CapsLock must not stop a hotkey */
static const unsigned int lock_variants[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static unsigned int x_modifiers(unsigned int mods)
{
    return ((mods & MOD_ALT) ? Mod1Mask : 0) | ((mods & MOD_CONTROL) ? ControlMask : 0) |
           ((mods & MOD_SHIFT) ? ShiftMask : 0);
}

static KeySym keysym_from_vk(unsigned int vk)
{
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x87)
        return XK_F1 + (vk - 0x70);
    return NoSymbol;
}

static void grab(struct hotkey *h, int on)
{
    unsigned int i;
    Window root = DefaultRootWindow(hotkey_display);
    for (i = 0; i < sizeof lock_variants / sizeof lock_variants[0]; i++) {
        if (on)
            XGrabKey(hotkey_display, h->code, h->mods | lock_variants[i], root, False, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(hotkey_display, h->code, h->mods | lock_variants[i], root);
    }
    XSync(hotkey_display, False);
}

static void *hotkey_thread(void *unused)
{
    (void)unused;
    for (;;) {
        pthread_mutex_lock(&hotkey_lock);
        while (XPending(hotkey_display)) {
            XEvent ev;
            struct hotkey *h;
            XNextEvent(hotkey_display, &ev);
            if (ev.type != KeyPress)
                continue;
            for (h = hotkeys; h != NULL; h = h->next) {
                if (h->code == ev.xkey.keycode && h->mods == (ev.xkey.state & (Mod1Mask | ControlMask | ShiftMask)))
                    post(hotkey_display, h->hWnd, WM_HOTKEY, h->id, (long)((h->vk << 16) | h->mods), 0);
            }
        }
        pthread_mutex_unlock(&hotkey_lock);
        usleep(20000);
    }
    return NULL;
}

int RegisterHotKey(long hWnd, int id, unsigned int mods, unsigned int vk)
{
    struct hotkey *h, key;
    int ok = 0;

    pthread_once(&handler_once, install_handler);
    pthread_mutex_lock(&hotkey_lock);
    if (hotkey_display == NULL && (hotkey_display = XOpenDisplay(NULL)) != NULL) {
        pthread_t thread;
        pthread_create(&thread, NULL, hotkey_thread, NULL);
        pthread_detach(thread);
    }
    if (hotkey_display != NULL && keysym_from_vk(vk) != NoSymbol) {
        key.hWnd = hWnd;
        key.id = id;
        key.vk = vk;
        key.mods = x_modifiers(mods);
        key.code = XKeysymToKeycode(hotkey_display, keysym_from_vk(vk));
        ok = key.code != 0;
        /* a key this process has taken already is refused, as by another program */
        for (h = hotkeys; h != NULL; h = h->next)
            if (h->code == key.code && h->mods == key.mods)
                ok = 0;
        if (ok) {
            hotkey_error = 0;
            grab(&key, 1);
            if (hotkey_error != 0) {
                grab(&key, 0);
                ok = 0;
            }
        }
        if (ok && (h = malloc(sizeof *h)) != NULL) {
            *h = key;
            h->next = hotkeys;
            hotkeys = h;
        }
    }
    pthread_mutex_unlock(&hotkey_lock);
    return ok;
}

int UnregisterHotKey(long hWnd, int id)
{
    struct hotkey *h, **link;
    int ok = 0;

    pthread_mutex_lock(&hotkey_lock);
    for (link = &hotkeys; (h = *link) != NULL;) {
        if (h->hWnd == hWnd && h->id == id) {
            *link = h->next;
            grab(h, 0);
            free(h);
            ok = 1;
        } else {
            link = &h->next;
        }
    }
    pthread_mutex_unlock(&hotkey_lock);
    return ok;
}
