// Stand-in for the camera-system library (sv.synview.x64): simulated system, interface and two
// cameras, written for this project; no real device is driven.
//
// This file: library state, handles, status and last-error text, the feature store with every
// feature entry (LvIs*, LvSet*, LvGetEnumStr*, LvGetBuffer, LvCmdExecute), feature callbacks and
// polling. What callers can rely on:
//
// * Status: 0 = success. 1280 parameter invalid, 1281 invalid handle, 1282 not found, 1283 access
//   denied, 1284 not implemented, 1285 not available, 1286 wrong feature type, 1287 out of range,
//   1288 wrong state, 1289 timeout, 1290 aborted, 1291 file error. After a failure,
//   LvGetLastErrorMessage gives "<Entry>: <cause>" of the last failing call of the same thread;
//   a successful call leaves the text as it was.
// * Library: LvOpenLibrary/LvCloseLibrary are counted. A system can only be opened while the
//   library is open. When the count drops to zero every module still open is closed and both
//   cameras return to their factory state (so tests in one process start alike).
// * Handles: non-zero uint32 values from one table for all module kinds, never reused while the
//   library stays loaded. A zero, closed or wrong-kind handle fails with 1281.
//   Opening the system (or the interface) again hands out the same handle and counts the opens;
//   the module closes at the last close. Closing a module that still has open children closes
//   the children first (their threads are stopped and joined); their handles become invalid.
// * Features: each module kind models a few features named by the library's enums (numeric id =
//   enum value; Name = enum member name). An id that is not modelled is not implemented:
//   LvIsImplemented is 0 and every set fails with 1284. LvSetInt32/Int64/Int set Integer
//   features only, LvSetFloat Float, LvSetBool Boolean, LvSetString String, LvSetEnum/EnumStr
//   Enumeration, LvSetBuffer Buffer, LvSetPtr Pointer; another type fails with 1286.
//   Checks in order: implemented (1284), type (1286), available (1285), writable (read-only
//   feature or read-only device handle: 1283), locked while the camera acquires or is armed
//   (1288), value (range/increment 1287, unknown enum value or symbol 1287, unavailable entry
//   1285). LvGetEnumStrByVal writes the entry's access through its last pointer when it is not
//   null: NotAvailable(1) for an unavailable entry, else ReadOnly(3) or ReadWrite(4) as the
//   feature. LvGetBuffer needs Size >= the feature's length and copies that length; LvSetBuffer
//   needs Size == the length. LvCmdExecute ignores Timeout: every command completes at once.
// * By name: the name is matched against the module's features (aliases of the enums count);
//   the group must be the feature's group, which follows from its id: 0x021/0x041 SystemGtl(11)/
//   SystemLocal(21), 0x022/0x042 InterfaceGtl(12)/InterfaceLocal(22), 0x023 DeviceGtl(13), 0x033
//   DeviceRemote(3), 0x043 DeviceLocal(23), 0x024/0x044 StreamGtl(14)/StreamLocal(24), 0x019
//   BufferGtl(15, also Buffer 35 and BufferItemsGtl 86), 0x009 BufferLocal(25), 0x015 Event(38,
//   also EventItemsGtl 85 and EventLocal 28), 0x047 RendererLocal(26). Hidden groups match none.
// * Callbacks: LvRegisterFeatureCallback(h, id, fn, user, fparam) keeps one callback per module
//   handle and feature (registering again replaces it); fn == null unregisters (1282 if none).
//   A change of the value (by any setter, command, settings load, user set, acquisition counter,
//   white balance, chunk parse, poll) calls fn(user, fparam, Name) once per change, on the thread
//   that caused it, after the library lock is released. The camera's features are shared by all
//   handles of that camera, so every handle that registered the feature is told.
// * Polling: LvPoll re-reads the volatile features of the module: a device's DeviceTemperature
//   (moves on every poll) and LvDeviceUpTime (ms since the library opened). Other kinds have no
//   volatile feature (LvPoll succeeds, nothing fires). LvStartPollingThread polls every
//   PollingTime ms (>= 1), with PollChildren also the open children, recursively;
//   LvStopPollingThread stops it (1288 if none runs).
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <algorithm>
#include <chrono>
#include <cmath>
#include "synview.h"

