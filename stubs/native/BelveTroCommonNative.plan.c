/*
 * Stand-in for the native half of 011 BelveTroCommon (SimpleAudioPlayer's NativeMethods):
 * the audio output object (CFinalWaveOut, Windows waveOut, a device these machines lack: it keeps
 * its settings and plays nothing) and the file duration (AudioFileGetLengthMs), read with
 * Debian's FFmpeg libavformat, loaded at run time (no FFmpeg headers on the machine).
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

void *new(size_t size) { return calloc(1, size); }
void delete(void *ptr, size_t size) { (void)size; free(ptr); }

typedef struct { int bufferCount; int bufferSize; } CFinalWaveOut;

CFinalWaveOut *WaveOutConstruct(CFinalWaveOut *p) { memset(p, 0, sizeof *p); return p; }
void WaveOutDestruct(CFinalWaveOut *p) { (void)p; }
void WaveOutInitialize(CFinalWaveOut *p, int bufferCount, int bufferSize) { p->bufferCount = bufferCount; p->bufferSize = bufferSize; }

/* Offset of AVFormatContext.duration (int64, AV_TIME_BASE units) in libavformat 59 (FFmpeg 5.x, 64-bit):
   av_class, iformat, oformat, priv_data, pb, ctx_flags + nb_streams, streams, url, start_time, duration. */
#define AVFMT59_DURATION_OFFSET 72

int AudioFileGetLengthMs(const char *path)
{
    static void *lib;
    static unsigned (*version)(void);
    static int (*open_input)(void **, const char *, void *, void **);
    static int (*find_stream_info)(void *, void **);
    static void (*close_input)(void **);
    if (!lib) {
        lib = dlopen("libavformat.so.59", RTLD_NOW);
        if (!lib) return 0;
        version = (unsigned (*)(void))dlsym(lib, "avformat_version");
        open_input = (int (*)(void **, const char *, void *, void **))dlsym(lib, "avformat_open_input");
        find_stream_info = (int (*)(void *, void **))dlsym(lib, "avformat_find_stream_info");
        close_input = (void (*)(void **))dlsym(lib, "avformat_close_input");
    }
    if (!version || !open_input || !find_stream_info || !close_input || (version() >> 16) != 59) return 0;
    void *ctx = NULL;
    if (open_input(&ctx, path, NULL, NULL) < 0) return 0;
    int64_t duration = 0;
    if (find_stream_info(ctx, NULL) >= 0)
        duration = *(int64_t *)((char *)ctx + AVFMT59_DURATION_OFFSET);
    close_input(&ctx);
    return duration > 0 ? (int)(duration / 1000) : 0;
}
