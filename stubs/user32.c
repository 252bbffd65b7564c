/* Stand-in for the user32.dll calls the program makes (build: gcc -shared -fPIC -o libuser32.so
 * user32.c). Hotkeys are registered in a table, one combination per id, and a combination can
 * be registered only once, as on Windows; no key press is ever delivered. The foreground window
 * is the client window that has the X input focus, read through libX11 (loaded at run time, on
 * the display named by DISPLAY); SetForegroundWindow and BringWindowToTop ask the window manager to
 * raise and focus a window. With no display the foreground window is the one last brought to the
 * front through this library. */
#include <dlfcn.h>
#include <stdint.h>

#define MAX_HOTKEYS 64

struct hotkey { void *window; int id; unsigned modifiers; unsigned key; int used; };

static struct hotkey hotkeys[MAX_HOTKEYS];
static void *foreground;

int RegisterHotKey(void *window, int id, unsigned modifiers, unsigned key)
{
    int free_slot = -1;
    for (int i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (free_slot < 0) free_slot = i;
        } else if ((hotkeys[i].window == window && hotkeys[i].id == id)
                   || (hotkeys[i].modifiers == modifiers && hotkeys[i].key == key)) {
            return 0;
        }
    }
    if (free_slot < 0) return 0;
    hotkeys[free_slot] = (struct hotkey){ window, id, modifiers, key, 1 };
    return 1;
}

int UnregisterHotKey(void *window, int id)
{
    for (int i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].window == window && hotkeys[i].id == id) {
            hotkeys[i].used = 0;
            return 1;
        }
    }
    return 0;
}

typedef unsigned long xwindow;

/* A ClientMessage event as libX11 lays it out, padded to the size of an XEvent. */
struct client_message {
    int type; unsigned long serial; int send_event; void *display; xwindow window;
    unsigned long message_type; int format; long data[5]; long pad[12];
};

static void *display;
static int (*get_input_focus)(void *, xwindow *, int *);
static int (*query_tree)(void *, xwindow, xwindow *, xwindow *, xwindow **, unsigned *);
static int (*x_free)(void *);
static unsigned long (*intern_atom)(void *, const char *, int);
static int (*send_event)(void *, xwindow, int, long, struct client_message *);
static int (*x_flush)(void *);

/* Opens the display once; 0 when there is none. */
static void *open_x11(void)
{
    static int loaded;
    if (!loaded) {
        loaded = 1;
        void *x11 = dlopen("libX11.so.6", RTLD_NOW);
        void *(*open_display)(const char *) = x11 ? dlsym(x11, "XOpenDisplay") : 0;
        get_input_focus = x11 ? dlsym(x11, "XGetInputFocus") : 0;
        query_tree = x11 ? dlsym(x11, "XQueryTree") : 0;
        x_free = x11 ? dlsym(x11, "XFree") : 0;
        intern_atom = x11 ? dlsym(x11, "XInternAtom") : 0;
        send_event = x11 ? dlsym(x11, "XSendEvent") : 0;
        x_flush = x11 ? dlsym(x11, "XFlush") : 0;
        display = open_display && get_input_focus && query_tree && x_free && intern_atom && send_event && x_flush
            ? open_display(0) : 0;
    }
    return display;
}

void *GetForegroundWindow(void)
{
    if (!open_x11()) return foreground;
    xwindow focus = 0, root, parent, *children = 0;
    unsigned count = 0;
    int revert;
    get_input_focus(display, &focus, &revert);
    /* 0 is None and 1 PointerRoot: no window has the focus. */
    if (focus <= 1) return 0;
    /* The window manager focuses the frame around a client window, the frame's only child. */
    if (query_tree(display, focus, &root, &parent, &children, &count) && count == 1) focus = children[0];
    if (children) x_free(children);
    return (void *)focus;
}

/* Asks the window manager to raise and focus the frame around the window (EWMH
 * _NET_ACTIVE_WINDOW, from a pager-like source so that it is honoured). */
static void activate(void *window)
{
    foreground = window;
    xwindow root, parent, *children = 0;
    unsigned count = 0;
    if (!open_x11() || !query_tree(display, (xwindow)window, &root, &parent, &children, &count)) return;
    if (children) x_free(children);
    struct client_message message = { .type = 33 /* ClientMessage */, .send_event = 1, .display = display,
                                      .window = parent, .message_type = intern_atom(display, "_NET_ACTIVE_WINDOW", 0),
                                      .format = 32, .data = { 2 } };
    /* SubstructureRedirectMask | SubstructureNotifyMask */
    send_event(display, root, 0, (1L << 20) | (1L << 19), &message);
    x_flush(display);
}

void *SetForegroundWindow(void *window)
{
    activate(window);
    return (void *)(intptr_t)1;
}

int BringWindowToTop(void *window)
{
    activate(window);
    return 1;
}
