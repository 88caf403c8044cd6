// Stand-in for the camera-system library (sv.synview.x64): simulated system, interface and two
// cameras, written for this project; no real device is driven.
//
// This file: the system, its interface and the two simulated cameras; finding and opening them;
// the device's acquisition control, settings files, user sets, LUT memory and firmware checks.
//
// * System "SimSystem" (TL vendor "Stand-in Systems", model "SimTL-64", TLType Mixed, display
//   name "Simulated Camera System"). LvSystemOpen("" or "SimSystem"); any other id: 1282.
// * Interface "SimInterface" (display name "Simulated Interface", own made-up IP/MAC strings
//   169.254.0.1 / 02:53:56:00:00:01). LvInterfaceOpen("" or "SimInterface").
//   LvSystemFindInterface matches the interface's own id, display name, TL vendor/model, TL type
//   "SIM", IP and MAC, or any attribute of a camera on it (so it finds the interface of a camera).
// * Cameras (LvInterfaceFindDevice by UserID, VendorName, ModelName, TLType, DisplayName,
//   GevIPAddress, GevMACAddress, SerialNumber; Any = any of these or the device id; exact match):
//   id            SIM-DEV-0001                         SIM-DEV-0002
//   vendor        Simulated Optics                     Virtual Vision Works
//   model         SC-C1280 (colour, sensor 1280x960)   VVW-M640 (mono, sensor 640x480)
//   serial        SC1280-0417                          VM640-0093
//   user id       CamLeft (writable, max 63 chars)     CamRight
//   display name  Simulated Optics SC-C1280 (SC1280-0417)  Virtual Vision Works VVW-M640 (VM640-0093)
//   TL type       GEV (DeviceType GEV)                 SIM (DeviceType SIM)
//   IP / MAC      169.254.10.17 / 02:53:56:0A:04:17    169.254.10.93 / 02:53:56:0A:00:93
//   PixelFormat   BGR8 by default, every entry         Mono8 by default; only Mono8 and Mono16
//                 available                            available (colour entries implemented)
//   LvUniBalanceRatio(Selector) only on the colour camera; LUTSelector Red/Green/Blue are not
//   available on the mono camera. Defaults: Width 640, Height 480 (Width 16..max step 4, Height
//   8..max step 2, OffsetX step 4, OffsetY step 2, Width+OffsetX <= WidthMax), ExposureTime 5000
//   (100..1e6 us; the frame period is max(2 ms, ExposureTime)), Gain 0 (0..24), AcquisitionMode
//   Continuous, AcquisitionFrameCount 10, TriggerMode Off, ChunkModeActive 0. PayloadSize =
//   Width * Height * bytes per pixel, plus 40 with ChunkModeActive (the chunk block).
// * Device access: ReadOnly(2), Control(3), Exclusive(4); others 1280. Exclusive needs no other
//   open; nothing opens beside an Exclusive one; Control excludes another Control; ReadOnly
//   handles cannot write features, run commands, open streams or control acquisition (1283).
// * Acquisition: LvDeviceAcquisitionStart (not read-only, a stream open, not yet acquiring)
//   marks the camera acquiring and starts its stream unless it runs, for 1 frame (SingleFrame),
//   AcquisitionFrameCount frames (MultiFrame) or unlimited (Continuous). LvDeviceAcquisitionStop
//   (1288 unless acquiring) clears it and stops the stream only if AcquisitionStart started it.
//   LvDeviceAcquisitionAbort always succeeds: stops the stream at once, moves its output queue
//   back to unqueued (counted in LvNumAborted) and clears acquiring/armed (a later LvStreamStop
//   then finds the stream stopped: 1288). Arm needs an open
//   stream with at least one buffer and locks like acquiring until Start/Stop/Abort.
//   While acquiring, armed or a stream runs, Width, Height, OffsetX/Y, PixelFormat and
//   ChunkModeActive are locked (1288) and LvIsWritable reports 0 for them.
// * Commands: TriggerSoftware (TriggerMode On and a running stream, else 1288) releases one frame;
//   UserSetSave stores the settings in the selected UserSet1..4 (Default is read-only: 1283);
//   UserSetLoad applies the selected set (a never-saved set and Default hold the factory values).
//   InterfaceUpdateList / DeviceUpdateList refresh the selected interface/device features.
// * Settings file (LvDeviceSaveSettings): lines "# comment", "Model=<model>", "Version=1",
//   "Id=<Id>", then "Name=Value" for every writable feature the Options select (RemoteFtr 1 = ids
//   0x033..., LocalFtr 2 = 0x043..., GenTlFtr 4 = 0x023...; none of these bits = all). Integers and
//   booleans (1/0) in decimal, floats with 17 digits, enums by symbol, LUTValueAll as hex. For a
//   selector the file walks its available entries ("LUTSelector=Red" then "LUTValueAll=..."),
//   then restores the selected one. LvDeviceLoadSettings: 1291 for a missing file, a line without
//   '=', no Model/Version line, another model (unless IgnoreModel 0x200), another version (unless
//   IgnoreVersion 0x100); then applies the lines in order (a failed line is retried once after the
//   rest, for range conflicts like Width/OffsetX); a feature that still fails gives its status
//   with "line N" in the text; the other lines stay applied. Callbacks fire for every change.
// * LvDeviceUniSetLut/UniGetLut: selectors Luminance/Red/Green/Blue (LvLUTSelector values, else
//   1280), sizes 256 (8-bit), 2048 or 8192 bytes (1024 or 4096 16-bit entries), else 1280. A null
//   table resets the selector to identity of that size. A never-set selector reads an identity
//   table of the requested size; a size other than the stored one is 1280 naming both. Options
//   (HwLut = 1) are only recorded.
// * Firmware: Which must be 0. LvFwGetFilePattern gives "<ModelName>_*.fwb". LvFwLoad: the file
//   must exist (1291), its name fit the pattern (1280), be non-empty (1291) and the device not be
//   acquiring (1288); DeviceFirmwareVersion becomes the part of the name matched by '*'.
#include <fnmatch.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <cerrno>
#include <fstream>
#include "synview.h"

