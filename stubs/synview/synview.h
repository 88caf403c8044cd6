// Stand-in for the camera-system library (sv.synview.x64): simulated system, interface and two
// cameras, written for this project; no real device is driven.
//
// Internal declarations shared by the three source files of the stand-in:
//   sv_core.cpp    - state, handles, errors, the feature store and every feature entry, polling
//   sv_devices.cpp - system, interface and the two cameras, finding/opening, device acquisition
//                    control, settings files, user sets, LUTs, firmware
//   sv_stream.cpp  - streams, buffers, the acquisition thread, events, renderer
// The behaviour that callers see is documented at the top of sv_core.cpp.
#pragma once
#include <stdint.h>
#include <condition_variable>
#include <deque>
#include <map>
#include <memory>
#include <mutex>
#include <string>
#include <thread>
#include <utility>
#include <vector>
#include "lvip.h"

#pragma GCC visibility push(hidden)  // only the extern "C" Lv* entries are exported
namespace sv {

// ---- status codes (0 = success) ----
enum : int32_t {
    OK = 0,
    ERR_PARAM = 1280,      // a parameter is invalid (null pointer, bad size, bad selector, ...)
    ERR_HANDLE = 1281,     // the handle is zero, closed or of another module kind
    ERR_NOT_FOUND = 1282,  // no such system, interface, device, stream, callback or entry
    ERR_ACCESS = 1283,     // access denied: read-only feature or handle, device already open
    ERR_NOT_IMPL = 1284,   // the feature (or pixel format) is not implemented by this module
    ERR_NOT_AVAIL = 1285,  // the feature or enumeration entry is not available now
    ERR_TYPE = 1286,       // the feature has another type than the call sets
    ERR_RANGE = 1287,      // value below minimum, above maximum or off the increment
    ERR_STATE = 1288,      // wrong state: not open, locked while acquiring, not started, ...
    ERR_TIMEOUT = 1289,    // nothing arrived before the timeout
    ERR_ABORTED = 1290,    // a wait was ended by LvEventKill or by closing
    ERR_FILE = 1291,       // file missing, unreadable, malformed or of another model
};

enum class Kind { System, Interface, Device, Stream, Buffer, Event, Renderer };
enum class FT { Int, Float, Bool, Str, Enum, Cmd, Buf, Ptr };
enum Access : uint32_t { A_NA = 1, A_WO = 2, A_RO = 3, A_RW = 4 };  // LvFtrAccess values

struct Entry { uint32_t val; std::string name; bool avail; };

struct Feature {
    uint32_t id = 0;
    std::string name, alias;
    FT type = FT::Int;
    uint32_t acc = A_RO;
    bool avail = true;
    bool persist = false;   // written to settings files and user sets
    bool lockable = false;  // cannot change while the camera acquires (or is armed)
    int64_t i = 0, imin = 0, imax = 0, inc = 1;
    double f = 0, fmin = 0, fmax = 0;
    std::string s;
    std::vector<uint8_t> b;
    void* p = nullptr;
    uint32_t e = 0;
    std::vector<Entry> entries;
    const Entry* entry(uint32_t v) const;
    const Entry* entry(const std::string& n) const;
    int index() const;  // position of the current enum value among the entries
};

struct Store {
    std::deque<Feature> list;  // deque: references stay valid while features are added
    Feature* find(uint32_t id);
    Feature* byName(const std::string& n);
};

// One value handed to the generic setter.
struct Val {
    int64_t i = 0;
    double f = 0;
    std::string s;
    const uint8_t* b = nullptr;
    uint64_t n = 0;
    void* p = nullptr;
    uint32_t e = 0;
    static Val I(int64_t v)
    {
        Val x;
        x.i = v;
        return x;
    }
};

using Lines = std::vector<std::pair<std::string, std::string>>;

struct Camera {
    int index = 0;
    std::string id, vendor, model, serial, userId, display, tl, ip, mac;
    bool color = false;
    int64_t sensorW = 0, sensorH = 0;
    double tempBase = 0;
    Store store;
    std::vector<uint32_t> opens;  // device handles
    uint32_t streamH = 0;         // the open stream of this camera, 0 if none
    bool acquiring = false, armed = false;
    int triggers = 0;
    uint64_t polls = 0;
    uint16_t lut[4][1024];                          // LUTValueAll per LUTSelector entry
    bool chunkEn[4] = {true, true, true, true};     // ChunkEnable per ChunkSelector entry
    double wb[3] = {1, 1, 1};                       // LvUniBalanceRatio per selector entry
    std::map<uint32_t, std::vector<uint8_t>> uniLut;  // LvDeviceUniSetLut tables per selector
    std::map<uint32_t, uint32_t> uniLutFlags;
    std::map<uint32_t, Lines> userSets;
    Lines factory;
};

struct Frame {
    bool present = false, incomplete = false, chunk = false;
    uint32_t w = 0, h = 0, pf = 0, bpp = 0;
    uint64_t id = 0, ts = 0, filled = 0;
};

using FeatureCb = void (*)(void* pUserParam, void* pFeatureParam, const char* Name);
using EventCb = void (*)(void* pBuffer, uint64_t Size, void* pUserParam);
using NewBufferCb = void (*)(uint32_t hBuffer, void* pUserPointer, void* pUserParam);

struct Module {
    Kind kind = Kind::System;
    uint32_t h = 0, parent = 0;
    std::vector<uint32_t> children;
    Store own;
    Store* store = &own;  // device handles share their camera's store
    Camera* cam = nullptr;
    bool closing = false;
    int refs = 1;         // system and interface: open count (the same handle is handed out)
    uint32_t access = 0;  // device: LvDeviceAccess it was opened with
    // polling thread (any module)
    std::thread pollTh;
    bool pollStop = false, pollChildren = false;
    uint64_t pollGen = 0;  // each start of a thread gets a new generation; an older thread ends
    uint32_t pollMs = 0;
    // stream
    std::deque<uint32_t> inQ, outQ;
    std::vector<uint32_t> buffers;
    std::thread acqTh;
    bool acqStop = false, acqRunning = false, byDevice = false;
    uint64_t toAcquire = 0, acquired = 0, frameNo = 0, acqGen = 0;
    uint32_t newBufEvent = 0;
    // buffer
    uint8_t* data = nullptr;
    uint64_t cap = 0;
    std::vector<uint8_t> mem;  // library-owned memory when the caller gave none
    bool libMem = false;
    void* user = nullptr;
    Frame frame;
    // event
    uint32_t evType = 0;
    std::thread evTh;
    bool evStop = false, evRunning = false;
    EventCb evFn = nullptr;
    NewBufferCb nbFn = nullptr;
    void* evUser = nullptr;
    std::deque<std::vector<uint8_t>> evQ;
    uint64_t killGen = 0, evGen = 0;
    // renderer
    void* wnd = nullptr;
    uint32_t shownBuf = 0;
    uint64_t shownFrame = 0;
};
using ModPtr = std::shared_ptr<Module>;

struct State {
    std::mutex mx;
    std::condition_variable cv;
    int libRefs = 0;
    uint32_t nextH = 1;
    std::map<uint32_t, ModPtr> mods;
    struct Reg { uint32_t h, id; FeatureCb fn; void* user; void* fparam; };
    std::vector<Reg> regs;
    Camera cams[2];
    uint64_t t0 = 0;
};
State& S();
using Lock = std::unique_lock<std::mutex>;

// ---- sv_core.cpp ----
// Every entry starts with an Api guard: it takes the library lock and names the entry for the
// error text; on leaving it unlocks and then runs the feature callbacks the call triggered.
struct Api {
    Lock lk;
    explicit Api(const char* fn);
    ~Api();
};
int fail(int code, const char* fmt, ...) __attribute__((format(printf, 2, 3)));
const std::string& lastError();  // the text fail() last set on this thread
void firePending(Lock& lk);  // unlock, run queued feature callbacks, lock again
uint64_t nowNs();
const char* kindName(Kind k);
Module* find(uint32_t h);              // an open module or null
Module* need(uint32_t h, Kind k);      // an open module of kind k, or null with the error set
Module* needAny(uint32_t h);           // any open module, or null with the error set
ModPtr addModule(Kind k, uint32_t parent);
void closeModule(Lock& lk, ModPtr m);  // closes children first, joins threads, forgets it
int closeHandle(Lock& lk, uint32_t* ph, Kind k);  // the Lv*Close entries: counted, then *ph = 0
void stopThread(Lock& lk, std::thread& th, bool& stopFlag);
int putStr(char* buf, uint64_t size, const std::string& s);
bool cameraLocked(const Camera* c);

Feature& addI(Store& s, uint32_t id, const char* name, uint32_t acc, int64_t v, int64_t mn, int64_t mx, int64_t inc = 1);
Feature& addF(Store& s, uint32_t id, const char* name, uint32_t acc, double v, double mn, double mx);
Feature& addB(Store& s, uint32_t id, const char* name, uint32_t acc, bool v);
Feature& addS(Store& s, uint32_t id, const char* name, uint32_t acc, const std::string& v);
Feature& addE(Store& s, uint32_t id, const char* name, uint32_t acc, uint32_t v, std::vector<Entry> entries);
Feature& addC(Store& s, uint32_t id, const char* name);
Feature& addP(Store& s, uint32_t id, const char* name, uint32_t acc, void* v);
Feature& addBuf(Store& s, uint32_t id, const char* name, uint32_t acc, size_t size);

// Library-side changes: store the value and queue the callbacks of those who registered it.
void setI(Store& s, uint32_t id, int64_t v);
void setF(Store& s, uint32_t id, double v);
void setB(Store& s, uint32_t id, bool v);
void setS(Store& s, uint32_t id, const std::string& v);
void setE(Store& s, uint32_t id, uint32_t v);
void setP(Store& s, uint32_t id, void* v);
void notify(Store& s, const Feature& f);
// The caller-side setter with every check (type, availability, access, lock, range).
int setValue(Module* m, uint32_t id, FT type, const Val& v);
std::string toText(const Feature& f);
int fromText(const Feature& f, const std::string& text, Val& v);
void pollModule(Module* m, bool children);

// ---- sv_devices.cpp ----
void initCameras();
void sideEffects(Module* m, Feature& f);     // dependent features after a caller-side set
int runCommand(Module* m, Feature& f);       // LvCmdExecute of a modelled command
Lines snapshot(Camera* c, uint32_t flags, bool userSet);
int applyLines(Module* dev, const Lines& lines, const std::vector<int>& lineNos);
int startStream(Lock& lk, Module* s, uint64_t count, bool byDevice);
void stopStream(Lock& lk, Module* s);
void syncStream(Module* s);
uint32_t bytesPerPixel(uint32_t pf);
constexpr uint32_t kChunkBytes = 40;  // chunk block appended after the image (see sv_stream.cpp)
uint64_t payloadOf(Camera* c);

// Feature ids used by more than one file.
namespace F {
enum : uint32_t {
    DevID = 0x02300000, DevType = 0x02300001, DevIP = 0x02300002, DevMAC = 0x02300004,
    DevAccessStatus = 0x02300011, DevDisplayName = 0x02300018,
    DevVendor = 0x03300000, DevModel = 0x03300001, DevFirmware = 0x03300004,
    DevSerial = 0x03300006, DevUserID = 0x03300007, DevScanType = 0x0330000a,
    DevTemperature = 0x03300013, DevUpTime = 0x03300014,
    SensorWidth = 0x03300017, SensorHeight = 0x03300018, WidthMax = 0x03300019,
    HeightMax = 0x0330001a, Width = 0x0330001b, Height = 0x0330001c, OffsetX = 0x0330001d,
    OffsetY = 0x0330001e, PixelFormat = 0x0330001f, AcquisitionMode = 0x0330002a,
    TriggerMode = 0x0330002c, TriggerSoftware = 0x0330002d, ExposureTime = 0x03300036,
    Gain = 0x0330005e, LUTSelector = 0x03300081, LUTEnable = 0x03300082, LUTIndex = 0x03300083,
    LUTValue = 0x03300084, LUTValueAll = 0x03300085, PayloadSize = 0x03300087,
    UserSetSelector = 0x033000af, UserSetLoad = 0x033000b0, UserSetSave = 0x033000b1,
    ChunkModeActive = 0x033000b3, ChunkSelector = 0x033000b4, ChunkEnable = 0x033000b5,
    ChunkWidth = 0x033000b8, ChunkHeight = 0x033000b9, ChunkFrameID = 0x033000bc,
    ChunkTimestamp = 0x033000bd, AcquisitionFrameCount = 0x03300168,
    IsAcquiring = 0x04300001, UniWbSelector = 0x0430000e, UniWbRatio = 0x0430000f,
    // stream
    NumDelivered = 0x04400006, NumUnderrun = 0x04400007, NumAnnounced = 0x04400008,
    NumQueued = 0x04400009, NumAwaitDelivery = 0x0440000A, IsGrabbing = 0x0440000B,
    NumAborted = 0x0440000C, AwaitDeliveryLimit = 0x04400003, AnnouncedCount = 0x02400001,
    // buffer
    BufBase = 0x01900000, BufSize = 0x01900001, BufUserPtr = 0x01900002,
    BufTimeStamp = 0x01900003, BufNewData = 0x01900004, BufIsQueued = 0x01900005,
    BufIsIncomplete = 0x01900007, BufSizeFilled = 0x01900009, BufWidth = 0x0190000A,
    BufHeight = 0x0190000B, BufFrameId = 0x01900010, BufImagePresent = 0x01900011,
    BufPixelFormat = 0x01900014, BufChunkSize = 0x01900017, BufProcessBase = 0x00900002,
    BufProcessSize = 0x00900003,
    // event
    EvType = 0x01500000, EvNumInQueue = 0x01500001, EvNumFired = 0x01500002,
};
}
std::vector<Entry> pixelEntries(bool color);

}  // namespace sv
#pragma GCC visibility pop
