/* Stand-in for mfp.dll, the sound player: Play succeeds for a readable RIFF WAV file, which then
 * "plays" for the length its header gives, by the clock; other files fail. Volume and preamp are
 * kept. Each call that changes the player prints one line to stderr. */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

static long duration_ms, played_ms;
static struct timespec started;
static int playing, paused;
static int volume = 100, system_volume = 100, preamp;

static long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000L + t.tv_nsec / 1000000L;
}

static long position(void)
{
    long p = played_ms + (playing && !paused ? now_ms() - (started.tv_sec * 1000L + started.tv_nsec / 1000000L) : 0);
    return p > duration_ms ? duration_ms : p;
}

int Init(void) { return 1; }
void UnInit(void) { playing = 0; }

/* duration from the fmt chunk's byte rate and the data chunk's size */
int Play(const char *device_file)
{
    unsigned char h[12], c[8], fmt[16];
    uint32_t rate = 0;
    char file[4096], *p;
    FILE *f;
    /* the device's paths use backslashes */
    snprintf(file, sizeof file, "%s", device_file);
    for (p = file; *p; p++)
        if (*p == '\\')
            *p = '/';
    f = fopen(file, "rb");
    playing = 0;
    if (!f)
        return 0;
    if (fread(h, 1, 12, f) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4)) {
        fclose(f);
        fprintf(stderr, "mfp: can't play %s\n", file);
        return 0;
    }
    while (fread(c, 1, 8, f) == 8) {
        uint32_t size = c[4] | c[5] << 8 | c[6] << 16 | (uint32_t)c[7] << 24;
        if (!memcmp(c, "fmt ", 4) && size >= 16 && fread(fmt, 1, 16, f) == 16) {
            rate = fmt[8] | fmt[9] << 8 | fmt[10] << 16 | (uint32_t)fmt[11] << 24;
            fseek(f, size - 16, SEEK_CUR);
        } else if (!memcmp(c, "data", 4) && rate > 0) {
            duration_ms = (long)((uint64_t)size * 1000 / rate);
            playing = 1;
            break;
        } else
            fseek(f, size, SEEK_CUR);
    }
    fclose(f);
    if (!playing) {
        fprintf(stderr, "mfp: can't play %s\n", file);
        return 0;
    }
    played_ms = 0;
    paused = 0;
    clock_gettime(CLOCK_MONOTONIC, &started);
    fprintf(stderr, "mfp: play %s (%ld ms)\n", file, duration_ms);
    return 1;
}

void Pause(void)
{
    if (!playing)
        return;
    if (!paused)
        played_ms = position();
    else
        clock_gettime(CLOCK_MONOTONIC, &started);
    paused = !paused;
    fprintf(stderr, "mfp: %s\n", paused ? "pause" : "resume");
}

void Stop(void)
{
    if (playing)
        fprintf(stderr, "mfp: stop\n");
    playing = 0;
    paused = 0;
}

int IsPlaying(void) { return playing && !paused && position() < duration_ms; }
int GetCurrent(void) { return playing ? (int)position() : 0; }
int GetDuration(void) { return playing ? (int)duration_ms : 0; }
int GetVolume(void) { return volume; }

void SetVolume(int v)
{
    if (v != volume)
        fprintf(stderr, "mfp: volume %d\n", v);
    volume = v;
}

int GetSystemVolume(void) { return system_volume; }
void SetSystemVolume(int v) { system_volume = v; }
void SetPreamp(int v) { preamp = v; }
