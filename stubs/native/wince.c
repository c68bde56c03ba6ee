/*
 * Stands in for the Windows CE system libraries coredll.dll and aygshell.dll (libwince.so,
 * mapped to both names by <dllmap> in Talvivia.exe.config). Only the entry points the program
 * P/Invokes are here: DrawText, SelectObject, DeleteObject, CreateWindowEx,
 * GetUserDefaultUILanguage, GetSystemDefaultUILanguage (coredll) and SHInitExtraControls
 * (aygshell).
 *
 * Under Mono the HDC that Graphics.GetHdc() hands out is libgdiplus's GpGraphics and the font
 * that Font.ToHfont() returns is the Font's own GpFont, so text is measured with libgdiplus's
 * flat API on a graphics of our own (the caller's graphics is busy while its HDC is out).
 */
#include <dlfcn.h>
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define DT_WORDBREAK 0x00000010

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { float x, y, width, height; } RectF;

static int (*GdipCreateBitmapFromScan0)(int, int, int, int, unsigned char *, void **);
static int (*GdipGetImageGraphicsContext)(void *, void **);
static int (*GdipCreateStringFormat)(int, unsigned short, void **);
static int (*GdipMeasureString)(void *, const uint16_t *, int, void *, const RectF *, void *,
                                RectF *, int *, int *);

static void *measureGraphics, *measureFormat;

/* The font selected into each HDC; a font of NULL frees the slot. */
static struct { void *hdc, *font; } selected[16];

/* Opens the libgdiplus Mono already uses and makes a 1x1 bitmap graphics to measure on. */
static int measure_init(void)
{
    void *lib, *bitmap = NULL;

    if (measureGraphics)
        return 1;
    lib = dlopen("libgdiplus.so.0", RTLD_NOW);
    if (!lib)
        lib = dlopen("libgdiplus.so", RTLD_NOW);
    if (!lib)
        return 0;
    GdipCreateBitmapFromScan0 = dlsym(lib, "GdipCreateBitmapFromScan0");
    GdipGetImageGraphicsContext = dlsym(lib, "GdipGetImageGraphicsContext");
    GdipCreateStringFormat = dlsym(lib, "GdipCreateStringFormat");
    GdipMeasureString = dlsym(lib, "GdipMeasureString");
    if (!GdipCreateBitmapFromScan0 || !GdipGetImageGraphicsContext || !GdipCreateStringFormat
        || !GdipMeasureString)
        return 0;
    /* 0x26200A is PixelFormat32bppARGB. */
    if (GdipCreateBitmapFromScan0(1, 1, 0, 0x26200A, NULL, &bitmap) != 0
        || GdipGetImageGraphicsContext(bitmap, &measureGraphics) != 0
        || GdipCreateStringFormat(0, 0, &measureFormat) != 0)
    {
        measureGraphics = NULL;
        return 0;
    }
    return 1;
}

/* Decodes the 8-bit (UTF-8) text Mono passes into UTF-16 for GDI+; returns the unit count. */
static int utf8_to_utf16(const unsigned char *s, uint16_t *out)
{
    int n = 0;
    uint32_t c;

    while (*s)
    {
        if (*s < 0x80)
            c = *s++;
        else if ((*s & 0xE0) == 0xC0 && s[1])
            c = ((s[0] & 0x1F) << 6) | (s[1] & 0x3F), s += 2;
        else if ((*s & 0xF0) == 0xE0 && s[1] && s[2])
            c = ((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F), s += 3;
        else if ((*s & 0xF8) == 0xF0 && s[1] && s[2] && s[3])
            c = ((s[0] & 0x07) << 18) | ((s[1] & 0x3F) << 12) | ((s[2] & 0x3F) << 6) | (s[3] & 0x3F), s += 4;
        else
            c = *s++;
        if (c >= 0x10000)
        {
            c -= 0x10000;
            out[n++] = 0xD800 | (c >> 10);
            c = 0xDC00 | (c & 0x3FF);
        }
        out[n++] = (uint16_t)c;
    }
    return n;
}

void *SelectObject(void *hdc, void *obj)
{
    void *previous = NULL;
    int i, slot = -1;

    for (i = 0; i < 16; i++)
    {
        if (selected[i].hdc == hdc && hdc)
        {
            slot = i;
            break;
        }
        if (slot < 0 && !selected[i].hdc)
            slot = i;
    }
    if (slot < 0)
        return NULL;
    if (selected[slot].hdc == hdc)
        previous = selected[slot].font;
    selected[slot].hdc = obj ? hdc : NULL;
    selected[slot].font = obj;
    return previous;
}

/* The font belongs to its managed Font, which frees it; nothing is owned here. */
int DeleteObject(void *obj)
{
    return obj != NULL;
}

/*
 * Measures the text with the font selected into hdc, wrapped to the rectangle's width when
 * DT_WORDBREAK is given, sets the rectangle's bottom to fit it and returns the height. Nothing
 * is drawn: the program only calls it with DT_CALCRECT.
 */
int DrawText(void *hdc, const char *text, int count, RECT *rect, unsigned int format)
{
    void *font = NULL;
    uint16_t *wide;
    RectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    int i, length, height;

    for (i = 0; i < 16; i++)
        if (selected[i].hdc == hdc && hdc)
            font = selected[i].font;
    if (!font || !text || !rect || !measure_init())
        return 0;
    wide = malloc((strlen(text) + 1) * sizeof(uint16_t));
    if (!wide)
        return 0;
    length = utf8_to_utf16((const unsigned char *)text, wide);
    if (count >= 0 && count < length)
        length = count;
    if (format & DT_WORDBREAK)
        layout.width = (float)(rect->right - rect->left);
    if (GdipMeasureString(measureGraphics, wide, length, font, &layout, measureFormat, &box, NULL, NULL) != 0)
        box.height = 0;
    free(wide);
    height = (int)ceilf(box.height);
    rect->bottom = rect->top + height;
    return height;
}

/* aygshell: there are no extra device controls to register. */
int SHInitExtraControls(void)
{
    return 1;
}

/* The only window asked for is a SIPPREF one; with no on-screen keyboard there is none to make. */
void *CreateWindowEx(uint32_t exStyle, const char *className, const char *windowName, uint32_t style,
                     int x, int y, int width, int height, void *parent, void *menu, void *instance, void *param)
{
    return NULL;
}

/* The machine's language: Portuguese (Portugal) when LANG starts with pt_PT, else US English. */
static unsigned short ui_language(void)
{
    const char *lang = getenv("LANG");

    return (lang && strncmp(lang, "pt_PT", 5) == 0) ? 2070 : 1033;
}

unsigned short GetUserDefaultUILanguage(void)
{
    return ui_language();
}

unsigned short GetSystemDefaultUILanguage(void)
{
    return ui_language();
}
