/* Stand-in for the Windows DLLs kernel32 and gdi32, which can't be had under Mono on Linux.
 * It serves only the calls that the program makes: INI files (Get/WritePrivateProfileString),
 * global memory (GlobalAlloc/Lock/Unlock/Free), OutputDebugString, and SetDIBitsToDevice, which
 * draws a bottom-up 8-bit (colour table) or 24-bit DIB through libgdiplus.
 * Built by EveClone.csproj with gcc into libwinapi.so; App.config maps the DLL names to it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

/* ---- INI files ---- */

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *text;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    /* a folder opens too, but has no size to read */
    text = n >= 0 ? malloc(n + 1) : NULL;
    if (text)
        text[fread(text, 1, n, f)] = 0;
    fclose(f);
    return text;
}

static void trim(const char **start, const char **end)
{
    while (*start < *end && (**start == ' ' || **start == '\t'))
        (*start)++;
    while (*end > *start && ((*end)[-1] == ' ' || (*end)[-1] == '\t' || (*end)[-1] == '\r'))
        (*end)--;
}

static int same(const char *a, const char *a_end, const char *b)
{
    return (size_t)(a_end - a) == strlen(b) && strncasecmp(a, b, a_end - a) == 0;
}

/* Finds key in section. Sets line and line_end to the key's line, value and value_end to its value;
 * when the key is missing, *line is the place to insert it: the end of the section's last
 * non-blank line, or NULL when the section is missing. Returns 1 when the key was found. */
static int find_key(const char *text, const char *section, const char *key, const char **line,
                    const char **line_end, const char **value, const char **value_end)
{
    int in_section = 0;
    const char *p = text;
    *line = NULL;
    while (*p) {
        const char *end = strchr(p, '\n'), *s = p, *e;
        if (!end)
            end = p + strlen(p);
        e = end;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *name = s + 1, *name_end = memchr(name, ']', e - name);
            if (name_end) {
                trim(&name, &name_end);
                in_section = same(name, name_end, section);
                if (in_section)
                    *line = end;
            }
        } else if (in_section && s < e) {
            const char *eq = memchr(s, '=', e - s), *k_end = eq;
            *line = end;
            if (eq) {
                trim(&s, &k_end);
                if (same(s, k_end, key)) {
                    *line = p;
                    *line_end = end;
                    *value = eq + 1;
                    *value_end = e;
                    trim(value, value_end);
                    return 1;
                }
            }
        }
        p = *end ? end + 1 : end;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer,
                            int size, const char *path)
{
    char *text = read_file(path);
    const char *line, *line_end, *value = def ? def : "", *value_end = value + strlen(value);
    int n;
    if (text)
        find_key(text, section, key, &line, &line_end, &value, &value_end);
    n = value_end - value < size - 1 ? (int)(value_end - value) : size - 1;
    memcpy(buffer, value, n);
    buffer[n] = 0;
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *path)
{
    char *text = read_file(path);
    const char *line, *line_end, *v, *v_end;
    int found;
    FILE *f;
    if (!text)
        text = calloc(1, 1);
    found = find_key(text, section, key, &line, &line_end, &v, &v_end);
    if ((f = fopen(path, "wb"))) {
        if (found)
            fprintf(f, "%.*s%s=%s%s", (int)(line - text), text, key, value, line_end);
        else if (line)
            fprintf(f, "%.*s\n%s=%s%s", (int)(line - text), text, key, value, line);
        else
            fprintf(f, "%s%s[%s]\n%s=%s\n", text, *text && text[strlen(text) - 1] != '\n' ? "\n" : "", section, key, value);
    }
    free(text);
    return f && fclose(f) == 0;
}

/* ---- global memory: a handle is the block's own address ---- */

void *GlobalAlloc(unsigned int flags, unsigned int size)
{
    return calloc(1, size);
}

void *GlobalLock(void *handle)
{
    return handle;
}

int GlobalUnlock(void *handle)
{
    return 0;
}

void *GlobalFree(void *handle)
{
    free(handle);
    return NULL;
}

void OutputDebugString(const char *message)
{
    fprintf(stderr, "%s\n", message);
}

/* ---- SetDIBitsToDevice through libgdiplus ---- */

typedef struct {
    uint32_t size;
    int32_t width, height;
    uint16_t planes, bit_count;
    uint32_t compression, image_size;
    int32_t x_resolution, y_resolution;
    uint32_t colours_used, colours_important;
} bitmap_header;

int GdipGetDC(void *graphics, void **hdc);
int GdipReleaseDC(void *graphics, void *hdc);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipDrawImageRectI(void *graphics, void *image, int x, int y, int width, int height);
int GdipDisposeImage(void *image);

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

/* Under Mono, hdc is the GpGraphics that Graphics.GetHdc marked busy: it is released for the
 * drawing and taken again, so that Graphics.ReleaseHdc finds it as it left it. */
int SetDIBitsToDevice(void *hdc, int x_dest, int y_dest, int width, int height, int x_src, int y_src,
                      int start_scan, int scan_lines, const uint8_t *bits, const bitmap_header *header,
                      int colour_use)
{
    const uint8_t *colours = (const uint8_t *)header + header->size;
    int stride = ((header->width * header->bit_count + 31) & ~31) >> 3;
    int above = y_src + height - (start_scan + scan_lines), x, y, status;
    uint32_t *pixels;
    void *bitmap = NULL, *dc;
    if (!bits || (header->bit_count != 8 && header->bit_count != 24))
        return 0;
    /* GDI clips the source rectangle to the picture and to the scan lines handed over */
    if (x_src + width > header->width)
        width = header->width - x_src;
    if (above > 0) {
        y_dest += above;
        height -= above;
    }
    if (x_src < 0 || y_src < start_scan || width <= 0 || height <= 0)
        return 0;
    pixels = malloc((size_t)width * height * 4);
    for (y = 0; y < height; y++) {
        /* rows are stored bottom-up: the top row of the rectangle is the highest source row */
        const uint8_t *row = bits + (size_t)(y_src - start_scan + height - 1 - y) * stride;
        for (x = 0; x < width; x++) {
            const uint8_t *bgr = header->bit_count == 24 ? row + (x_src + x) * 3 : colours + row[x_src + x] * 4;
            pixels[y * width + x] = 0xFF000000u | bgr[2] << 16 | bgr[1] << 8 | bgr[0];
        }
    }
    GdipReleaseDC(hdc, hdc);
    status = GdipCreateBitmapFromScan0(width, height, width * 4, PIXEL_FORMAT_32BPP_ARGB, pixels, &bitmap);
    if (status == 0) {
        GdipDrawImageRectI(hdc, bitmap, x_dest, y_dest, width, height);
        GdipDisposeImage(bitmap);
    }
    GdipGetDC(hdc, &dc);
    free(pixels);
    return status == 0 ? height : 0;
}
