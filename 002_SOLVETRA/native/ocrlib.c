/*
 * OcrLib: the native image matching behind SOLVETRA.ImageRecognition (SymbolReader, ImageFilter).
 * An image (PixelData, Symbol.Data) is a 32-bit width, a 32-bit height, then the pixels row by
 * row from the top as 32-bit 0xAARRGGBB values. Errors run from 0 (a perfect match) to 1.
 */
#include <stdint.h>
#include <stdlib.h>

typedef struct { int32_t width, height; uint32_t pixels[]; } Image;
typedef struct { int32_t left, top, right, bottom; } Rect;

/* Brightness 0..255 of a pixel laid over black, rounded up: GDI+ may keep the white of a glyph
 * drawn on a transparent background as 254, and it must still match the glyph drawn on black. */
static int Intensity(uint32_t pixel)
{
    int sum = ((pixel >> 16) & 0xFF) + ((pixel >> 8) & 0xFF) + (pixel & 0xFF);
    return (sum * (int)(pixel >> 24) + 3 * 255 - 1) / (3 * 255);
}

/* Brightness at (x, y); outside the image it is black. */
static int IntensityAt(const Image *image, int x, int y)
{
    if (x < 0 || y < 0 || x >= image->width || y >= image->height)
        return 0;
    return Intensity(image->pixels[(size_t)y * image->width + x]);
}

/* Mean brightness difference between the image and the top left nodeWidth x nodeHeight part of
 * the symbol laid at (x, y). */
float OCR_EvaluateTest(const Image *image, const Image *symbol, int nodeWidth, int nodeHeight, int x, int y)
{
    int width = nodeWidth < symbol->width ? nodeWidth : symbol->width;
    int height = nodeHeight < symbol->height ? nodeHeight : symbol->height;
    long error = 0;

    for (int sy = 0; sy < height; sy++)
        for (int sx = 0; sx < width; sx++)
            error += abs(Intensity(symbol->pixels[(size_t)sy * symbol->width + sx]) - IntensityAt(image, x + sx, y + sy));
    return (float)error / (255.0f * width * height);
}

/* The whole symbol laid at (x, y). */
float OCR_Evaluate(const Image *image, const Image *symbol, int x, int y)
{
    return OCR_EvaluateTest(image, symbol, symbol->width, symbol->height, x, y);
}

/* Mean brightness inside the rectangle: 0 when it is empty (black), as a filtered-out region. */
float OCR_EvaluateRect(const Image *image, Rect rect)
{
    long sum = 0;
    long count = (long)(rect.right - rect.left) * (rect.bottom - rect.top);

    if (count <= 0)
        return 0.0f;
    for (int y = rect.top; y < rect.bottom; y++)
        for (int x = rect.left; x < rect.right; x++)
            sum += IntensityAt(image, x, y);
    return (float)sum / (255.0f * count);
}

/* Clears to transparent black each pixel whose red, green or blue differs from the filter image's
 * pixel at the same place by more than difference (0..255); the rest stays as it is. */
void Filter_FilterImage(Image *image, const Image *filterImage, float difference)
{
    for (int y = 0; y < image->height && y < filterImage->height; y++)
        for (int x = 0; x < image->width && x < filterImage->width; x++)
        {
            uint32_t *pixel = &image->pixels[(size_t)y * image->width + x];
            uint32_t filter = filterImage->pixels[(size_t)y * filterImage->width + x];

            for (int shift = 0; shift < 24; shift += 8)
                if (abs((int)((*pixel >> shift) & 0xFF) - (int)((filter >> shift) & 0xFF)) > difference)
                {
                    *pixel = 0;
                    break;
                }
        }
}
