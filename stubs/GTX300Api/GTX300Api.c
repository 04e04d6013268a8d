/*
 * Stand-in for GTX300Api.dll, the printer maker's native library, which cannot be had here. It is
 * not that library: it does the work that src/GTApi.cs asks of it with a print data format of its
 * own, and it plays the printer, a device, with a folder. Only the entry points that a command
 * calls are here. Built with cc into libGTX300Api.dll.so (see src/GTX300CMD/GTX300CMD.csproj).
 *
 * Strings arrive as UTF-16 (CharSet.Unicode) and are turned into UTF-8; those inside GTOPTION and
 * GTDATA are fixed-size, zero-ended UTF-8. A C# bool is a 4-byte int; the structs are packed.
 *
 * The .arx3 file, written and read by this stand-in alone (native byte order):
 *   "GTX300\x1a\0"  8 bytes of heading
 *   int32           the number of parts, then each part:
 *   PARTHEAD        the GTOPTION it was made with, when it was made (seconds since 2000-01-01 UTC),
 *                   the print method (0 from a file, 1 from a bitmap), the white switch, the wait
 *                   before it in seconds (0 for the first part), the target rectangle in dots
 *                   (right and bottom inclusive), the image's width and height
 *   width*height*4  the image as RGBA pixels
 *
 * Print time of a file: the sum over its parts of
 *   wait + copies * (30 + rectangle height in dots / 20) * (2 for byInk 2) * (2 for bUniDirection)
 *
 * The printer: each printer string is a folder of that name under $GTX300_PRINTERS (else
 * GTX300Printers in $TMPDIR or /tmp), made on first use. It holds "state" (printing enabled, menu
 * locked, the print, cleaning, circulation and flush counts, the next job number, the serial number
 * and MAC address, both made from a hash of the printer string), "jobs" (a line a held job: number,
 * auto delete, name), jobN.arx3 (the job's data) and "log" (a line an entry: seconds since
 * 2000-01-01 UTC, kind print, operation or maintenance, text).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <sys/stat.h>
#include <unistd.h>
#include <stb_image.h>
#include <stb_image_write.h>
#include <stb_image_resize.h>

#define ERR_INK -1106  /* byInk outside 0 to 3 */
#define ERR_EXT -2001  /* an image extension that cannot be read */
#define ERR_LOAD -2002 /* a file that does not decode, or is not a stand-in .arx3 */
#define ERR_WRITE -1   /* a file that cannot be written */
#define ERR_EMPTY -2   /* separate would write an empty file */
#define ERR_PRINTER -3 /* the printer cannot be had, or refuses */
#define GT_EPOCH 946684800LL /* 2000-01-01 UTC in Unix time */

#pragma pack(push, 1)
#define SETTINGS                                                                                   \
    uint8_t byInk;                                                                                 \
    int32_t bEcoMode;                                                                              \
    uint8_t byQuality, byResolution, byInkVolume, byDoublePrint, byHighlight, byMask;              \
    uint8_t byWhiteEnhance, byWhiteEnhanceNonBleed;
#define SETTINGS2                                                                                  \
    int32_t bFastMode, bDivide;                                                                    \
    uint8_t byDivideSpan;                                                                          \
    int32_t bPause;                                                                                \
    uint8_t byPauseSpan;                                                                           \
    int32_t bMaterialBlack, bMultiple, bTransColor, colorTrans;                                    \
    uint8_t byTolerance, byMinWhite, byChoke;                                                      \
    int32_t bBleedReduce;                                                                          \
    uint8_t bySaturation, byBrightness, byContrast;                                                \
    int32_t iCyanBalance, iMagentaBalance, iYellowBalance, iBlackBalance, bUniDirection;

typedef struct {
    char szFileName[260];
    int32_t uiCopies;
    char szJobName[128];
    uint8_t byPlatenSize;
    SETTINGS
    SETTINGS2
} GTOPTION;