namespace sv {

State& S()
{
    static State* s = new State;  // never destroyed: threads may outlive static destruction
    return *s;
}

static thread_local std::string t_error;
static thread_local const char* t_func = "";
struct Note { FeatureCb fn; void* user; void* fparam; std::string name; };
static thread_local std::vector<Note> t_notes;

Api::Api(const char* fn) : lk(S().mx) { t_func = fn; }
Api::~Api()
{
    lk.unlock();
    if (t_notes.empty()) return;
    std::vector<Note> notes;
    notes.swap(t_notes);
    std::string keep = t_error;  // a callback's own calls must not replace this call's error text
    for (auto& n : notes) n.fn(n.user, n.fparam, n.name.c_str());
    t_error = keep;
}

void firePending(Lock& lk)
{
    if (t_notes.empty()) return;
    std::vector<Note> notes;
    notes.swap(t_notes);
    lk.unlock();
    for (auto& n : notes) n.fn(n.user, n.fparam, n.name.c_str());
    lk.lock();
}

int fail(int code, const char* fmt, ...)
{
    char text[1024];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(text, sizeof text, fmt, ap);
    va_end(ap);
    t_error = std::string(t_func) + ": " + text;
    return code;
}

const std::string& lastError() { return t_error; }

uint64_t nowNs()
{
    return (uint64_t)std::chrono::duration_cast<std::chrono::nanoseconds>(
        std::chrono::steady_clock::now().time_since_epoch()).count() - S().t0;
}

const char* kindName(Kind k)
{
    static const char* names[] = {"system", "interface", "device", "stream", "buffer", "event", "renderer"};
    return names[(int)k];
}

Module* find(uint32_t h)
{
    auto it = S().mods.find(h);
    return (it == S().mods.end() || it->second->closing) ? nullptr : it->second.get();
}

Module* needAny(uint32_t h)
{
    Module* m = find(h);
    if (!m) fail(ERR_HANDLE, "handle %u is not an open module", h);
    return m;
}

Module* need(uint32_t h, Kind k)
{
    Module* m = find(h);
    if (!m) fail(ERR_HANDLE, "handle %u is not an open %s", h, kindName(k));
    else if (m->kind != k) {
        fail(ERR_HANDLE, "handle %u is a %s, not a %s", h, kindName(m->kind), kindName(k));
        return nullptr;
    }
    return m;
}

ModPtr addModule(Kind k, uint32_t parent)
{
    auto m = std::make_shared<Module>();
    m->kind = k;
    m->h = S().nextH++;
    if (S().nextH == 0) S().nextH = 1;
    m->parent = parent;
    S().mods[m->h] = m;
    if (Module* p = find(parent)) {
        p->children.push_back(m->h);
        m->cam = p->cam;
    }
    return m;
}

void stopThread(Lock& lk, std::thread& th, bool& stopFlag)
{
    stopFlag = true;
    S().cv.notify_all();
    if (!th.joinable()) return;
    std::thread t = std::move(th);
    if (t.get_id() == std::this_thread::get_id()) {
        t.detach();  // asked from inside its own callback: it ends when the callback returns
        return;
    }
    lk.unlock();
    t.join();
    lk.lock();
}

void closeModule(Lock& lk, ModPtr m)
{
    if (m->closing) return;
    m->closing = true;
    for (uint32_t ch : std::vector<uint32_t>(m->children)) {
        auto it = S().mods.find(ch);
        if (it != S().mods.end()) closeModule(lk, it->second);
    }
    stopThread(lk, m->pollTh, m->pollStop);
    stopThread(lk, m->acqTh, m->acqStop);
    stopThread(lk, m->evTh, m->evStop);
    Module* parent = nullptr;
    auto pit = S().mods.find(m->parent);
    if (pit != S().mods.end()) parent = pit->second.get();
    Camera* c = m->cam;
    if (m->kind == Kind::Device && c) {
        c->opens.erase(std::remove(c->opens.begin(), c->opens.end(), m->h), c->opens.end());
        if (m->access != 2) c->acquiring = c->armed = false;
        bool rw = false;
        for (uint32_t h : c->opens) rw |= (find(h) && find(h)->access != 2);
        setE(c->store, F::DevAccessStatus, c->opens.empty() ? 1 : (rw ? 5 : 6));
        setB(c->store, F::IsAcquiring, c->acquiring);
    } else if (m->kind == Kind::Stream && c) {
        if (c->streamH == m->h) c->streamH = 0;
    } else if (m->kind == Kind::Buffer && parent) {
        auto drop = [&](auto& v) { v.erase(std::remove(v.begin(), v.end(), m->h), v.end()); };
        drop(parent->inQ);
        drop(parent->outQ);
        drop(parent->buffers);
        syncStream(parent);
    } else if (m->kind == Kind::Event && parent && parent->newBufEvent == m->h) {
        parent->newBufEvent = 0;
    }
    if (parent)
        parent->children.erase(std::remove(parent->children.begin(), parent->children.end(), m->h),
                               parent->children.end());
    auto& regs = S().regs;
    regs.erase(std::remove_if(regs.begin(), regs.end(), [&](const State::Reg& r) { return r.h == m->h; }),
               regs.end());
    S().mods.erase(m->h);
    S().cv.notify_all();
}

int closeHandle(Lock& lk, uint32_t* ph, Kind k)
{
    if (!ph) return fail(ERR_PARAM, "the handle pointer is null");
    Module* m = need(*ph, k);
    if (!m) return ERR_HANDLE;
    if (--m->refs == 0) closeModule(lk, S().mods[m->h]);
    *ph = 0;
    return OK;
}

int putStr(char* buf, uint64_t size, const std::string& s)
{
    if (!buf || size == 0) return fail(ERR_PARAM, "the text buffer is null or of size 0");
    size_t n = s.size() < size ? s.size() : (size_t)size - 1;
    memcpy(buf, s.data(), n);
    buf[n] = 0;
    if (s.size() >= size)
        return fail(ERR_PARAM, "a buffer of %llu bytes is too small for %zu characters",
                    (unsigned long long)size, s.size());
    return OK;
}

bool cameraLocked(const Camera* c)
{
    if (c->acquiring || c->armed) return true;
    Module* s = find(c->streamH);
    return s && s->acqRunning;
}

// ---- feature store ----

const Entry* Feature::entry(uint32_t v) const
{
    for (auto& en : entries)
        if (en.val == v) return &en;
    return nullptr;
}

const Entry* Feature::entry(const std::string& n) const
{
    for (auto& en : entries)
        if (en.name == n) return &en;
    return nullptr;
}

int Feature::index() const
{
    for (size_t k = 0; k < entries.size(); k++)
        if (entries[k].val == e) return (int)k;
    return 0;
}

Feature* Store::find(uint32_t id)
{
    for (auto& f : list)
        if (f.id == id) return &f;
    return nullptr;
}

Feature* Store::byName(const std::string& n)
{
    for (auto& f : list)
        if (f.name == n || (!f.alias.empty() && f.alias == n)) return &f;
    return nullptr;
}

static Feature& add(Store& s, uint32_t id, const char* name, FT t, uint32_t acc)
{
    s.list.emplace_back();
    Feature& f = s.list.back();
    f.id = id;
    f.name = name;
    f.type = t;
    f.acc = acc;
    return f;
}

Feature& addI(Store& s, uint32_t id, const char* name, uint32_t acc, int64_t v, int64_t mn, int64_t mx, int64_t inc)
{
    Feature& f = add(s, id, name, FT::Int, acc);
    f.i = v, f.imin = mn, f.imax = mx, f.inc = inc;
    return f;
}

Feature& addF(Store& s, uint32_t id, const char* name, uint32_t acc, double v, double mn, double mx)
{
    Feature& f = add(s, id, name, FT::Float, acc);
    f.f = v, f.fmin = mn, f.fmax = mx;
    return f;
}

Feature& addB(Store& s, uint32_t id, const char* name, uint32_t acc, bool v)
{
    Feature& f = add(s, id, name, FT::Bool, acc);
    f.i = v;
    return f;
}

Feature& addS(Store& s, uint32_t id, const char* name, uint32_t acc, const std::string& v)
{
    Feature& f = add(s, id, name, FT::Str, acc);
    f.s = v;
    return f;
}

Feature& addE(Store& s, uint32_t id, const char* name, uint32_t acc, uint32_t v, std::vector<Entry> entries)
{
    Feature& f = add(s, id, name, FT::Enum, acc);
    f.e = v;
    f.entries = std::move(entries);
    return f;
}

Feature& addC(Store& s, uint32_t id, const char* name) { return add(s, id, name, FT::Cmd, A_WO); }

Feature& addP(Store& s, uint32_t id, const char* name, uint32_t acc, void* v)
{
    Feature& f = add(s, id, name, FT::Ptr, acc);
    f.p = v;
    return f;
}

Feature& addBuf(Store& s, uint32_t id, const char* name, uint32_t acc, size_t size)
{
    Feature& f = add(s, id, name, FT::Buf, acc);
    f.b.assign(size, 0);
    return f;
}

void notify(Store& s, const Feature& f)
{
    for (auto& r : S().regs) {
        Module* m = find(r.h);
        if (m && m->store == &s && r.id == f.id) t_notes.push_back({r.fn, r.user, r.fparam, f.name});
    }
}

void setI(Store& s, uint32_t id, int64_t v)
{
    Feature* f = s.find(id);
    if (f && f->i != v) f->i = v, notify(s, *f);
}

void setB(Store& s, uint32_t id, bool v) { setI(s, id, v ? 1 : 0); }

void setF(Store& s, uint32_t id, double v)
{
    Feature* f = s.find(id);
    if (f && f->f != v) f->f = v, notify(s, *f);
}

void setS(Store& s, uint32_t id, const std::string& v)
{
    Feature* f = s.find(id);
    if (f && f->s != v) f->s = v, notify(s, *f);
}

void setE(Store& s, uint32_t id, uint32_t v)
{
    Feature* f = s.find(id);
    if (f && f->e != v) f->e = v, notify(s, *f);
}

void setP(Store& s, uint32_t id, void* v)
{
    Feature* f = s.find(id);
    if (f && f->p != v) f->p = v, notify(s, *f);
}

static const char* typeName(FT t)
{
    static const char* names[] = {"Integer", "Float", "Boolean", "String", "Enumeration", "Command", "Buffer", "Pointer"};
    return names[(int)t];
}

// The feature with the checks every access shares: implemented, type, available.
static int lookup(Module* m, uint32_t id, FT type, Feature*& f)
{
    f = m->store->find(id);
    if (!f) return fail(ERR_NOT_IMPL, "feature 0x%08X is not implemented on this %s", id, kindName(m->kind));
    if (f->type != type)
        return fail(ERR_TYPE, "feature '%s' is of type %s, not %s", f->name.c_str(), typeName(f->type), typeName(type));
    if (!f->avail) return fail(ERR_NOT_AVAIL, "feature '%s' is not available now", f->name.c_str());
    return OK;
}

// OK if the caller may write the feature now; with report the cause becomes the error text.
static int writable(Module* m, const Feature& f, bool report)
{
    const char* n = f.name.c_str();
    if (f.acc == A_RO) return report ? fail(ERR_ACCESS, "feature '%s' is read-only", n) : ERR_ACCESS;
    if (m->kind == Kind::Device && m->access == 2)
        return report ? fail(ERR_ACCESS, "device handle %u is open read-only; '%s' cannot be written", m->h, n) : ERR_ACCESS;
    if (f.lockable && m->cam && cameraLocked(m->cam))
        return report ? fail(ERR_STATE, "feature '%s' is locked while the device acquires or is armed", n) : ERR_STATE;
    return OK;
}

int setValue(Module* m, uint32_t id, FT type, const Val& v)
{
    Feature* f;
    if (int rc = lookup(m, id, type, f)) return rc;
    if (int rc = writable(m, *f, true)) return rc;
    const char* n = f->name.c_str();
    bool changed = false;
    switch (type) {
    case FT::Int:
        if (v.i < f->imin) return fail(ERR_RANGE, "value %lld of '%s' is below its minimum %lld", (long long)v.i, n, (long long)f->imin);
        if (v.i > f->imax) return fail(ERR_RANGE, "value %lld of '%s' is above its maximum %lld", (long long)v.i, n, (long long)f->imax);
        if ((v.i - f->imin) % f->inc)
            return fail(ERR_RANGE, "value %lld of '%s' is not a multiple of its increment %lld above %lld",
                        (long long)v.i, n, (long long)f->inc, (long long)f->imin);
        changed = f->i != v.i, f->i = v.i;
        break;
    case FT::Float:
        if (!(v.f >= f->fmin)) return fail(ERR_RANGE, "value %g of '%s' is below its minimum %g", v.f, n, f->fmin);
        if (!(v.f <= f->fmax)) return fail(ERR_RANGE, "value %g of '%s' is above its maximum %g", v.f, n, f->fmax);
        changed = f->f != v.f, f->f = v.f;
        break;
    case FT::Bool:
        changed = f->i != (v.i != 0), f->i = v.i != 0;
        break;
    case FT::Str:
        if (f->id == F::DevUserID) {
            if (v.s.size() > 63) return fail(ERR_RANGE, "'%s' takes at most 63 characters, not %zu", n, v.s.size());
            for (unsigned char ch : v.s)
                if (ch < 0x20) return fail(ERR_PARAM, "'%s' takes no control characters", n);
        }
        changed = f->s != v.s, f->s = v.s;
        break;
    case FT::Enum: {
        const Entry* en = f->entry(v.e);
        if (!en) return fail(ERR_RANGE, "0x%08X is not an entry of '%s'", v.e, n);
        if (!en->avail) return fail(ERR_NOT_AVAIL, "entry '%s' of '%s' is not available", en->name.c_str(), n);
        changed = f->e != v.e, f->e = v.e;
        break;
    }
    case FT::Buf:
        if (!v.b) return fail(ERR_PARAM, "the buffer for '%s' is null", n);
        if (v.n != f->b.size())
            return fail(ERR_PARAM, "'%s' takes exactly %zu bytes, not %llu", n, f->b.size(), (unsigned long long)v.n);
        changed = memcmp(f->b.data(), v.b, f->b.size()) != 0;
        memcpy(f->b.data(), v.b, f->b.size());
        break;
    case FT::Ptr:
        changed = f->p != v.p, f->p = v.p;
        break;
    case FT::Cmd:
        return runCommand(m, *f);
    }
    if (changed) {
        notify(*m->store, *f);
        sideEffects(m, *f);
    }
    return OK;
}

std::string toText(const Feature& f)
{
    char t[64];
    switch (f.type) {
    case FT::Int: snprintf(t, sizeof t, "%lld", (long long)f.i); return t;
    case FT::Bool: return f.i ? "1" : "0";
    case FT::Float: snprintf(t, sizeof t, "%.17g", f.f); return t;
    case FT::Str: return f.s;
    case FT::Enum: { const Entry* en = f.entry(f.e); return en ? en->name : ""; }
    case FT::Buf: {
        std::string s;
        for (uint8_t byte : f.b) snprintf(t, sizeof t, "%02X", byte), s += t;
        return s;
    }
    default: return "";
    }
}

int fromText(const Feature& f, const std::string& text, Val& v)
{
    const char* p = text.c_str();
    char* end = nullptr;
    switch (f.type) {
    case FT::Int:
    case FT::Bool:
        v.i = strtoll(p, &end, 10);
        break;
    case FT::Float:
        v.f = strtod(p, &end);
        break;
    case FT::Str:
        v.s = text;
        return OK;
    case FT::Enum: {
        const Entry* en = f.entry(text);
        if (!en) return fail(ERR_RANGE, "'%s' is not an entry of '%s'", p, f.name.c_str());
        v.e = en->val;
        return OK;
    }
    case FT::Buf:
        if (text.size() != f.b.size() * 2) return fail(ERR_FILE, "'%s' needs %zu hex digits", f.name.c_str(), f.b.size() * 2);
        v.s.resize(f.b.size());
        for (size_t k = 0; k < f.b.size(); k++) {
            unsigned x;
            if (sscanf(p + 2 * k, "%2x", &x) != 1) return fail(ERR_FILE, "'%s' holds a non-hex digit", f.name.c_str());
            v.s[k] = (char)x;
        }
        v.b = (const uint8_t*)v.s.data();
        v.n = f.b.size();
        return OK;
    default:
        return fail(ERR_TYPE, "'%s' cannot be given as text", f.name.c_str());
    }
    if (end == p || *end) return fail(ERR_FILE, "'%s' is not a value for '%s'", p, f.name.c_str());
    return OK;
}

static uint32_t groupOf(uint32_t id)
{
    switch (id >> 20) {
    case 0x021: return 11; case 0x041: return 21;
    case 0x022: return 12; case 0x042: return 22;
    case 0x023: return 13; case 0x033: return 3; case 0x043: return 23;
    case 0x024: return 14; case 0x044: return 24;
    case 0x019: return 15; case 0x009: return 25;
    case 0x015: return 38; case 0x047: return 26;
    default: return 0;
    }
}

static bool inGroup(uint32_t id, uint32_t group)
{
    uint32_t g = groupOf(id);
    return g == group || (g == 15 && (group == 35 || group == 86)) || (g == 38 && (group == 85 || group == 28));
}

static Feature* byName(uint32_t h, uint32_t group, const char* name)
{
    Module* m = find(h);
    if (!m || !name) return nullptr;
    Feature* f = m->store->byName(name);
    return f && inGroup(f->id, group) ? f : nullptr;
}

void pollModule(Module* m, bool children)
{
    if (m->kind == Kind::Device && m->cam) {
        Camera* c = m->cam;
        c->polls++;
        double heat = cameraLocked(c) ? 2.0 : 0.0;
        setF(c->store, F::DevTemperature, c->tempBase + heat + 0.8 * std::sin(0.9 * (double)c->polls));
        setI(c->store, F::DevUpTime, (int64_t)(nowNs() / 1000000));
    }
    if (!children) return;
    for (uint32_t ch : std::vector<uint32_t>(m->children))
        if (Module* c = find(ch)) pollModule(c, true);
}

static void pollLoop(ModPtr m, uint64_t gen)
{
    Lock lk(S().mx);
    t_func = "LvStartPollingThread";
    auto stop = [&] { return m->pollStop || m->pollGen != gen || m->closing; };
    while (!stop()) {
        S().cv.wait_for(lk, std::chrono::milliseconds(m->pollMs), stop);
        if (stop()) break;
        pollModule(m.get(), m->pollChildren);
        firePending(lk);
    }
}

static Feature* ftr(uint32_t h, uint32_t id)
{
    Module* m = find(h);
    return m ? m->store->find(id) : nullptr;
}

static int32_t setVia(uint32_t h, uint32_t id, FT type, const Val& v)
{
    Module* m = needAny(h);
    return m ? setValue(m, id, type, v) : ERR_HANDLE;
}

}  // namespace sv