namespace sv {

static const char* const kSysId = "SimSystem";
static const char* const kTlVendor = "Stand-in Systems";
static const char* const kTlModel = "SimTL-64";
static const char* const kIfId = "SimInterface";
static const char* const kIfName = "Simulated Interface";
static const char* const kIfIp = "169.254.0.1";
static const char* const kIfMac = "02:53:56:00:00:01";
enum : uint32_t { USERSET_DEFAULT = 0x50310000, TRIGGER_ON = 0x50080001, MODE_SINGLE = 0x50050000, MODE_MULTI = 0x50050001 };

std::vector<Entry> pixelEntries(bool color)
{
    std::vector<Entry> v = {{0x01080001, "Mono8", true}, {0x01100007, "Mono16", true},
                            {0x01080008, "BayerGR8", true}, {0x01080009, "BayerRG8", true},
                            {0x0108000A, "BayerGB8", true}, {0x0108000B, "BayerBG8", true},
                            {0x02180014, "RGB8", true}, {0x02180015, "BGR8", true},
                            {0x02200016, "RGBA8", true}, {0x02200017, "BGRA8", true}};
    for (size_t k = 2; k < v.size(); k++) v[k].avail = color;
    return v;
}

static std::vector<Entry> typeEntries(uint32_t base)  // LvTLType / LvDeviceType / LvStreamType ...
{
    return {{base, "Custom", true}, {base + 1, "GEV", true}, {base + 2, "U3V", true}, {base + 3, "ICUBE", true}, {base + 4, "SIM", true}, {base + 5, "iAM", true}};
}

static std::vector<Entry> accessEntries()  // LvDeviceAccessStatus
{
    return {{0, "Unknown", true}, {1, "ReadWrite", true}, {2, "ReadOnly", true}, {3, "NoAccess", true},
            {4, "Busy", true}, {5, "OpenReadWrite", true}, {6, "OpenReadOnly", true}};
}

uint32_t bytesPerPixel(uint32_t pf) { return ((pf >> 16) & 0xFF) / 8; }

uint64_t payloadOf(Camera* c)
{
    Store& s = c->store;
    return (uint64_t)s.find(F::Width)->i * s.find(F::Height)->i * bytesPerPixel(s.find(F::PixelFormat)->e) +
           (s.find(F::ChunkModeActive)->i ? kChunkBytes : 0);
}

static void buildCamera(Camera& c)
{
    Store& s = c.store;
    int64_t w = 640, h = 480;
    addS(s, F::DevID, "DeviceID", A_RO, c.id);
    addE(s, F::DevType, "DeviceType", A_RO, c.tl == "GEV" ? 0x503a0001 : 0x503a0004, typeEntries(0x503a0000));
    addS(s, F::DevIP, "GevDeviceIPAddress", A_RO, c.ip);
    addS(s, F::DevMAC, "GevDeviceMACAddress", A_RO, c.mac);
    addE(s, F::DevAccessStatus, "DeviceAccessStatus", A_RO, 1, accessEntries());
    addS(s, F::DevDisplayName, "DeviceDisplayName", A_RO, c.display);
    addS(s, F::DevVendor, "DeviceVendorName", A_RO, c.vendor);
    addS(s, F::DevModel, "DeviceModelName", A_RO, c.model);
    addS(s, F::DevFirmware, "DeviceFirmwareVersion", A_RO, "1.0.0");
    addS(s, F::DevSerial, "DeviceSerialNumber", A_RO, c.serial);
    addS(s, F::DevUserID, "DeviceUserID", A_RW, c.userId).persist = true;
    addE(s, F::DevScanType, "DeviceScanType", A_RO, 0x50010000, {{0x50010000, "Areascan", true}, {0x50010001, "Linescan", false}});
    addF(s, F::DevTemperature, "DeviceTemperature", A_RO, c.tempBase, -40, 125);
    addI(s, F::DevUpTime, "LvDeviceUpTime", A_RO, 0, 0, INT64_MAX);
    addI(s, F::SensorWidth, "SensorWidth", A_RO, c.sensorW, c.sensorW, c.sensorW);
    addI(s, F::SensorHeight, "SensorHeight", A_RO, c.sensorH, c.sensorH, c.sensorH);
    addI(s, F::WidthMax, "WidthMax", A_RO, c.sensorW, c.sensorW, c.sensorW);
    addI(s, F::HeightMax, "HeightMax", A_RO, c.sensorH, c.sensorH, c.sensorH);
    Feature* lockables[] = {
        &addE(s, F::PixelFormat, "PixelFormat", A_RW, c.color ? 0x02180015 : 0x01080001, pixelEntries(c.color)),
        &addI(s, F::Width, "Width", A_RW, w, 16, c.sensorW, 4),
        &addI(s, F::Height, "Height", A_RW, h, 8, c.sensorH, 2),
        &addI(s, F::OffsetX, "OffsetX", A_RW, 0, 0, c.sensorW - w, 4),
        &addI(s, F::OffsetY, "OffsetY", A_RW, 0, 0, c.sensorH - h, 2),
        &addB(s, F::ChunkModeActive, "ChunkModeActive", A_RW, false)};
    for (Feature* f : lockables) f->lockable = f->persist = true;
    addI(s, F::PayloadSize, "PayloadSize", A_RO, 0, 0, INT64_MAX);
    addE(s, F::AcquisitionMode, "AcquisitionMode", A_RW, 0x50050002,
         {{MODE_SINGLE, "SingleFrame", true}, {MODE_MULTI, "MultiFrame", true}, {0x50050002, "Continuous", true}}).persist = true;
    addI(s, F::AcquisitionFrameCount, "AcquisitionFrameCount", A_RW, 10, 1, 65535).persist = true;
    addE(s, F::TriggerMode, "TriggerMode", A_RW, 0x50080000, {{0x50080000, "Off", true}, {TRIGGER_ON, "On", true}}).persist = true;
    addC(s, F::TriggerSoftware, "TriggerSoftware");
    addF(s, F::ExposureTime, "ExposureTime", A_RW, 5000, 100, 1e6).persist = true;
    addF(s, F::Gain, "Gain", A_RW, 0, 0, 24).persist = true;
    addE(s, F::LUTSelector, "LUTSelector", A_RW, 0x502D0000,
         {{0x502D0000, "Luminance", true}, {0x502D0001, "Red", c.color}, {0x502D0002, "Green", c.color},
          {0x502D0003, "Blue", c.color}}).persist = true;
    addB(s, F::LUTEnable, "LUTEnable", A_RW, false).persist = true;
    addI(s, F::LUTIndex, "LUTIndex", A_RW, 0, 0, 1023);
    addI(s, F::LUTValue, "LUTValue", A_RW, 0, 0, 1023);
    Feature& all = addBuf(s, F::LUTValueAll, "LUTValueAll", A_RW, 2048);
    for (int k = 0; k < 4; k++)
        for (int i = 0; i < 1024; i++) c.lut[k][i] = (uint16_t)i;
    memcpy(all.b.data(), c.lut[0], 2048);
    addE(s, F::UserSetSelector, "UserSetSelector", A_RW, USERSET_DEFAULT,
         {{USERSET_DEFAULT, "Default", true}, {0x50310001, "UserSet1", true}, {0x50310002, "UserSet2", true},
          {0x50310003, "UserSet3", true}, {0x50310004, "UserSet4", true}}).persist = true;
    addC(s, F::UserSetLoad, "UserSetLoad");
    addC(s, F::UserSetSave, "UserSetSave");
    addE(s, F::ChunkSelector, "ChunkSelector", A_RW, 0x50330006,
         {{0x50330006, "FrameID", true}, {0x50330007, "Timestamp", true}, {0x50330002, "Width", true},
          {0x50330003, "Height", true}}).persist = true;
    addB(s, F::ChunkEnable, "ChunkEnable", A_RW, true);
    addI(s, F::ChunkFrameID, "ChunkFrameID", A_RO, 0, 0, INT64_MAX).avail = false;
    addI(s, F::ChunkTimestamp, "ChunkTimestamp", A_RO, 0, 0, INT64_MAX).avail = false;
    addI(s, F::ChunkWidth, "ChunkWidth", A_RO, 0, 0, INT64_MAX).avail = false;
    addI(s, F::ChunkHeight, "ChunkHeight", A_RO, 0, 0, INT64_MAX).avail = false;
    addB(s, F::IsAcquiring, "LvDeviceIsAcquiring", A_RO, false);
    if (c.color) {
        addE(s, F::UniWbSelector, "LvUniBalanceRatioSelector", A_RW, 0x50400000,
             {{0x50400000, "Red", true}, {0x50400001, "Green", true}, {0x50400002, "Blue", true}}).persist = true;
        addF(s, F::UniWbRatio, "LvUniBalanceRatio", A_RW, 1.0, 0.0, 16.0);
    }
    s.find(F::PayloadSize)->i = (int64_t)payloadOf(&c);
    c.factory = snapshot(&c, 0xF, true);
}

void initCameras()
{
    const struct { const char *id, *vendor, *model, *serial, *user, *tl, *ip, *mac; bool color; int64_t w, h; double temp; } defs[2] = {
        {"SIM-DEV-0001", "Simulated Optics", "SC-C1280", "SC1280-0417", "CamLeft", "GEV", "169.254.10.17",
         "02:53:56:0A:04:17", true, 1280, 960, 41.0},
        {"SIM-DEV-0002", "Virtual Vision Works", "VVW-M640", "VM640-0093", "CamRight", "SIM", "169.254.10.93",
         "02:53:56:0A:00:93", false, 640, 480, 37.5}};
    for (int k = 0; k < 2; k++) {
        Camera& c = S().cams[k];
        c = Camera();
        c.index = k;
        c.id = defs[k].id, c.vendor = defs[k].vendor, c.model = defs[k].model, c.serial = defs[k].serial;
        c.userId = defs[k].user, c.tl = defs[k].tl, c.ip = defs[k].ip, c.mac = defs[k].mac;
        c.display = c.vendor + " " + c.model + " (" + c.serial + ")";
        c.color = defs[k].color, c.sensorW = defs[k].w, c.sensorH = defs[k].h, c.tempBase = defs[k].temp;
        buildCamera(c);
    }
}

// ---- system and interface ----

static void refreshSystem(Module* m)
{
    setS(m->own, 0x0210000C, kIfId);  // InterfaceID of the selected (only) interface
}

static void buildSystem(Store& s)
{
    addS(s, 0x02100000, "TLVendorName", A_RO, kTlVendor);
    addS(s, 0x02100001, "TLModelName", A_RO, kTlModel);
    addS(s, 0x02100002, "TLID", A_RO, kSysId);
    addS(s, 0x02100003, "TLVersion", A_RO, "1.0.0");
    addS(s, 0x02100004, "TLPath", A_RO, "sim://SimSystem");
    std::vector<Entry> tl = typeEntries(0x50370001);
    tl.insert(tl.begin(), Entry{0x50370000, "Mixed", true});
    addE(s, 0x02100005, "TLType", A_RO, 0x50370000, tl);
    addI(s, 0x02100006, "GenTLVersionMajor", A_RO, 1, 1, 1);
    addI(s, 0x02100007, "GenTLVersionMinor", A_RO, 5, 5, 5);
    addC(s, 0x0210000A, "InterfaceUpdateList");
    addI(s, 0x0210000B, "InterfaceSelector", A_RW, 0, 0, 0);
    addS(s, 0x0210000C, "InterfaceID", A_RO, kIfId);
    addE(s, 0x02100013, "InterfaceType", A_RO, 0x50380004, typeEntries(0x50380000));
    addS(s, 0x04100000, "LvSystemDisplayName", A_RO, "Simulated Camera System");
}

static void refreshInterface(Module* m)
{
    Store& s = m->own;
    Camera& c = S().cams[s.find(0x02200009)->i];
    setS(s, 0x0220000A, c.id);
    setS(s, 0x0220000B, c.vendor);
    setS(s, 0x0220000C, c.model);
    setS(s, 0x02200011, c.store.find(F::DevUserID)->s);
    setS(s, 0x02200012, c.serial);
    setS(s, 0x02200019, c.display);
    setS(s, 0x0220000E, c.ip);
    setS(s, 0x02200010, c.mac);
    setE(s, 0x02200017, c.store.find(F::DevType)->e);
    setE(s, 0x0220000D, c.store.find(F::DevAccessStatus)->e);
}

static void buildInterface(Store& s)
{
    addS(s, 0x02200000, "InterfaceID", A_RO, kIfId);
    addS(s, 0x04200000, "InterfaceDisplayName", A_RO, kIfName).alias = "LvInterfaceDisplayName";
    addE(s, 0x02200001, "InterfaceType", A_RO, 0x50380004, typeEntries(0x50380000));
    addS(s, 0x02200004, "GevInterfaceMACAddress", A_RO, kIfMac).alias = "GevMACAddress";
    addC(s, 0x02200008, "DeviceUpdateList");
    addI(s, 0x02200009, "DeviceSelector", A_RW, 0, 0, 1);
    addS(s, 0x0220000A, "DeviceID", A_RO, "");
    addS(s, 0x0220000B, "DeviceVendorName", A_RO, "");
    addS(s, 0x0220000C, "DeviceModelName", A_RO, "");
    addS(s, 0x02200011, "DeviceUserID", A_RO, "").alias = "LvDeviceUserID";
    addS(s, 0x02200012, "DeviceSerialNumber", A_RO, "").alias = "LvDeviceSerialNumber";
    addS(s, 0x02200019, "DeviceDisplayName", A_RO, "");
    addS(s, 0x0220000E, "GevDeviceIPAddress", A_RO, "");
    addS(s, 0x02200010, "GevDeviceMACAddress", A_RO, "");
    addE(s, 0x02200017, "DeviceType", A_RO, 0x503a0001, typeEntries(0x503a0000));
    addE(s, 0x0220000D, "DeviceAccessStatus", A_RO, 1, accessEntries());
}

// Attribute of a camera by LvFindBy value (0..7).
static std::string camAttr(Camera& c, uint32_t by)
{
    switch (by) {
    case 0: return c.store.find(F::DevUserID)->s;
    case 1: return c.vendor;
    case 2: return c.model;
    case 3: return c.tl;
    case 4: return c.display;
    case 5: return c.ip;
    case 6: return c.mac;
    default: return c.serial;
    }
}

static bool camMatches(Camera& c, uint32_t by, const std::string& s)
{
    if (by != 99) return camAttr(c, by) == s;
    for (uint32_t k = 0; k < 8; k++)
        if (camAttr(c, k) == s) return true;
    return c.id == s;
}

static bool ifMatches(uint32_t by, const std::string& s)
{
    const std::string own[8] = {"", kTlVendor, kTlModel, "SIM", kIfName, kIfIp, kIfMac, ""};
    for (uint32_t k = 0; k < 8; k++)
        if ((by == 99 || by == k) && !own[k].empty() && own[k] == s) return true;
    if (by == 99 && s == kIfId) return true;
    return camMatches(S().cams[0], by, s) || camMatches(S().cams[1], by, s);
}

static int checkFind(uint32_t by, const char* str, char* buf, uint64_t size)
{
    if (buf && size) buf[0] = 0;
    if (!str) return fail(ERR_PARAM, "the search text is null");
    if (by > 7 && by != 99) return fail(ERR_PARAM, "FindBy %u is not an LvFindBy value", by);
    if (!buf || !size) return fail(ERR_PARAM, "the id buffer is null or of size 0");
    return OK;
}

// ---- side effects, commands, settings ----

static void lutToFeatures(Camera* c)
{
    Store& s = c->store;
    int sel = s.find(F::LUTSelector)->index();
    setI(s, F::LUTValue, c->lut[sel][s.find(F::LUTIndex)->i]);
    Feature* all = s.find(F::LUTValueAll);
    if (memcmp(all->b.data(), c->lut[sel], 2048)) memcpy(all->b.data(), c->lut[sel], 2048), notify(s, *all);
}

void sideEffects(Module* m, Feature& f)
{
    Camera* c = m->cam;
    if (m->kind == Kind::System) return refreshSystem(m);
    if (m->kind == Kind::Interface) return refreshInterface(m);
    if (m->kind != Kind::Device || !c) return;
    Store& s = c->store;
    switch (f.id) {
    case F::Width: case F::Height: case F::OffsetX: case F::OffsetY: case F::PixelFormat: case F::ChunkModeActive:
        s.find(F::Width)->imax = c->sensorW - s.find(F::OffsetX)->i;
        s.find(F::OffsetX)->imax = c->sensorW - s.find(F::Width)->i;
        s.find(F::Height)->imax = c->sensorH - s.find(F::OffsetY)->i;
        s.find(F::OffsetY)->imax = c->sensorH - s.find(F::Height)->i;
        setI(s, F::PayloadSize, (int64_t)payloadOf(c));
        break;
    case F::LUTSelector: case F::LUTIndex:
        lutToFeatures(c);
        break;
    case F::LUTValue:
        c->lut[s.find(F::LUTSelector)->index()][s.find(F::LUTIndex)->i] = (uint16_t)f.i;
        lutToFeatures(c);
        break;
    case F::LUTValueAll:
        memcpy(c->lut[s.find(F::LUTSelector)->index()], f.b.data(), 2048);
        lutToFeatures(c);
        break;
    case F::ChunkSelector: setB(s, F::ChunkEnable, c->chunkEn[f.index()]); break;
    case F::ChunkEnable: c->chunkEn[s.find(F::ChunkSelector)->index()] = f.i != 0; break;
    case F::UniWbSelector: setF(s, F::UniWbRatio, c->wb[f.index()]); break;
    case F::UniWbRatio: c->wb[s.find(F::UniWbSelector)->index()] = f.f; break;
    }
}

int runCommand(Module* m, Feature& f)
{
    Camera* c = m->cam;
    switch (f.id) {
    case 0x0210000A: refreshSystem(m); return OK;    // InterfaceUpdateList
    case 0x02200008: refreshInterface(m); return OK; // DeviceUpdateList
    case F::TriggerSoftware: {
        if (c->store.find(F::TriggerMode)->e != TRIGGER_ON) return fail(ERR_STATE, "TriggerSoftware needs TriggerMode On");
        Module* s = find(c->streamH);
        if (!s || !s->acqRunning) return fail(ERR_STATE, "TriggerSoftware needs a running stream");
        c->triggers++;
        S().cv.notify_all();
        return OK;
    }
    case F::UserSetSave: {
        const Feature* sel = c->store.find(F::UserSetSelector);
        if (sel->e == USERSET_DEFAULT) return fail(ERR_ACCESS, "the Default user set is read-only");
        c->userSets[sel->e] = snapshot(c, 0xF, true);
        return OK;
    }
    case F::UserSetLoad: {
        uint32_t sel = c->store.find(F::UserSetSelector)->e;
        auto it = c->userSets.find(sel);
        return applyLines(m, it == c->userSets.end() ? c->factory : it->second, {});
    }
    }
    return fail(ERR_NOT_IMPL, "command '%s' does nothing here", f.name.c_str());
}

static bool selectedByFlags(uint32_t id, uint32_t flags)
{
    flags &= 0xF;
    if (!flags) flags = 0xF;
    switch (id >> 20) {
    case 0x033: return flags & 1;
    case 0x043: return flags & 2;
    case 0x023: return flags & 4;
    default: return false;
    }
}

// The feature stored per entry of a selector, and its text for entry k.
static const char* dependentOf(uint32_t sel)
{
    return sel == F::LUTSelector ? "LUTValueAll" : sel == F::ChunkSelector ? "ChunkEnable"
                                 : sel == F::UniWbSelector ? "LvUniBalanceRatio" : nullptr;
}

static std::string dependentText(Camera* c, uint32_t sel, size_t k)
{
    char t[40];
    if (sel == F::ChunkSelector) return c->chunkEn[k] ? "1" : "0";
    if (sel == F::UniWbSelector) return snprintf(t, sizeof t, "%.17g", c->wb[k]), t;
    std::string s;
    const uint8_t* b = (const uint8_t*)c->lut[k];
    for (int i = 0; i < 2048; i++) snprintf(t, sizeof t, "%02X", b[i]), s += t;
    return s;
}

Lines snapshot(Camera* c, uint32_t flags, bool userSet)
{
    Lines out;
    for (const Feature& f : c->store.list) {
        if (!f.persist || !f.avail || f.acc != A_RW || !selectedByFlags(f.id, flags)) continue;
        if (userSet && (f.id == F::DevUserID || f.id == F::UserSetSelector)) continue;
        const char* dep = dependentOf(f.id);
        if (dep) {
            for (size_t k = 0; k < f.entries.size(); k++) {
                if (!f.entries[k].avail) continue;
                out.emplace_back(f.name, f.entries[k].name);
                out.emplace_back(dep, dependentText(c, f.id, k));
            }
        }
        out.emplace_back(f.name, toText(f));
    }
    return out;
}

static int applyOne(Module* dev, const std::pair<std::string, std::string>& line)
{
    Feature* f = dev->store->byName(line.first);
    if (!f) return fail(ERR_NOT_FOUND, "'%s' is not a feature of this camera", line.first.c_str());
    Val v;
    if (int rc = fromText(*f, line.second, v)) return rc;
    return setValue(dev, f->id, f->type, v);
}

int applyLines(Module* dev, const Lines& lines, const std::vector<int>& lineNos)
{
    std::vector<size_t> failed;
    for (size_t k = 0; k < lines.size(); k++)
        if (applyOne(dev, lines[k])) failed.push_back(k);
    for (size_t k : failed) {
        if (int rc = applyOne(dev, lines[k])) {
            std::string why = lastError();
            why = why.substr(why.find(": ") == std::string::npos ? 0 : why.find(": ") + 2);
            return fail(rc, "line %d (%s=%.40s): %s", k < lineNos.size() ? lineNos[k] : (int)k + 1,
                        lines[k].first.c_str(), lines[k].second.c_str(), why.c_str());
        }
    }
    return OK;
}

static int lutSize(uint64_t size)
{
    return size == 256 || size == 2048 || size == 8192 ? OK
        : fail(ERR_PARAM, "Size %llu bytes is not a LUT size (256, 2048 or 8192)", (unsigned long long)size);
}

static std::vector<uint8_t> identityLut(uint64_t size)
{
    std::vector<uint8_t> t(size);
    if (size == 256)
        for (int i = 0; i < 256; i++) t[i] = (uint8_t)i;
    else
        for (uint64_t i = 0; i < size / 2; i++) ((uint16_t*)t.data())[i] = (uint16_t)i;
    return t;
}

static int checkLutSelector(uint32_t sel)
{
    return sel >= 0x502D0000 && sel <= 0x502D0003 ? OK
        : fail(ERR_PARAM, "Selector 0x%08X is not an LvLUTSelector value", sel);
}

// A device handle that may change the camera (not opened read-only).
static int needWriter(uint32_t h, Module*& m)
{
    m = need(h, Kind::Device);
    if (!m) return ERR_HANDLE;
    return m->access == 2 ? fail(ERR_ACCESS, "device handle %u is open read-only", h) : OK;
}

}  // namespace sv

