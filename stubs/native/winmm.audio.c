/*
 * Stand-in for winmm.dll (Windows waveform audio), which Linux does not have: the waveOut/waveIn
 * functions AudioEngineNet (013), 003's Tools and the CSCore stand-in call, with one output device
 * and one input device.
 * - Buffers given to waveOutWrite / waveInAddBuffer are returned done at the pace a real device
 *   would take (bytes / nAvgBytesPerSec), through the CALLBACK_FUNCTION the caller registered
 *   (WOM_DONE / WIM_DATA), from the device's own thread.
 * - What is played is written to a WAV file (one per waveOutOpen) in the folder named by the
 *   environment variable WINMM_OUT_DIR; nothing is written when it is unset.
 * - The input device records silence.
 * - Each waveOut device reports an endpoint id (waveOutMessage DRV_QUERYFUNCTIONINSTANCEID), as
 *   Windows does, so an output chosen by endpoint id finds its waveOut device.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef uint32_t UINT;
typedef uint32_t DWORD;
typedef uint16_t WORD;
typedef uintptr_t DWORD_PTR;
typedef UINT MMRESULT;

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_NOMEM 7
#define MMSYSERR_NOTSUPPORTED 8
#define MMSYSERR_INVALPARAM 11
#define WAVERR_BADFORMAT 32
#define WAVERR_STILLPLAYING 33
#define WAVERR_UNPREPARED 34

#define WHDR_DONE 0x01
#define WHDR_PREPARED 0x02
#define WHDR_INQUEUE 0x10

#define WAVE_MAPPER 0xFFFFFFFFu
#define WAVE_FORMAT_QUERY 0x0001
#define CALLBACK_TYPEMASK 0x00070000
#define CALLBACK_NULL 0x00000000
#define CALLBACK_FUNCTION 0x00030000

#define WOM_OPEN 0x3BB
#define WOM_CLOSE 0x3BC
#define WOM_DONE 0x3BD
#define WIM_OPEN 0x3BE
#define WIM_CLOSE 0x3BF
#define WIM_DATA 0x3C0

#define TIME_SAMPLES 0x0002
#define TIME_BYTES 0x0004

#define DRV_QUERYFUNCTIONINSTANCEID 0x0811
#define DRV_QUERYFUNCTIONINSTANCEIDSIZE 0x0812

#pragma pack(push, 1)
typedef struct {
    WORD wFormatTag;
    WORD nChannels;
    DWORD nSamplesPerSec;
    DWORD nAvgBytesPerSec;
    WORD nBlockAlign;
    WORD wBitsPerSample;
    WORD cbSize;
} WAVEFORMATEX;

typedef struct {
    UINT wType;
    union { DWORD ms; DWORD sample; DWORD cb; DWORD ticks; uint8_t smpte[8]; } u;
} MMTIME;

typedef struct {
    WORD wMid;
    WORD wPid;
    UINT vDriverVersion;
    char szPname[32];
    DWORD dwFormats;
    WORD wChannels;
    WORD wReserved1;
    DWORD dwSupport;
} WAVEOUTCAPSA;

typedef struct {
    WORD wMid;
    WORD wPid;
    UINT vDriverVersion;
    char szPname[32];
    DWORD dwFormats;
    WORD wChannels;
    WORD wReserved1;
} WAVEINCAPSA;
#pragma pack(pop)

typedef struct wavehdr_tag {
    char *lpData;
    DWORD dwBufferLength;
    DWORD dwBytesRecorded;
    DWORD_PTR dwUser;
    DWORD dwFlags;
    DWORD dwLoops;
    struct wavehdr_tag *lpNext;
    DWORD_PTR reserved;
} WAVEHDR;

typedef void (*WAVECALLBACK)(void *h, UINT msg, DWORD_PTR instance, DWORD_PTR p1, DWORD_PTR p2);

#define OUT_NAME "Stand-in Output"
#define IN_NAME "Stand-in Input"
static const char *OUT_ENDPOINT_ID = "{0.0.0.00000000}.{5f0c2a51-7d3e-4a8b-9c61-000000000001}";

enum { REQ_NONE = 0, REQ_STOP = 1, REQ_RESET = 2 };

typedef struct wdev {
    int input;
    WAVEFORMATEX fmt;
    WAVECALLBACK callback;
    DWORD_PTR instance;
    pthread_mutex_t mu;
    pthread_cond_t cv;
    pthread_t thread;
    WAVEHDR *head, *tail;
    int started;          /* input: between waveInStart and waveInStop */
    int closing;
    int request;          /* REQ_*, handled by the device thread */
    uint64_t doneBytes;   /* bytes of buffers completed since open / reset */
    uint64_t curBytes;    /* bytes of the current buffer played / recorded so far */
    double prevEnd;       /* when the previous buffer ended, for a gapless timeline */
    FILE *wav;
    uint32_t wavBytes;
} wdev;

