/* Stand-in for the user32.dll calls the program makes (build: gcc -shared -fPIC -o libuser32.so
 * user32.c). Hotkeys are registered in a table, one combination per id, and a combination can
 * be registered only once, as on Windows; no key press is ever delivered. The foreground window
 * is the client window that has the X input focus, read through libX11 (loaded at run time, on
 * the display named by DISPLAY); with no display it is the one last brought to the front through
 * this library. */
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

void *GetForegroundWindow(void)
{
    static int loaded;
    static void *display;
    static int (*get_input_focus)(void *, xwindow *, int *);
    static int (*query_tree)(void *, xwindow, xwindow *, xwindow *, xwindow **, unsigned *);
    static int (*x_free)(void *);
    if (!loaded) {
        loaded = 1;
        void *x11 = dlopen("libX11.so.6", RTLD_NOW);
        void *(*open_display)(const char *) = x11 ? dlsym(x11, "XOpenDisplay") : 0;
        get_input_focus = x11 ? dlsym(x11, "XGetInputFocus") : 0;
        query_tree = x11 ? dlsym(x11, "XQueryTree") : 0;
        x_free = x11 ? dlsym(x11, "XFree") : 0;
        display = open_display && get_input_focus && query_tree && x_free ? open_display(0) : 0;
    }
    if (!display) return foreground;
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

void *SetForegroundWindow(void *window)
{
    foreground = window;
    return (void *)(intptr_t)1;
}

int BringWindowToTop(void *window)
{
    foreground = window;
    return 1;
}