using namespace sv;

extern "C" {

int32_t LvSystemOpen(const char* pSystemId, uint32_t* phSystem)
{
    Api a(__func__);
    if (!phSystem) return fail(ERR_PARAM, "phSystem is null");
    *phSystem = 0;
    if (S().libRefs == 0) return fail(ERR_STATE, "the library is not open (call LvOpenLibrary first)");
    if (pSystemId && *pSystemId && strcmp(pSystemId, kSysId))
        return fail(ERR_NOT_FOUND, "system '%s' not found (the one system is '%s')", pSystemId, kSysId);
    for (auto& kv : S().mods)
        if (kv.second->kind == Kind::System && !kv.second->closing) {
            kv.second->refs++;
            *phSystem = kv.first;
            return OK;
        }
    ModPtr m = addModule(Kind::System, 0);
    buildSystem(m->own);
    *phSystem = m->h;
    return OK;
}

int32_t LvSystemClose(uint32_t* phSystem)
{
    Api a(__func__);
    return closeHandle(a.lk, phSystem, Kind::System);
}

int32_t LvSystemUpdateInterfaceList(uint32_t hSystem, uint32_t /*Timeout*/)
{
    Api a(__func__);
    Module* m = need(hSystem, Kind::System);
    if (!m) return ERR_HANDLE;
    refreshSystem(m);
    return OK;
}

int32_t LvSystemFindInterface(uint32_t hSystem, uint32_t FindBy, const char* pFindStr, char* pInterfaceId, uint64_t Size)
{
    Api a(__func__);
    if (int rc = checkFind(FindBy, pFindStr, pInterfaceId, Size)) return rc;
    if (!need(hSystem, Kind::System)) return ERR_HANDLE;
    if (!ifMatches(FindBy, pFindStr)) return fail(ERR_NOT_FOUND, "no interface matches '%s' (FindBy %u)", pFindStr, FindBy);
    return putStr(pInterfaceId, Size, kIfId);
}

int32_t LvInterfaceOpen(uint32_t hSystem, const char* pInterfaceId, uint32_t* phInterface)
{
    Api a(__func__);
    if (!phInterface) return fail(ERR_PARAM, "phInterface is null");
    *phInterface = 0;
    Module* sys = need(hSystem, Kind::System);
    if (!sys) return ERR_HANDLE;
    if (pInterfaceId && *pInterfaceId && strcmp(pInterfaceId, kIfId))
        return fail(ERR_NOT_FOUND, "interface '%s' not found (the one interface is '%s')", pInterfaceId, kIfId);
    for (uint32_t ch : sys->children)
        if (Module* m = find(ch))
            if (m->kind == Kind::Interface) {
                m->refs++;
                *phInterface = ch;
                return OK;
            }
    ModPtr m = addModule(Kind::Interface, hSystem);
    buildInterface(m->own);
    refreshInterface(m.get());
    *phInterface = m->h;
    return OK;
}

int32_t LvInterfaceClose(uint32_t* phInterface)
{
    Api a(__func__);
    return closeHandle(a.lk, phInterface, Kind::Interface);
}

int32_t LvInterfaceUpdateDeviceList(uint32_t hInterface, uint32_t /*Timeout*/)
{
    Api a(__func__);
    Module* m = need(hInterface, Kind::Interface);
    if (!m) return ERR_HANDLE;
    refreshInterface(m);
    return OK;
}

int32_t LvInterfaceFindDevice(uint32_t hInterface, uint32_t FindBy, const char* pFindStr, char* pDeviceId, uint64_t Size)
{
    Api a(__func__);
    if (int rc = checkFind(FindBy, pFindStr, pDeviceId, Size)) return rc;
    if (!need(hInterface, Kind::Interface)) return ERR_HANDLE;
    for (Camera& c : S().cams)
        if (camMatches(c, FindBy, pFindStr)) return putStr(pDeviceId, Size, c.id);
    return fail(ERR_NOT_FOUND, "no device matches '%s' (FindBy %u)", pFindStr, FindBy);
}

int32_t LvDeviceOpen(uint32_t hInterface, const char* pDeviceId, uint32_t* phDevice, uint32_t Access)
{
    Api a(__func__);
    if (!phDevice) return fail(ERR_PARAM, "phDevice is null");
    *phDevice = 0;
    if (!need(hInterface, Kind::Interface)) return ERR_HANDLE;
    if (!pDeviceId) return fail(ERR_PARAM, "the device id is null");
    Camera* c = nullptr;
    for (Camera& cam : S().cams)
        if (cam.id == pDeviceId) c = &cam;
    if (!c) return fail(ERR_NOT_FOUND, "device '%s' not found", pDeviceId);
    if (Access < 2 || Access > 4) return fail(ERR_PARAM, "Access %u is not ReadOnly(2), Control(3) or Exclusive(4)", Access);
    int counts[5] = {0};
    for (uint32_t h : c->opens)
        if (Module* d = find(h)) counts[d->access]++;
    if (counts[4]) return fail(ERR_ACCESS, "device '%s' is already open with exclusive access", pDeviceId);
    if (Access == 4 && counts[2] + counts[3])
        return fail(ERR_ACCESS, "device '%s' is already open (%d handle(s)); exclusive access refused", pDeviceId,
                    counts[2] + counts[3]);
    if (Access == 3 && counts[3]) return fail(ERR_ACCESS, "device '%s' is already open with control access", pDeviceId);
    ModPtr m = addModule(Kind::Device, hInterface);
    m->cam = c;
    m->store = &c->store;
    m->access = Access;
    c->opens.push_back(m->h);
    setE(c->store, F::DevAccessStatus, (counts[3] || Access != 2) ? 5 : 6);
    *phDevice = m->h;
    return OK;
}

int32_t LvDeviceClose(uint32_t* phDevice)
{
    Api a(__func__);
    return closeHandle(a.lk, phDevice, Kind::Device);
}

int32_t LvDeviceAcquisitionStart(uint32_t hDevice, uint32_t /*Options*/)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hDevice, m)) return rc;
    Camera* c = m->cam;
    if (c->acquiring) return fail(ERR_STATE, "device '%s' is already acquiring", c->id.c_str());
    Module* s = find(c->streamH);
    if (!s) return fail(ERR_STATE, "no stream is open on device '%s'", c->id.c_str());
    uint32_t mode = c->store.find(F::AcquisitionMode)->e;
    uint64_t n = mode == MODE_SINGLE ? 1 : mode == MODE_MULTI ? (uint64_t)c->store.find(F::AcquisitionFrameCount)->i : UINT64_MAX;
    c->armed = false;
    c->acquiring = true;
    setB(c->store, F::IsAcquiring, true);
    if (!s->acqRunning) return startStream(a.lk, s, n, true);
    return OK;
}