using namespace sv;

extern "C" {

int32_t LvOpenLibrary()
{
    Api a(__func__);
    if (S().libRefs++ == 0) {
        S().t0 = 0;
        S().t0 = nowNs();
        initCameras();
    }
    return OK;
}

int32_t LvCloseLibrary()
{
    Api a(__func__);
    if (S().libRefs == 0) return fail(ERR_STATE, "the library is not open");
    if (--S().libRefs > 0) return OK;
    std::vector<ModPtr> roots;
    for (auto& kv : S().mods)
        if (kv.second->parent == 0) roots.push_back(kv.second);
    for (auto& m : roots) closeModule(a.lk, m);
    S().mods.clear();
    S().regs.clear();
    initCameras();
    return OK;
}

void LvGetLastErrorMessage(char* pMessage, uint64_t Size)
{
    if (!pMessage || Size == 0) return;
    size_t n = t_error.size() < Size ? t_error.size() : (size_t)Size - 1;
    memcpy(pMessage, t_error.data(), n);
    pMessage[n] = 0;
}

uint32_t LvIsImplemented(uint32_t hModule, uint32_t Feature)
{
    Api a(__func__);
    return ftr(hModule, Feature) ? 1 : 0;
}

uint32_t LvIsImplementedByName(uint32_t hModule, uint32_t FeatureGroup, const char* pName)
{
    Api a(__func__);
    return byName(hModule, FeatureGroup, pName) ? 1 : 0;
}

uint32_t LvIsImplementedEnumEntry(uint32_t hModule, uint32_t Feature, uint32_t EnumEntry)
{
    Api a(__func__);
    sv::Feature* f = ftr(hModule, Feature);
    return f && f->type == FT::Enum && f->entry(EnumEntry) ? 1 : 0;
}

uint32_t LvIsAvailable(uint32_t hModule, uint32_t Feature)
{
    Api a(__func__);
    sv::Feature* f = ftr(hModule, Feature);
    return f && f->avail ? 1 : 0;
}

uint32_t LvIsAvailableByName(uint32_t hModule, uint32_t FeatureGroup, const char* pName)
{
    Api a(__func__);
    sv::Feature* f = byName(hModule, FeatureGroup, pName);
    return f && f->avail ? 1 : 0;
}

uint32_t LvIsAvailableEnumEntry(uint32_t hModule, uint32_t Feature, uint32_t EnumEntry)
{
    Api a(__func__);
    sv::Feature* f = ftr(hModule, Feature);
    const Entry* en = f && f->type == FT::Enum && f->avail ? f->entry(EnumEntry) : nullptr;
    return en && en->avail ? 1 : 0;
}

uint32_t LvIsReadable(uint32_t hModule, uint32_t Feature)
{
    Api a(__func__);
    sv::Feature* f = ftr(hModule, Feature);
    return f && f->avail && (f->acc == A_RO || f->acc == A_RW) ? 1 : 0;
}

uint32_t LvIsWritable(uint32_t hModule, uint32_t Feature)
{
    Api a(__func__);
    sv::Feature* f = ftr(hModule, Feature);
    return f && f->avail && writable(find(hModule), *f, false) == OK ? 1 : 0;
}

int32_t LvSetInt32(uint32_t hModule, uint32_t Feature, int32_t Value)
{
    Api a(__func__);
    return setVia(hModule, Feature, FT::Int, Val::I(Value));
}

int32_t LvSetInt64(uint32_t hModule, uint32_t Feature, int64_t Value)
{
    Api a(__func__);
    return setVia(hModule, Feature, FT::Int, Val::I(Value));
}

int32_t LvSetInt(uint32_t hModule, uint32_t Feature, int64_t Value)
{
    Api a(__func__);
    return setVia(hModule, Feature, FT::Int, Val::I(Value));
}

int32_t LvSetFloat(uint32_t hModule, uint32_t Feature, double Value)
{
    Api a(__func__);
    Val v;
    v.f = Value;
    return setVia(hModule, Feature, FT::Float, v);
}

int32_t LvSetBool(uint32_t hModule, uint32_t Feature, int32_t Value)
{
    Api a(__func__);
    return setVia(hModule, Feature, FT::Bool, Val::I(Value != 0));
}

int32_t LvSetString(uint32_t hModule, uint32_t Feature, const char* pValue)
{
    Api a(__func__);
    if (!pValue) return fail(ERR_PARAM, "the string is null");
    Val v;
    v.s = pValue;
    return setVia(hModule, Feature, FT::Str, v);
}

int32_t LvSetBuffer(uint32_t hModule, uint32_t Feature, void* pBuffer, uint64_t Size)
{
    Api a(__func__);
    Val v;
    v.b = (const uint8_t*)pBuffer;
    v.n = Size;
    return setVia(hModule, Feature, FT::Buf, v);
}

int32_t LvGetBuffer(uint32_t hModule, uint32_t Feature, void* pBuffer, uint64_t Size)
{
    Api a(__func__);
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    sv::Feature* f;
    if (int rc = lookup(m, Feature, FT::Buf, f)) return rc;
    if (f->acc == A_WO) return fail(ERR_ACCESS, "feature '%s' is write-only", f->name.c_str());
    if (!pBuffer) return fail(ERR_PARAM, "the buffer is null");
    if (Size < f->b.size())
        return fail(ERR_PARAM, "'%s' holds %zu bytes; a buffer of %llu bytes is too small", f->name.c_str(),
                    f->b.size(), (unsigned long long)Size);
    memcpy(pBuffer, f->b.data(), f->b.size());
    return OK;
}

int32_t LvSetPtr(uint32_t hModule, uint32_t Feature, void* pValue)
{
    Api a(__func__);
    Val v;
    v.p = pValue;
    return setVia(hModule, Feature, FT::Ptr, v);
}

int32_t LvSetEnum(uint32_t hModule, uint32_t Feature, uint32_t Value)
{
    Api a(__func__);
    Val v;
    v.e = Value;
    return setVia(hModule, Feature, FT::Enum, v);
}

int32_t LvSetEnumStr(uint32_t hModule, uint32_t Feature, const char* pSymbolicName)
{
    Api a(__func__);
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    if (!pSymbolicName) return fail(ERR_PARAM, "the symbolic name is null");
    sv::Feature* f;
    if (int rc = lookup(m, Feature, FT::Enum, f)) return rc;
    const Entry* en = f->entry(std::string(pSymbolicName));
    if (!en) return fail(ERR_RANGE, "'%s' is not an entry of '%s'", pSymbolicName, f->name.c_str());
    Val v;
    v.e = en->val;
    return setValue(m, Feature, FT::Enum, v);
}

int32_t LvGetEnumStr(uint32_t hModule, uint32_t Feature, char* pSymbolicName, uint64_t Size)
{
    Api a(__func__);
    if (pSymbolicName && Size) pSymbolicName[0] = 0;
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    sv::Feature* f;
    if (int rc = lookup(m, Feature, FT::Enum, f)) return rc;
    return putStr(pSymbolicName, Size, toText(*f));
}

int32_t LvGetEnumStrByVal(uint32_t hModule, uint32_t Feature, uint32_t Value, char* pSymbolicName,
                          uint64_t Size, uint32_t* pFtrAccess)
{
    Api a(__func__);
    if (pSymbolicName && Size) pSymbolicName[0] = 0;
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    sv::Feature* f;
    if (int rc = lookup(m, Feature, FT::Enum, f)) return rc;
    const Entry* en = f->entry(Value);
    if (!en) return fail(ERR_NOT_FOUND, "0x%08X is not an entry of '%s'", Value, f->name.c_str());
    if (pFtrAccess) *pFtrAccess = en->avail ? f->acc : (uint32_t)A_NA;
    return putStr(pSymbolicName, Size, en->name);
}

int32_t LvCmdExecute(uint32_t hModule, uint32_t Feature, uint32_t /*Timeout*/)
{
    Api a(__func__);
    return setVia(hModule, Feature, FT::Cmd, Val());
}

int32_t LvRegisterFeatureCallback(uint32_t hModule, uint32_t Feature, FeatureCb pFunction, void* pUserParam,
                                  void* pFeatureParam)
{
    Api a(__func__);
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    sv::Feature* f = m->store->find(Feature);
    if (!f) return fail(ERR_NOT_IMPL, "feature 0x%08X is not implemented on this %s", Feature, kindName(m->kind));
    auto& regs = S().regs;
    auto it = std::find_if(regs.begin(), regs.end(), [&](const State::Reg& r) { return r.h == hModule && r.id == Feature; });
    if (!pFunction) {
        if (it == regs.end()) return fail(ERR_NOT_FOUND, "no callback is registered for '%s' on handle %u", f->name.c_str(), hModule);
        regs.erase(it);
        return OK;
    }
    if (it != regs.end()) *it = {hModule, Feature, pFunction, pUserParam, pFeatureParam};
    else regs.push_back({hModule, Feature, pFunction, pUserParam, pFeatureParam});
    return OK;
}

int32_t LvPoll(uint32_t hModule)
{
    Api a(__func__);
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    pollModule(m, false);
    return OK;
}

int32_t LvStartPollingThread(uint32_t hModule, uint32_t PollingTime, int32_t PollChildren)
{
    Api a(__func__);
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    if (PollingTime == 0) return fail(ERR_PARAM, "PollingTime must be at least 1 ms");
    if (m->pollTh.joinable()) return fail(ERR_STATE, "a polling thread already runs on handle %u", hModule);
    m->pollStop = false;
    m->pollMs = PollingTime;
    m->pollChildren = PollChildren != 0;
    m->pollTh = std::thread(pollLoop, S().mods[hModule], ++m->pollGen);
    return OK;
}

int32_t LvStopPollingThread(uint32_t hModule)
{
    Api a(__func__);
    Module* m = needAny(hModule);
    if (!m) return ERR_HANDLE;
    if (!m->pollTh.joinable()) return fail(ERR_STATE, "no polling thread runs on handle %u", hModule);
    ModPtr keep = S().mods[hModule];
    stopThread(a.lk, keep->pollTh, keep->pollStop);
    return OK;
}

}  // extern "C"
