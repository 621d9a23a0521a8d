/* Stand-in for the device's coredll.dll: the power, window, LED (vibration), wave volume and
 * drawing calls of the suite. SetPowerRequirement hands out numbered handles; vibration, the
 * window style and the wave volume keep their state. The calls that change the device (power
 * state and requirements, display power, ShowWindow, vibration, wave volume, EventModify,
 * SystemIdleTimerReset) print one line to stderr, the others print nothing. FindWindow, GetDC and
 * CreateEvent give the handle 1, GetDeviceCaps gives 96 for any index, AlphaBlend draws nothing,
 * opening a sensor driver fails and no icon is extracted. */
#include <stdio.h>
#include <stdint.h>

static int power_requests;
static int vibrating;
static uint32_t wave_volume = 0xFFFFFFFF;
static int window_long;

void SystemIdleTimerReset(void) { fprintf(stderr, "coredll: SystemIdleTimerReset\n"); }

int SetSystemPowerState(const char *state, int flags, int options)
{
    fprintf(stderr, "coredll: SetSystemPowerState %#x %#x\n", flags, options);
    return 0;
}

void *SetPowerRequirement(const char *device, int state, int flags, void *system, int sflags)
{
    fprintf(stderr, "coredll: SetPowerRequirement %s D%d\n", device, state);
    return (void *)(intptr_t)++power_requests;
}

int ReleasePowerRequirement(void *handle)
{
    fprintf(stderr, "coredll: ReleasePowerRequirement %ld\n", (long)(intptr_t)handle);
    return 0;
}

int PowerPolicyNotify(int message, int data)
{
    fprintf(stderr, "coredll: PowerPolicyNotify %d %d\n", message, data);
    return 1;
}

void *FindWindow(const char *cls, const char *name) { return (void *)1; }

int ShowWindow(void *hwnd, int cmd)
{
    fprintf(stderr, "coredll: ShowWindow %p %d\n", hwnd, cmd);
    return 1;
}

int MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint) { return 1; }
int GetWindowLong(void *hwnd, int index) { return window_long; }
int SetWindowLong(void *hwnd, int index, int value) { int old = window_long; window_long = value; return old; }
int SetForegroundWindow(void *hwnd) { return 1; }

/* info: LedNum, OffOnBlink, ... */
int NLedSetDevice(int id, int *info)
{
    vibrating = info[1];
    fprintf(stderr, "coredll: vibration %s\n", vibrating ? "on" : "off");
    return 1;
}

int waveOutGetVolume(void *hwo, uint32_t *volume) { *volume = wave_volume; return 0; }

int waveOutSetVolume(void *hwo, uint32_t volume)
{
    wave_volume = volume;
    fprintf(stderr, "coredll: waveOutSetVolume %#x\n", volume);
    return 0;
}

/* The display's handles are the toolkit's; no blending is done here. */
int AlphaBlend(void *dst, int x, int y, int w, int h, void *src, int sx, int sy, int sw, int sh, uint32_t blend) { return 1; }

/* LOGPIXELSX and the like: the X server's 96 dpi */
int GetDeviceCaps(void *hdc, int index) { return 96; }

void *GetDC(void *hwnd) { return (void *)1; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }

int ExtEscape(void *hdc, unsigned escape, unsigned in_size, const unsigned char *in, int out_size, void *out)
{
    if (in_size >= 12)
        fprintf(stderr, "coredll: display power %d\n", in[8]);
    return 1;
}

/* No sensor driver: opening one fails. */
void *CreateFile(const char *name, int access, int share, void *sa, unsigned disposition, int flags, void *tmpl)
{
    return (void *)(intptr_t)-1;
}

int DeviceIoControl(void *h, int code, int *in, int in_size, int *out, int out_size, int *returned, void *ov) { return 0; }
int CloseHandle(void *h) { return 1; }

/* named events: the settings program signals that the backlight timeouts changed */
void *CreateEvent(void *sa, int manual, int initial, const char *name) { return (void *)1; }

int EventModify(void *h, int func)
{
    fprintf(stderr, "coredll: EventModify %d\n", func);
    return 1;
}

/* no icons are taken out of programs here */
int ExtractIconEx(const char *file, int index, void **large, void **small, unsigned n) { return 0; }
int DestroyIcon(void *icon) { return 1; }
