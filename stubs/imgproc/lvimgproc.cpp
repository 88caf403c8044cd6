// Stand-in for the image-processing library (sv.imgproc.x64): image descriptors, file I/O, LUTs,
// geometry, colour and Bayer processing and overlays for the C# library's Lvip* DllImports;
// written for this project; work handed to OpenCV where it has it.
//
// Choices a caller should know:
//  - Status codes: 0 = success, 1280 = invalid parameter, 1281 = unsupported pixel format,
//    1282 = file could not be read/written, 1283 = image has no data, 1284 = destination does
//    not match (size/format) and ReallocateDst was not given, 1285 = no device context.
//  - Formats: Mono8, Mono16, BGR8, RGB8, BGRA8, RGBA8, BayerGR8/RG8/GB8/BG8; others fail (1281).
//  - LvipInitImgInfo (and LvipBmpInfoToImgInfo) describe a fresh image: they set pData = null
//    and never free; deallocate first. LinePitch = Width * BytesPerPixel, rounded up to 4, 8 or
//    16 bytes with the DWordAligned, QWordAligned or SSEAligned attribute.
//  - Destination convention: pDst == null -> the result replaces the source (its data is reused
//    when size and format stay, else reallocated); pDst with ReallocateDst -> dst is
//    reinitialised/reallocated when it does not match; otherwise dst must already match (1284).
//    Lines that miss the alignment the destination's attributes ask for do not match.
//  - Mono images use the green LUT table. A LUT of an 8/10/12-bit type is applied through that
//    depth's table; Uni types use the 8-bit table (12-bit for Mono16).
//  - Luminance everywhere = (77 R + 150 G + 29 B + 128) >> 8; Mono16 <-> Mono8 is >> 8 / * 257.
#include <lvip.h>
#include <opencv2/core.hpp>
#include <opencv2/imgproc.hpp>
#include <opencv2/imgcodecs.hpp>
#include <algorithm>
#include <cmath>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <functional>
#include <vector>

#define LVIP_EXPORT extern "C" __attribute__((visibility("default")))