typedef struct {
    char szJobName[128];
    char szDateTime[20];
    uint8_t byPrintMethod;
    char szPlatenSize[8];
    SETTINGS
    int32_t uiTime, uiWhiteness;
    SETTINGS2
    int32_t uiInkColor, uiInkWhite, uiCopies;
} GTDATA;

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cx, cy; } SIZE;

typedef struct {
    GTOPTION option;
    int64_t made;
    uint8_t method;
    int32_t white, wait;
    RECT rect;
    int32_t width, height;
} PARTHEAD;
#pragma pack(pop)

/* The settings that GTDATA shares with GTOPTION. */
#define SHARED(X) X(byInk) X(bEcoMode) X(byQuality) X(byResolution) X(byInkVolume) X(byDoublePrint) \
    X(byHighlight) X(byMask) X(byWhiteEnhance) X(byWhiteEnhanceNonBleed) X(bFastMode) X(bDivide)    \
    X(byDivideSpan) X(bPause) X(byPauseSpan) X(bMaterialBlack) X(bMultiple) X(bTransColor)          \
    X(colorTrans) X(byTolerance) X(byMinWhite) X(byChoke) X(bBleedReduce) X(bySaturation)           \
    X(byBrightness) X(byContrast) X(iCyanBalance) X(iMagentaBalance) X(iYellowBalance)              \
    X(iBlackBalance) X(bUniDirection) X(uiCopies)

typedef struct { PARTHEAD h; uint8_t *rgba; } PART;
typedef struct { int count; PART *parts; } DATA;

static const char HEAD[8] = "GTX300\x1a";

/* GDI+ flat API of libgdiplus, which owns the bitmap handle that GTApi.PrintBitmap passes. */
extern int GdipGetImageWidth(void *image, unsigned *width);
extern int GdipGetImageHeight(void *image, unsigned *height);
extern int GdipBitmapGetPixel(void *bitmap, int x, int y, uint32_t *argb);

static char *utf8(const uint16_t *s)
{
    size_t n = 0;
    char *out, *p;
    if (!s) return NULL;
    while (s[n]) n++;
    out = p = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    return slash ? slash + 1 : path;
}

static void data_free(DATA *d)
{
    for (int i = 0; i < d->count; i++) free(d->parts[i].rgba);
    free(d->parts);
    d->count = 0;
    d->parts = NULL;
}

static int data_read(const char *path, DATA *d)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    char head[8];
    int32_t n;
    d->count = 0;
    d->parts = NULL;
    if (!f) return ERR_LOAD;
    if (fread(head, 8, 1, f) != 1 || memcmp(head, HEAD, 8) || fread(&n, 4, 1, f) != 1 || n < 1 || n > 4096)
        goto bad;
    d->parts = calloc(n, sizeof(PART));
    d->count = n;
    for (int i = 0; i < n; i++) {
        PART *p = &d->parts[i];
        if (fread(&p->h, sizeof p->h, 1, f) != 1 || p->h.width <= 0 || p->h.height <= 0
            || (int64_t)p->h.width * p->h.height > (1 << 28))
            goto bad;
        p->rgba = malloc((size_t)p->h.width * p->h.height * 4);
        if (fread(p->rgba, (size_t)p->h.width * p->h.height * 4, 1, f) != 1) goto bad;
    }
    fclose(f);
    return 0;
bad:
    fclose(f);
    data_free(d);
    return ERR_LOAD;
}

static int data_write(const char *path, const DATA *d)
{
    FILE *f = path ? fopen(path, "wb") : NULL;
    int32_t n = d->count;
    int ok;
    if (!f) return ERR_WRITE;
    ok = fwrite(HEAD, 8, 1, f) == 1 && fwrite(&n, 4, 1, f) == 1;
    for (int i = 0; ok && i < n; i++) {
        const PART *p = &d->parts[i];
        ok = fwrite(&p->h, sizeof p->h, 1, f) == 1
          && fwrite(p->rgba, (size_t)p->h.width * p->h.height * 4, 1, f) == 1;
    }
    return fclose(f) == 0 && ok ? 0 : ERR_WRITE;
}

