/*
 * Stand-in for the part of Windows' user32.dll that frmClock calls in preview mode (/p).
 * Windows, which hands the screen saver its preview window, can't be had here, so these
 * calls are answered with Xlib on the X server that Mono's Windows Forms draws on: a window
 * handle is an X window id, as Mono's X11 driver gives it.
 * Built as libuser32.so and libUser32.so, the names Mono gives [DllImport("user32.dll")]
 * and [DllImport("User32")].
 */
#include <X11/Xlib.h>

typedef struct { int left, top, right, bottom; } RECT;

static Display *display;

static Display *x_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

static int x_failed;

static int x_error(Display *d, XErrorEvent *e)
{
    (void)d; (void)e;
    x_failed = 1;
    return 0;
}

/* Window styles are kept here only: GetWindowLong returns what SetWindowLong set. */
#define MAX_LONGS 64
static struct { Window window; int index; int value; } longs[MAX_LONGS];
static int long_count;

static int *window_long(Window window, int index)
{
    for (int i = 0; i < long_count; i++)
        if (longs[i].window == window && longs[i].index == index)
            return &longs[i].value;
    if (long_count == MAX_LONGS)
        return 0;
    longs[long_count].window = window;
    longs[long_count].index = index;
    longs[long_count].value = 0;
    return &longs[long_count++].value;
}

int GetWindowLong(Window window, int index)
{
    int *value = window_long(window, index);
    return value ? *value : 0;
}

int SetWindowLong(Window window, int index, int new_value)
{
    int *value = window_long(window, index);
    if (!value)
        return 0;
    int old_value = *value;
    *value = new_value;
    return old_value;
}

/* The client rectangle of a window: left and top 0, and the window's size. */
int GetClientRect(Window window, RECT *rect)
{
    Display *d = x_display();
    Window root;
    int x, y;
    unsigned int width, height, border, depth;
    if (!d)
        return 0;
    x_failed = 0;
    int (*old_handler)(Display *, XErrorEvent *) = XSetErrorHandler(x_error);
    Status ok = XGetGeometry(d, window, &root, &x, &y, &width, &height, &border, &depth);
    XSync(d, False);
    XSetErrorHandler(old_handler);
    if (!ok || x_failed)
        return 0;
    rect->left = 0;
    rect->top = 0;
    rect->right = (int)width;
    rect->bottom = (int)height;
    return 1;
}

/* Mono's control handle is its client window; the form's outer window, its X parent, is
 * moved into the new parent at 0,0. Returns the outer window's old parent, or 0 on failure. */
int SetParent(Window child, Window new_parent)
{
    Display *d = x_display();
    Window root, outer, old_parent, *children;
    unsigned int count;
    if (!d)
        return 0;
    x_failed = 0;
    int (*old_handler)(Display *, XErrorEvent *) = XSetErrorHandler(x_error);
    Status ok = XQueryTree(d, child, &root, &outer, &children, &count);
    if (ok) {
        if (children)
            XFree(children);
        ok = XQueryTree(d, outer, &root, &old_parent, &children, &count);
    }
    if (ok) {
        if (children)
            XFree(children);
        XReparentWindow(d, outer, new_parent, 0, 0);
    }
    XSync(d, False);
    XSetErrorHandler(old_handler);
    return ok && !x_failed ? (int)old_parent : 0;
}