namespace {

enum : int { ST_OK = 0, ST_PARAM = 1280, ST_FORMAT = 1281, ST_FILE = 1282, ST_NODATA = 1283,
             ST_MISMATCH = 1284, ST_NODC = 1285 };

inline int lum(int r, int g, int b) { return (r * 77 + g * 150 + b * 29 + 128) >> 8; }

#pragma pack(push, 1)
struct BmpHeader { // BITMAPINFOHEADER
    uint32_t biSize; int32_t biWidth, biHeight; uint16_t biPlanes, biBitCount;
    uint32_t biCompression, biSizeImage; int32_t biXPelsPerMeter, biYPelsPerMeter;
    uint32_t biClrUsed, biClrImportant;
};
#pragma pack(pop)
// Row stride of the pixels that go with a header: biSizeImage / height when that holds at least
// a full row, else the Windows default (rows padded to 4 bytes).
uint32_t bmpStride(const BmpHeader& h)
{
    uint32_t rows = (uint32_t)std::abs(h.biHeight), minRow = (uint32_t)h.biWidth * (h.biBitCount / 8);
    if (rows && h.biSizeImage / rows >= minRow) return h.biSizeImage / rows;
    return (minRow + 3) & ~3u;
}

uint32_t bppOf(uint32_t pf)
{
    switch (pf) {
    case LVPIXELFORMAT_MONO8: case LVPIXELFORMAT_BAYERGR8: case LVPIXELFORMAT_BAYERRG8:
    case LVPIXELFORMAT_BAYERGB8: case LVPIXELFORMAT_BAYERBG8: return 1;
    case LVPIXELFORMAT_MONO16: return 2;
    case LVPIXELFORMAT_RGB8: case LVPIXELFORMAT_BGR8: return 3;
    case LVPIXELFORMAT_RGBA8: case LVPIXELFORMAT_BGRA8: return 4;
    default: return 0;
    }
}
bool isBayer(uint32_t pf) { return pf >= LVPIXELFORMAT_BAYERGR8 && pf <= LVPIXELFORMAT_BAYERBG8; }
bool isColor(uint32_t pf) { return bppOf(pf) >= 3; }

// Colour (0 = R, 1 = G, 2 = B) of the pixel at (x, y) of a Bayer layout.
int bayerColor(uint32_t pf, int x, int y)
{
    static const int lay[4][4] = { {1, 0, 2, 1},   // GR: G R / B G
                                   {0, 1, 1, 2},   // RG: R G / G B
                                   {1, 2, 0, 1},   // GB: G B / R G
                                   {2, 1, 1, 0} }; // BG: B G / G R
    return lay[pf - LVPIXELFORMAT_BAYERGR8][(y & 1) * 2 + (x & 1)];
}

// Colour held by channel k of a pixel (-1 = alpha); Mono counts as green.
int chanColor(uint32_t pf, int k)
{
    switch (pf) {
    case LVPIXELFORMAT_BGR8: case LVPIXELFORMAT_BGRA8: return k < 3 ? 2 - k : -1;
    case LVPIXELFORMAT_RGB8: case LVPIXELFORMAT_RGBA8: return k < 3 ? k : -1;
    default: return 1;
    }
}

int cvType(uint32_t pf)
{
    switch (bppOf(pf)) { case 1: return CV_8UC1; case 2: return CV_16UC1; case 3: return CV_8UC3; default: return CV_8UC4; }
}
// A view of the image's pixels (no copy).
cv::Mat wrap(const LvipImgInfo* p)
{
    return cv::Mat((int)p->Height, (int)p->Width, cvType(p->PixelFormat), p->pData, p->LinePitch);
}
// Status for an image that is to be read.
int checkSrc(const LvipImgInfo* p)
{
    if (!p) return ST_PARAM;
    if (!bppOf(p->PixelFormat)) return ST_FORMAT;
    if (!p->pData || !p->Width || !p->Height) return ST_NODATA;
    if (p->LinePitch < p->Width * bppOf(p->PixelFormat)) return ST_PARAM;
    return ST_OK;
}

// Reads / writes pixel x of a row as R, G, B (putRGB: grey = luminance, Bayer = own channel).
void getRGB(const uint8_t* row, uint32_t pf, int x, int& r, int& g, int& b)
{
    switch (pf) {
    case LVPIXELFORMAT_MONO16: r = g = b = ((const uint16_t*)row)[x] >> 8; break;
    case LVPIXELFORMAT_BGR8: b = row[3 * x]; g = row[3 * x + 1]; r = row[3 * x + 2]; break;
    case LVPIXELFORMAT_RGB8: r = row[3 * x]; g = row[3 * x + 1]; b = row[3 * x + 2]; break;
    case LVPIXELFORMAT_BGRA8: b = row[4 * x]; g = row[4 * x + 1]; r = row[4 * x + 2]; break;
    case LVPIXELFORMAT_RGBA8: r = row[4 * x]; g = row[4 * x + 1]; b = row[4 * x + 2]; break;
    default: r = g = b = row[x]; break; // Mono8 (and a Bayer sample read as grey)
    }
}
void putRGB(uint8_t* row, uint32_t pf, int x, int y, int r, int g, int b)
{
    uint8_t* p;
    switch (pf) {
    case LVPIXELFORMAT_MONO8: row[x] = (uint8_t)lum(r, g, b); break;
    case LVPIXELFORMAT_MONO16: ((uint16_t*)row)[x] = (uint16_t)(lum(r, g, b) * 257); break;
    case LVPIXELFORMAT_BGR8: p = row + 3 * x; p[0] = (uint8_t)b; p[1] = (uint8_t)g; p[2] = (uint8_t)r; break;
    case LVPIXELFORMAT_RGB8: p = row + 3 * x; p[0] = (uint8_t)r; p[1] = (uint8_t)g; p[2] = (uint8_t)b; break;
    case LVPIXELFORMAT_BGRA8: p = row + 4 * x; p[0] = (uint8_t)b; p[1] = (uint8_t)g; p[2] = (uint8_t)r; p[3] = 255; break;
    case LVPIXELFORMAT_RGBA8: p = row + 4 * x; p[0] = (uint8_t)r; p[1] = (uint8_t)g; p[2] = (uint8_t)b; p[3] = 255; break;
    default: { int c = bayerColor(pf, x, y); row[x] = (uint8_t)(c == 0 ? r : c == 1 ? g : b); } break;
    }
}

const uint32_t ATTR_ALIGNED = LVIP_IMGATTR_DWORDALIGNED | LVIP_IMGATTR_QWORDALIGNED | LVIP_IMGATTR_SSEALIGNED;
// The line alignment in bytes that the attributes ask for.
uint32_t alignOf(uint32_t attr)
{
    return attr & LVIP_IMGATTR_SSEALIGNED ? 16 : attr & LVIP_IMGATTR_QWORDALIGNED ? 8 : attr & LVIP_IMGATTR_DWORDALIGNED ? 4 : 1;
}
void initInfo(LvipImgInfo* p, uint32_t w, uint32_t h, uint32_t pf, uint32_t attr)
{
    p->StructSize = sizeof(LvipImgInfo);
    p->Width = w; p->Height = h; p->PixelFormat = pf; p->Attributes = attr;
    p->BytesPerPixel = bppOf(pf);
    uint32_t align = alignOf(attr);
    p->LinePitch = (w * p->BytesPerPixel + align - 1) / align * align;
    p->pData = p->pDataR = p->pDataG = p->pDataB = nullptr;
}
void freeData(LvipImgInfo* p)
{
    if (p->pData && !(p->Attributes & LVIP_IMGATTR_NOTDATAOWNER)) std::free(p->pData);
    p->pData = nullptr;
    p->Attributes &= ~LVIP_IMGATTR_NOTDATAOWNER;
}
int allocData(LvipImgInfo* p)
{
    freeData(p);
    size_t n = (size_t)p->LinePitch * p->Height;
    p->pData = std::calloc(n ? n : 1, 1);
    return p->pData ? ST_OK : ST_PARAM;
}
// Makes p a fresh image of format pf holding a copy of m (old owned data freed).
int storeMat(LvipImgInfo* p, const cv::Mat& m, uint32_t pf)
{
    freeData(p);
    initInfo(p, (uint32_t)m.cols, (uint32_t)m.rows, pf, p->Attributes & (LVIP_IMGATTR_BOTTOMUP | ATTR_ALIGNED));
    if (int st = allocData(p)) return st;
    cv::Mat d = wrap(p);
    m.copyTo(d);
    return ST_OK;
}
// Puts a computed result where the destination convention says (see the top of the file).
int deliver(LvipImgInfo* pSrc, LvipImgInfo* pDst, const cv::Mat& res, uint32_t pf, uint32_t opt)
{
    LvipImgInfo* t = pDst ? pDst : pSrc;
    if (t->pData && t->PixelFormat == pf && t->Width == (uint32_t)res.cols && t->Height == (uint32_t)res.rows &&
        t->LinePitch >= t->Width * bppOf(pf) && t->LinePitch % alignOf(t->Attributes) == 0) {
        cv::Mat d = wrap(t);
        res.copyTo(d);
        return ST_OK;
    }
    if (!pDst || (opt & LVIP_OPTION_REALLOCATEDST)) return storeMat(t, res, pf);
    return ST_MISMATCH;
}

const uint32_t OPT_WBCORRECT = 0x00100000u, OPT_JPEG_HEADERONLY = 0x8000u, OPT_JPEG_TOBGR = 0x4000u,
               OPT_BMP_BOTTOMUP = 0x8000u, OPT_BMP_TOPDOWN = 0x4000u, OPT_TIFF_16BIT = 0x2000u;

// ---- pixel-format conversions (BGR8 as the common intermediate)

cv::Mat mono16To8(const cv::Mat& m)
{
    cv::Mat d(m.size(), CV_8UC1);
    for (int y = 0; y < m.rows; y++)
        for (int x = 0; x < m.cols; x++) d.at<uint8_t>(y, x) = (uint8_t)(m.at<uint16_t>(y, x) >> 8);
    return d;
}
// OpenCV names a Bayer pattern by the second row's 2nd and 3rd pixels, GenICam by the first row.
int cvBayerCode(uint32_t pf, int kind) // kind 0 = bilinear to BGR, 1 = VNG to BGR, 2 = edge-aware to BGR
{
    static const int codes[3][4] = {
        { cv::COLOR_BayerGB2BGR, cv::COLOR_BayerBG2BGR, cv::COLOR_BayerGR2BGR, cv::COLOR_BayerRG2BGR },
        { cv::COLOR_BayerGB2BGR_VNG, cv::COLOR_BayerBG2BGR_VNG, cv::COLOR_BayerGR2BGR_VNG, cv::COLOR_BayerRG2BGR_VNG },
        { cv::COLOR_BayerGB2BGR_EA, cv::COLOR_BayerBG2BGR_EA, cv::COLOR_BayerGR2BGR_EA, cv::COLOR_BayerRG2BGR_EA } };
    return codes[kind][pf - LVPIXELFORMAT_BAYERGR8];
}
// Decoded with a mirrored border: OpenCV gives black for images 2 pixels wide or high.
cv::Mat bayerToBgr(const LvipImgInfo* p, int kind)
{
    cv::Mat pad, d;
    cv::copyMakeBorder(wrap(p), pad, 2, 2, 2, 2, cv::BORDER_REFLECT_101);
    cv::cvtColor(pad, d, cvBayerCode(p->PixelFormat, kind));
    return d(cv::Rect(2, 2, (int)p->Width, (int)p->Height)).clone();
}
cv::Mat toBgr(const LvipImgInfo* p)
{
    cv::Mat m = wrap(p), d;
    switch (p->PixelFormat) {
    case LVPIXELFORMAT_MONO8: cv::cvtColor(m, d, cv::COLOR_GRAY2BGR); break;
    case LVPIXELFORMAT_MONO16: cv::cvtColor(mono16To8(m), d, cv::COLOR_GRAY2BGR); break;
    case LVPIXELFORMAT_BGR8: d = m.clone(); break;
    case LVPIXELFORMAT_RGB8: cv::cvtColor(m, d, cv::COLOR_RGB2BGR); break;
    case LVPIXELFORMAT_BGRA8: cv::cvtColor(m, d, cv::COLOR_BGRA2BGR); break;
    case LVPIXELFORMAT_RGBA8: cv::cvtColor(m, d, cv::COLOR_RGBA2BGR); break;
    default: d = bayerToBgr(p, 0); break;
    }
    return d;
}
cv::Mat fromBgr(const cv::Mat& bgr, uint32_t pf)
{
    cv::Mat d;
    switch (pf) {
    case LVPIXELFORMAT_BGR8: d = bgr; break;
    case LVPIXELFORMAT_RGB8: cv::cvtColor(bgr, d, cv::COLOR_BGR2RGB); break;
    case LVPIXELFORMAT_BGRA8: cv::cvtColor(bgr, d, cv::COLOR_BGR2BGRA); break;
    case LVPIXELFORMAT_RGBA8: cv::cvtColor(bgr, d, cv::COLOR_BGR2RGBA); break;
    default: // Mono8, Mono16, Bayer: per pixel
        d.create(bgr.size(), cvType(pf));
        for (int y = 0; y < bgr.rows; y++) {
            const uint8_t* s = bgr.ptr<uint8_t>(y);
            for (int x = 0; x < bgr.cols; x++) putRGB(d.ptr<uint8_t>(y), pf, x, y, s[3 * x + 2], s[3 * x + 1], s[3 * x]);
        }
    }
    return d;
}
cv::Mat convertMat(const LvipImgInfo* p, uint32_t pf)
{
    cv::Mat m = wrap(p), d;
    uint32_t sp = p->PixelFormat;
    if (sp == pf) return m.clone();
    if (sp == LVPIXELFORMAT_MONO16 && pf == LVPIXELFORMAT_MONO8) return mono16To8(m);
    if (sp == LVPIXELFORMAT_MONO8 && pf == LVPIXELFORMAT_MONO16) { m.convertTo(d, CV_16U, 257); return d; }
    if ((sp == LVPIXELFORMAT_BGRA8 && pf == LVPIXELFORMAT_RGBA8) || (sp == LVPIXELFORMAT_RGBA8 && pf == LVPIXELFORMAT_BGRA8)) {
        cv::cvtColor(m, d, cv::COLOR_BGRA2RGBA);
        return d;
    }
    return fromBgr(toBgr(p), pf);
}

// ---- LUTs: three tables per channel, one for each depth (8, 10, 12 bits), all kept in step.

const uint32_t LUT_MAGIC = 0x4C55540Au;
struct Lut {
    uint32_t magic, type;
    std::vector<uint16_t> t[3][3]; // [depth index 0..2 = 8/10/12 bit][channel R,G,B]
};
int lutMax(int d) { return (1 << (8 + 2 * d)) - 1; }
Lut* lutOf(void* h)
{
    Lut* l = (Lut*)h;
    return l && l->magic == LUT_MAGIC ? l : nullptr;
}
void lutReset(Lut* l)
{
    for (int d = 0; d < 3; d++)
        for (int c = 0; c < 3; c++) {
            l->t[d][c].resize(lutMax(d) + 1);
            for (int i = 0; i <= lutMax(d); i++) l->t[d][c][i] = (uint16_t)i;
        }
}
// new[i] = f(channel, old[i]) on values normalised to 0..1, rounded and clamped.
int lutCompose(void* h, const std::function<double(int, double)>& f)
{
    Lut* l = lutOf(h);
    if (!l) return ST_PARAM;
    for (int d = 0; d < 3; d++) {
        double mx = lutMax(d);
        for (int c = 0; c < 3; c++)
            for (uint16_t& v : l->t[d][c]) v = (uint16_t)std::lround(std::min(std::max(f(c, v / mx), 0.0), 1.0) * mx);
    }
    return ST_OK;
}
int lutGet(void* h, int d, void* pR, void* pG, void* pB)
{
    Lut* l = lutOf(h);
    if (!l) return ST_PARAM;
    void* out[3] = { pR, pG, pB };
    for (int c = 0; c < 3; c++) {
        if (!out[c]) continue;
        for (int i = 0; i <= lutMax(d); i++) {
            if (d == 0) ((uint8_t*)out[c])[i] = (uint8_t)l->t[0][c][i];
            else ((uint16_t*)out[c])[i] = l->t[d][c][i];
        }
    }
    return ST_OK;
}
int lutSet(void* h, int d, uint32_t sel, uint32_t idx, uint32_t val)
{
    Lut* l = lutOf(h);
    if (!l || sel > 2 || idx > (uint32_t)lutMax(d) || val > (uint32_t)lutMax(d)) return ST_PARAM;
    l->t[d][sel][idx] = (uint16_t)val;
    return ST_OK;
}
// Applies the LUT in place to an image matrix of format pf. The table used is the one of the
// LUT's own depth (8/10/12-bit types); Uni types use the 8-bit table for 8-bit images and the
// 12-bit table for Mono16. Indices and values are rescaled between the depths with rounding.
void applyLutMat(cv::Mat& m, uint32_t pf, const Lut* l)
{
    if (!l) return;
    int bits = l->type & 0xFF, d = bits == 8 ? 0 : bits == 10 ? 1 : bits == 12 ? 2 : -1;
    if (pf == LVPIXELFORMAT_MONO16) {
        if (d < 0) d = 2;
        uint32_t mx = (uint32_t)lutMax(d);
        const std::vector<uint16_t>& t = l->t[d][1];
        for (int y = 0; y < m.rows; y++)
            for (int x = 0; x < m.cols; x++) {
                uint16_t& v = m.at<uint16_t>(y, x);
                v = (uint16_t)((t[(v * mx + 32767) / 65535] * 65535u + mx / 2) / mx);
            }
        return;
    }
    if (d < 0) d = 0;
    int mx = lutMax(d);
    uint8_t t8[3][256];
    for (int c = 0; c < 3; c++)
        for (int i = 0; i < 256; i++) t8[c][i] = (uint8_t)((l->t[d][c][(i * mx + 127) / 255] * 255 + mx / 2) / mx);
    if (isBayer(pf)) {
        for (int y = 0; y < m.rows; y++)
            for (int x = 0; x < m.cols; x++) {
                uint8_t& v = m.at<uint8_t>(y, x);
                v = t8[bayerColor(pf, x, y)][v];
            }
        return;
    }
    cv::Mat tab(1, 256, CV_8UC(m.channels()));
    for (int i = 0; i < 256; i++)
        for (int k = 0; k < m.channels(); k++) {
            int c = chanColor(pf, k);
            tab.ptr<uint8_t>(0)[i * m.channels() + k] = (uint8_t)(c < 0 ? i : t8[c][i]);
        }
    cv::LUT(m, tab, m);
}

// ---- Bayer pattern bookkeeping for geometric operations

uint32_t bayerOfPattern(const cv::Mat& pat) // pat: colour codes; the top-left 2x2 picks the layout
{
    for (uint32_t pf = LVPIXELFORMAT_BAYERGR8; pf <= LVPIXELFORMAT_BAYERBG8; pf++)
        if (bayerColor(pf, 0, 0) == pat.at<uint8_t>(0, 0) && bayerColor(pf, 1, 0) == pat.at<uint8_t>(0, 1) &&
            bayerColor(pf, 0, 1) == pat.at<uint8_t>(1, 0))
            return pf;
    return LVPIXELFORMAT_BAYERRG8;
}
cv::Mat patternMat(uint32_t pf, int rows, int cols)
{
    cv::Mat p(rows, cols, CV_8UC1);
    for (int y = 0; y < rows; y++)
        for (int x = 0; x < cols; x++) p.at<uint8_t>(y, x) = (uint8_t)bayerColor(pf, x, y);
    return p;
}
// Runs a geometric operation; a Bayer image gets the layout its pixels end up in.
int geometric(LvipImgInfo* pSrc, LvipImgInfo* pDst, uint32_t opt, void* hLut,
              const std::function<cv::Mat(const cv::Mat&)>& op)
{
    if (int st = checkSrc(pSrc)) return st;
    if (hLut && !lutOf(hLut)) return ST_PARAM;
    uint32_t pf = pSrc->PixelFormat;
    cv::Mat res = op(wrap(pSrc));
    if (isBayer(pf)) // a pattern with the image's parity in each dimension transforms the same way
        pf = bayerOfPattern(op(patternMat(pf, 2 + (int)(pSrc->Height & 1), 2 + (int)(pSrc->Width & 1))));
    applyLutMat(res, pf, lutOf(hLut));
    return deliver(pSrc, pDst, res, pf, opt);
}
cv::Mat rotate(const cv::Mat& m, int cw)
{
    cv::Mat d;
    cv::rotate(m, d, cw ? cv::ROTATE_90_CLOCKWISE : cv::ROTATE_90_COUNTERCLOCKWISE);
    return d;
}
cv::Mat mirror(const cv::Mat& m, int tb, int lr)
{
    cv::Mat d;
    if (tb && lr) cv::flip(m, d, -1);
    else if (tb) cv::flip(m, d, 0);
    else if (lr) cv::flip(m, d, 1);
    else d = m.clone();
    return d;
}

// ---- files

cv::Mat toWritable(const LvipImgInfo* p)
{
    cv::Mat m = wrap(p), out;
    if (p->PixelFormat == LVPIXELFORMAT_RGB8) cv::cvtColor(m, out, cv::COLOR_RGB2BGR);
    else if (p->PixelFormat == LVPIXELFORMAT_RGBA8) cv::cvtColor(m, out, cv::COLOR_RGBA2BGRA);
    else out = m.clone();
    if (p->Attributes & LVIP_IMGATTR_BOTTOMUP) cv::flip(out, out, 0);
    return out;
}
// Encodes in the format the entry names (ext), whatever the file name's extension.
int writeFile(const char* fn, const char* ext, const cv::Mat& m, const std::vector<int>& params)
{
    if (!fn || !*fn) return ST_PARAM;
    std::vector<uchar> bytes;
    try { if (!cv::imencode(ext, m, bytes, params)) return ST_FILE; }
    catch (const cv::Exception&) { return ST_FILE; }
    FILE* f = std::fopen(fn, "wb");
    if (!f) return ST_FILE;
    bool ok = std::fwrite(bytes.data(), 1, bytes.size(), f) == bytes.size();
    return (std::fclose(f) == 0 && ok) ? ST_OK : ST_FILE;
}
bool canOpen(const char* fn) // checked first so that OpenCV logs no warning for a missing file
{
    FILE* f = std::fopen(fn, "rb");
    if (f) std::fclose(f);
    return f != nullptr;
}
// OpenCV decodes uncompressed 32-bit BMP files as 3 channels; this keeps the fourth.
cv::Mat readBmp32(const char* fn)
{
    cv::Mat m;
    FILE* f = std::fopen(fn, "rb");
    if (!f) return m;
    uint8_t fh[14];
    BmpHeader h;
    if (std::fread(fh, 1, 14, f) == 14 && fh[0] == 'B' && fh[1] == 'M' && std::fread(&h, 1, sizeof h, f) == sizeof h &&
        h.biSize >= 40 && h.biBitCount == 32 && h.biCompression == 0 && h.biWidth > 0 && h.biHeight != 0 &&
        h.biWidth < 65536 && std::abs(h.biHeight) < 65536) {
        uint32_t off = fh[10] | fh[11] << 8 | fh[12] << 16 | (uint32_t)fh[13] << 24;
        m.create(std::abs(h.biHeight), h.biWidth, CV_8UC4);
        if (std::fseek(f, (long)off, SEEK_SET) || std::fread(m.data, 1, m.total() * 4, f) != m.total() * 4) m.release();
        else if (h.biHeight > 0) cv::flip(m, m, 0);
    }
    std::fclose(f);
    return m;
}
// Reads a file into p (reinitialised, top-down); the pixel format follows the decoded type.
int readFile(const char* fn, LvipImgInfo* p, bool toBgr8, bool to16, bool headerOnly)
{
    if (!fn || !*fn || !p) return ST_PARAM;
    if (!canOpen(fn)) return ST_FILE;
    cv::Mat m = readBmp32(fn);
    if (m.empty()) try { m = cv::imread(fn, cv::IMREAD_UNCHANGED); } catch (const cv::Exception&) { return ST_FILE; }
    if (m.empty()) return ST_FILE;
    if (m.depth() != CV_8U && m.depth() != CV_16U) return ST_FORMAT;
    if (m.depth() == CV_16U && (m.channels() != 1 || toBgr8)) m.convertTo(m, CV_8U, 1.0 / 257);
    if (toBgr8 && m.channels() == 1) cv::cvtColor(m, m, cv::COLOR_GRAY2BGR);
    if (to16 && m.channels() == 1 && m.depth() == CV_8U) m.convertTo(m, CV_16U, 257);
    uint32_t pf;
    switch (m.channels()) {
    case 1: pf = m.depth() == CV_16U ? LVPIXELFORMAT_MONO16 : LVPIXELFORMAT_MONO8; break;
    case 3: pf = LVPIXELFORMAT_BGR8; break;
    case 4: pf = LVPIXELFORMAT_BGRA8; break;
    default: return ST_FORMAT;
    }
    p->Attributes &= ~LVIP_IMGATTR_BOTTOMUP;
    if (headerOnly) {
        freeData(p);
        initInfo(p, (uint32_t)m.cols, (uint32_t)m.rows, pf, 0);
        return ST_OK;
    }
    return storeMat(p, m, pf);
}

// ---- Bayer decoding helpers: the mosaic with two pixels of mirrored border (keeps parity)

struct Mosaic {
    cv::Mat pad;
    uint32_t pf;
    Mosaic(const LvipImgInfo* p) : pf(p->PixelFormat) { cv::copyMakeBorder(wrap(p), pad, 2, 2, 2, 2, cv::BORDER_REFLECT_101); }
    int at(int x, int y) const { return pad.at<uint8_t>(y + 2, x + 2); }
    int col(int x, int y) const { return bayerColor(pf, x, y); }
    int w() const { return pad.cols - 4; }
    int h() const { return pad.rows - 4; }
};
// Per-pixel colour decoders produce a BGR8 matrix; rgb[c] receives channel c (0=R,1=G,2=B).
cv::Mat decodeEach(const Mosaic& m, const std::function<void(int, int, int*)>& f)
{
    cv::Mat d(m.h(), m.w(), CV_8UC3);
    for (int y = 0; y < m.h(); y++)
        for (int x = 0; x < m.w(); x++) {
            int rgb[3] = { 0, 0, 0 };
            f(x, y, rgb);
            uint8_t* p = d.ptr<uint8_t>(y) + 3 * x;
            p[0] = (uint8_t)rgb[2]; p[1] = (uint8_t)rgb[1]; p[2] = (uint8_t)rgb[0];
        }
    return d;
}
int greenAt(const Mosaic& m, int x, int y)
{
    if (m.col(x, y) == 1) return m.at(x, y);
    return (m.at(x - 1, y) + m.at(x + 1, y) + m.at(x, y - 1) + m.at(x, y + 1) + 2) / 4;
}
// Some OpenCV versions return the VNG result shifted by two rows; measured once on a ramp.
int vngRowShift()
{
    static const int shift = [] {
        cv::Mat m(32, 32, CV_8UC1), d;
        for (int y = 0; y < 32; y++) m.row(y).setTo(y * 6);
        cv::cvtColor(m, d, cv::COLOR_BayerBG2BGR_VNG);
        int best = 0;
        double bestErr = 1e18;
        for (int s = -3; s <= 3; s++) {
            double e = 0;
            for (int y = 10; y < 22; y++)
                for (int x = 10; x < 22; x++) e += std::abs(d.at<cv::Vec3b>(y + s, x)[1] - y * 6);
            if (e < bestErr) { bestErr = e; best = s; }
        }
        return best;
    }();
    return shift;
}
bool bdDstOk(uint32_t pf, bool monoOk)
{
    return pf == LVPIXELFORMAT_BGR8 || pf == LVPIXELFORMAT_RGB8 || pf == LVPIXELFORMAT_BGRA8 ||
           pf == LVPIXELFORMAT_RGBA8 || (monoOk && pf == LVPIXELFORMAT_MONO8);
}
// Common frame of the Bd* entries: checks, decoding to BGR8, format conversion, LUT, delivery.
int bdRun(LvipImgInfo* pSrc, LvipImgInfo* pDst, uint32_t dstPf, uint32_t opt, void* hLut, bool monoOk,
          const std::function<cv::Mat(const LvipImgInfo*)>& decode)
{
    if (int st = checkSrc(pSrc)) return st;
    if (!isBayer(pSrc->PixelFormat) || !bdDstOk(dstPf, monoOk)) return ST_FORMAT;
    if (pSrc->Width < 2 || pSrc->Height < 2) return ST_PARAM;
    if (hLut && !lutOf(hLut)) return ST_PARAM;
    cv::Mat res = fromBgr(decode(pSrc), dstPf);
    applyLutMat(res, dstPf, lutOf(hLut));
    return deliver(pSrc, pDst, res, dstPf, opt);
}

} // namespace