static double now_sec(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static void wait_until(wdev *d, double t)
{
    struct timespec ts;
    double s = t;
    ts.tv_sec = (time_t)s;
    ts.tv_nsec = (long)((s - (double)ts.tv_sec) * 1e9);
    pthread_cond_timedwait(&d->cv, &d->mu, &ts);
}

static void notify(wdev *d, UINT msg, DWORD_PTR p1)
{
    if (d->callback)
        d->callback(d, msg, d->instance, p1, 0);
}

static void wav_put32(FILE *f, uint32_t v) { fwrite(&v, 4, 1, f); }
static void wav_put16(FILE *f, uint16_t v) { fwrite(&v, 2, 1, f); }

static void wav_open(wdev *d)
{
    static int seq = 0;
    const char *dir = getenv("WINMM_OUT_DIR");
    if (!dir || !*dir)
        return;
    char path[4096];
    snprintf(path, sizeof path, "%s/waveout-%d-%ld-%d.wav", dir, (int)getpid(), (long)time(NULL),
             __sync_add_and_fetch(&seq, 1));
    d->wav = fopen(path, "wb");
    if (!d->wav)
        return;
    fwrite("RIFF", 1, 4, d->wav); wav_put32(d->wav, 36);
    fwrite("WAVEfmt ", 1, 8, d->wav); wav_put32(d->wav, 16);
    wav_put16(d->wav, d->fmt.wFormatTag); wav_put16(d->wav, d->fmt.nChannels);
    wav_put32(d->wav, d->fmt.nSamplesPerSec); wav_put32(d->wav, d->fmt.nAvgBytesPerSec);
    wav_put16(d->wav, d->fmt.nBlockAlign); wav_put16(d->wav, d->fmt.wBitsPerSample);
    fwrite("data", 1, 4, d->wav); wav_put32(d->wav, 0);
    d->wavBytes = 0;
}

static void wav_close(wdev *d)
{
    if (!d->wav)
        return;
    fseek(d->wav, 4, SEEK_SET); wav_put32(d->wav, 36 + d->wavBytes);
    fseek(d->wav, 40, SEEK_SET); wav_put32(d->wav, d->wavBytes);
    fclose(d->wav);
    d->wav = NULL;
}

/* Takes the head buffer off the queue as done with n bytes played / recorded and reports it.
   Called with the lock held; the callback runs without it. */
static void complete_head(wdev *d, uint32_t n)
{
    WAVEHDR *h = d->head;
    d->head = h->lpNext;
    if (!d->head)
        d->tail = NULL;
    h->lpNext = NULL;
    if (d->input) {
        memset(h->lpData, d->fmt.wBitsPerSample == 8 ? 0x80 : 0, n);
        h->dwBytesRecorded = n;
    } else if (d->wav && n > 0) {
        fwrite(h->lpData, 1, n, d->wav);
        d->wavBytes += n;
    }
    d->doneBytes += n;
    d->curBytes = 0;
    h->dwFlags = (h->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
    pthread_mutex_unlock(&d->mu);
    notify(d, d->input ? WIM_DATA : WOM_DONE, (DWORD_PTR)h);
    pthread_mutex_lock(&d->mu);
}

static void handle_request(wdev *d)
{
    int req = d->request;
    uint64_t partial = d->curBytes;
    d->curBytes = 0;
    if (req == REQ_STOP) {
        /* waveInStop: the buffer being filled comes back with what it holds, the rest wait. */
        if (d->started && d->head)
            complete_head(d, (uint32_t)(partial - partial % d->fmt.nBlockAlign));
        d->started = 0;
    } else {
        /* waveOutReset / waveInReset: every buffer comes back at once, position returns to 0. */
        int first = 1;
        while (d->head) {
            complete_head(d, first ? (uint32_t)(partial - partial % d->fmt.nBlockAlign) : 0);
            first = 0;
        }
        d->started = 0;
        d->doneBytes = 0;
    }
    d->prevEnd = 0;
    d->request = REQ_NONE;
    pthread_cond_broadcast(&d->cv);
}

static void *device_thread(void *arg)
{
    wdev *d = arg;
    pthread_mutex_lock(&d->mu);
    for (;;) {
        if (d->request) { handle_request(d); continue; }
        if (d->closing) break;
        if (!d->head || (d->input && !d->started)) { pthread_cond_wait(&d->cv, &d->mu); continue; }

        WAVEHDR *h = d->head;
        uint32_t total = h->dwBufferLength - h->dwBufferLength % d->fmt.nBlockAlign;
        double t = now_sec();
        /* A buffer queued in time follows the previous one without a gap. */
        double start = (d->prevEnd > 0 && t - d->prevEnd < 0.05) ? d->prevEnd : t;
        double end = start + (double)total / d->fmt.nAvgBytesPerSec;
        for (;;) {
            t = now_sec();
            uint64_t progress = t >= end ? total : (uint64_t)((t - start) * d->fmt.nAvgBytesPerSec);
            if (progress > total) progress = total;
            d->curBytes = progress - progress % d->fmt.nBlockAlign;
            if (progress >= total || d->request || d->closing || d->head != h)
                break;
            wait_until(d, end < t + 0.01 ? end : t + 0.01);
        }
        if (d->head == h && d->curBytes >= total && !d->request) {
            d->prevEnd = end;
            complete_head(d, total);
        }
    }
    pthread_mutex_unlock(&d->mu);
    return NULL;
}

/* One output device and one input device. */
#define DEVICE_COUNT 1

static MMRESULT check_format(const WAVEFORMATEX *f)
{
    if (!f) return MMSYSERR_INVALPARAM;
    if (f->wFormatTag != 1 || f->nChannels < 1 || f->nChannels > 8 ||
        (f->wBitsPerSample != 8 && f->wBitsPerSample != 16 && f->wBitsPerSample != 24 && f->wBitsPerSample != 32) ||
        f->nSamplesPerSec < 1000 || f->nSamplesPerSec > 192000 ||
        f->nBlockAlign != f->nChannels * f->wBitsPerSample / 8 ||
        f->nAvgBytesPerSec != f->nSamplesPerSec * f->nBlockAlign)
        return WAVERR_BADFORMAT;
    return MMSYSERR_NOERROR;
}

static MMRESULT dev_open(int input, wdev **ph, UINT id, const WAVEFORMATEX *fmt, DWORD_PTR cb, DWORD_PTR inst, DWORD flags)
{
    if (id != WAVE_MAPPER && id >= DEVICE_COUNT)
        return MMSYSERR_BADDEVICEID;
    MMRESULT r = check_format(fmt);
    if (r) return r;
    DWORD type = flags & CALLBACK_TYPEMASK;
    if (type != CALLBACK_NULL && type != CALLBACK_FUNCTION)
        return MMSYSERR_NOTSUPPORTED;
    if (flags & WAVE_FORMAT_QUERY)
        return MMSYSERR_NOERROR;
    if (!ph) return MMSYSERR_INVALPARAM;

    wdev *d = calloc(1, sizeof *d);
    if (!d) return MMSYSERR_NOMEM;
    d->input = input;
    memcpy(&d->fmt, fmt, sizeof d->fmt);
    d->callback = type == CALLBACK_FUNCTION ? (WAVECALLBACK)cb : NULL;
    d->instance = inst;
    pthread_mutex_init(&d->mu, NULL);
    pthread_condattr_t ca;
    pthread_condattr_init(&ca);
    pthread_condattr_setclock(&ca, CLOCK_MONOTONIC);
    pthread_cond_init(&d->cv, &ca);
    pthread_condattr_destroy(&ca);
    if (!input)
        wav_open(d);
    if (pthread_create(&d->thread, NULL, device_thread, d) != 0) {
        wav_close(d);
        free(d);
        return MMSYSERR_NOMEM;
    }
    *ph = d;
    notify(d, input ? WIM_OPEN : WOM_OPEN, 0);
    return MMSYSERR_NOERROR;
}

static MMRESULT dev_close(wdev *d)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&d->mu);
    if (d->head) { pthread_mutex_unlock(&d->mu); return WAVERR_STILLPLAYING; }
    d->closing = 1;
    pthread_cond_broadcast(&d->cv);
    pthread_mutex_unlock(&d->mu);
    pthread_join(d->thread, NULL);
    notify(d, d->input ? WIM_CLOSE : WOM_CLOSE, 0);
    wav_close(d);
    pthread_cond_destroy(&d->cv);
    pthread_mutex_destroy(&d->mu);
    free(d);
    return MMSYSERR_NOERROR;
}

