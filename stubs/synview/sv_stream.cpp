// Stand-in for the camera-system library (sv.synview.x64): simulated system, interface and two
// cameras, written for this project; no real device is driven.
//
// This file: streams, buffers, the acquisition thread, events and the renderer.
//
// * Stream: each camera has one stream, "Stream0" (LvStreamOpen with "" or "Stream0"; once at a
//   time; not from a read-only device handle). Features: StreamID, StreamType, LvStreamDisplayName,
//   StreamAnnouncedBufferCount, StreamAnnounceBufferMinimum (1), LvNumAnnounced, LvNumQueued (input
//   queue), LvNumAwaitDelivery (output queue), LvNumDelivered, LvNumUnderrun, LvNumAborted,
//   LvIsGrabbing (read-only) and LvAwaitDeliveryLimit (0..1000, 0 = none: beyond it the oldest
//   filled buffer goes back to the input queue and counts in LvNumAborted).
// * Buffers: LvBufferOpen with a null pointer and size 0 takes library memory of PayloadSize (it
//   grows when a larger frame comes); caller memory must be at least PayloadSize (1280). The user
//   pointer is handed back unchanged. A buffer starts unqueued; LvBufferQueue puts it in the input
//   queue (1288 if it is queued or awaits delivery). LvStreamFlushQueue: InputToOutput 0,
//   OutputDiscard 1, AllToInput 2, UnqueuedToInput 3, AllDiscard 4 (others 1280).
//   Buffer features (read-only unless said): Base, Size, UserPtr (pointers/ints of the memory),
//   FrameId, TimeStamp (ns since the library opened), SizeFilled, Width, Height, PixelFormat
//   (enum: GetEnumStr gives the frame's format), ImagePresent, IsIncomplete, IsQueued, NewData,
//   DeliveredChunkPayloadSize, and writable ProcessBase (pointer) / ProcessSize (int), which
//   LvBufferAttachProcessBuffer also sets.
// * LvStreamStart(h, flags, n): n frames (0xFFFFFFFF = unlimited, 0 = 1280); 1288 while running.
//   Its thread waits the frame period (max(2 ms, ExposureTime)), with TriggerMode On also a
//   TriggerSoftware, takes the oldest queued buffer (none: LvNumUnderrun + 1, then it waits for
//   one), fills it with the camera's Width x Height x PixelFormat and moves it to the output queue.
//   Pattern, v = (x + y + FrameId) & 0xFF and channel values R = v*3/4, G = v, B = v/2: Mono8 v,
//   Mono16 v*257, Bayer the channel of the site, RGB8/BGR8/RGBA8/BGRA8 the channels in that order
//   (alpha 255). FrameId counts from 1 per stream open. With ChunkModeActive a 40-byte block
//   follows the image: "CHNK", length 40, frame id (u64), timestamp (u64), width, height,
//   pixel format, 0 (u32 each). Memory smaller than the frame gives an incomplete buffer
//   (IsIncomplete 1, no image). LvStreamStop (flags ignored; 1288 if never started) joins it.
// * LvBufferParseChunkData: 1285 without chunk data; else ChunkFrameID/ChunkTimestamp/ChunkWidth/
//   ChunkHeight of the device become available (those whose ChunkEnable is on) with its values.
// * LvBufferGetImgInfo fills LvipImgInfo over the buffer memory (attribute NOTDATAOWNER, line
//   pitch Width * bytes per pixel); 1288 if the buffer holds no complete frame. The Save*File
//   entries hand that descriptor to the image-processing library (its failure: 1291).
//   LvBufferUniCalculateWhiteBalance: 1286 for Mono frames; the factors (thousandths) / 1000
//   become LvUniBalanceRatio Red/Green/Blue of the colour camera.
// * Events from a system or device: any type but NewBuffer; from a stream only NewBuffer, one per
//   stream; the event delivers the stream's output queue. LvEventStartThread/StopThread (1288
//   when already running / not running); the thread calls the new-buffer callback with (hBuffer,
//   the buffer's user pointer, pUserParam), or the data callback with a copy of each LvEventPutData
//   block; with no callback set it waits. LvEventWaitAndGetNewBuffer (1288 while a thread delivers
//   by callback) pops one filled buffer: timeout 0xFFFFFFFF waits for ever, nothing in time is
//   1289, LvEventKill or closing ends the wait with 1290. LvEventFlush drops queued data or the
//   stream's output queue. LvEventCallbackMustExit is 1 once a stop was asked for. Features:
//   EventType, NumInQueue, NumFired (callback deliveries and buffers taken by wait).
// * Renderer (draws nothing): LvRendererSetWindow keeps the window (0 clears it). Can/Display:
//   1288 without a window (unless RenderFlags has IgnoreInvalidWinHandle 4) or for a buffer with
//   no complete frame, 1280 for a buffer of another stream, 1284 for Mono16 (shown: Mono8, the
//   8-bit Bayer layouts, RGB8, BGR8, RGBA8, BGRA8). Display records the buffer; LvRendererRepaint
//   needs a window and something displayed (1288). With LvAutoDisplay each new frame of the stream
//   counts as displayed. Other features: LvRenderType, LvOffsetX/Y, LvWidth/LvHeight.
#include <string.h>
#include <algorithm>
#include <chrono>
#include "synview.h"