int32_t LvDeviceAcquisitionStop(uint32_t hDevice, uint32_t /*Options*/)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hDevice, m)) return rc;
    Camera* c = m->cam;
    if (!c->acquiring) return fail(ERR_STATE, "device '%s' is not acquiring", c->id.c_str());
    c->acquiring = false;
    setB(c->store, F::IsAcquiring, false);
    Module* s = find(c->streamH);
    if (s && s->byDevice) stopStream(a.lk, s);
    return OK;
}

int32_t LvDeviceAcquisitionAbort(uint32_t hDevice, uint32_t /*Options*/)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hDevice, m)) return rc;
    Camera* c = m->cam;
    c->acquiring = c->armed = false;
    setB(c->store, F::IsAcquiring, false);
    if (Module* s = find(c->streamH)) {
        stopStream(a.lk, s);
        if ((s = find(c->streamH))) {
            Feature* ab = s->own.find(F::NumAborted);
            setI(s->own, F::NumAborted, ab->i + (int64_t)s->outQ.size());
            s->outQ.clear();
            syncStream(s);
        }
    }
    return OK;
}

int32_t LvDeviceAcquisitionArm(uint32_t hDevice, uint32_t /*Options*/)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hDevice, m)) return rc;
    Camera* c = m->cam;
    if (c->acquiring) return fail(ERR_STATE, "device '%s' is already acquiring", c->id.c_str());
    Module* s = find(c->streamH);
    if (!s) return fail(ERR_STATE, "no stream is open on device '%s'", c->id.c_str());
    if (s->buffers.empty()) return fail(ERR_STATE, "the stream of device '%s' has no buffers announced", c->id.c_str());
    c->armed = true;
    return OK;
}