// ================================================================ image descriptor and data

LVIP_EXPORT int LvipInitImgInfo(LvipImgInfo* pImgInfo, uint32_t Width, uint32_t Height, uint32_t PixelFormat, uint32_t Attributes)
{
    if (!pImgInfo) return ST_PARAM;
    if (!bppOf(PixelFormat)) return ST_FORMAT;
    initInfo(pImgInfo, Width, Height, PixelFormat, Attributes);
    return ST_OK;
}

LVIP_EXPORT uint32_t LvipGetImageDataSize(LvipImgInfo* pImgInfo)
{
    return pImgInfo ? pImgInfo->LinePitch * pImgInfo->Height : 0;
}

LVIP_EXPORT int LvipAllocateImageData(LvipImgInfo* pImgInfo)
{
    if (!pImgInfo) return ST_PARAM;
    uint32_t bpp = bppOf(pImgInfo->PixelFormat);
    if (!bpp) return ST_FORMAT;
    pImgInfo->BytesPerPixel = bpp;
    if (pImgInfo->LinePitch < pImgInfo->Width * bpp) pImgInfo->LinePitch = pImgInfo->Width * bpp;
    return allocData(pImgInfo);
}

LVIP_EXPORT int LvipDeallocateImageData(LvipImgInfo* pImgInfo)
{
    if (!pImgInfo) return ST_PARAM;
    freeData(pImgInfo);
    return ST_OK;
}