namespace sv {

enum : uint32_t { AUTO_DISPLAY = 0x04700000, RENDER_TYPE = 0x04700001, CHUNK_MAGIC = 0x4B4E4843 };

static void buildStream(Store& s, Camera* c)
{
    addS(s, 0x02400000, "StreamID", A_RO, "Stream0");
    addE(s, 0x02400004, "StreamType", A_RO, c->tl == "GEV" ? 0x503D0001 : 0x503D0004,
         {{0x503D0000, "Custom", true}, {0x503D0001, "GEV", true}, {0x503D0002, "U3V", true},
          {0x503D0003, "ICUBE", true}, {0x503D0004, "SIM", true}});
    addI(s, F::AnnouncedCount, "StreamAnnouncedBufferCount", A_RO, 0, 0, INT64_MAX);
    addI(s, 0x02400003, "StreamAnnounceBufferMinimum", A_RO, 1, 1, 1);
    addS(s, 0x04400000, "LvStreamDisplayName", A_RO, c->model + " Stream0");
    addI(s, F::AwaitDeliveryLimit, "LvAwaitDeliveryLimit", A_RW, 0, 0, 1000);
    addI(s, F::NumDelivered, "LvNumDelivered", A_RO, 0, 0, INT64_MAX);
    addI(s, F::NumUnderrun, "LvNumUnderrun", A_RO, 0, 0, INT64_MAX);
    addI(s, F::NumAnnounced, "LvNumAnnounced", A_RO, 0, 0, INT64_MAX);
    addI(s, F::NumQueued, "LvNumQueued", A_RO, 0, 0, INT64_MAX);
    addI(s, F::NumAwaitDelivery, "LvNumAwaitDelivery", A_RO, 0, 0, INT64_MAX);
    addI(s, F::NumAborted, "LvNumAborted", A_RO, 0, 0, INT64_MAX);
    addB(s, F::IsGrabbing, "LvIsGrabbing", A_RO, false);
}

static void buildBuffer(Module* b, uint32_t pf)
{
    Store& s = b->own;
    addP(s, F::BufBase, "Base", A_RO, b->data);
    addI(s, F::BufSize, "Size", A_RO, (int64_t)b->cap, 0, INT64_MAX);
    addP(s, F::BufUserPtr, "UserPtr", A_RO, b->user);
    addI(s, F::BufTimeStamp, "TimeStamp", A_RO, 0, 0, INT64_MAX);
    addB(s, F::BufNewData, "NewData", A_RO, false);
    addB(s, F::BufIsQueued, "IsQueued", A_RO, false);
    addB(s, F::BufIsIncomplete, "IsIncomplete", A_RO, false);
    addI(s, F::BufSizeFilled, "SizeFilled", A_RO, 0, 0, INT64_MAX);
    addI(s, F::BufWidth, "Width", A_RO, 0, 0, INT64_MAX);
    addI(s, F::BufHeight, "Height", A_RO, 0, 0, INT64_MAX);
    addI(s, F::BufFrameId, "FrameId", A_RO, 0, 0, INT64_MAX);
    addB(s, F::BufImagePresent, "ImagePresent", A_RO, false);
    addE(s, F::BufPixelFormat, "PixelFormat", A_RO, pf, pixelEntries(true));
    addI(s, F::BufChunkSize, "DeliveredChunkPayloadSize", A_RO, 0, 0, INT64_MAX);
    addP(s, F::BufProcessBase, "ProcessBase", A_RW, nullptr);
    addI(s, F::BufProcessSize, "ProcessSize", A_RW, 0, 0, INT64_MAX);
}

void syncStream(Module* s)
{
    setI(s->own, F::NumQueued, (int64_t)s->inQ.size());
    setI(s->own, F::NumAwaitDelivery, (int64_t)s->outQ.size());
    setI(s->own, F::NumAnnounced, (int64_t)s->buffers.size());
    setI(s->own, F::AnnouncedCount, (int64_t)s->buffers.size());
    for (uint32_t h : s->buffers)
        if (Module* b = find(h)) setB(b->own, F::BufIsQueued, std::count(s->inQ.begin(), s->inQ.end(), h) > 0);
    if (Module* e = find(s->newBufEvent)) setI(e->own, F::EvNumInQueue, (int64_t)s->outQ.size());
    S().cv.notify_all();
}

static void pattern(uint8_t* d, uint32_t w, uint32_t h, uint32_t pf, uint64_t n)
{
    static const uint8_t bayer[4][4] = {{1, 0, 2, 1}, {0, 1, 1, 2}, {1, 2, 0, 1}, {2, 1, 1, 0}};  // GR, RG, GB, BG
    static const uint8_t order[4][4] = {{0, 1, 2, 3}, {2, 1, 0, 3}, {0, 1, 2, 3}, {2, 1, 0, 3}};  // RGB, BGR, RGBA, BGRA
    auto chan = [](int c, uint32_t v) { return (uint8_t)(c == 0 ? v * 3 / 4 : c == 1 ? v : c == 2 ? v / 2 : 255); };
    uint32_t bpp = bytesPerPixel(pf);
    for (uint32_t y = 0; y < h; y++)
        for (uint32_t x = 0; x < w; x++) {
            uint32_t v = (uint32_t)((x + y + n) & 0xFF);
            uint8_t* p = d + ((uint64_t)y * w + x) * bpp;
            if (pf == 0x01080001) *p = (uint8_t)v;
            else if (pf == 0x01100007) { uint16_t v16 = (uint16_t)(v * 257); memcpy(p, &v16, 2); }
            else if (bpp == 1) *p = chan(bayer[(pf & 0xFF) - 0x08][(y & 1) * 2 + (x & 1)], v);
            else
                for (uint32_t k = 0; k < bpp; k++) p[k] = chan(order[(pf & 0xFF) - 0x14][k], v);
        }
}

static void fillBuffer(Module* s, Module* b, Camera* c)
{
    Store& cs = c->store;
    Frame& fr = b->frame;
    fr = Frame();
    fr.w = (uint32_t)cs.find(F::Width)->i, fr.h = (uint32_t)cs.find(F::Height)->i;
    fr.pf = cs.find(F::PixelFormat)->e, fr.bpp = bytesPerPixel(fr.pf);
    fr.chunk = cs.find(F::ChunkModeActive)->i != 0;
    fr.id = ++s->frameNo;
    fr.ts = nowNs();
    uint64_t img = (uint64_t)fr.w * fr.h * fr.bpp, need = img + (fr.chunk ? kChunkBytes : 0);
    if (b->libMem && b->cap < need) {
        b->mem.resize(need);
        b->data = b->mem.data(), b->cap = need;
        setP(b->own, F::BufBase, b->data);
        setI(b->own, F::BufSize, (int64_t)need);
    }
    fr.incomplete = b->cap < need;
    fr.present = !fr.incomplete;
    if (fr.present) {
        fr.filled = need;
        pattern(b->data, fr.w, fr.h, fr.pf, fr.id);
        if (fr.chunk) {
            uint32_t head[2] = {CHUNK_MAGIC, kChunkBytes}, tail[4] = {fr.w, fr.h, fr.pf, 0};
            uint8_t* p = b->data + img;
            memcpy(p, head, 8), memcpy(p + 8, &fr.id, 8), memcpy(p + 16, &fr.ts, 8), memcpy(p + 24, tail, 16);
        }
    }
    Store& bs = b->own;
    setI(bs, F::BufFrameId, (int64_t)fr.id);
    setI(bs, F::BufTimeStamp, (int64_t)fr.ts);
    setI(bs, F::BufSizeFilled, (int64_t)fr.filled);
    setI(bs, F::BufWidth, fr.w);
    setI(bs, F::BufHeight, fr.h);
    setE(bs, F::BufPixelFormat, fr.pf);
    setB(bs, F::BufImagePresent, fr.present);
    setB(bs, F::BufIsIncomplete, fr.incomplete);
    setB(bs, F::BufNewData, true);
    setI(bs, F::BufChunkSize, fr.present && fr.chunk ? kChunkBytes : 0);
}

static bool displayable(uint32_t pf) { return pf != 0x01100007; }

static void acqLoop(ModPtr s, uint64_t gen)
{
    Lock lk(S().mx);
    Camera* c = s->cam;
    Store& cs = c->store;
    auto stop = [&] { return s->acqStop || s->acqGen != gen || s->closing; };
    while (!stop() && s->acquired < s->toAcquire) {
        double us = cs.find(F::ExposureTime)->f;
        S().cv.wait_for(lk, std::chrono::microseconds((int64_t)(us < 2000 ? 2000 : us)), stop);
        if (stop()) break;
        if (cs.find(F::TriggerMode)->e == 0x50080001) {
            S().cv.wait(lk, [&] { return stop() || c->triggers > 0 || cs.find(F::TriggerMode)->e != 0x50080001; });
            if (stop()) break;
            if (c->triggers > 0) c->triggers--;
        }
        if (s->inQ.empty()) {
            setI(s->own, F::NumUnderrun, s->own.find(F::NumUnderrun)->i + 1);
            firePending(lk);
            S().cv.wait(lk, [&] { return stop() || !s->inQ.empty(); });
            if (stop()) break;
        }
        uint32_t hb = s->inQ.front();
        s->inQ.pop_front();
        Module* b = find(hb);
        if (!b) continue;
        fillBuffer(s.get(), b, c);
        s->outQ.push_back(hb);
        int64_t limit = s->own.find(F::AwaitDeliveryLimit)->i;
        while (limit > 0 && (int64_t)s->outQ.size() > limit) {
            s->inQ.push_back(s->outQ.front());
            s->outQ.pop_front();
            setI(s->own, F::NumAborted, s->own.find(F::NumAborted)->i + 1);
        }
        setI(s->own, F::NumDelivered, s->own.find(F::NumDelivered)->i + 1);
        s->acquired++;
        for (uint32_t ch : s->children)
            if (Module* r = find(ch))
                if (r->kind == Kind::Renderer && r->own.find(AUTO_DISPLAY)->i && r->wnd && b->frame.present &&
                    displayable(b->frame.pf))
                    r->shownBuf = hb, r->shownFrame = b->frame.id;
        syncStream(s.get());
        firePending(lk);
    }
    if (s->acqGen == gen) {
        s->acqRunning = false;
        setB(s->own, F::IsGrabbing, false);
    }
    S().cv.notify_all();
    firePending(lk);
}

int startStream(Lock& lk, Module* sm, uint64_t count, bool byDevice)
{
    ModPtr s = S().mods[sm->h];
    if (s->acqRunning) return fail(ERR_STATE, "the stream is already started");
    if (s->acqTh.joinable()) stopThread(lk, s->acqTh, s->acqStop);  // the thread of a finished run
    if (s->closing) return fail(ERR_HANDLE, "the stream was closed");
    s->acqStop = false;
    s->acqRunning = true;
    s->byDevice = byDevice;
    s->toAcquire = count;
    s->acquired = 0;
    s->cam->triggers = 0;
    setB(s->own, F::IsGrabbing, true);
    s->acqTh = std::thread(acqLoop, s, ++s->acqGen);
    return OK;
}

void stopStream(Lock& lk, Module* sm)
{
    ModPtr s = S().mods[sm->h];
    stopThread(lk, s->acqTh, s->acqStop);
    s->acqGen++;
    s->acqRunning = s->byDevice = false;
    setB(s->own, F::IsGrabbing, false);
}

static void evLoop(ModPtr e, uint64_t gen)
{
    Lock lk(S().mx);
    auto alive = [&] { return !e->evStop && e->evGen == gen && !e->closing; };
    while (alive()) {
        Module* s = find(e->parent);
        if (e->evType == 1 && e->nbFn && s && !s->outQ.empty()) {
            uint32_t hb = s->outQ.front();
            s->outQ.pop_front();
            Module* b = find(hb);
            void* user = b ? b->user : nullptr;
            syncStream(s);
            setI(e->own, F::EvNumFired, e->own.find(F::EvNumFired)->i + 1);
            NewBufferCb fn = e->nbFn;
            void* param = e->evUser;
            firePending(lk);
            lk.unlock();
            fn(hb, user, param);
            lk.lock();
        } else if (e->evType != 1 && e->evFn && !e->evQ.empty()) {
            std::vector<uint8_t> bytes = std::move(e->evQ.front());
            e->evQ.pop_front();
            setI(e->own, F::EvNumInQueue, (int64_t)e->evQ.size());
            setI(e->own, F::EvNumFired, e->own.find(F::EvNumFired)->i + 1);
            EventCb fn = e->evFn;
            void* param = e->evUser;
            firePending(lk);
            lk.unlock();
            fn(bytes.data(), bytes.size(), param);
            lk.lock();
        } else {
            firePending(lk);
            if (alive()) S().cv.wait_for(lk, std::chrono::milliseconds(50));
        }
    }
    if (e->evGen == gen) e->evRunning = false;
}

static int frameInfo(Module* b, LvipImgInfo& ii)
{
    const Frame& fr = b->frame;
    if (fr.incomplete) return fail(ERR_STATE, "buffer %u holds an incomplete frame (memory of %llu bytes is too small)",
                                   b->h, (unsigned long long)b->cap);
    if (!fr.present) return fail(ERR_STATE, "buffer %u holds no frame", b->h);
    memset(&ii, 0, sizeof ii);
    ii.StructSize = sizeof ii;
    ii.Width = fr.w, ii.Height = fr.h, ii.PixelFormat = fr.pf;
    ii.Attributes = LVIP_IMGATTR_NOTDATAOWNER;
    ii.BytesPerPixel = fr.bpp;
    ii.LinePitch = fr.w * fr.bpp;
    ii.pData = b->data;
    return OK;
}

static int saveImage(uint32_t hBuffer, const char* file, int kind, uint32_t arg)
{
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    if (!file || !*file) return fail(ERR_PARAM, "the file name is empty");
    LvipImgInfo ii;
    if (int rc = frameInfo(b, ii)) return rc;
    int rc = kind == 0 ? LvipSaveToBmp(file, &ii, arg) : kind == 1 ? LvipSaveToJpeg(file, &ii, arg) : LvipSaveToTiff(file, &ii, arg);
    if (rc) return fail(ERR_FILE, "the image-processing library could not save '%s' (status %d)", file, rc);
    return OK;
}

static int checkDisplay(Module* r, uint32_t hBuffer, uint32_t flags)
{
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    if (b->parent != r->parent) return fail(ERR_PARAM, "buffer %u belongs to another stream", hBuffer);
    if (!r->wnd && !(flags & 4)) return fail(ERR_STATE, "the renderer has no window");
    LvipImgInfo ii;
    if (int rc = frameInfo(b, ii)) return rc;
    if (!displayable(b->frame.pf)) return fail(ERR_NOT_IMPL, "the renderer cannot show the pixel format Mono16");
    return OK;
}

// An event of the right sort: NewBuffer (newBuffer true) or a data event.
static int needEvent(uint32_t h, bool newBuffer, Module*& e)
{
    e = need(h, Kind::Event);
    if (!e) return ERR_HANDLE;
    if ((e->evType == 1) != newBuffer)
        return fail(ERR_PARAM, newBuffer ? "event %u is not a NewBuffer event" : "event %u is a NewBuffer event and carries no data", h);
    return OK;
}

}  // namespace sv