int32_t LvDeviceSaveSettings(uint32_t hDevice, const char* pId, const char* pFileName, uint32_t Options)
{
    Api a(__func__);
    Module* m = need(hDevice, Kind::Device);
    if (!m) return ERR_HANDLE;
    if (!pFileName || !*pFileName) return fail(ERR_PARAM, "the file name is empty");
    FILE* fp = fopen(pFileName, "w");
    if (!fp) return fail(ERR_FILE, "cannot write '%s': %s", pFileName, strerror(errno));
    fprintf(fp, "# Settings of a simulated camera (stand-in camera-system library)\nModel=%s\nVersion=1\nId=%s\n",
            m->cam->model.c_str(), pId ? pId : "");
    for (auto& l : snapshot(m->cam, Options, false)) fprintf(fp, "%s=%s\n", l.first.c_str(), l.second.c_str());
    if (fclose(fp)) return fail(ERR_FILE, "cannot write '%s': %s", pFileName, strerror(errno));
    return OK;
}

int32_t LvDeviceLoadSettings(uint32_t hDevice, const char* /*pId*/, const char* pFileName, uint32_t Options)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hDevice, m)) return rc;
    if (!pFileName || !*pFileName) return fail(ERR_PARAM, "the file name is empty");
    std::ifstream in(pFileName);
    if (!in) return fail(ERR_FILE, "cannot open settings file '%s'", pFileName);
    Lines lines;
    std::vector<int> nos;
    std::string line, model, version;
    for (int no = 1; std::getline(in, line); no++) {
        if (!line.empty() && line.back() == '\r') line.pop_back();
        if (line.empty() || line[0] == '#') continue;
        size_t eq = line.find('=');
        if (eq == 0 || eq == std::string::npos) return fail(ERR_FILE, "line %d of '%s' is malformed: '%.60s'", no, pFileName, line.c_str());
        std::string name = line.substr(0, eq), value = line.substr(eq + 1);
        if (name == "Model") model = value;
        else if (name == "Version") version = value;
        else if (name != "Id") lines.emplace_back(name, value), nos.push_back(no);
    }
    if (model.empty() || version.empty()) return fail(ERR_FILE, "'%s' has no Model or no Version line", pFileName);
    if (!(Options & 0x200) && model != m->cam->model)
        return fail(ERR_FILE, "'%s' holds settings of model '%s', the device is '%s' (use IgnoreModel)", pFileName,
                    model.c_str(), m->cam->model.c_str());
    if (!(Options & 0x100) && version != "1")
        return fail(ERR_FILE, "'%s' is of version '%s', only version 1 is known (use IgnoreVersion)", pFileName, version.c_str());
    Lines chosen;
    std::vector<int> chosenNos;
    for (size_t k = 0; k < lines.size(); k++) {
        Feature* f = m->store->byName(lines[k].first);
        if (f && !selectedByFlags(f->id, Options)) continue;
        chosen.push_back(lines[k]);
        chosenNos.push_back(nos[k]);
    }
    return applyLines(m, chosen, chosenNos);
}

