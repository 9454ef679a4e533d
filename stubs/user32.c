/*
 * Stand-in for Windows' user32.dll and kernel32.dll, for running ShortcutKeys under Mono on Linux.
 * It is not Windows: it has no system-wide keyboard hook. It holds the hook procedure that
 * KeyboardHook installs and hands it key events that come as text on standard input, one a line,
 * "down VK" or "up VK" (VK: the virtual-key code in decimal), printing the line followed by
 * "blocked" when the hook swallowed the event or "passed" when it handed it on.
 * Only the members the program calls are here. Build: gcc -shared -fPIC -o libuser32.so user32.c -lpthread
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>

#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101

typedef intptr_t (*HookProc)(int nCode, intptr_t wParam, void *lParam);

typedef struct
{
    uint32_t vkCode;
    uint32_t scanCode;
    uint32_t flags;
    uint32_t time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

static HookProc hookProc;
static pthread_t reader;
static int readerStarted;

/* Hands one key event to the hook as Windows does and returns the hook's result. */
intptr_t KeyEvent(int down, uint32_t vk)
{
    KBDLLHOOKSTRUCT info = { vk, 0, 0, 0, 0 };
    return hookProc(0, down ? WM_KEYDOWN : WM_KEYUP, &info);
}

static void *ReadKeys(void *unused)
{
    char line[64], word[8];
    unsigned int vk;
    while (fgets(line, sizeof line, stdin))
    {
        if (sscanf(line, "%7s %u", word, &vk) != 2 || (word[0] != 'd' && word[0] != 'u'))
            continue;
        intptr_t result = KeyEvent(word[0] == 'd', vk);
        printf("%s %u %s\n", word, vk, result ? "blocked" : "passed");
        fflush(stdout);
    }
    return NULL;
}

void *SetWindowsHookEx(int idHook, HookProc lpfn, void *hmod, uint32_t dwThreadId)
{
    hookProc = lpfn;
    if (!readerStarted)
        readerStarted = pthread_create(&reader, NULL, ReadKeys, NULL) == 0;
    return (void *)&hookProc;
}

intptr_t CallNextHookEx(void *hhk, int nCode, intptr_t wParam, void *lParam)
{
    return 0;
}

void *GetModuleHandle(const char *lpModuleName)
{
    return (void *)&hookProc;
}