LVIP_EXPORT int LvipFillWithColor(LvipImgInfo* pImgInfo, uint8_t Red, uint8_t Green, uint8_t Blue, uint32_t Options)
{
    (void)Options;
    if (int st = checkSrc(pImgInfo)) return st;
    for (uint32_t y = 0; y < pImgInfo->Height; y++) {
        uint8_t* row = (uint8_t*)pImgInfo->pData + (size_t)y * pImgInfo->LinePitch;
        for (uint32_t x = 0; x < pImgInfo->Width; x++) putRGB(row, pImgInfo->PixelFormat, (int)x, (int)y, Red, Green, Blue);
    }
    return ST_OK;
}

// ================================================================ Windows bitmap header

// BITMAPINFOHEADER (40 bytes, little-endian) + a 256-entry grey palette for 8-bit images.
// biSizeImage carries LinePitch * Height, so the pixel rows need not be padded to 4 bytes.
LVIP_EXPORT int LvipImgInfoToBmpInfo(LvipImgInfo* pImgInfo, void* pBmpInfo)
{
    if (!pImgInfo || !pBmpInfo) return ST_PARAM;
    uint32_t pf = pImgInfo->PixelFormat;
    if (pf != LVPIXELFORMAT_MONO8 && pf != LVPIXELFORMAT_BGR8 && pf != LVPIXELFORMAT_BGRA8) return ST_FORMAT;
    uint32_t pitch = std::max(pImgInfo->LinePitch, pImgInfo->Width * bppOf(pf));
    uint32_t w = pImgInfo->Width, h = pImgInfo->Height;
    BmpHeader hd = {};
    hd.biSize = 40;
    hd.biWidth = (int32_t)w;
    hd.biHeight = (pImgInfo->Attributes & LVIP_IMGATTR_BOTTOMUP) ? (int32_t)h : -(int32_t)h;
    hd.biPlanes = 1;
    hd.biBitCount = (uint16_t)(bppOf(pf) * 8);
    hd.biSizeImage = pitch * h;
    hd.biClrUsed = pf == LVPIXELFORMAT_MONO8 ? 256 : 0;
    std::memcpy(pBmpInfo, &hd, sizeof hd);
    if (pf == LVPIXELFORMAT_MONO8) {
        uint8_t* pal = (uint8_t*)pBmpInfo + sizeof hd;
        for (int i = 0; i < 256; i++) { pal[4 * i] = pal[4 * i + 1] = pal[4 * i + 2] = (uint8_t)i; pal[4 * i + 3] = 0; }
    }
    return ST_OK;
}

LVIP_EXPORT int LvipBmpInfoToImgInfo(void* pBmpInfo, LvipImgInfo* pImgInfo)
{
    if (!pBmpInfo || !pImgInfo) return ST_PARAM;
    BmpHeader hd;
    std::memcpy(&hd, pBmpInfo, sizeof hd);
    if (hd.biSize < 40 || hd.biWidth <= 0 || hd.biHeight == 0 || hd.biCompression != 0) return ST_PARAM;
    uint32_t pf = hd.biBitCount == 8 ? LVPIXELFORMAT_MONO8 : hd.biBitCount == 24 ? LVPIXELFORMAT_BGR8
                : hd.biBitCount == 32 ? LVPIXELFORMAT_BGRA8 : 0;
    if (!pf) return ST_FORMAT;
    uint32_t h = (uint32_t)std::abs(hd.biHeight);
    initInfo(pImgInfo, (uint32_t)hd.biWidth, h, pf, hd.biHeight > 0 ? LVIP_IMGATTR_BOTTOMUP : 0);
    pImgInfo->LinePitch = bmpStride(hd);
    return ST_OK;
}

// ================================================================ LUTs

LVIP_EXPORT void* LvipAllocateLut(uint32_t LutType)
{
    uint32_t bits = LutType & 0xFF, kind = LutType & ~0xFFu;
    if ((bits != 0 && bits != 8 && bits != 10 && bits != 12) || (kind != 0 && kind != 0x10000 && kind != 0x110000))
        return nullptr;
    Lut* l = new Lut();
    l->magic = LUT_MAGIC;
    l->type = LutType;
    lutReset(l);
    return l;
}