static MMRESULT dev_prepare(wdev *d, WAVEHDR *h, UINT cb)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!h || cb < sizeof(WAVEHDR)) return MMSYSERR_INVALPARAM;
    h->dwFlags |= WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

static MMRESULT dev_unprepare(wdev *d, WAVEHDR *h, UINT cb)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!h || cb < sizeof(WAVEHDR)) return MMSYSERR_INVALPARAM;
    if (h->dwFlags & WHDR_INQUEUE) return WAVERR_STILLPLAYING;
    h->dwFlags &= ~WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

static MMRESULT dev_queue(wdev *d, WAVEHDR *h, UINT cb)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!h || cb < sizeof(WAVEHDR)) return MMSYSERR_INVALPARAM;
    if (!(h->dwFlags & WHDR_PREPARED)) return WAVERR_UNPREPARED;
    if (h->dwFlags & WHDR_INQUEUE) return WAVERR_STILLPLAYING;
    pthread_mutex_lock(&d->mu);
    h->dwFlags = (h->dwFlags & ~WHDR_DONE) | WHDR_INQUEUE;
    h->dwBytesRecorded = 0;
    h->lpNext = NULL;
    if (d->tail) d->tail->lpNext = h; else d->head = h;
    d->tail = h;
    pthread_cond_broadcast(&d->cv);
    pthread_mutex_unlock(&d->mu);
    return MMSYSERR_NOERROR;
}