int32_t LvDeviceUniSetLut(uint32_t hDevice, uint32_t Selector, void* pLUT, uint64_t Size, uint32_t Options)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hDevice, m)) return rc;
    if (int rc = checkLutSelector(Selector)) return rc;
    if (int rc = lutSize(Size)) return rc;
    std::vector<uint8_t> t = pLUT ? std::vector<uint8_t>((uint8_t*)pLUT, (uint8_t*)pLUT + Size) : identityLut(Size);
    m->cam->uniLut[Selector] = std::move(t);
    m->cam->uniLutFlags[Selector] = Options;
    return OK;
}

int32_t LvDeviceUniGetLut(uint32_t hDevice, uint32_t Selector, void* pLUT, uint64_t Size, uint32_t /*Options*/)
{
    Api a(__func__);
    Module* m = need(hDevice, Kind::Device);
    if (!m) return ERR_HANDLE;
    if (int rc = checkLutSelector(Selector)) return rc;
    if (!pLUT) return fail(ERR_PARAM, "pLUT is null");
    if (int rc = lutSize(Size)) return rc;
    auto it = m->cam->uniLut.find(Selector);
    if (it != m->cam->uniLut.end() && it->second.size() != Size)
        return fail(ERR_PARAM, "the LUT of selector 0x%08X holds %zu bytes, %llu were asked for", Selector,
                    it->second.size(), (unsigned long long)Size);
    std::vector<uint8_t> t = it == m->cam->uniLut.end() ? identityLut(Size) : it->second;
    memcpy(pLUT, t.data(), Size);
    return OK;
}