LVIP_EXPORT int LvipFreeLut(void* hLut)
{
    Lut* l = lutOf(hLut);
    if (!l) return ST_PARAM;
    l->magic = 0;
    delete l;
    return ST_OK;
}

LVIP_EXPORT int LvipResetLut(void* hLut)
{
    Lut* l = lutOf(hLut);
    if (!l) return ST_PARAM;
    lutReset(l);
    return ST_OK;
}

LVIP_EXPORT int LvipGet8BitLut(void* hLut, uint8_t* pRed, uint8_t* pGreen, uint8_t* pBlue) { return lutGet(hLut, 0, pRed, pGreen, pBlue); }
LVIP_EXPORT int LvipGet10BitLut(void* hLut, uint16_t* pRed, uint16_t* pGreen, uint16_t* pBlue) { return lutGet(hLut, 1, pRed, pGreen, pBlue); }
LVIP_EXPORT int LvipGet12BitLut(void* hLut, uint16_t* pRed, uint16_t* pGreen, uint16_t* pBlue) { return lutGet(hLut, 2, pRed, pGreen, pBlue); }
LVIP_EXPORT int LvipSet8BitLutValue(void* hLut, uint32_t LutSelector, uint32_t Index, uint8_t Value) { return lutSet(hLut, 0, LutSelector, Index, Value); }
LVIP_EXPORT int LvipSet10BitLutValue(void* hLut, uint32_t LutSelector, uint32_t Index, uint16_t Value) { return lutSet(hLut, 1, LutSelector, Index, Value); }
LVIP_EXPORT int LvipSet12BitLutValue(void* hLut, uint32_t LutSelector, uint32_t Index, uint16_t Value) { return lutSet(hLut, 2, LutSelector, Index, Value); }

// out = in ^ (1000 / Gamma): Gamma 2200 brightens the mid-tones, 1000 leaves the table as it is.
LVIP_EXPORT int LvipAddGammaToLut(uint32_t Gamma, void* hLut)
{
    if (!Gamma) return ST_PARAM;
    double e = 1000.0 / Gamma;
    return lutCompose(hLut, [e](int, double v) { return std::pow(v, e); });
}

LVIP_EXPORT int LvipAddWbToLut(uint32_t FactorRed, uint32_t FactorGreen, uint32_t FactorBlue, void* hLut)
{
    double f[3] = { FactorRed / 1000.0, FactorGreen / 1000.0, FactorBlue / 1000.0 };
    return lutCompose(hLut, [&f](int c, double v) { return v * f[c]; });
}

// out = in * Gain/1000 + Offset/1000 (offset as a fraction of full scale).
LVIP_EXPORT int LvipAddOffsetAndGainToLut(int32_t Offset, int32_t Gain, void* hLut)
{
    double o = Offset / 1000.0, g = Gain / 1000.0;
    return lutCompose(hLut, [o, g](int, double v) { return v * g + o; });
}

// out = (in - 0.5) * Contrast/1000 + 0.5 + Brightness/1000 (values as fractions of full scale).
LVIP_EXPORT int LvipAddBrightnessAndContrastToLut(int32_t Brightness, int32_t Contrast, void* hLut)
{
    double b = Brightness / 1000.0, c = Contrast / 1000.0;
    return lutCompose(hLut, [b, c](int, double v) { return (v - 0.5) * c + 0.5 + b; });
}

LVIP_EXPORT int LvipApplyLut(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, void* hLut, uint32_t Options)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    Lut* l = lutOf(hLut);
    if (!l) return ST_PARAM;
    cv::Mat res = wrap(pSrcImgInfo).clone();
    applyLutMat(res, pSrcImgInfo->PixelFormat, l);
    return deliver(pSrcImgInfo, pDstImgInfo, res, pSrcImgInfo->PixelFormat, Options);
}

// ================================================================ white balance

// Factors (thousandths) that bring the red and blue means to the green mean; with
// WbCorrectFactors they are scaled so that the smallest is 1000.
LVIP_EXPORT int LvipCalcWbFactors(LvipImgInfo* pSrcImgInfo, uint32_t* pFactorRed, uint32_t* pFactorGreen,
                                  uint32_t* pFactorBlue, uint32_t Options)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if (!pFactorRed || !pFactorGreen || !pFactorBlue) return ST_PARAM;
    const LvipImgInfo* p = pSrcImgInfo;
    double sum[3] = { 0, 0, 0 }, cnt[3] = { 0, 0, 0 };
    if (isBayer(p->PixelFormat)) {
        for (uint32_t y = 0; y < p->Height; y++) {
            const uint8_t* row = (const uint8_t*)p->pData + (size_t)y * p->LinePitch;
            for (uint32_t x = 0; x < p->Width; x++) {
                int c = bayerColor(p->PixelFormat, (int)x, (int)y);
                sum[c] += row[x]; cnt[c]++;
            }
        }
    } else if (isColor(p->PixelFormat)) {
        cv::Scalar s = cv::mean(wrap(p));
        for (int k = 0; k < 3; k++) { sum[chanColor(p->PixelFormat, k)] = s[k]; cnt[k] = 1; }
    } else return ST_FORMAT;
    double m[3];
    for (int c = 0; c < 3; c++) m[c] = cnt[c] > 0 ? std::max(sum[c] / cnt[c], 1e-3) : 1e-3;
    double f[3] = { m[1] / m[0], 1.0, m[1] / m[2] };
    if (Options & OPT_WBCORRECT) {
        double mn = std::min(f[0], std::min(f[1], f[2]));
        for (double& v : f) v /= mn;
    }
    uint32_t* out[3] = { pFactorRed, pFactorGreen, pFactorBlue };
    for (int c = 0; c < 3; c++) *out[c] = (uint32_t)std::lround(std::min(f[c], 1e6) * 1000.0);
    return ST_OK;
}

// ================================================================ geometry

// Result: the even lines (0, 2, 4, ...) first, then the odd lines.
LVIP_EXPORT int LvipDeinterlace(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t Options)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    cv::Mat s = wrap(pSrcImgInfo), d(s.size(), s.type());
    int half = (s.rows + 1) / 2;
    for (int y = 0; y < s.rows; y++) s.row(y).copyTo(d.row((y & 1) ? half + y / 2 : y / 2));
    return deliver(pSrcImgInfo, pDstImgInfo, d, pSrcImgInfo->PixelFormat, Options);
}

LVIP_EXPORT int LvipRotate90(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int32_t ClockWise, uint32_t Options, void* hLut)
{
    return geometric(pSrcImgInfo, pDstImgInfo, Options, hLut, [=](const cv::Mat& m) { return rotate(m, ClockWise); });
}

LVIP_EXPORT int LvipMirror(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int32_t TopBottomMirror, int32_t LeftRightMirror,
                           uint32_t Options, void* hLut)
{
    return geometric(pSrcImgInfo, pDstImgInfo, Options, hLut,
                     [=](const cv::Mat& m) { return mirror(m, TopBottomMirror, LeftRightMirror); });
}

// Rotates first, then mirrors the rotated image.
LVIP_EXPORT int LvipRotate90AndMirror(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int32_t ClockWise, int32_t TopBottomMirror,
                                      int32_t LeftRightMirror, uint32_t Options, void* hLut)
{
    return geometric(pSrcImgInfo, pDstImgInfo, Options, hLut,
                     [=](const cv::Mat& m) { return mirror(rotate(m, ClockWise), TopBottomMirror, LeftRightMirror); });
}

// Flips the line order (top-bottom); the line buffer is not needed. Attributes are kept.
LVIP_EXPORT int LvipReverseLinesFast(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, void* pLineBuffer, uint32_t Options)
{
    (void)pLineBuffer;
    return geometric(pSrcImgInfo, pDstImgInfo, Options, nullptr, [](const cv::Mat& m) { return mirror(m, 1, 0); });
}

LVIP_EXPORT int LvipCopyArea(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int32_t DstXOffset, int32_t DstYOffset,
                             uint32_t DstWidth, uint32_t DstHeight, uint32_t Options)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if (DstXOffset < 0 || DstYOffset < 0 || !DstWidth || !DstHeight ||
        (uint64_t)DstXOffset + DstWidth > pSrcImgInfo->Width || (uint64_t)DstYOffset + DstHeight > pSrcImgInfo->Height)
        return ST_PARAM;
    cv::Mat res = wrap(pSrcImgInfo)(cv::Rect(DstXOffset, DstYOffset, (int)DstWidth, (int)DstHeight)).clone();
    uint32_t pf = pSrcImgInfo->PixelFormat;
    if (isBayer(pf)) pf = bayerOfPattern(patternMat(pf, 3, 3)(cv::Rect(DstXOffset & 1, DstYOffset & 1, 2, 2)));
    return deliver(pSrcImgInfo, pDstImgInfo, res, pf, Options);
}

// ================================================================ files

