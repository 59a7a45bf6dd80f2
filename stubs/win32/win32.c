/*
 * Stand-in for the Windows API (kernel32, user32, ...) on Linux: what the project's programs reach through
 * DllImport when they run here. One shared library, built by the build with gcc (win32.targets), copied
 * beside each program under every spelling the DllImports use. It exports exactly the entry points that
 * a job reaches and does the plain thing each one stands for. UTF-16 text is uint16_t*, DWORD uint32_t.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef uint16_t WCHAR;

/* ---- kernel32 WideCharToMultiByte (reached by HChar.IsInSystemACP: SqlCatPP with
 * SqlCatPP.CheckInputForANSI=1) ----
 * UTF-16 to a single-byte code page, as Windows does it. The system ANSI code page (CP_ACP = 0) of
 * this stand-in is Windows-1252, the ACP of an English Windows system (SqlCatPP's AnsiCodePage takes
 * the same one for its ANSI input and output); code page 1252 may also be named. A character that the
 * code page lacks becomes the default character (*lpDefaultChar, else '?') and sets
 * *lpUsedDefaultChar; there is no best-fit table (callers pass WC_NO_BEST_FIT_CHARS). cchWideChar -1
 * converts up to and including the terminating 0; cbMultiByte 0 returns the size needed. A failure
 * returns 0 with errno set to the Win32 error code (ERROR_INVALID_PARAMETER 87,
 * ERROR_INSUFFICIENT_BUFFER 122), which .NET reads as the last error. */
#include <errno.h>

static int win32_cp1252_byte(WCHAR c)
{
    /* Bytes 0x80..0x9F of Windows-1252; the five unassigned ones map to the same C1 code points. */
    static const WCHAR c1[32] = {
        0x20AC, 0x0081, 0x201A, 0x0192, 0x201E, 0x2026, 0x2020, 0x2021,
        0x02C6, 0x2030, 0x0160, 0x2039, 0x0152, 0x008D, 0x017D, 0x008F,
        0x0090, 0x2018, 0x2019, 0x201C, 0x201D, 0x2022, 0x2013, 0x2014,
        0x02DC, 0x2122, 0x0161, 0x203A, 0x0153, 0x009D, 0x017E, 0x0178 };
    if (c < 0x80 || (c >= 0xA0 && c <= 0xFF)) return c;
    for (int i = 0; i < 32; i++) if (c1[i] == c) return 0x80 + i;
    return -1;
}

__attribute__((visibility("default")))
int WideCharToMultiByte(uint32_t CodePage, DWORD dwFlags, const WCHAR *lpWideCharStr, int cchWideChar,
                        char *lpMultiByteStr, int cbMultiByte, const char *lpDefaultChar,
                        BOOL *lpUsedDefaultChar)
{
    (void)dwFlags;
    if ((CodePage != 0 && CodePage != 1252) || lpWideCharStr == NULL || cchWideChar == 0 || cchWideChar < -1 ||
        cbMultiByte < 0 || (cbMultiByte > 0 && lpMultiByteStr == NULL)) { errno = 87; return 0; }
    int count = cchWideChar;
    if (count == -1) { count = 0; while (lpWideCharStr[count] != 0) count++; count++; }
    char defaultChar = lpDefaultChar != NULL ? lpDefaultChar[0] : '?';
    BOOL usedDefault = 0;
    for (int i = 0; i < count; i++)
    {
        int b = win32_cp1252_byte(lpWideCharStr[i]);
        if (b < 0) { b = (unsigned char)defaultChar; usedDefault = 1; }
        if (cbMultiByte > 0)
        {
            if (i >= cbMultiByte) { errno = 122; return 0; }
            lpMultiByteStr[i] = (char)b;
        }
    }
    if (lpUsedDefaultChar != NULL) *lpUsedDefaultChar = usedDefault;
    return count;
}

