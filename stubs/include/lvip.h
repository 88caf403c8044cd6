// Shared by the stand-ins in stubs/: the image descriptor and pixel formats that the library's
// LvipImgInfo and LvPixelFormat declare (64-bit layout), and the image-processing entries that
// the camera-system stand-in calls to save and measure buffer images.
#pragma once
#include <stdint.h>

#ifdef __cplusplus
extern "C" {
#endif

// Seven uint32 fields, then four pointers (pixel data first), naturally aligned: 64 bytes.
typedef struct LvipImgInfo
{
    uint32_t StructSize;
    uint32_t Width;
    uint32_t Height;
    uint32_t PixelFormat;
    uint32_t Attributes;
    uint32_t BytesPerPixel;
    uint32_t LinePitch;
    void*    pData;
    void*    pDataR;
    void*    pDataG;
    void*    pDataB;
} LvipImgInfo;

// LvPixelFormat values.
#define LVPIXELFORMAT_MONO8     0x01080001u
#define LVPIXELFORMAT_MONO16    0x01100007u
#define LVPIXELFORMAT_BAYERGR8  0x01080008u
#define LVPIXELFORMAT_BAYERRG8  0x01080009u
#define LVPIXELFORMAT_BAYERGB8  0x0108000Au
#define LVPIXELFORMAT_BAYERBG8  0x0108000Bu
#define LVPIXELFORMAT_RGB8      0x02180014u
#define LVPIXELFORMAT_BGR8      0x02180015u
#define LVPIXELFORMAT_RGBA8     0x02200016u
#define LVPIXELFORMAT_BGRA8     0x02200017u

// LvipImgAttr values.
#define LVIP_IMGATTR_BOTTOMUP       0x00000002u
#define LVIP_IMGATTR_DWORDALIGNED   0x00000004u
#define LVIP_IMGATTR_QWORDALIGNED   0x00000008u
#define LVIP_IMGATTR_SSEALIGNED     0x00000010u
#define LVIP_IMGATTR_NOTDATAOWNER   0x00000800u

// LvipOption values.
#define LVIP_OPTION_REALLOCATEDST   0x00001000u

int      LvipInitImgInfo(LvipImgInfo* pImgInfo, uint32_t Width, uint32_t Height, uint32_t PixelFormat, uint32_t Attributes);
uint32_t LvipGetImageDataSize(LvipImgInfo* pImgInfo);
int      LvipSaveToBmp(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options);
int      LvipSaveToJpeg(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t QualityFactor);
int      LvipSaveToTiff(const char* pFileName, LvipImgInfo* pImgInfo, uint32_t Options);
int      LvipCalcWbFactors(LvipImgInfo* pSrcImgInfo, uint32_t* pFactorRed, uint32_t* pFactorGreen, uint32_t* pFactorBlue, uint32_t Options);

#ifdef __cplusplus
}
#endif