int32_t LvFwGetFilePattern(uint32_t hModule, uint32_t Which, char* pFilePattern, uint64_t Size)
{
    Api a(__func__);
    if (pFilePattern && Size) pFilePattern[0] = 0;
    Module* m = need(hModule, Kind::Device);
    if (!m) return ERR_HANDLE;
    if (Which != 0) return fail(ERR_PARAM, "Which %u is not 0 (the camera firmware)", Which);
    return putStr(pFilePattern, Size, m->cam->model + "_*.fwb");
}

int32_t LvFwLoad(uint32_t hModule, uint32_t Which, const char* pFilePath)
{
    Api a(__func__);
    Module* m;
    if (int rc = needWriter(hModule, m)) return rc;
    if (Which != 0) return fail(ERR_PARAM, "Which %u is not 0 (the camera firmware)", Which);
    if (!pFilePath || !*pFilePath) return fail(ERR_PARAM, "the file path is empty");
    struct stat st;
    if (stat(pFilePath, &st) != 0 || !S_ISREG(st.st_mode)) return fail(ERR_FILE, "firmware file '%s' does not exist", pFilePath);
    std::string path = pFilePath, base = path.substr(path.find_last_of('/') + 1), pattern = m->cam->model + "_*.fwb";
    if (fnmatch(pattern.c_str(), base.c_str(), 0) != 0)
        return fail(ERR_PARAM, "file name '%s' does not fit the pattern '%s'", base.c_str(), pattern.c_str());
    if (st.st_size == 0) return fail(ERR_FILE, "firmware file '%s' is empty", pFilePath);
    if (cameraLocked(m->cam)) return fail(ERR_STATE, "firmware cannot be loaded while the device acquires");
    std::ifstream in(pFilePath, std::ios::binary);
    std::vector<char> bytes((std::istreambuf_iterator<char>(in)), std::istreambuf_iterator<char>());
    if (!in.good() && !in.eof()) return fail(ERR_FILE, "cannot read '%s'", pFilePath);
    std::string version = base.substr(m->cam->model.size() + 1, base.size() - m->cam->model.size() - 5);
    setS(m->cam->store, F::DevFirmware, version.empty() ? std::to_string(bytes.size()) : version);
    return OK;
}

}  // extern "C"