/* ---- kernel32 GetStdHandle, GetConsoleScreenBufferInfo, Beep and user32 CharToOemBuff, OemToCharBuff
 * (reached by CommonHelpers.2's HConsole and HBeeper: ConsoleCalculator) ----
 * A standard handle is the file descriptor itself (STD_INPUT_HANDLE -10 -> 0, STD_OUTPUT_HANDLE -11 -> 1,
 * STD_ERROR_HANDLE -12 -> 2). GetConsoleScreenBufferInfo answers from the terminal behind that descriptor
 * (its size through TIOCGWINSZ; the buffer is the window, as a terminal has no scroll-back buffer of its
 * own; the cursor position is not queried, it reads 0,0); a descriptor that is no terminal fails with
 * ERROR_INVALID_HANDLE (6), as Windows does for a redirected handle. Beep rings the terminal bell on
 * standard output when that is a terminal and then waits the duration, as the Windows call blocks for it;
 * a frequency outside 37..32767 Hz fails with ERROR_INVALID_PARAMETER (87). The OEM code page of this
 * stand-in is 437 (that of an English Windows system): CharToOemBuff maps each UTF-16 character to its
 * CP437 byte, the 0x01..0x1F and 0x7F glyphs included (as Windows' best fit does), else to '?';
 * OemToCharBuff maps bytes back to those glyph characters (as with MB_USEGLYPHCHARS). */
#include <sys/ioctl.h>
#include <time.h>

typedef struct { int16_t X, Y; } WIN32_COORD;
typedef struct { int16_t Left, Top, Right, Bottom; } WIN32_SMALL_RECT;
typedef struct {
    WIN32_COORD dwSize;
    WIN32_COORD dwCursorPosition;
    uint16_t wAttributes;
    WIN32_SMALL_RECT srWindow;
    WIN32_COORD dwMaximumWindowSize;
} WIN32_CONSOLE_SCREEN_BUFFER_INFO;

__attribute__((visibility("default")))
intptr_t GetStdHandle(DWORD nStdHandle)
{
    switch ((int32_t)nStdHandle)
    {
        case -10: return 0;
        case -11: return 1;
        case -12: return 2;
        default: errno = 6; return -1;  /* INVALID_HANDLE_VALUE */
    }
}

__attribute__((visibility("default")))
BOOL GetConsoleScreenBufferInfo(intptr_t hConsoleOutput, WIN32_CONSOLE_SCREEN_BUFFER_INFO *lpInfo)
{
    struct winsize ws;
    if (hConsoleOutput < 0 || hConsoleOutput > 2 || lpInfo == NULL || !isatty((int)hConsoleOutput) ||
        ioctl((int)hConsoleOutput, TIOCGWINSZ, &ws) != 0) { errno = 6; return 0; }
    memset(lpInfo, 0, sizeof *lpInfo);
    lpInfo->dwSize.X = lpInfo->dwMaximumWindowSize.X = (int16_t)ws.ws_col;
    lpInfo->dwSize.Y = lpInfo->dwMaximumWindowSize.Y = (int16_t)ws.ws_row;
    lpInfo->wAttributes = 0x07;  /* grey on black, the console default */
    lpInfo->srWindow.Right = (int16_t)(ws.ws_col - 1);
    lpInfo->srWindow.Bottom = (int16_t)(ws.ws_row - 1);
    return 1;
}

__attribute__((visibility("default")))
BOOL Beep(DWORD dwFreq, DWORD dwDuration)
{
    if (dwFreq < 37 || dwFreq > 32767) { errno = 87; return 0; }
    if (isatty(1)) { ssize_t written = write(1, "\a", 1); (void)written; }
    struct timespec ts = { (time_t)(dwDuration / 1000), (long)(dwDuration % 1000) * 1000000L };
    while (nanosleep(&ts, &ts) != 0 && errno == EINTR) {}
    return 1;
}