static int data_time(const DATA *d)
{
    int64_t total = 0;
    for (int i = 0; i < d->count; i++) {
        const PARTHEAD *h = &d->parts[i].h;
        int64_t t = 30 + (h->rect.bottom - h->rect.top + 1) / 20;
        t *= h->option.uiCopies > 1 ? h->option.uiCopies : 1;
        t *= h->option.byInk == 2 ? 2 : 1;
        t *= h->option.bUniDirection ? 2 : 1;
        total += h->wait + t;
    }
    return (int)total;
}

static const char *platen(uint8_t index)
{
    static const char *sizes[] = { "16x21", "16x18", "14x16", "10x12", "7x8" };
    return index < 5 ? sizes[index] : index == 8 ? sizes[0] : "14x16.54";
}

/* ---- the printer ---- */

typedef struct {
    char dir[4096];
    int enabled, locked, prints, cleanings, circulations, flushes, next;
    char serial[16], mac[24];
} PRINTER;

typedef struct { int number, autodelete; char name[128]; } JOB;

static char *at(const PRINTER *pr, const char *name, char *buf)
{
    snprintf(buf, 4200, "%s/%s", pr->dir, name);
    return buf;
}

static int printer_save(const PRINTER *pr)
{
    char path[4200];
    FILE *f = fopen(at(pr, "state", path), "w");
    if (!f) return ERR_PRINTER;
    fprintf(f, "%d %d %d %d %d %d %d %s %s\n", pr->enabled, pr->locked, pr->prints, pr->cleanings,
            pr->circulations, pr->flushes, pr->next, pr->serial, pr->mac);
    return fclose(f) ? ERR_PRINTER : 0;
}

static int printer_open(const char *printer, PRINTER *pr)
{
    const char *root = getenv("GTX300_PRINTERS"), *tmp = getenv("TMPDIR");
    char path[4200];
    FILE *f;
    memset(pr, 0, sizeof *pr);
    if (!printer || !*printer) return ERR_PRINTER;
    if (root && *root)
        snprintf(pr->dir, sizeof pr->dir, "%s", root);
    else
        snprintf(pr->dir, sizeof pr->dir, "%s/GTX300Printers", tmp && *tmp ? tmp : "/tmp");
    mkdir(pr->dir, 0777);
    snprintf(pr->dir + strlen(pr->dir), sizeof pr->dir - strlen(pr->dir), "/%s", printer);
    if (mkdir(pr->dir, 0777) == 0) {
        uint32_t hash = 2166136261u;
        for (const char *c = printer; *c; c++) hash = (hash ^ (uint8_t)*c) * 16777619u;
        pr->enabled = 1;
        pr->next = 1;
        snprintf(pr->serial, sizeof pr->serial, "S%08X", hash);
        snprintf(pr->mac, sizeof pr->mac, "02:00:%02X:%02X:%02X:%02X",
                 hash >> 24, hash >> 16 & 0xFF, hash >> 8 & 0xFF, hash & 0xFF);
        return printer_save(pr);
    }
    f = fopen(at(pr, "state", path), "r");
    if (!f) return ERR_PRINTER;
    int read = fscanf(f, "%d %d %d %d %d %d %d %15s %23s", &pr->enabled, &pr->locked, &pr->prints,
                      &pr->cleanings, &pr->circulations, &pr->flushes, &pr->next, pr->serial, pr->mac);
    fclose(f);
    return read == 9 ? 0 : ERR_PRINTER;
}