// BMP has no 16-bit grey: Mono16 is saved as Mono8 (>> 8). Bayer saves its raw mosaic (Mono8).
// OpenCV writes BMP files bottom-up; BmpForceBottomUp/TopDown do not change the file.
LVIP_EXPORT int LvipSaveToBmp(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options)
{
    (void)Options;
    if (int st = checkSrc(pImgInfo)) return st;
    cv::Mat m = toWritable(pImgInfo);
    if (m.depth() == CV_16U) m = mono16To8(m);
    return writeFile(pFileName, ".bmp", m, {});
}

// With BmpForceBottomUp the lines are stored bottom-up and the BottomUp attribute is set.
LVIP_EXPORT int LvipLoadFromBmp(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options)
{
    int st = readFile(pFileName, pImgInfo, false, false, false);
    if (!st && (Options & OPT_BMP_BOTTOMUP) && !(Options & OPT_BMP_TOPDOWN)) {
        cv::Mat m = wrap(pImgInfo);
        cv::flip(m, m, 0);
        pImgInfo->Attributes |= LVIP_IMGATTR_BOTTOMUP;
    }
    return st;
}

LVIP_EXPORT int LvipSaveToJpeg(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t QualityFactor)
{
    if (QualityFactor < 1 || QualityFactor > 100) return ST_PARAM;
    if (int st = checkSrc(pImgInfo)) return st;
    cv::Mat m = toWritable(pImgInfo);
    if (m.depth() == CV_16U) m = mono16To8(m);
    if (m.channels() == 4) cv::cvtColor(m, m, cv::COLOR_BGRA2BGR);
    return writeFile(pFileName, ".jpg", m, { cv::IMWRITE_JPEG_QUALITY, (int)QualityFactor });
}

// Grey JPEGs load as Mono8 (BGR8 with JpegConvertToBgr), colour ones as BGR8. JpegReadHeaderOnly
// fills in the descriptor without data.
LVIP_EXPORT int LvipLoadFromJpeg(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options)
{
    return readFile(pFileName, pImgInfo, (Options & OPT_JPEG_TOBGR) != 0, false, (Options & OPT_JPEG_HEADERONLY) != 0);
}

// TiffConvertTo16Bit saves 8-bit images with 16 bits per sample (* 257).
LVIP_EXPORT int LvipSaveToTiff(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options)
{
    if (int st = checkSrc(pImgInfo)) return st;
    cv::Mat m = toWritable(pImgInfo);
    if ((Options & OPT_TIFF_16BIT) && m.depth() == CV_8U) m.convertTo(m, CV_16U, 257);
    return writeFile(pFileName, ".tif", m, {});
}

// 16-bit grey loads as Mono16; 16-bit colour is reduced to 8 bits; TiffConvertTo16Bit turns a
// Mono8 file into Mono16.
LVIP_EXPORT int LvipLoadFromTiff(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options)
{
    return readFile(pFileName, pImgInfo, false, (Options & OPT_TIFF_16BIT) != 0, false);
}

// ================================================================ pixel formats and colour

LVIP_EXPORT int LvipConvertToPixelFormat(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if (!bppOf(DstPixelFormat)) return ST_FORMAT;
    return deliver(pSrcImgInfo, pDstImgInfo, convertMat(pSrcImgInfo, DstPixelFormat), DstPixelFormat, Options);
}

// Mono8, BGR8 and BGRA8 with DWORD-aligned lines need nothing; Mono16 -> Mono8, RGB8 -> BGR8,
// RGBA8 -> BGRA8, Bayer -> BGR8. The converted image has DWORD-aligned lines in the source's order.
LVIP_EXPORT int LvipConvertToWinBmpCompatibleFormat(LvipImgInfo* pImgInfo, LvipImgInfo* pConvImgInfo, uint32_t Options, int32_t* pConversionNeeded)
{
    if (int st = checkSrc(pImgInfo)) return st;
    uint32_t pf = pImgInfo->PixelFormat, to = pf;
    switch (pf) {
    case LVPIXELFORMAT_MONO8: case LVPIXELFORMAT_BGR8: case LVPIXELFORMAT_BGRA8:
        if (pImgInfo->LinePitch % 4 == 0) {
            if (pConversionNeeded) *pConversionNeeded = 0;
            return ST_OK;
        }
        break;
    case LVPIXELFORMAT_MONO16: to = LVPIXELFORMAT_MONO8; break;
    case LVPIXELFORMAT_RGBA8: to = LVPIXELFORMAT_BGRA8; break;
    default: to = LVPIXELFORMAT_BGR8; break; // RGB8, Bayer
    }
    // The destination asks for DWORD-aligned lines, so deliver does not reuse data with other lines.
    LvipImgInfo* t = pConvImgInfo ? pConvImgInfo : pImgInfo;
    t->Attributes = (t->Attributes & ~LVIP_IMGATTR_BOTTOMUP) | (pImgInfo->Attributes & LVIP_IMGATTR_BOTTOMUP) | LVIP_IMGATTR_DWORDALIGNED;
    int st = deliver(pImgInfo, pConvImgInfo, convertMat(pImgInfo, to), to, Options);
    if (pConversionNeeded) *pConversionNeeded = st == ST_OK;
    return st;
}

// Rows of piMatrix (thousandths) give output R, G, B from input R, G, B.
LVIP_EXPORT int LvipApplyRgbColorCorrection(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int32_t* piMatrix, uint32_t Options, void* hLut)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if (!piMatrix || (hLut && !lutOf(hLut))) return ST_PARAM;
    uint32_t pf = pSrcImgInfo->PixelFormat;
    if (!isColor(pf)) return ST_FORMAT;
    int n = (int)bppOf(pf);
    cv::Mat tm = cv::Mat::zeros(n, n, CV_32F), res;
    for (int i = 0; i < n; i++)
        for (int j = 0; j < n; j++) {
            int ci = chanColor(pf, i), cj = chanColor(pf, j);
            tm.at<float>(i, j) = ci < 0 || cj < 0 ? (i == j ? 1.0f : 0.0f) : piMatrix[ci * 3 + cj] / 1000.0f;
        }
    cv::transform(wrap(pSrcImgInfo), res, tm);
    applyLutMat(res, pf, lutOf(hLut));
    return deliver(pSrcImgInfo, pDstImgInfo, res, pf, Options);
}

// Saturation (hundredths) around the luminance (weights 0.299, 0.587, 0.114); 100 = identity.
LVIP_EXPORT int LvipSetSaturationMatrix(uint32_t SaturationFactor, int32_t* piMatrix, uint32_t Options)
{
    (void)Options;
    if (!piMatrix) return ST_PARAM;
    const double w[3] = { 0.299, 0.587, 0.114 };
    double s = SaturationFactor / 100.0;
    for (int i = 0; i < 3; i++)
        for (int j = 0; j < 3; j++) piMatrix[i * 3 + j] = (int32_t)std::lround(((1 - s) * w[j] + (i == j ? s : 0)) * 1000);
    return ST_OK;
}

// Factor in hundredths; Options bit 0: 0 = cross (4 neighbours), 1 = full 3x3. Sums to 1000.
LVIP_EXPORT int LvipSet3x3MatrixSharpening(int32_t Factor, int32_t* piMatrix, uint32_t Options)
{
    if (!piMatrix) return ST_PARAM;
    bool full = Options & 1;
    int nb = (int)std::lround(-Factor * 10.0 / (full ? 8 : 4)), sum = 0;
    for (int i = 0; i < 9; i++) {
        bool cross = i == 1 || i == 3 || i == 5 || i == 7;
        piMatrix[i] = i == 4 ? 0 : (full || cross) ? nb : 0;
        sum += piMatrix[i];
    }
    piMatrix[4] = 1000 - sum;
    return ST_OK;
}

// piMatrix (thousandths, row-major) weighs the 3x3 neighbourhood as laid out (correlation,
// top-left entry for the upper-left neighbour); borders replicated; results clamped.
LVIP_EXPORT int LvipApply3x3Convolution(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int32_t* piMatrix, uint32_t Options, void* hLut)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if (!piMatrix || (hLut && !lutOf(hLut))) return ST_PARAM;
    uint32_t pf = pSrcImgInfo->PixelFormat;
    if (isBayer(pf)) return ST_FORMAT;
    cv::Mat k(3, 3, CV_32F), res;
    for (int i = 0; i < 9; i++) k.at<float>(i / 3, i % 3) = piMatrix[i] / 1000.0f;
    cv::filter2D(wrap(pSrcImgInfo), res, -1, k, cv::Point(-1, -1), 0, cv::BORDER_REPLICATE);
    applyLutMat(res, pf, lutOf(hLut));
    return deliver(pSrcImgInfo, pDstImgInfo, res, pf, Options);
}