/* CP437 bytes 0x00..0x1F (as glyphs), 0x7F and 0x80..0xFF as UTF-16. */
static const WCHAR win32_cp437_low[32] = {
    0x0000, 0x263A, 0x263B, 0x2665, 0x2666, 0x2663, 0x2660, 0x2022, 0x25D8, 0x25CB, 0x25D9, 0x2642, 0x2640, 0x266A, 0x266B, 0x263C,
    0x25BA, 0x25C4, 0x2195, 0x203C, 0x00B6, 0x00A7, 0x25AC, 0x21A8, 0x2191, 0x2193, 0x2192, 0x2190, 0x221F, 0x2194, 0x25B2, 0x25BC };
static const WCHAR win32_cp437_high[128] = {
    0x00C7, 0x00FC, 0x00E9, 0x00E2, 0x00E4, 0x00E0, 0x00E5, 0x00E7, 0x00EA, 0x00EB, 0x00E8, 0x00EF, 0x00EE, 0x00EC, 0x00C4, 0x00C5,
    0x00C9, 0x00E6, 0x00C6, 0x00F4, 0x00F6, 0x00F2, 0x00FB, 0x00F9, 0x00FF, 0x00D6, 0x00DC, 0x00A2, 0x00A3, 0x00A5, 0x20A7, 0x0192,
    0x00E1, 0x00ED, 0x00F3, 0x00FA, 0x00F1, 0x00D1, 0x00AA, 0x00BA, 0x00BF, 0x2310, 0x00AC, 0x00BD, 0x00BC, 0x00A1, 0x00AB, 0x00BB,
    0x2591, 0x2592, 0x2593, 0x2502, 0x2524, 0x2561, 0x2562, 0x2556, 0x2555, 0x2563, 0x2551, 0x2557, 0x255D, 0x255C, 0x255B, 0x2510,
    0x2514, 0x2534, 0x252C, 0x251C, 0x2500, 0x253C, 0x255E, 0x255F, 0x255A, 0x2554, 0x2569, 0x2566, 0x2560, 0x2550, 0x256C, 0x2567,
    0x2568, 0x2564, 0x2565, 0x2559, 0x2558, 0x2552, 0x2553, 0x256B, 0x256A, 0x2518, 0x250C, 0x2588, 0x2584, 0x258C, 0x2590, 0x2580,
    0x03B1, 0x00DF, 0x0393, 0x03C0, 0x03A3, 0x03C3, 0x00B5, 0x03C4, 0x03A6, 0x0398, 0x03A9, 0x03B4, 0x221E, 0x03C6, 0x03B5, 0x2229,
    0x2261, 0x00B1, 0x2265, 0x2264, 0x2320, 0x2321, 0x00F7, 0x2248, 0x00B0, 0x2219, 0x00B7, 0x221A, 0x207F, 0x00B2, 0x25A0, 0x00A0 };

__attribute__((visibility("default")))
BOOL CharToOemBuff(const WCHAR *lpszSrc, char *lpszDst, DWORD cchDstLength)
{
    if (lpszSrc == NULL || lpszDst == NULL) { errno = 87; return 0; }
    for (DWORD i = 0; i < cchDstLength; i++)
    {
        WCHAR c = lpszSrc[i];
        int b = -1;
        if (c < 0x80) b = c;
        else if (c == 0x2302) b = 0x7F;
        for (int k = 1; b < 0 && k < 32; k++) if (win32_cp437_low[k] == c) b = k;
        for (int k = 0; b < 0 && k < 128; k++) if (win32_cp437_high[k] == c) b = 0x80 + k;
        lpszDst[i] = (char)(b < 0 ? '?' : b);
    }
    return 1;
}

__attribute__((visibility("default")))
BOOL OemToCharBuff(const char *lpszSrc, WCHAR *lpszDst, DWORD cchDstLength)
{
    if (lpszSrc == NULL || lpszDst == NULL) { errno = 87; return 0; }
    for (DWORD i = 0; i < cchDstLength; i++)
    {
        unsigned char b = (unsigned char)lpszSrc[i];
        lpszDst[i] = b < 0x20 ? win32_cp437_low[b] : b == 0x7F ? 0x2302 : b < 0x80 ? b : win32_cp437_high[b - 0x80];
    }
    return 1;
}

