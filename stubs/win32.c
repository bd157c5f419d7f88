/* Stand-in for Windows (user32.dll, kernel32.dll, winmm.dll), not Windows: one window whose
   messages come from standard input, a line a frame: its milliseconds, then the virtual-key codes
   held. At the end of input the window gets WM_CLOSE, as when a user closes it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef __i386__
#define CALLBACK __attribute__((stdcall))
#else
#define CALLBACK
#endif

typedef long (CALLBACK *WNDPROC)(void *hwnd, unsigned msg, unsigned wParam, long lParam);
typedef struct { void *hwnd; unsigned message, wParam; long lParam, time, x, y; } MSG;

static WNDPROC proc;       /* the registered class's window procedure */
static char window;        /* the window's and the module's handle point here */
static unsigned now;       /* milliseconds of input read so far */
static char held[256];     /* keys held in the current frame */
static int quit, code;     /* PostQuitMessage called, and its exit code */

void *GetModuleHandleA(const char *name) { return &window; }
unsigned short RegisterClassExA(const void *wc) { proc = *(WNDPROC *)((const char *)wc + 8); return 1; }
int ShowWindow(void *hwnd, int show) { return 0; }
int UpdateWindow(void *hwnd) { return 1; }
int TranslateMessage(const MSG *msg) { return 0; }
long DispatchMessageA(const MSG *msg) { return proc(msg->hwnd, msg->message, msg->wParam, msg->lParam); }
unsigned timeGetTime(void) { return now; }
short GetAsyncKeyState(int key) { return key >= 0 && key < 256 && held[key] ? (short)0x8000 : 0; }

void *CreateWindowExA(unsigned ex, const char *cls, const char *title, unsigned style, int x, int y, int w,
                      int h, void *parent, void *menu, void *instance, void *param) { return &window; }

int UnregisterClassA(const char *name, void *instance)
{
    printf("UnregisterClassA %s\n", name);
    return 1;
}

void PostQuitMessage(int exitCode)
{
    printf("PostQuitMessage %d\n", exitCode);
    quit = 1;
    code = exitCode;
}

/* DestroyWindow's answer to WM_CLOSE: WM_DESTROY to the window procedure. */
long DefWindowProcA(void *hwnd, unsigned msg, unsigned wParam, long lParam)
{
    if (msg == 0x10) { /* WM_CLOSE */
        printf("DestroyWindow\n");
        proc(hwnd, 2, 0, 0); /* WM_DESTROY */
    }
    return 0;
}

int MessageBoxA(void *hwnd, const char *text, const char *caption, unsigned type)
{
    printf("MessageBoxA %s: %s\n", caption, text);
    fflush(stdout);
    return 1; /* IDOK */
}

/* No message while an input line is left: the line is read as the next frame's time and keys. */
int PeekMessageA(MSG *msg, void *hwnd, unsigned first, unsigned last, unsigned remove)
{
    char line[256], *p, *end;
    memset(msg, 0, sizeof *msg);
    msg->hwnd = &window;
    if (quit) {
        msg->message = 0x12; /* WM_QUIT */
        msg->wParam = code;
        return 1;
    }
    if (!fgets(line, sizeof line, stdin)) {
        msg->message = 0x10; /* WM_CLOSE */
        return 1;
    }
    memset(held, 0, sizeof held);
    now += strtoul(line, &p, 10);
    for (long key = strtol(p, &end, 10); end != p; key = strtol(p = end, &end, 10))
        if (key >= 0 && key < 256)
            held[key] = 1;
    return 0;
}