// dst = (src - black) * mean(white - black) / (white - black), per channel. A null black
// reference counts as all zero; a null white reference leaves only the black subtraction.
LVIP_EXPORT int LvipApplyShadingCorrection(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, LvipImgInfo* pBlackRefImgInfo,
                                           LvipImgInfo* pWhiteRefImgInfo, uint32_t Options, void* hLut)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if ((!pBlackRefImgInfo && !pWhiteRefImgInfo) || (hLut && !lutOf(hLut))) return ST_PARAM;
    for (LvipImgInfo* r : { pBlackRefImgInfo, pWhiteRefImgInfo }) {
        if (!r) continue;
        if (int st = checkSrc(r)) return st;
        if (r->Width != pSrcImgInfo->Width || r->Height != pSrcImgInfo->Height || r->PixelFormat != pSrcImgInfo->PixelFormat)
            return ST_MISMATCH;
    }
    uint32_t pf = pSrcImgInfo->PixelFormat;
    cv::Mat src = wrap(pSrcImgInfo), s, b, res;
    src.convertTo(s, CV_32F);
    if (pBlackRefImgInfo) wrap(pBlackRefImgInfo).convertTo(b, CV_32F); else b = cv::Mat::zeros(s.size(), s.type());
    cv::Mat out = s - b;
    if (pWhiteRefImgInfo) {
        cv::Mat wm, diff;
        wrap(pWhiteRefImgInfo).convertTo(wm, CV_32F);
        diff = wm - b;
        cv::Scalar mean = cv::mean(diff);
        diff = cv::max(diff, 1.0);
        std::vector<cv::Mat> oc, dc;
        cv::split(out, oc); cv::split(diff, dc);
        for (size_t k = 0; k < oc.size(); k++) oc[k] = oc[k].mul(1.0 / dc[k]) * mean[(int)k];
        cv::merge(oc, out);
    }
    out.convertTo(res, src.type()); // rounds and clamps to the pixel range
    applyLutMat(res, pf, lutOf(hLut));
    return deliver(pSrcImgInfo, pDstImgInfo, res, pf, Options);
}

// ================================================================ Bayer decoding

// Each pixel keeps its own colour channel, the others are 0. Mono8 gives the raw mosaic.
LVIP_EXPORT int LvipBdShowMosaic(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options)
{
    if (DstPixelFormat == LVPIXELFORMAT_MONO8 && pSrcImgInfo && isBayer(pSrcImgInfo->PixelFormat) && !checkSrc(pSrcImgInfo))
        return deliver(pSrcImgInfo, pDstImgInfo, wrap(pSrcImgInfo).clone(), DstPixelFormat, Options);
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, nullptr, false, [](const LvipImgInfo* p) {
        Mosaic m(p);
        return decodeEach(m, [&m](int x, int y, int* rgb) { rgb[m.col(x, y)] = m.at(x, y); });
    });
}

// Green where the pixel is green, else the rounded mean of its four green neighbours.
LVIP_EXPORT int LvipBdGreenToGreyscale(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options)
{
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, nullptr, true, [](const LvipImgInfo* p) {
        Mosaic m(p);
        return decodeEach(m, [&m](int x, int y, int* rgb) { rgb[0] = rgb[1] = rgb[2] = greenAt(m, x, y); });
    });
}

// Every pixel of a 2x2 cell (at even coordinates) gets the cell's R, its first G and its B.
LVIP_EXPORT int LvipBdNearestNeighbour(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options, void* hLut)
{
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, hLut, false, [](const LvipImgInfo* p) {
        Mosaic m(p);
        return decodeEach(m, [&m](int x, int y, int* rgb) {
            int cx = std::min(x & ~1, m.w() - 2), cy = std::min(y & ~1, m.h() - 2);
            bool seen[3] = { false, false, false };
            for (int i = 0; i < 4; i++) {
                int px = cx + (i & 1), py = cy + (i >> 1), c = m.col(px, py);
                if (!seen[c]) { rgb[c] = m.at(px, py); seen[c] = true; }
            }
        });
    });
}

LVIP_EXPORT int LvipBdBilinearInterpolation(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options, void* hLut)
{
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, hLut, false, [](const LvipImgInfo* p) { return toBgr(p); });
}

// Bilinear decoding with the colour fringes that interpolation leaves at edges corrected
// (OpenCV's edge-aware decoding); not a white balance: a flat colour comes back as it was.
LVIP_EXPORT int LvipBdBilinearColorCorrection(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options)
{
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, nullptr, false, [](const LvipImgInfo* p) { return bayerToBgr(p, 2); });
}

LVIP_EXPORT int LvipBdVariableGradients(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options, void* hLut)
{
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, hLut, false, [](const LvipImgInfo* p) {
        cv::Mat pad, d; // OpenCV's VNG needs some room: decode with a mirrored 8-pixel border
        cv::copyMakeBorder(wrap(p), pad, 8, 8, 8, 8, cv::BORDER_REFLECT_101);
        cv::cvtColor(pad, d, cvBayerCode(p->PixelFormat, 1));
        return cv::Mat(d, cv::Rect(8, 8 + vngRowShift(), (int)p->Width, (int)p->Height)).clone();
    });
}

// Edge-directed grouping: a missing colour is the mean of the pair of same-colour neighbours
// (horizontal/vertical, or the two diagonals) that differ least.
LVIP_EXPORT int LvipBdPixelGrouping(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options)
{
    return bdRun(pSrcImgInfo, pDstImgInfo, DstPixelFormat, Options, nullptr, false, [](const LvipImgInfo* p) {
        Mosaic m(p);
        auto pair = [&m](int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4) {
            int a = m.at(x1, y1), b = m.at(x2, y2), c = m.at(x3, y3), d = m.at(x4, y4);
            int ga = std::abs(a - b), gb = std::abs(c - d);
            return ga < gb ? (a + b + 1) / 2 : gb < ga ? (c + d + 1) / 2 : (a + b + c + d + 2) / 4;
        };
        return decodeEach(m, [&](int x, int y, int* rgb) {
            int here = m.col(x, y);
            rgb[here] = m.at(x, y);
            if (here == 1) { // green: red and blue lie in the row or the column
                int hc = m.col(x + 1, y), vc = m.col(x, y + 1);
                rgb[hc] = (m.at(x - 1, y) + m.at(x + 1, y) + 1) / 2;
                rgb[vc] = (m.at(x, y - 1) + m.at(x, y + 1) + 1) / 2;
            } else {
                rgb[1] = pair(x - 1, y, x + 1, y, x, y - 1, x, y + 1);
                rgb[2 - here] = pair(x - 1, y - 1, x + 1, y + 1, x + 1, y - 1, x - 1, y + 1);
            }
        });
    });
}

// Each pixel of the colour (or grey) source gives the channel its position has in the layout.
LVIP_EXPORT int LvipBdEncodeToBayer(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint32_t DstPixelFormat, uint32_t Options)
{
    if (int st = checkSrc(pSrcImgInfo)) return st;
    if (!isBayer(DstPixelFormat) || isBayer(pSrcImgInfo->PixelFormat)) return ST_FORMAT;
    return deliver(pSrcImgInfo, pDstImgInfo, convertMat(pSrcImgInfo, DstPixelFormat), DstPixelFormat, Options);
}

// ================================================================ overlays
//
// An overlay is a canvas (Mono8, BGR8 or BGRA8) that starts filled with black, and black
// (0x000000) is also its initial transparent colour, so a fresh overlay paints nothing.
// LvipColor.None (0xFFFFFFFF) as transparent colour paints every pixel. Windows device contexts
// do not exist here: LvipGetOverlayDc returns null and LvipReleaseOverlayDc returns 1285.

namespace {

const uint32_t OVL_MAGIC = 0x4F564C0Au, COLOR_NONE = 0xFFFFFFFFu;
struct Overlay {
    uint32_t magic, pf, transparent = 0;
    cv::Mat canvas;
    int textSize = 16;
    uint32_t textColor = 0xFFFFFF, outlineColor = 0, textAttr = 0;
};
Overlay* ovlOf(void* h)
{
    Overlay* o = (Overlay*)h;
    return o && o->magic == OVL_MAGIC ? o : nullptr;
}
int cr(uint32_t c) { return (c >> 16) & 0xFF; }
int cg(uint32_t c) { return (c >> 8) & 0xFF; }
int cb(uint32_t c) { return c & 0xFF; }
cv::Scalar canvasColor(const Overlay* o, uint32_t c)
{
    if (o->pf == LVPIXELFORMAT_MONO8) return cv::Scalar(lum(cr(c), cg(c), cb(c)));
    return cv::Scalar(cb(c), cg(c), cr(c), 255);
}
// Copies pixels (Mono8 with optional BGRX palette, BGR8 or BGRA8 rows) onto the canvas at (X, Y).
void putPixels(Overlay* o, const uint8_t* data, int w, int h, size_t stride, uint32_t pf, bool bottomUp,
               const uint8_t* palette, int nPal, int X, int Y)
{
    for (int y = 0; y < h; y++) {
        int ty = Y + y;
        if (ty < 0 || ty >= o->canvas.rows) continue;
        const uint8_t* row = data + stride * (size_t)(bottomUp ? h - 1 - y : y);
        for (int x = 0; x < w; x++) {
            int tx = X + x, r, g, b;
            if (tx < 0 || tx >= o->canvas.cols) continue;
            if (palette && row[x] < nPal) { const uint8_t* q = palette + 4 * row[x]; b = q[0]; g = q[1]; r = q[2]; }
            else getRGB(row, pf, x, r, g, b);
            putRGB(o->canvas.ptr<uint8_t>(ty), o->pf, tx, ty, r, g, b);
        }
    }
}

} // namespace