static void printer_log(const PRINTER *pr, const char *kind, const char *text)
{
    char path[4200];
    FILE *f = fopen(at(pr, "log", path), "a");
    if (!f) return;
    fprintf(f, "%lld,%s,%s\n", (long long)(time(NULL) - GT_EPOCH), kind, text);
    fclose(f);
}

/* Reads the held jobs, oldest first; the caller frees *jobs. */
static int jobs_read(const PRINTER *pr, JOB **jobs)
{
    char path[4200], line[256];
    int n = 0, size = 0, used;
    FILE *f = fopen(at(pr, "jobs", path), "r");
    *jobs = NULL;
    while (f && fgets(line, sizeof line, f)) {
        if (n == size) *jobs = realloc(*jobs, (size = size * 2 + 8) * sizeof(JOB));
        if (sscanf(line, "%d %d %n", &(*jobs)[n].number, &(*jobs)[n].autodelete, &used) < 2) continue;
        line[strcspn(line, "\n")] = 0;
        snprintf((*jobs)[n++].name, 128, "%s", line + used);
    }
    if (f) fclose(f);
    return n;
}

static int jobs_write(const PRINTER *pr, const JOB *jobs, int n)
{
    char path[4200];
    FILE *f = fopen(at(pr, "jobs", path), "w");
    if (!f) return ERR_PRINTER;
    for (int i = 0; i < n; i++) fprintf(f, "%d %d %s\n", jobs[i].number, jobs[i].autodelete, jobs[i].name);
    return fclose(f) ? ERR_PRINTER : 0;
}

static char *job_path(const PRINTER *pr, int number, char *buf)
{
    snprintf(buf, 4200, "%s/job%d.arx3", pr->dir, number);
    return buf;
}

/* The printer holds the data as a job. */
static int printer_hold(const char *printer, const DATA *d, const char *name, int autodelete)
{
    PRINTER pr;
    char path[4200], text[160];
    FILE *f;
    int ret = printer_open(printer, &pr);
    if (ret) return ret;
    if (!pr.enabled) return ERR_PRINTER;
    ret = data_write(job_path(&pr, pr.next, path), d);
    if (ret) return ret;
    f = fopen(at(&pr, "jobs", path), "a");
    if (!f) return ERR_PRINTER;
    fprintf(f, "%d %d %s\n", pr.next++, autodelete ? 1 : 0, name);
    fclose(f);
    snprintf(text, sizeof text, "job received: %s", name);
    printer_log(&pr, "print", text);
    return printer_save(&pr);
}

/* ---- print data files ---- */

static int part_print(const char *printer, PART *p, GTOPTION *option, RECT rect, int method, int white,
                      const char *name)
{
    DATA d = { 1, p };
    int ret;
    p->h.option = *option;
    p->h.made = time(NULL) - GT_EPOCH;
    p->h.method = (uint8_t)method;
    p->h.white = white ? 1 : 0;
    p->h.wait = 0;
    p->h.rect = rect;
    if (option->szFileName[0])
        ret = data_write(option->szFileName, &d);
    else
        ret = printer_hold(printer, &d, option->szJobName[0] ? option->szJobName : name, 0);
    free(p->rgba);
    return ret;
}

int GTX300PrintFile(const uint16_t *printer, GTOPTION option, RECT rect, const uint16_t *file, int white)
{
    char *path = utf8(file), *name = utf8(printer);
    const char *ext = path ? strrchr(base_name(path), '.') : NULL;
    PART part;
    int channels, ret = 0;
    if (option.byInk > 3)
        ret = ERR_INK;
    else if (!ext || (strcasecmp(ext, ".png") && strcasecmp(ext, ".jpg") && strcasecmp(ext, ".jpeg")
                      && strcasecmp(ext, ".bmp") && strcasecmp(ext, ".gif")))
        ret = ERR_EXT;
    else if (!(part.rgba = stbi_load(path, &part.h.width, &part.h.height, &channels, 4)))
        ret = ERR_LOAD;
    else
        ret = part_print(name, &part, &option, rect, 0, white, base_name(path));
    free(path);
    free(name);
    return ret;
}