/* ---- kernel32 MoveFileW (reached by the core's HFile.Move and HDirectory.Move: LnkConverter renames its
 * temporary file or folder to the target name and its temporary error log to LnkConverter.ErrorLog.txt) ----
 * Renames a file or folder. As on Windows, an existing target is not replaced: the call then fails with
 * ERROR_ALREADY_EXISTS (183). Other failures return 0 with errno set to the Win32 code: a missing source
 * ERROR_FILE_NOT_FOUND (2), a missing target folder ERROR_PATH_NOT_FOUND (3), another volume
 * ERROR_NOT_SAME_DEVICE (17), a folder moved into itself ERROR_INVALID_PARAMETER (87), anything else
 * ERROR_ACCESS_DENIED (5). The UTF-16 names are passed to the file system as UTF-8. */
#include <stdlib.h>
#include <sys/stat.h>

static char *win32_move_utf16_to_utf8(const WCHAR *s)
{
    size_t n = 0;
    while (s[n] != 0) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    if (out == NULL) return NULL;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | (c >> 18)); *p++ = (char)(0x80 | ((c >> 12) & 0x3F)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return out;
}

__attribute__((visibility("default")))
BOOL MoveFileW(const WCHAR *lpExistingFileName, const WCHAR *lpNewFileName)
{
    if (lpExistingFileName == NULL || lpNewFileName == NULL) { errno = 87; return 0; }
    char *from = win32_move_utf16_to_utf8(lpExistingFileName), *to = win32_move_utf16_to_utf8(lpNewFileName);
    int error = 0;
    struct stat st;
    if (from == NULL || to == NULL) error = 8;  /* ERROR_NOT_ENOUGH_MEMORY */
    else if (lstat(from, &st) != 0) error = errno == ENOENT || errno == ENOTDIR ? 2 : 5;
    else if (lstat(to, &st) == 0) error = 183;
    else if (rename(from, to) != 0)
        switch (errno)
        {
            case ENOENT: case ENOTDIR: error = 3; break;
            case EEXIST: case ENOTEMPTY: error = 183; break;
            case EXDEV: error = 17; break;
            case EINVAL: error = 87; break;
            default: error = 5; break;
        }
    free(from);
    free(to);
    if (error != 0) { errno = error; return 0; }
    return 1;
}

/* ---- user32 GetFocus, IsWindowEnabled (reached by WFX's Control.GetFocus and Control.IsWindowEnabled) ----
 * Under Mono the windows are Mono's own (System.Windows.Forms' XplatUI driver on X11): Mono keeps which
 * window has the keyboard focus and whether a window is enabled in its managed code, not in the X server.
 * These two ask Mono for it through its embedding API (the mono executable exports it; the functions are
 * looked up at run time, so nothing here links against Mono): XplatUI.GetFocus() gives the handle of the
 * focused window, XplatUI.IsEnabled(handle) whether the window is enabled (a window under a disabled parent
 * counts as disabled, as Mono keeps it). Outside Mono, or before Mono's WinForms is loaded, no window exists:
 * GetFocus returns NULL and IsWindowEnabled FALSE with ERROR_INVALID_WINDOW_HANDLE (1400). */
#include <dlfcn.h>

typedef void *(*win32_mono_ptr_fn)(void *);
typedef void *(*win32_mono_class_from_name_fn)(void *, const char *, const char *);
typedef void *(*win32_mono_method_fn)(void *, const char *, int);
typedef void *(*win32_mono_invoke_fn)(void *, void *, void **, void **);