LVIP_EXPORT void* LvipCreateOverlay(uint32_t Width, uint32_t Height, uint32_t PixelFormat)
{
    if (!Width || !Height || Width > 65535 || Height > 65535 ||
        (PixelFormat != LVPIXELFORMAT_MONO8 && PixelFormat != LVPIXELFORMAT_BGR8 && PixelFormat != LVPIXELFORMAT_BGRA8))
        return nullptr;
    Overlay* o = new Overlay();
    o->magic = OVL_MAGIC;
    o->pf = PixelFormat;
    o->canvas = cv::Mat((int)Height, (int)Width, cvType(PixelFormat), canvasColor(o, 0));
    return o;
}

LVIP_EXPORT int LvipDeleteOverlay(void* hOverlay)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o) return ST_PARAM;
    o->magic = 0;
    delete o;
    return ST_OK;
}

LVIP_EXPORT uint32_t LvipGetOverlayWidth(void* hOverlay) { Overlay* o = ovlOf(hOverlay); return o ? (uint32_t)o->canvas.cols : 0; }
LVIP_EXPORT uint32_t LvipGetOverlayHeight(void* hOverlay) { Overlay* o = ovlOf(hOverlay); return o ? (uint32_t)o->canvas.rows : 0; }
LVIP_EXPORT uint32_t LvipGetOverlayPixelFormat(void* hOverlay) { Overlay* o = ovlOf(hOverlay); return o ? o->pf : 0; }

LVIP_EXPORT int LvipWipeOverlay(void* hOverlay, uint32_t Color)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o) return ST_PARAM;
    o->canvas.setTo(canvasColor(o, Color & 0xFFFFFF));
    return ST_OK;
}

LVIP_EXPORT int LvipSetOverlayTransparentColor(void* hOverlay, uint32_t Color)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o) return ST_PARAM;
    o->transparent = Color == COLOR_NONE ? COLOR_NONE : Color & 0xFFFFFF;
    return ST_OK;
}

LVIP_EXPORT uint32_t LvipGetOverlayTransparentColor(void* hOverlay)
{
    Overlay* o = ovlOf(hOverlay);
    return o ? o->transparent : COLOR_NONE;
}

// Copies every overlay pixel that is not the transparent colour onto the image at (XPos, YPos),
// clipped, converted to the image's format (any supported format, Bayer included).
LVIP_EXPORT int LvipPaintOverlay(void* hOverlay, LvipImgInfo* pDstImgInfo, int32_t XPos, int32_t YPos)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o) return ST_PARAM;
    if (int st = checkSrc(pDstImgInfo)) return st;
    bool none = o->transparent == COLOR_NONE;
    cv::Scalar t = canvasColor(o, none ? 0 : o->transparent);
    int n = std::min(o->canvas.channels(), 3);
    for (int y = 0; y < o->canvas.rows; y++) {
        int ty = YPos + y;
        if (ty < 0 || ty >= (int)pDstImgInfo->Height) continue;
        const uint8_t* src = o->canvas.ptr<uint8_t>(y);
        uint8_t* dst = (uint8_t*)pDstImgInfo->pData + (size_t)ty * pDstImgInfo->LinePitch;
        for (int x = 0; x < o->canvas.cols; x++) {
            int tx = XPos + x, r, g, b;
            if (tx < 0 || tx >= (int)pDstImgInfo->Width) continue;
            const uint8_t* px = src + x * o->canvas.channels();
            bool transparent = !none;
            for (int k = 0; k < n && transparent; k++) transparent = px[k] == (int)t[k];
            if (transparent) continue;
            getRGB(src, o->pf, x, r, g, b);
            putRGB(dst, pDstImgInfo->PixelFormat, tx, ty, r, g, b);
        }
    }
    return ST_OK;
}

LVIP_EXPORT void* LvipGetOverlayDc(void* hOverlay)
{
    (void)hOverlay;
    return nullptr;
}

LVIP_EXPORT int LvipReleaseOverlayDc(void* hOverlay)
{
    return ovlOf(hOverlay) ? ST_NODC : ST_PARAM;
}

// Size = character height in pixels (its absolute value; 0 keeps 16). Font and CharSet are
// stored nowhere: the text is drawn with OpenCV's Hershey simplex font.
LVIP_EXPORT int LvipSetOverlayTextParams(void* hOverlay, const char* pFont, int32_t Size, uint32_t Color, uint32_t OutlineColor,
                                         uint32_t Attributes, uint32_t CharSet)
{
    (void)pFont; (void)CharSet;
    Overlay* o = ovlOf(hOverlay);
    if (!o) return ST_PARAM;
    o->textSize = Size ? std::abs(Size) : 16;
    o->textColor = Color & 0xFFFFFF;
    o->outlineColor = OutlineColor & 0xFFFFFF;
    o->textAttr = Attributes;
    return ST_OK;
}

// (XOffset, YOffset) is the top-left corner of the text. Bold draws 2 pixels thick, Italic uses
// the italic Hershey font, Underline/Strikeout add a line; each shadow/outline bit (0x100..0x8000)
// first draws the text in OutlineColor shifted one pixel in its direction. Text is never
// anti-aliased: blended edges would mix with the transparent colour and show as a fringe.
LVIP_EXPORT int LvipWriteTextToOverlay(void* hOverlay, const char* pText, int32_t XOffset, int32_t YOffset)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o || !pText) return ST_PARAM;
    uint32_t a = o->textAttr;
    int font = cv::FONT_HERSHEY_SIMPLEX | ((a & 0x2) ? cv::FONT_ITALIC : 0);
    int thick = (a & 0x1) ? 2 : 1, line = cv::LINE_8, base = 0;
    double scale = cv::getFontScaleFromHeight(font, o->textSize, thick);
    cv::Size sz = cv::getTextSize(pText, font, scale, thick, &base);
    cv::Point org(XOffset, YOffset + sz.height);
    auto draw = [&](cv::Point at, const cv::Scalar& col) {
        cv::putText(o->canvas, pText, at, font, scale, col, thick, line);
        if (a & 0x4) cv::line(o->canvas, at + cv::Point(0, base / 2 + 1), at + cv::Point(sz.width, base / 2 + 1), col, thick, line);
        if (a & 0x8) cv::line(o->canvas, at - cv::Point(0, sz.height / 2), at + cv::Point(sz.width, -sz.height / 2), col, thick, line);
    };
    static const int shift[8][2] = { {1, 1}, {1, -1}, {-1, 1}, {-1, -1}, {0, 1}, {0, -1}, {1, 0}, {-1, 0} }; // bits 0x100..0x8000
    for (int i = 0; i < 8; i++)
        if (a & (0x100u << i)) draw(org + cv::Point(shift[i][0], shift[i][1]), canvasColor(o, o->outlineColor));
    draw(org, canvasColor(o, o->textColor));
    return ST_OK;
}

// pBitmapInfo: BITMAPINFOHEADER (+ palette for 8 bits) as written by LvipImgInfoToBmpInfo;
// the row stride is biSizeImage / height when that is set, else rows padded to 4 bytes.
LVIP_EXPORT int LvipPutBitmapToOverlay(void* hOverlay, void* pBitmapInfo, uint8_t* pData, int32_t XOffset, int32_t YOffset)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o || !pBitmapInfo || !pData) return ST_PARAM;
    BmpHeader hd;
    std::memcpy(&hd, pBitmapInfo, sizeof hd);
    if (hd.biSize < 40 || hd.biWidth <= 0 || hd.biHeight == 0 || hd.biCompression != 0) return ST_PARAM;
    uint32_t pf = hd.biBitCount == 8 ? LVPIXELFORMAT_MONO8 : hd.biBitCount == 24 ? LVPIXELFORMAT_BGR8
                : hd.biBitCount == 32 ? LVPIXELFORMAT_BGRA8 : 0;
    if (!pf) return ST_FORMAT;
    int nPal = pf == LVPIXELFORMAT_MONO8 ? (hd.biClrUsed && hd.biClrUsed < 256 ? (int)hd.biClrUsed : 256) : 0;
    const uint8_t* pal = nPal ? (const uint8_t*)pBitmapInfo + hd.biSize : nullptr;
    putPixels(o, pData, hd.biWidth, std::abs(hd.biHeight), bmpStride(hd), pf, hd.biHeight > 0, pal, nPal, XOffset, YOffset);
    return ST_OK;
}

LVIP_EXPORT int LvipPutBitmapToOverlayFromBmpFile(void* hOverlay, const char* pFileName, int32_t XOffset, int32_t YOffset)
{
    Overlay* o = ovlOf(hOverlay);
    if (!o || !pFileName || !*pFileName) return ST_PARAM;
    if (!canOpen(pFileName)) return ST_FILE;
    cv::Mat m;
    try { m = cv::imread(pFileName, cv::IMREAD_UNCHANGED); } catch (const cv::Exception&) { return ST_FILE; }
    if (m.empty()) return ST_FILE;
    if (m.depth() != CV_8U) m.convertTo(m, CV_8U, 1.0 / 257);
    uint32_t pf = m.channels() == 1 ? LVPIXELFORMAT_MONO8 : m.channels() == 3 ? LVPIXELFORMAT_BGR8 : LVPIXELFORMAT_BGRA8;
    putPixels(o, m.data, m.cols, m.rows, m.step, pf, false, nullptr, 0, XOffset, YOffset);
    return ST_OK;
}