using namespace sv;

extern "C" {

int32_t LvStreamOpen(uint32_t hDevice, const char* pStreamId, uint32_t* phStream)
{
    Api a(__func__);
    if (!phStream) return fail(ERR_PARAM, "phStream is null");
    *phStream = 0;
    Module* d = need(hDevice, Kind::Device);
    if (!d) return ERR_HANDLE;
    if (d->access == 2) return fail(ERR_ACCESS, "device handle %u is open read-only and cannot open a stream", hDevice);
    if (pStreamId && *pStreamId && strcmp(pStreamId, "Stream0"))
        return fail(ERR_NOT_FOUND, "stream '%s' not found (the device has 'Stream0')", pStreamId);
    if (find(d->cam->streamH)) return fail(ERR_STATE, "stream 'Stream0' of device '%s' is already open (handle %u)",
                                           d->cam->id.c_str(), d->cam->streamH);
    ModPtr s = addModule(Kind::Stream, hDevice);
    buildStream(s->own, d->cam);
    d->cam->streamH = s->h;
    *phStream = s->h;
    return OK;
}

int32_t LvStreamClose(uint32_t* phStream)
{
    Api a(__func__);
    return closeHandle(a.lk, phStream, Kind::Stream);
}

int32_t LvStreamFlushQueue(uint32_t hStream, uint32_t Operation)
{
    Api a(__func__);
    Module* s = need(hStream, Kind::Stream);
    if (!s) return ERR_HANDLE;
    auto has = [](const std::deque<uint32_t>& q, uint32_t h) { return std::count(q.begin(), q.end(), h) > 0; };
    switch (Operation) {
    case 0: s->outQ.insert(s->outQ.end(), s->inQ.begin(), s->inQ.end()), s->inQ.clear(); break;
    case 1: s->outQ.clear(); break;
    case 2: s->outQ.clear(), s->inQ.assign(s->buffers.begin(), s->buffers.end()); break;
    case 3:
        for (uint32_t h : s->buffers)
            if (!has(s->inQ, h) && !has(s->outQ, h)) s->inQ.push_back(h);
        break;
    case 4: s->inQ.clear(), s->outQ.clear(); break;
    default: return fail(ERR_PARAM, "Operation %u is not an LvQueueOperation value", Operation);
    }
    syncStream(s);
    return OK;
}

int32_t LvStreamStart(uint32_t hStream, uint32_t /*StartFlags*/, uint32_t ImagesToAcquire)
{
    Api a(__func__);
    Module* s = need(hStream, Kind::Stream);
    if (!s) return ERR_HANDLE;
    if (ImagesToAcquire == 0) return fail(ERR_PARAM, "ImagesToAcquire is 0");
    return startStream(a.lk, s, ImagesToAcquire == 0xFFFFFFFFu ? UINT64_MAX : ImagesToAcquire, false);
}

int32_t LvStreamStop(uint32_t hStream, uint32_t /*StopFlags*/)
{
    Api a(__func__);
    Module* s = need(hStream, Kind::Stream);
    if (!s) return ERR_HANDLE;
    if (!s->acqTh.joinable() && !s->acqRunning) return fail(ERR_STATE, "the stream is not started");
    stopStream(a.lk, s);
    return OK;
}

int32_t LvBufferOpen(uint32_t hStream, void* pDataPointer, uint64_t DataSize, void* pUserPointer, uint32_t /*Options*/,
                     uint32_t* phBuffer)
{
    Api a(__func__);
    if (!phBuffer) return fail(ERR_PARAM, "phBuffer is null");
    *phBuffer = 0;
    Module* s = need(hStream, Kind::Stream);
    if (!s) return ERR_HANDLE;
    uint64_t payload = payloadOf(s->cam);
    if (!pDataPointer && DataSize) return fail(ERR_PARAM, "DataSize must be 0 when pDataPointer is null");
    if (pDataPointer && DataSize < payload)
        return fail(ERR_PARAM, "DataSize %llu is smaller than PayloadSize %llu", (unsigned long long)DataSize,
                    (unsigned long long)payload);
    ModPtr b = addModule(Kind::Buffer, hStream);
    b->libMem = !pDataPointer;
    if (b->libMem) b->mem.resize(payload), b->data = b->mem.data(), b->cap = payload;
    else b->data = (uint8_t*)pDataPointer, b->cap = DataSize;
    b->user = pUserPointer;
    buildBuffer(b.get(), s->cam->store.find(F::PixelFormat)->e);
    s->buffers.push_back(b->h);
    syncStream(s);
    *phBuffer = b->h;
    return OK;
}

int32_t LvBufferClose(uint32_t* phBuffer)
{
    Api a(__func__);
    return closeHandle(a.lk, phBuffer, Kind::Buffer);
}

int32_t LvBufferAttachProcessBuffer(uint32_t hBuffer, void* pDataPointer, uint64_t DataSize)
{
    Api a(__func__);
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    if (!pDataPointer != !DataSize) return fail(ERR_PARAM, "pDataPointer and DataSize must both be given or both be 0");
    setP(b->own, F::BufProcessBase, pDataPointer);
    setI(b->own, F::BufProcessSize, (int64_t)DataSize);
    return OK;
}

int32_t LvBufferQueue(uint32_t hBuffer)
{
    Api a(__func__);
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    Module* s = find(b->parent);
    if (std::count(s->inQ.begin(), s->inQ.end(), hBuffer)) return fail(ERR_STATE, "buffer %u is already queued", hBuffer);
    if (std::count(s->outQ.begin(), s->outQ.end(), hBuffer))
        return fail(ERR_STATE, "buffer %u is filled and awaits delivery", hBuffer);
    s->inQ.push_back(hBuffer);
    setB(b->own, F::BufNewData, false);
    syncStream(s);
    return OK;
}

int32_t LvBufferParseChunkData(uint32_t hBuffer, uint32_t /*UpdateLayout*/)
{
    Api a(__func__);
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    const Frame& fr = b->frame;
    if (!fr.present || !fr.chunk) return fail(ERR_NOT_AVAIL, "buffer %u holds no chunk data", hBuffer);
    uint32_t head[2], tail[4];
    uint64_t id, ts;
    const uint8_t* p = b->data + (uint64_t)fr.w * fr.h * fr.bpp;
    memcpy(head, p, 8), memcpy(&id, p + 8, 8), memcpy(&ts, p + 16, 8), memcpy(tail, p + 24, 16);
    if (head[0] != CHUNK_MAGIC || head[1] != kChunkBytes) return fail(ERR_STATE, "the chunk data of buffer %u is damaged", hBuffer);
    Camera* c = b->cam;
    const uint32_t ids[4] = {F::ChunkFrameID, F::ChunkTimestamp, F::ChunkWidth, F::ChunkHeight};
    const int64_t vals[4] = {(int64_t)id, (int64_t)ts, tail[0], tail[1]};
    for (int k = 0; k < 4; k++) {
        c->store.find(ids[k])->avail = c->chunkEn[k];
        setI(c->store, ids[k], vals[k]);
    }
    return OK;
}

int32_t LvBufferSaveImageToBmpFile(uint32_t hBuffer, const char* pFileName)
{
    Api a(__func__);
    return saveImage(hBuffer, pFileName, 0, 0);
}

int32_t LvBufferSaveImageToJpgFile(uint32_t hBuffer, const char* pFileName, uint32_t Quality)
{
    Api a(__func__);
    return saveImage(hBuffer, pFileName, 1, Quality);
}

int32_t LvBufferSaveImageToTifFile(uint32_t hBuffer, const char* pFileName, uint32_t Options)
{
    Api a(__func__);
    return saveImage(hBuffer, pFileName, 2, Options);
}

int32_t LvBufferGetImgInfo(uint32_t hBuffer, LvipImgInfo* pImgInfo, uint32_t /*Options*/)
{
    Api a(__func__);
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    if (!pImgInfo) return fail(ERR_PARAM, "pImgInfo is null");
    return frameInfo(b, *pImgInfo);
}

int32_t LvBufferUniCalculateWhiteBalance(uint32_t hBuffer)
{
    Api a(__func__);
    Module* b = need(hBuffer, Kind::Buffer);
    if (!b) return ERR_HANDLE;
    LvipImgInfo ii;
    if (int rc = frameInfo(b, ii)) return rc;
    if (ii.PixelFormat == 0x01080001 || ii.PixelFormat == 0x01100007)
        return fail(ERR_TYPE, "white balance needs a colour frame; buffer %u holds a Mono frame", hBuffer);
    Store& s = b->cam->store;
    Feature* ratio = s.find(F::UniWbRatio);
    if (!ratio) return fail(ERR_NOT_IMPL, "device '%s' has no LvUniBalanceRatio", b->cam->id.c_str());
    uint32_t f[3] = {0, 0, 0};
    if (int rc = LvipCalcWbFactors(&ii, &f[0], &f[1], &f[2], 0))
        return fail(ERR_PARAM, "the image-processing library could not compute the factors (status %d)", rc);
    bool changed = false;
    for (int k = 0; k < 3; k++) {
        double r = f[k] / 1000.0;
        r = r < ratio->fmin ? ratio->fmin : r > ratio->fmax ? ratio->fmax : r;
        changed |= b->cam->wb[k] != r;
        b->cam->wb[k] = r;
    }
    ratio->f = b->cam->wb[s.find(F::UniWbSelector)->index()];
    if (changed) notify(s, *ratio);
    return OK;
}

int32_t LvEventOpen(uint32_t hModule, uint32_t EventType, uint32_t* phEvent)
{
    Api a(__func__);
    if (!phEvent) return fail(ERR_PARAM, "phEvent is null");
    *phEvent = 0;
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    if (m->kind != Kind::System && m->kind != Kind::Device && m->kind != Kind::Stream)
        return fail(ERR_PARAM, "events open from a system, device or stream, not from a %s", kindName(m->kind));
    if (EventType > 5) return fail(ERR_PARAM, "EventType %u is not an LvEventType value", EventType);
    if ((EventType == 1) != (m->kind == Kind::Stream))
        return fail(ERR_PARAM, EventType == 1 ? "NewBuffer events open from a stream" : "a stream offers only NewBuffer events");
    if (EventType == 1 && find(m->newBufEvent))
        return fail(ERR_STATE, "the stream already has a NewBuffer event (handle %u)", m->newBufEvent);
    ModPtr e = addModule(Kind::Event, hModule);
    e->evType = EventType;
    addE(e->own, F::EvType, "EventType", A_RO, EventType,
         {{0, "Error", true}, {1, "NewBuffer", true}, {2, "FeatureInvalidate", true}, {3, "FeatureChange", true},
          {4, "RemoteDevice", true}, {5, "Module", true}});
    addI(e->own, F::EvNumInQueue, "NumInQueue", A_RO, 0, 0, INT64_MAX);
    addI(e->own, F::EvNumFired, "NumFired", A_RO, 0, 0, INT64_MAX);
    if (EventType == 1) m->newBufEvent = e->h, syncStream(m);
    *phEvent = e->h;
    return OK;
}

int32_t LvEventClose(uint32_t* phEvent)
{
    Api a(__func__);
    return closeHandle(a.lk, phEvent, Kind::Event);
}

int32_t LvEventKill(uint32_t hEvent)
{
    Api a(__func__);
    Module* e = need(hEvent, Kind::Event);
    if (!e) return ERR_HANDLE;
    e->killGen++;
    S().cv.notify_all();
    return OK;
}

int32_t LvEventFlush(uint32_t hEvent)
{
    Api a(__func__);
    Module* e = need(hEvent, Kind::Event);
    if (!e) return ERR_HANDLE;
    if (e->evType == 1) {
        Module* s = find(e->parent);
        s->outQ.clear();
        syncStream(s);
    } else {
        e->evQ.clear();
        setI(e->own, F::EvNumInQueue, 0);
    }
    return OK;
}

int32_t LvEventWaitAndGetNewBuffer(uint32_t hEvent, uint32_t* phBuffer, uint32_t Timeout)
{
    Api a(__func__);
    if (!phBuffer) return fail(ERR_PARAM, "phBuffer is null");
    *phBuffer = 0;
    Module* em;
    if (int rc = needEvent(hEvent, true, em)) return rc;
    ModPtr e = S().mods[hEvent];
    if (e->evRunning && e->nbFn) return fail(ERR_STATE, "the event thread delivers the new buffers by callback");
    uint64_t kill = e->killGen;
    auto ready = [&] {
        Module* s = find(e->parent);
        return e->closing || e->killGen != kill || (s && !s->outQ.empty());
    };
    if (Timeout == 0xFFFFFFFFu) S().cv.wait(a.lk, ready);
    else S().cv.wait_for(a.lk, std::chrono::milliseconds(Timeout), ready);
    if (e->closing) return fail(ERR_ABORTED, "the event was closed while waiting");
    if (e->killGen != kill) return fail(ERR_ABORTED, "the wait was ended by LvEventKill");
    Module* s = find(e->parent);
    if (!s || s->outQ.empty()) return fail(ERR_TIMEOUT, "no new buffer within %u ms", Timeout);
    *phBuffer = s->outQ.front();
    s->outQ.pop_front();
    setI(e->own, F::EvNumFired, e->own.find(F::EvNumFired)->i + 1);
    syncStream(s);
    return OK;
}

int32_t LvEventPutData(uint32_t hEvent, void* pBuffer, uint64_t Size)
{
    Api a(__func__);
    Module* e;
    if (int rc = needEvent(hEvent, false, e)) return rc;
    if (!pBuffer || !Size) return fail(ERR_PARAM, "the data is null or of size 0");
    e->evQ.emplace_back((uint8_t*)pBuffer, (uint8_t*)pBuffer + Size);
    setI(e->own, F::EvNumInQueue, (int64_t)e->evQ.size());
    S().cv.notify_all();
    return OK;
}

int32_t LvEventSetCallback(uint32_t hEvent, EventCb pFunction, void* pUserParam)
{
    Api a(__func__);
    Module* e;
    if (int rc = needEvent(hEvent, false, e)) return rc;
    e->evFn = pFunction;
    e->evUser = pUserParam;
    S().cv.notify_all();
    return OK;
}

int32_t LvEventSetCallbackNewBuffer(uint32_t hEvent, NewBufferCb pFunction, void* pUserParam)
{
    Api a(__func__);
    Module* e;
    if (int rc = needEvent(hEvent, true, e)) return rc;
    e->nbFn = pFunction;
    e->evUser = pUserParam;
    S().cv.notify_all();
    return OK;
}

int32_t LvEventStartThread(uint32_t hEvent)
{
    Api a(__func__);
    if (!need(hEvent, Kind::Event)) return ERR_HANDLE;
    ModPtr e = S().mods[hEvent];
    if (e->evRunning) return fail(ERR_STATE, "the event thread already runs");
    if (e->evTh.joinable()) stopThread(a.lk, e->evTh, e->evStop);
    e->evStop = false;
    e->evRunning = true;
    e->evTh = std::thread(evLoop, e, ++e->evGen);
    return OK;
}

int32_t LvEventStopThread(uint32_t hEvent)
{
    Api a(__func__);
    if (!need(hEvent, Kind::Event)) return ERR_HANDLE;
    ModPtr e = S().mods[hEvent];
    if (!e->evRunning) return fail(ERR_STATE, "no event thread runs");
    stopThread(a.lk, e->evTh, e->evStop);
    e->evRunning = false;
    return OK;
}

uint32_t LvEventCallbackMustExit(uint32_t hEvent)
{
    Api a(__func__);
    Module* e = find(hEvent);
    return !e || e->evStop ? 1 : 0;
}

int32_t LvRendererOpen(uint32_t hStream, uint32_t* phRenderer)
{
    Api a(__func__);
    if (!phRenderer) return fail(ERR_PARAM, "phRenderer is null");
    *phRenderer = 0;
    if (!need(hStream, Kind::Stream)) return ERR_HANDLE;
    ModPtr r = addModule(Kind::Renderer, hStream);
    Store& s = r->own;
    addB(s, AUTO_DISPLAY, "LvAutoDisplay", A_RW, false);
    addE(s, RENDER_TYPE, "LvRenderType", A_RW, 0x50440001,
         {{0x50440000, "FullSize", true}, {0x50440001, "ScaleToFit", true}, {0x50440002, "ScaleToSize", true},
          {0x50440003, "ScaleToTiles", true}});
    addI(s, 0x04700002, "LvOffsetX", A_RW, 0, 0, 8192);
    addI(s, 0x04700003, "LvOffsetY", A_RW, 0, 0, 8192);
    addI(s, 0x04700004, "LvWidth", A_RW, 0, 0, 8192);
    addI(s, 0x04700005, "LvHeight", A_RW, 0, 0, 8192);
    *phRenderer = r->h;
    return OK;
}

int32_t LvRendererClose(uint32_t* phRenderer)
{
    Api a(__func__);
    return closeHandle(a.lk, phRenderer, Kind::Renderer);
}

int32_t LvRendererSetWindow(uint32_t hRenderer, void* hWnd)
{
    Api a(__func__);
    Module* r = need(hRenderer, Kind::Renderer);
    if (!r) return ERR_HANDLE;
    r->wnd = hWnd;
    return OK;
}

int32_t LvRendererCanDisplayImage(uint32_t hRenderer, uint32_t hBuffer, uint32_t RenderFlags)
{
    Api a(__func__);
    Module* r = need(hRenderer, Kind::Renderer);
    if (!r) return ERR_HANDLE;
    return checkDisplay(r, hBuffer, RenderFlags);
}

int32_t LvRendererDisplayImage(uint32_t hRenderer, uint32_t hBuffer, uint32_t RenderFlags)
{
    Api a(__func__);
    Module* r = need(hRenderer, Kind::Renderer);
    if (!r) return ERR_HANDLE;
    if (int rc = checkDisplay(r, hBuffer, RenderFlags)) return rc;
    r->shownBuf = hBuffer;
    r->shownFrame = find(hBuffer)->frame.id;
    return OK;
}

int32_t LvRendererRepaint(uint32_t hRenderer, uint32_t RenderFlags)
{
    Api a(__func__);
    Module* r = need(hRenderer, Kind::Renderer);
    if (!r) return ERR_HANDLE;
    if (!r->wnd && !(RenderFlags & 4)) return fail(ERR_STATE, "the renderer has no window");
    if (!r->shownBuf) return fail(ERR_STATE, "nothing was displayed yet");
    if (!find(r->shownBuf)) return fail(ERR_STATE, "the buffer displayed last (%u) was closed", r->shownBuf);
    return OK;
}

}  // extern "C"