/* Asks the device thread to stop or reset and waits until it has; from the device thread itself
   (inside a callback) the request is handled in place. */
static MMRESULT dev_request(wdev *d, int req)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&d->mu);
    d->request = req;
    if (pthread_equal(pthread_self(), d->thread)) {
        handle_request(d);
    } else {
        pthread_cond_broadcast(&d->cv);
        while (d->request)
            pthread_cond_wait(&d->cv, &d->mu);
    }
    pthread_mutex_unlock(&d->mu);
    return MMSYSERR_NOERROR;
}

static MMRESULT dev_position(wdev *d, MMTIME *t, UINT cb)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    if (!t || cb < sizeof(MMTIME)) return MMSYSERR_INVALPARAM;
    pthread_mutex_lock(&d->mu);
    uint64_t bytes = d->doneBytes + d->curBytes;
    pthread_mutex_unlock(&d->mu);
    switch (t->wType) {
    case TIME_SAMPLES: t->u.sample = (DWORD)(bytes / d->fmt.nBlockAlign); break;
    default: t->wType = TIME_BYTES; t->u.cb = (DWORD)bytes; break;
    }
    return MMSYSERR_NOERROR;
}

static void fill_name(char *dst, const char *name) { memset(dst, 0, 32); strncpy(dst, name, 31); }

/* ---- waveOut ---- */
UINT waveOutGetNumDevs(void) { return DEVICE_COUNT; }

MMRESULT waveOutGetDevCaps(UINT id, WAVEOUTCAPSA *caps, UINT cb)
{
    if (id != WAVE_MAPPER && id >= DEVICE_COUNT) return MMSYSERR_BADDEVICEID;
    if (!caps || cb == 0) return MMSYSERR_INVALPARAM;
    WAVEOUTCAPSA c;
    memset(&c, 0, sizeof c);
    c.wMid = 1; c.wPid = 1; c.vDriverVersion = 0x0100;
    fill_name(c.szPname, OUT_NAME);
    c.dwFormats = 0x000FFFFF; c.wChannels = 2; c.dwSupport = 0x0004 | 0x0008 | 0x0020; /* volume, lrvolume, sample accurate */
    memcpy(caps, &c, cb < sizeof c ? cb : sizeof c);
    return MMSYSERR_NOERROR;
}