int GTX300PrintBitmap(const uint16_t *printer, GTOPTION option, RECT rect, void *bitmap)
{
    char *name;
    unsigned width = 0, height = 0;
    uint32_t argb;
    PART part;
    int ret;
    if (option.byInk > 3) return ERR_INK;
    if (GdipGetImageWidth(bitmap, &width) || GdipGetImageHeight(bitmap, &height) || !width || !height)
        return ERR_LOAD;
    part.h.width = (int32_t)width;
    part.h.height = (int32_t)height;
    part.rgba = malloc((size_t)width * height * 4);
    for (unsigned y = 0; y < height; y++) {
        for (unsigned x = 0; x < width; x++) {
            uint8_t *px = part.rgba + ((size_t)y * width + x) * 4;
            argb = 0;
            GdipBitmapGetPixel(bitmap, (int)x, (int)y, &argb);
            px[0] = argb >> 16 & 0xFF;
            px[1] = argb >> 8 & 0xFF;
            px[2] = argb & 0xFF;
            px[3] = argb >> 24;
        }
    }
    name = utf8(printer);
    ret = part_print(name, &part, &option, rect, 1, 0, "");
    free(name);
    return ret;
}

static int write_png(const char *path, const PART *p, SIZE limit)
{
    int width = p->h.width, height = p->h.height, ret;
    uint8_t *pixels = p->rgba, *scaled = NULL;
    if (limit.cx > 0 && limit.cy > 0 && (width > limit.cx || height > limit.cy)) {
        double kx = (double)limit.cx / width, ky = (double)limit.cy / height, k = kx < ky ? kx : ky;
        int w = (int)(width * k) > 0 ? (int)(width * k) : 1, h = (int)(height * k) > 0 ? (int)(height * k) : 1;
        scaled = malloc((size_t)w * h * 4);
        stbir_resize_uint8(pixels, width, height, 0, scaled, w, h, 0, 4);
        pixels = scaled;
        width = w;
        height = h;
    }
    ret = stbi_write_png(path, width, height, 4, pixels, width * 4) ? 0 : ERR_WRITE;
    free(scaled);
    return ret;
}

int GTX300ExtractData(const uint16_t *file, GTDATA *data, const uint16_t *image, SIZE limit)
{
    char *path = utf8(file), *png = utf8(image);
    DATA d;
    int ret = data_read(path, &d);
    if (ret == 0) {
        const PART *p = &d.parts[0];
        const GTOPTION *o = &p->h.option;
        time_t made = (time_t)(p->h.made + GT_EPOCH);
        struct tm local;
        int64_t opaque = 0, white = 0;
        memset(data, 0, sizeof *data);
        if (o->szJobName[0])
            snprintf(data->szJobName, sizeof data->szJobName, "%s", o->szJobName);
        else
            snprintf(data->szJobName, sizeof data->szJobName, "%.*s",
                     (int)strcspn(base_name(path), "."), base_name(path));
        localtime_r(&made, &local);
        strftime(data->szDateTime, sizeof data->szDateTime, "%Y/%m/%d %H:%M:%S", &local);
        data->byPrintMethod = p->h.method;
        snprintf(data->szPlatenSize, sizeof data->szPlatenSize, "%s", platen(o->byPlatenSize));
#define COPY(field) data->field = o->field;
        SHARED(COPY)
        data->uiTime = data_time(&d);
        /* Colour ink on opaque pixels but pure white ones; white ink under them too, and on the
           pure white ones when the white switch is on. */
        for (int64_t i = 0; i < (int64_t)p->h.width * p->h.height; i++) {
            const uint8_t *px = p->rgba + i * 4;
            int pure = px[0] == 255 && px[1] == 255 && px[2] == 255;
            if (!px[3]) continue;
            opaque++;
            white += pure;
            data->uiInkColor += o->byInk != 1 && !pure;
            data->uiInkWhite += (o->byInk == 1 || o->byInk == 2) && (!pure || p->h.white);
        }
        data->uiWhiteness = opaque ? (int32_t)(white * 100 / opaque) : 0;
        if (png) ret = write_png(png, p, limit);
        data_free(&d);
    }
    free(path);
    free(png);
    return ret;
}

