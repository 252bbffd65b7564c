/* Stand-in for the user32.dll calls the program makes (build: gcc -shared -fPIC -o libuser32.so
 * user32.c). Hotkeys are registered in a table, one combination per id, and a combination can
 * be registered only once, as on Windows; no key press is ever delivered. The foreground window
 * is the one last brought to the front through this library. */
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

void *GetForegroundWindow(void)
{
    return foreground;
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