/* The static method System.Windows.Forms.XplatUI.<name> with paramCount parameters, or NULL. */
static void *win32_mono_xplatui_method(const char *name, int paramCount)
{
    win32_mono_ptr_fn nameNew = (win32_mono_ptr_fn)dlsym(RTLD_DEFAULT, "mono_assembly_name_new");
    win32_mono_ptr_fn loaded = (win32_mono_ptr_fn)dlsym(RTLD_DEFAULT, "mono_assembly_loaded");
    win32_mono_ptr_fn nameFree = (win32_mono_ptr_fn)dlsym(RTLD_DEFAULT, "mono_assembly_name_free");
    win32_mono_ptr_fn getImage = (win32_mono_ptr_fn)dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
    win32_mono_class_from_name_fn classFromName = (win32_mono_class_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name");
    win32_mono_method_fn methodFromName = (win32_mono_method_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    if (!nameNew || !loaded || !getImage || !classFromName || !methodFromName) return NULL;
    void *assemblyName = nameNew((void *)"System.Windows.Forms");
    if (assemblyName == NULL) return NULL;
    void *assembly = loaded(assemblyName);
    if (nameFree) { nameFree(assemblyName); free(assemblyName); }
    if (assembly == NULL) return NULL;
    void *klass = classFromName(getImage(assembly), "System.Windows.Forms", "XplatUI");
    return klass ? methodFromName(klass, name, paramCount) : NULL;
}

/* Runs the static method and stores its boxed value type result (size bytes) at result; 0 on failure. */
static int win32_mono_invoke_static(void *method, void **args, void *result, size_t size)
{
    win32_mono_invoke_fn invoke = (win32_mono_invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    win32_mono_ptr_fn unbox = (win32_mono_ptr_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
    if (method == NULL || !invoke || !unbox) return 0;
    void *exception = NULL;
    void *boxed = invoke(method, NULL, args, &exception);
    if (exception != NULL || boxed == NULL) return 0;
    memcpy(result, unbox(boxed), size);
    return 1;
}

__attribute__((visibility("default")))
intptr_t GetFocus(void)
{
    static void *method;
    if (method == NULL) method = win32_mono_xplatui_method("GetFocus", 0);
    intptr_t focus = 0;
    if (!win32_mono_invoke_static(method, NULL, &focus, sizeof focus)) return 0;
    return focus;
}

__attribute__((visibility("default")))
BOOL IsWindowEnabled(intptr_t hWnd)
{
    static void *method;
    if (method == NULL) method = win32_mono_xplatui_method("IsEnabled", 1);
    void *args[1] = { &hWnd };
    uint8_t enabled = 0;  /* System.Boolean */
    if (hWnd == 0 || !win32_mono_invoke_static(method, args, &enabled, sizeof enabled)) { errno = 1400; return 0; }
    return enabled != 0;
}

/* ---- user32 GetSystemMenu, EnableMenuItem (reached by WFX's Form.EnableSystemMenuCloseItem: the busy state
 * and a form blocked for close gray the Close item of each form's system menu) ----
 * Mono's WinForms on X11 draws no system menu, so this stand-in keeps one per window: the items of a
 * standard window menu (Restore, Move, Size, Minimize, Maximize, a separator, Close), each with its state
 * (MF_ENABLED 0, MF_GRAYED 1, MF_DISABLED 2). GetSystemMenu(hWnd, FALSE) gives the window's menu (made on
 * the first call); GetSystemMenu(hWnd, TRUE) puts the menu back to its default state and returns NULL, as
 * Windows does. EnableMenuItem sets the state of the item named by command (MF_BYCOMMAND) or by position
 * (MF_BYPOSITION 0x400) and returns its previous state, or (UINT)-1 when the menu or item does not exist. */
#include <pthread.h>

#define WIN32_SYSMENU_ITEMS 7
#define WIN32_SYSMENU_MAX 1024
static const uint32_t win32_sysmenu_ids[WIN32_SYSMENU_ITEMS] = { 0xF120, 0xF010, 0xF000, 0xF020, 0xF030, 0, 0xF060 };
static struct { intptr_t hWnd; uint32_t state[WIN32_SYSMENU_ITEMS]; } win32_sysmenus[WIN32_SYSMENU_MAX];
static int win32_sysmenu_count;
static pthread_mutex_t win32_sysmenu_lock = PTHREAD_MUTEX_INITIALIZER;

__attribute__((visibility("default")))
intptr_t GetSystemMenu(intptr_t hWnd, BOOL bRevert)
{
    if (hWnd == 0) { errno = 1400; return 0; }
    pthread_mutex_lock(&win32_sysmenu_lock);
    int i = 0;
    while (i < win32_sysmenu_count && win32_sysmenus[i].hWnd != hWnd) i++;
    intptr_t menu = 0;
    if (i == win32_sysmenu_count && win32_sysmenu_count == WIN32_SYSMENU_MAX) errno = 8;  /* ERROR_NOT_ENOUGH_MEMORY */
    else
    {
        if (i == win32_sysmenu_count) { win32_sysmenus[i].hWnd = hWnd; win32_sysmenu_count++; bRevert = 1; }
        if (bRevert) memset(win32_sysmenus[i].state, 0, sizeof win32_sysmenus[i].state);
        menu = (intptr_t)&win32_sysmenus[i];
    }
    pthread_mutex_unlock(&win32_sysmenu_lock);
    return menu;
}

__attribute__((visibility("default")))
uint32_t EnableMenuItem(intptr_t hMenu, uint32_t uIDEnableItem, uint32_t uEnable)
{
    uint32_t result = 0xFFFFFFFFu;
    pthread_mutex_lock(&win32_sysmenu_lock);
    for (int i = 0; i < win32_sysmenu_count; i++)
    {
        if (hMenu != (intptr_t)&win32_sysmenus[i]) continue;
        int item = -1;
        if (uEnable & 0x400) item = uIDEnableItem < WIN32_SYSMENU_ITEMS ? (int)uIDEnableItem : -1;
        else for (int k = 0; k < WIN32_SYSMENU_ITEMS; k++) if (win32_sysmenu_ids[k] != 0 && win32_sysmenu_ids[k] == uIDEnableItem) item = k;
        if (item >= 0)
        {
            result = win32_sysmenus[i].state[item];
            win32_sysmenus[i].state[item] = uEnable & 0x3;
        }
        break;
    }
    pthread_mutex_unlock(&win32_sysmenu_lock);
    return result;
}

/* ---- kernel32 OutputDebugStringW (reached by HTrace: BookRegistry.Server reports failures to the
 * trace) ----
 * Windows hands the string to the debugger of the process and drops it when none is attached. Here the
 * debugger is the tracer of /proc/self/status (TracerPid); when one is attached the text goes to
 * stderr as UTF-8, otherwise it is dropped. */
__attribute__((visibility("default")))
void OutputDebugStringW(const WCHAR *lpOutputString)
{
    if (lpOutputString == NULL) return;
    int traced = 0;
    FILE *status = fopen("/proc/self/status", "r");
    if (status != NULL)
    {
        char line[256];
        while (fgets(line, sizeof line, status) != NULL)
            if (strncmp(line, "TracerPid:", 10) == 0) { traced = atoi(line + 10) != 0; break; }
        fclose(status);
    }
    if (!traced) return;
    for (const WCHAR *p = lpOutputString; *p != 0; p++)
    {
        uint32_t c = *p;
        if (c >= 0xD800 && c <= 0xDBFF && p[1] >= 0xDC00 && p[1] <= 0xDFFF) { c = 0x10000 + ((c - 0xD800) << 10) + (p[1] - 0xDC00); p++; }
        if (c < 0x80) fputc((int)c, stderr);
        else if (c < 0x800) { fputc(0xC0 | (c >> 6), stderr); fputc(0x80 | (c & 0x3F), stderr); }
        else if (c < 0x10000) { fputc(0xE0 | (c >> 12), stderr); fputc(0x80 | ((c >> 6) & 0x3F), stderr); fputc(0x80 | (c & 0x3F), stderr); }
        else { fputc(0xF0 | (c >> 18), stderr); fputc(0x80 | ((c >> 12) & 0x3F), stderr); fputc(0x80 | ((c >> 6) & 0x3F), stderr); fputc(0x80 | (c & 0x3F), stderr); }
    }
    fflush(stderr);
}