int GTX300PrintTime(const uint16_t *file, const uint16_t *timeFile)
{
    char *path = utf8(file), *out = utf8(timeFile);
    DATA d;
    int ret = data_read(path, &d);
    if (ret == 0) {
        FILE *f = out ? fopen(out, "w") : NULL;
        ret = f && fprintf(f, "%d", data_time(&d)) > 0 ? 0 : ERR_WRITE;
        if (f && fclose(f)) ret = ERR_WRITE;
        data_free(&d);
    }
    free(path);
    free(out);
    return ret;
}

int GTX300StackData(const uint16_t *file1, const uint16_t *file2, int wait, const uint16_t *fileOut)
{
    char *path1 = utf8(file1), *path2 = utf8(file2), *out = utf8(fileOut);
    DATA a, b, both;
    int ret = data_read(path1, &a);
    if (ret == 0 && (ret = data_read(path2, &b)) == 0) {
        both.count = a.count + b.count;
        both.parts = malloc(both.count * sizeof(PART));
        memcpy(both.parts, a.parts, a.count * sizeof(PART));
        memcpy(both.parts + a.count, b.parts, b.count * sizeof(PART));
        both.parts[a.count].h.wait = wait;
        ret = data_write(out, &both);
        free(both.parts);
        data_free(&b);
    }
    data_free(&a);
    free(path1);
    free(path2);
    free(out);
    return ret;
}

int GTX300SeparateData(const uint16_t *fileIn, const uint16_t *fileWhite, const uint16_t *fileColor)
{
    char *path = utf8(fileIn), *whitePath = utf8(fileWhite), *colorPath = utf8(fileColor);
    DATA in, white = { 0 }, color = { 0 };
    int ret = data_read(path, &in);
    if (ret == 0) {
        white.parts = malloc(in.count * sizeof(PART));
        color.parts = malloc(in.count * sizeof(PART));
        for (int i = 0; i < in.count; i++) {
            uint8_t ink = in.parts[i].h.option.byInk;
            if (ink == 1 || ink == 2) {
                white.parts[white.count] = in.parts[i];
                white.parts[white.count++].h.option.byInk = 1;
            }
            if (ink != 1) {
                color.parts[color.count] = in.parts[i];
                color.parts[color.count++].h.option.byInk = ink == 2 ? 0 : ink;
            }
        }
        if (!white.count || !color.count) {
            ret = ERR_EMPTY;
        } else {
            white.parts[0].h.wait = color.parts[0].h.wait = 0;
            ret = data_write(whitePath, &white);
            if (ret == 0) ret = data_write(colorPath, &color);
        }
        free(white.parts);
        free(color.parts);
        data_free(&in);
    }
    free(path);
    free(whitePath);
    free(colorPath);
    return ret;
}

/* ---- the printer's entry points ---- */

static int print_data(const uint16_t *printer, const uint16_t *file, const char *jobName, int autodelete)
{
    char *name = utf8(printer), *path = utf8(file);
    DATA d;
    int ret = data_read(path, &d);
    if (ret == 0) {
        ret = printer_hold(name, &d, jobName ? jobName : base_name(path), autodelete);
        data_free(&d);
    }
    free(name);
    free(path);
    return ret;
}

int GTX300PrintData(const uint16_t *printer, const uint16_t *file, const uint16_t *jobName)
{
    char *job = utf8(jobName);
    int ret = print_data(printer, file, job, 0);
    free(job);
    return ret;
}