MMRESULT waveOutOpen(wdev **ph, UINT id, const WAVEFORMATEX *fmt, DWORD_PTR cb, DWORD_PTR inst, DWORD flags)
{ return dev_open(0, ph, id, fmt, cb, inst, flags); }
MMRESULT waveOutClose(wdev *d) { return dev_close(d); }
MMRESULT waveOutPrepareHeader(wdev *d, WAVEHDR *h, UINT cb) { return dev_prepare(d, h, cb); }
MMRESULT waveOutUnprepareHeader(wdev *d, WAVEHDR *h, UINT cb) { return dev_unprepare(d, h, cb); }
MMRESULT waveOutWrite(wdev *d, WAVEHDR *h, UINT cb) { return dev_queue(d, h, cb); }
MMRESULT waveOutReset(wdev *d) { return dev_request(d, REQ_RESET); }
MMRESULT waveOutGetPosition(wdev *d, MMTIME *t, UINT cb) { return dev_position(d, t, cb); }

/* Device query messages by device id (or handle of device 0): the endpoint id of the device. */
MMRESULT waveOutMessage(DWORD_PTR hwo, UINT msg, DWORD_PTR p1, DWORD_PTR p2)
{
    UINT id = (UINT)hwo;
    if (id != 0 && id != WAVE_MAPPER && (hwo >> 32) == 0 && id >= DEVICE_COUNT)
        return MMSYSERR_BADDEVICEID;
    size_t len = strlen(OUT_ENDPOINT_ID);
    if (msg == DRV_QUERYFUNCTIONINSTANCEIDSIZE) {
        if (!p1) return MMSYSERR_INVALPARAM;
        *(uint32_t *)p1 = (uint32_t)((len + 1) * 2);
        return MMSYSERR_NOERROR;
    }
    if (msg == DRV_QUERYFUNCTIONINSTANCEID) {
        if (!p1 || (size_t)p2 < (len + 1) * 2) return MMSYSERR_INVALPARAM;
        uint16_t *w = (uint16_t *)p1;
        for (size_t i = 0; i <= len; i++) w[i] = (uint16_t)(unsigned char)OUT_ENDPOINT_ID[i];
        return MMSYSERR_NOERROR;
    }
    return MMSYSERR_NOTSUPPORTED;
}

/* ---- waveIn ---- */
UINT waveInGetNumDevs(void) { return DEVICE_COUNT; }

MMRESULT waveInGetDevCaps(UINT id, WAVEINCAPSA *caps, UINT cb)
{
    if (id != WAVE_MAPPER && id >= DEVICE_COUNT) return MMSYSERR_BADDEVICEID;
    if (!caps || cb == 0) return MMSYSERR_INVALPARAM;
    WAVEINCAPSA c;
    memset(&c, 0, sizeof c);
    c.wMid = 1; c.wPid = 2; c.vDriverVersion = 0x0100;
    fill_name(c.szPname, IN_NAME);
    c.dwFormats = 0x000FFFFF; c.wChannels = 2;
    memcpy(caps, &c, cb < sizeof c ? cb : sizeof c);
    return MMSYSERR_NOERROR;
}

MMRESULT waveInOpen(wdev **ph, UINT id, const WAVEFORMATEX *fmt, DWORD_PTR cb, DWORD_PTR inst, DWORD flags)
{ return dev_open(1, ph, id, fmt, cb, inst, flags); }
MMRESULT waveInClose(wdev *d) { return dev_close(d); }
MMRESULT waveInPrepareHeader(wdev *d, WAVEHDR *h, UINT cb) { return dev_prepare(d, h, cb); }
MMRESULT waveInUnprepareHeader(wdev *d, WAVEHDR *h, UINT cb) { return dev_unprepare(d, h, cb); }
MMRESULT waveInAddBuffer(wdev *d, WAVEHDR *h, UINT cb) { return dev_queue(d, h, cb); }
MMRESULT waveInStart(wdev *d)
{
    if (!d) return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&d->mu);
    d->started = 1;
    pthread_cond_broadcast(&d->cv);
    pthread_mutex_unlock(&d->mu);
    return MMSYSERR_NOERROR;
}
MMRESULT waveInStop(wdev *d) { return dev_request(d, REQ_STOP); }
MMRESULT waveInReset(wdev *d) { return dev_request(d, REQ_RESET); }