int GTX300PrintData_AJD(const uint16_t *printer, const uint16_t *file, uint8_t autoDelete)
{
    return print_data(printer, file, NULL, autoDelete);
}

/* Prints the oldest job held: times copies, or its own copies when times is 0 or less. */
static int print_start(PRINTER *pr, int times)
{
    char path[4200], text[200];
    JOB *jobs;
    DATA d;
    int n = jobs_read(pr, &jobs), ret = ERR_PRINTER;
    if (pr->enabled && n > 0 && data_read(job_path(pr, jobs[0].number, path), &d) == 0) {
        int copies = d.parts[0].h.option.uiCopies > 1 ? d.parts[0].h.option.uiCopies : 1;
        if (times <= 0) times = copies;
        data_free(&d);
        pr->prints += times;
        snprintf(text, sizeof text, "job printed: %s x %d", jobs[0].name, times);
        printer_log(pr, "print", text);
        ret = 0;
        if (jobs[0].autodelete) {
            unlink(path);
            ret = jobs_write(pr, jobs + 1, n - 1);
        }
    }
    free(jobs);
    return ret;
}

int GTX300ControlPrinter(const uint16_t *printer, int type, int param1, int param2)
{
    static const char *texts[] = { "circulation", "auto cleaning", "print disable", "print enable",
                                   "menu lock", "menu unlock", NULL, "flush" };
    char *name = utf8(printer), path[4200];
    PRINTER pr;
    JOB *jobs;
    int n, ret = printer_open(name, &pr);
    (void)param2;
    free(name);
    if (ret) return ret;
    switch (type) {
    case 0: pr.circulations++; break;
    case 1: pr.cleanings++; break;
    case 2: pr.enabled = 0; break;
    case 3: pr.enabled = 1; break;
    case 4: pr.locked = 1; break;
    case 5: pr.locked = 0; break;
    case 6:
        ret = print_start(&pr, param1);
        break;
    case 7:
        n = jobs_read(&pr, &jobs);
        for (int i = 0; i < n; i++) unlink(job_path(&pr, jobs[i].number, path));
        free(jobs);
        pr.flushes++;
        ret = jobs_write(&pr, NULL, 0);
        break;
    default:
        return ERR_PRINTER;
    }
    if (ret) return ret;
    if (type != 6) printer_log(&pr, type < 2 ? "maintenance" : "operation", texts[type]);
    return printer_save(&pr);
}

/* NULL skips a part, "" writes it to standard output, else to that file. */
static FILE *out_open(const char *path)
{
    return *path ? fopen(path, "w") : stdout;
}

static int out_close(FILE *f)
{
    return (f == stdout ? fflush(f) : fclose(f)) ? ERR_WRITE : 0;
}

int GTX300GetStatus(const uint16_t *printer, const uint16_t *statFile, const uint16_t *optFile,
                    const uint16_t *maintFile)
{
    char *name = utf8(printer), *stat = utf8(statFile), *opt = utf8(optFile), *maint = utf8(maintFile);
    char path[4200];
    PRINTER pr;
    JOB *jobs = NULL;
    FILE *f;
    int n = 0, ret = printer_open(name, &pr);
    if (ret == 0) n = jobs_read(&pr, &jobs);
    if (ret == 0 && stat) {
        if (!(f = out_open(stat))) ret = ERR_WRITE;
        else {
            fprintf(f, "enabled,menulock,jobs\n%d,%d,%d\n", pr.enabled, pr.locked, n);
            ret = out_close(f);
        }
    }
    if (ret == 0 && opt) {
        if (!(f = out_open(opt))) ret = ERR_WRITE;
        else {
            fprintf(f, "name,copies,ink,platen,autodelete\n");
            for (int i = 0; i < n; i++) {
                DATA d;
                if (data_read(job_path(&pr, jobs[i].number, path), &d)) continue;
                fprintf(f, "%s,%d,%d,%s,%d\n", jobs[i].name, d.parts[0].h.option.uiCopies,
                        d.parts[0].h.option.byInk, platen(d.parts[0].h.option.byPlatenSize), jobs[i].autodelete);
                data_free(&d);
            }
            ret = out_close(f);
        }
    }
    if (ret == 0 && maint) {
        if (!(f = out_open(maint))) ret = ERR_WRITE;
        else {
            fprintf(f, "prints,cleanings,circulations,flushes\n%d,%d,%d,%d\n", pr.prints, pr.cleanings,
                    pr.circulations, pr.flushes);
            ret = out_close(f);
        }
    }
    free(jobs);
    free(name);
    free(stat);
    free(opt);
    free(maint);
    return ret;
}

int GTX300GetNumber(const uint16_t *printer, const uint16_t *counterFile, const uint16_t *serialFile,
                    const uint16_t *macFile)
{
    char *name = utf8(printer), *paths[3] = { utf8(counterFile), utf8(serialFile), utf8(macFile) };
    char counter[16];
    PRINTER pr;
    int ret = printer_open(name, &pr);
    snprintf(counter, sizeof counter, "%d", pr.prints);
    const char *heads[3] = { "counter", "serial", "mac" }, *values[3] = { counter, pr.serial, pr.mac };
    for (int i = 0; i < 3; i++) {
        FILE *f;
        if (ret == 0 && paths[i]) {
            if (!(f = out_open(paths[i]))) ret = ERR_WRITE;
            else {
                fprintf(f, "%s\n%s\n", heads[i], values[i]);
                ret = out_close(f);
            }
        }
        free(paths[i]);
    }
    free(name);
    return ret;
}

int GTX300GetLog(const uint16_t *printer, const uint16_t *file)
{
    char *name = utf8(printer), *out = utf8(file), path[4200], line[512];
    PRINTER pr;
    FILE *in, *f;
    int ret = printer_open(name, &pr);
    if (ret == 0) {
        f = out ? fopen(out, "w") : NULL;
        if (!f) {
            ret = ERR_WRITE;
        } else {
            fputs("time,kind,text\n", f);
            if ((in = fopen(at(&pr, "log", path), "r"))) {
                while (fgets(line, sizeof line, in)) fputs(line, f);
                fclose(in);
            }
            if (fclose(f)) ret = ERR_WRITE;
        }
    }
    free(name);
    free(out);
    return ret;
}

int GTX300PickLog(const uint16_t *logFile, const uint16_t *printFile, const uint16_t *operFile,
                  const uint16_t *maintFile, int64_t timeStart, int64_t timeEnd)
{
    static const char *kinds[3] = { "print", "operation", "maintenance" };
    char *log = utf8(logFile), *paths[3] = { utf8(printFile), utf8(operFile), utf8(maintFile) };
    char line[512], kind[16];
    FILE *in = log ? fopen(log, "r") : NULL, *outs[3] = { NULL };
    long long when;
    int ret = in ? 0 : ERR_LOAD;
    for (int i = 0; i < 3 && ret == 0; i++) {
        if (paths[i] && !(outs[i] = fopen(paths[i], "w"))) ret = ERR_WRITE;
        else if (outs[i]) fputs("time,kind,text\n", outs[i]);
    }
    while (ret == 0 && fgets(line, sizeof line, in)) {
        if (sscanf(line, "%lld,%15[^,],", &when, kind) != 2) continue;
        if ((timeStart && when < timeStart) || (timeEnd && when > timeEnd)) continue;
        for (int i = 0; i < 3; i++)
            if (outs[i] && !strcmp(kind, kinds[i])) fputs(line, outs[i]);
    }
    for (int i = 0; i < 3; i++) {
        if (outs[i] && fclose(outs[i])) ret = ERR_WRITE;
        free(paths[i]);
    }
    if (in) fclose(in);
    free(log);
    return ret;
}
