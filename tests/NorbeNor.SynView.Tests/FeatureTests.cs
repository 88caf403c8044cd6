/*
 * Drives the SynView wrapper end to end against two cameras reached through the first system and
 * interface. It checks feature reads and writes, access checks, change callbacks, polling threads,
 * settings files, LUTs and firmware loads through their statuses and read-back values. Each test
 * builds a Session, which opens library, system and interface in that order and closes them in
 * reverse, and opens cameras through it by id. Changes collects OnFeatureChanged events from any
 * module and lets a test wait until a count is reached on a polling thread. Tests that set
 * LvLibrary.g_bThrowErrorEnabled rely on Session.Dispose to switch it back off, so the next test
 * starts in status mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using NorbeNor.SynView;
using Xunit;

namespace NorbeNor.SynView.Tests
{
    // Feature access, change notification, settings files, device LUTs, firmware.
    public class FeatureTests
    {
        /// <summary>
        /// Camera ids used across the tests. LeftId is the camera whose firmware pattern and
        /// settings carry the model text SC-C1280. RightId is the camera that refuses colour pixel
        /// formats.
        /// </summary>
        private const string LeftId = "SIM-DEV-0001";
        private const string RightId = "SIM-DEV-0002";

        // Opens library, system and interface (after pointing SV_LOG_FILE at LogFile, if given);
        // Dispose closes them (the interface its devices) and the library, switches the throw flag
        // off and deletes the temp files.
        private sealed class Session : IDisposable
        {
            /// <summary>
            /// Filled by the ref opens in the constructor. Either can stay null when an open fails,
            /// which is why Dispose checks each one before closing it.
            /// </summary>
            public LvSystem System;
            public LvInterface Interface;
            /// <summary>
            /// Paths handed out by Temp. Dispose deletes them whether or not anything was ever
            /// written at them.
            /// </summary>
            private readonly List<string> Files = new List<string>();

            /// <summary>
            /// Any failed step ends in Assert.Fail after Dispose, so a test never runs with a
            /// half-open session. The OpenLibrary status is asserted, while the system and
            /// interface opens are judged only by whether Interface came back non-null.
            /// </summary>
            public Session(string LogFile = null)
            {
                // The log path comes from Temp, so it is deleted with the session, and it is set
                // before OpenLibrary runs.
                if (LogFile != null)
                    Environment.SetEnvironmentVariable("SV_LOG_FILE", Temp(LogFile));
                Ok(LvLibrary.OpenLibrary());
                LvSystem.Open("", ref System);
                // The null-conditional keeps a failed system open from throwing here; Interface
                // then stays null and the check below cleans up.
                System?.OpenInterface("", ref Interface);
                if (Interface == null)
                {
                    Dispose();
                    Assert.Fail("cannot open the system and its interface");
                }
            }

            public string Temp(string Name)
            {
                // A fresh GUID in each name keeps paths from separate calls and runs apart. The
                // path is only named, not created, which the missing-file test relies on.
                Files.Add(Path.Combine(Path.GetTempPath(), "synview-" + Guid.NewGuid().ToString("N") + "-" + Name));
                return Files.Last();
            }

            public LvDevice Open(string Id, LvDeviceAccess Access = LvDeviceAccess.Exclusive)
            {
                LvDevice Device = null;
                Ok(Interface.OpenDevice(Id, ref Device, Access));
                return Device;
            }

            /// <summary>
            /// Returns the device id for a user id, or the text "status N" when the lookup fails.
            /// One Assert.Equal can then check either a hit or a specific failure, as "status 1282"
            /// does after a rejected settings load.
            /// </summary>
            public string FindUser(string UserId)
            {
                string Id = null;
                int Status = Interface.FindDevice(LvFindBy.UserID, UserId, ref Id);
                return Status == 0 ? Id : "status " + Status;
            }

            public void Dispose()
            {
                // The flag goes off first so the closing calls below report statuses instead of
                // throwing, and so the next test starts in status mode.
                LvLibrary.g_bThrowErrorEnabled = false;
                if (Interface != null)
                    System.CloseInterface(ref Interface);
                if (System != null)
                    LvSystem.Close(ref System);
                LvLibrary.CloseLibrary();
                Environment.SetEnvironmentVariable("SV_LOG_FILE", null);
                // Temp paths may be folders, as in the firmware test, or files that were never
                // written. Directory.Delete removes a folder with its contents, and File.Delete
                // does not throw for a path that does not exist.
                foreach (string Name in Files)
                {
                    if (Directory.Exists(Name))
                        Directory.Delete(Name, true);
                    File.Delete(Name);
                }
            }
        }

        // Records OnFeatureChanged calls; Enough is set once Wanted calls came.
        private sealed class Changes
        {
            /// <summary>
            /// Each entry is one event: the sender module, the feature name, and the two pointers
            /// given at registration, read back from the event args.
            /// </summary>
            public readonly List<(object Sender, string Name, IntPtr User, IntPtr Param)> Calls = new List<(object, string, IntPtr, IntPtr)>();
            public readonly ManualResetEventSlim Enough = new ManualResetEventSlim();
            /// <summary>
            /// Starts at int.MaxValue so Enough stays unset until a test lowers it. It is volatile
            /// because Handler reads it on the thread that raises the event, which can be a polling
            /// thread.
            /// </summary>
            public volatile int Wanted = int.MaxValue;

            public void Handler(object Sender, LvFeatureChangedArgs E)
            {
                // The lock lets the test read Count while a polling thread adds entries. The count
                // is checked inside it, so Enough is set by the very call that reaches Wanted;
                // e.g. Wanted=4 with one entry present sets Enough on the third new call.
                lock (Calls)
                {
                    Calls.Add((Sender, E.Name, E.pUserParam, E.pFeatureParam));
                    if (Calls.Count >= Wanted)
                        Enough.Set();
                }
            }

            public int Count
            {
                get { lock (Calls) return Calls.Count; }
            }
        }

        private static void Ok(int Status)
        {
            Assert.Equal(0, Status);
        }

        [Fact]
        public void FeatureCallsOnSystemInterfaceStreamBufferAndRendererTakeEffect()
        {
            using (var S = new Session())
            {
                string Value = null;
                // Selects interface 0 and refreshes the system's interface list before reading the
                // transport type; each Ok asserts status 0.
                Ok(S.System.SetInt(LvSystemFtr.InterfaceSelector, 0));
                Ok(S.System.CmdExecute(LvSystemFtr.InterfaceUpdateList, 100));
                Ok(S.System.GetEnumStr(LvSystemFtr.TLType, ref Value));
                Assert.Equal("Mixed", Value);

                // The interface describes the selected camera as of its last DeviceUpdateList.
                Ok(S.Interface.SetInt32(LvInterfaceFtr.DeviceSelector, 1));
                Ok(S.Interface.GetEnumStr(LvInterfaceFtr.DeviceType, ref Value));
                Assert.Equal("SIM", Value);
                // The camera is opened before DeviceUpdateList, so the refreshed entry at selector
                // 1 reports it as open.
                LvDevice Device = S.Open(RightId);
                Ok(S.Interface.CmdExecute(LvInterfaceFtr.DeviceUpdateList));
                Ok(S.Interface.GetEnumStr(LvInterfaceFtr.DeviceAccessStatus, ref Value));
                Assert.Equal("OpenReadWrite", Value);

                var Seen = new Changes();
                LvStream Stream = null;
                Ok(Device.OpenStream("", ref Stream));
                // One Changes receives events from the stream, the buffer and the renderer. Each
                // module is subscribed and its feature registered before its setter runs, so each
                // setter adds one entry.
                Stream.OnFeatureChanged += Seen.Handler;
                Ok(Stream.RegisterFeatureCallback(LvStreamFtr.LvAwaitDeliveryLimit, true, IntPtr.Zero, IntPtr.Zero));
                Ok(Stream.SetInt(LvStreamFtr.LvAwaitDeliveryLimit, 3));
                // Looks up the entry name for a given raw value instead of reading the feature's
                // current value.
                Ok(Stream.GetEnumStrByVal(LvStreamFtr.StreamType, 0x503D0001, ref Value));
                Assert.Equal("GEV", Value);
                LvBuffer Buffer = null;
                // A zero pointer and size open the buffer without caller memory; the device test
                // shows that caller memory must cover the payload size.
                Ok(Stream.OpenBuffer(IntPtr.Zero, 0, IntPtr.Zero, 0, ref Buffer));
                Ok(Buffer.GetEnumStr(LvBufferFtr.PixelFormat, ref Value));
                Assert.Equal("Mono8", Value);
                Buffer.OnFeatureChanged += Seen.Handler;
                Ok(Buffer.RegisterFeatureCallback(LvBufferFtr.ProcessBase, true, IntPtr.Zero, IntPtr.Zero));
                Ok(Buffer.SetPtr(LvBufferFtr.ProcessBase, new IntPtr(0x1000)));

                LvRenderer Renderer = null;
                Ok(Stream.OpenRenderer(ref Renderer));
                Renderer.OnFeatureChanged += Seen.Handler;
                Ok(Renderer.RegisterFeatureCallback(LvRendererFtr.LvAutoDisplay, true, IntPtr.Zero, IntPtr.Zero));
                Ok(Renderer.SetBool(LvRendererFtr.LvAutoDisplay, true));
                // Comparing the whole sequence proves exactly one event per module, in the order
                // the setters ran.
                Assert.Equal(new[] { "LvAwaitDeliveryLimit", "ProcessBase", "LvAutoDisplay" }, Seen.Calls.Select(C => C.Name));
                // The renderer type is set once by numeric value and once by name; both reads
                // return the name.
                Ok(Renderer.SetEnum(LvRendererFtr.LvRenderType, (uint)LvRenderType.ScaleToSize));
                Ok(Renderer.GetEnumStr(LvRendererFtr.LvRenderType, ref Value));
                Assert.Equal("ScaleToSize", Value);
                Ok(Renderer.SetEnumStr(LvRendererFtr.LvRenderType, "FullSize"));
                Ok(Renderer.GetEnumStr(LvRendererFtr.LvRenderType, ref Value));
                Assert.Equal("FullSize", Value);
            }
        }

        [Fact]
        public unsafe void DeviceSettersReachTheCamera()
        {
            using (var S = new Session())
            {
                LvDevice Device = S.Open(LeftId);
                string Value = null;
                // The new user id is checked through the interface's FindDevice, not through the
                // device itself.
                Ok(Device.SetString(LvDeviceFtr.DeviceUserID, "BenchLeft"));
                Assert.Equal(LeftId, S.FindUser("BenchLeft"));
                Ok(Device.SetEnum(LvDeviceFtr.PixelFormat, (uint)LvPixelFormat.Mono16));
                Ok(Device.GetEnumStr(LvDeviceFtr.PixelFormat, ref Value));
                Assert.Equal("Mono16", Value);
                Ok(Device.GetEnumStrByVal(LvDeviceFtr.DeviceType, (uint)LvDeviceType.iAM, ref Value));
                Assert.Equal("iAM", Value);
                Ok(Device.SetInt(LvDeviceFtr.Width, 64));
                Ok(Device.SetInt32(LvDeviceFtr.Height, 32));
                Ok(Device.SetInt64(LvDeviceFtr.OffsetX, 8));
                Ok(Device.SetBool(LvDeviceFtr.ChunkModeActive, true));
                Ok(Device.SetFloat(LvDeviceFtr.ExposureTime, 2000.5));
                // 1024 descending 16-bit entries make 2048 bytes, the byte count passed to both
                // SetBuffer and GetBuffer. The arrays are pinned only while their pointers are in
                // use.
                ushort[] Table = Enumerable.Range(0, 1024).Select(i => (ushort)(1023 - i)).ToArray();
                ushort[] Back = new ushort[1024];
                fixed (ushort* pTable = Table, pBack = Back)
                {
                    Ok(Device.SetBuffer(LvDeviceFtr.LUTValueAll, (IntPtr)pTable, 2048));
                    Ok(Device.GetBuffer(LvDeviceFtr.LUTValueAll, (IntPtr)pBack, 2048));
                }
                Assert.Equal(Table, Back);

                // PayloadSize is now 64 * 32 * 2 + 40 bytes of chunk data.
                LvStream Stream = null;
                LvBuffer Buffer = null;
                Ok(Device.OpenStream("", ref Stream));
                // 4136 = 64 * 32 * 2 + 40. One byte less is refused with 1280, and the exact size
                // opens.
                IntPtr Memory = Marshal.AllocHGlobal(4136);
                try
                {
                    Assert.Equal(1280, Stream.OpenBuffer(Memory, 4135, IntPtr.Zero, 0, ref Buffer));
                    Ok(Stream.OpenBuffer(Memory, 4136, IntPtr.Zero, 0, ref Buffer));
                    // The stream is closed before finally frees the memory the buffer was opened
                    // over.
                    Ok(Device.CloseStream(ref Stream));
                }
                finally
                {
                    Marshal.FreeHGlobal(Memory);
                }

                string Settings = S.Temp("settings.txt");
                // Settings are written as Name=Value lines; booleans appear as 1 and the float
                // keeps its decimal. Each line is checked on its own, so order and extra lines do
                // not matter.
                Ok(Device.SaveSettings("Bench", Settings, (uint)LvSaveFlag.All));
                string[] Lines = File.ReadAllLines(Settings);
                foreach (string Line in new[] { "DeviceUserID=BenchLeft", "PixelFormat=Mono16", "Width=64", "Height=32", "OffsetX=8",
                    "ChunkModeActive=1", "ExposureTime=2000.5" })
                    Assert.Contains(Line, Lines);
            }
        }

        [Fact]
        public void FeatureQueriesAndErrorsFollowAccessAndTheThrowFlagOnEveryModule()
        {
            using (var S = new Session())
            {
                LvDevice Device = S.Open(LeftId);
                // The second camera, opened ReadOnly, gives the contrasting answers below: its
                // DeviceUserID is not writable, and its RGB8 entry is implemented but not
                // available.
                LvDevice Mono = S.Open(RightId, LvDeviceAccess.ReadOnly);
                LvStream Stream = null;
                LvBuffer Buffer = null;
                LvEvent Event = null;
                LvRenderer Renderer = null;
                Ok(Device.OpenStream("", ref Stream));
                Ok(Stream.OpenBuffer(IntPtr.Zero, 0, IntPtr.Zero, 0, ref Buffer));
                Ok(Device.OpenEvent(LvEventType.FeatureChange, ref Event));
                Ok(Stream.OpenRenderer(ref Renderer));
                // The same feature name is found in one feature group and not in another.
                Assert.True(S.System.IsImplementedByName(LvFtrGroup.SystemGtl, "TLVendorName"));
                Assert.False(S.System.IsImplementedByName(LvFtrGroup.SystemLocal, "TLVendorName"));
                Assert.True(S.Interface.IsWritable(LvInterfaceFtr.DeviceSelector));
                // ChunkFrameID is implemented yet unavailable, and then neither readable nor
                // available by name.
                Assert.True(Device.IsImplemented(LvDeviceFtr.ChunkFrameID) && !Device.IsAvailable(LvDeviceFtr.ChunkFrameID));
                Assert.False(Device.IsReadable(LvDeviceFtr.ChunkFrameID) || Device.IsAvailableByName(LvFtrGroup.DeviceRemote, "ChunkFrameID"));
                Assert.True(Device.IsWritable(LvDeviceFtr.DeviceUserID) && !Mono.IsWritable(LvDeviceFtr.DeviceUserID));
                Assert.True(Mono.IsImplementedEnumEntry(LvDeviceFtr.PixelFormat, (uint)LvPixelFormat.RGB8));
                Assert.False(Mono.IsAvailableEnumEntry(LvDeviceFtr.PixelFormat, (uint)LvPixelFormat.RGB8));
                Assert.True(Device.IsAvailableEnumEntry(LvDeviceFtr.PixelFormat, (uint)LvPixelFormat.RGB8));
                Assert.True(Stream.IsReadable(LvStreamFtr.LvIsGrabbing) && !Stream.IsWritable(LvStreamFtr.LvIsGrabbing));
                Assert.True(Buffer.IsWritable(LvBufferFtr.ProcessBase) && !Buffer.IsWritable(LvBufferFtr.Base));
                Assert.True(Event.IsReadable(LvEventFtr.NumFired) && !Event.IsWritable(LvEventFtr.NumFired));
                Assert.True(Renderer.IsAvailable(LvRendererFtr.LvAutoDisplay) && !Renderer.IsImplemented(LvRendererFtr.LvTileGap));

                // While the stream runs the image size is locked.
                Ok(Device.SetFloat(LvDeviceFtr.ExposureTime, 2000));
                // While grabbing, Width is not writable and a write returns 1288 instead of
                // changing it; after Stop it is writable again.
                Ok(Stream.Start());
                Assert.False(Device.IsWritable(LvDeviceFtr.Width));
                Assert.Equal(1288, Device.SetInt(LvDeviceFtr.Width, 64));
                Ok(Stream.Stop());
                Assert.True(Device.IsWritable(LvDeviceFtr.Width));

                // Each entry pairs a failing call with the status it must return and the
                // class::method text expected in its exception. One call per module type covers
                // system, interface, device, stream, buffer, event and renderer.
                var Failing = new (Func<int> Call, int Status, string Where)[]
                {
                    (() => Device.SetInt(LvDeviceFtr.Width, 2000), 1287, "LvDevice::SetInt"),
                    (() => Device.SetFloat(LvDeviceFtr.Width, 64), 1286, "LvDevice::SetFloat"),
                    (() => Device.SetString(LvDeviceFtr.DeviceModelName, "Other"), 1283, "LvDevice::SetString"),
                    (() => Device.SetInt64(LvDeviceFtr.LvReadoutWidth, 64), 1284, "LvDevice::SetInt64"),
                    (() => Device.SetEnumStr(LvDeviceFtr.PixelFormat, "Mono12"), 1287, "LvDevice::SetEnumStr"),
                    (() => Mono.SetBool(LvDeviceFtr.LUTEnable, true), 1283, "LvDevice::SetBool"),
                    (() => S.System.SetString(LvSystemFtr.TLVendorName, "Other"), 1283, "LvSystem::SetString"),
                    (() => S.Interface.SetInt(LvInterfaceFtr.DeviceSelector, 2), 1287, "LvInterface::SetInt"),
                    (() => Stream.SetInt(LvStreamFtr.LvAwaitDeliveryLimit, 1001), 1287, "LvStream::SetInt"),
                    (() => Buffer.SetPtr(LvBufferFtr.Base, IntPtr.Zero), 1283, "LvBuffer::SetPtr"),
                    (() => Event.SetInt(LvEventFtr.NumFired, 1), 1283, "LvEvent::SetInt"),
                    (() => Renderer.SetInt(LvRendererFtr.LvRenderType, 1), 1286, "LvRenderer::SetInt"),
                };
                // First pass with the flag off: each call returns its status rather than throwing.
                // The assertion message names the call that failed.
                foreach (var F in Failing)
                    Assert.True(F.Status == F.Call(), F.Where);
                // Second pass: the same calls now throw. Session.Dispose switches the flag off
                // again.
                LvLibrary.g_bThrowErrorEnabled = true;
                foreach (var F in Failing)
                {
                    LvException Ex = Assert.Throws<LvException>(() => F.Call());
                    Assert.Equal(F.Status, Ex.HResult);
                    // The message is "NorbeNor::SynView::" plus the class::method from the table,
                    // then ": " and the library's last error text, read right after the throw.
                    Assert.Equal("NorbeNor::SynView::" + F.Where + ": " + LvLibrary.GetLastErrorMessage(), Ex.Message);
                    Assert.Contains(": ", LvLibrary.GetLastErrorMessage());
                }
            }
        }

        [Fact]
        public void FeatureCallbacksAndPollingRaiseOnFeatureChangedUntilUnregistered()
        {
            using (var S = new Session())
            {
                // Both handles open the same camera. Events reach only the handle whose
                // registration matches, so Mine sees DeviceUserID and Theirs sees
                // DeviceTemperature.
                LvDevice Control = S.Open(LeftId, LvDeviceAccess.Control);
                LvDevice Watcher = S.Open(LeftId, LvDeviceAccess.ReadOnly);
                var Mine = new Changes();
                var Theirs = new Changes();
                Control.OnFeatureChanged += Mine.Handler;
                Watcher.OnFeatureChanged += Theirs.Handler;
                Ok(Control.RegisterFeatureCallback(LvDeviceFtr.DeviceUserID, true, new IntPtr(0x11), new IntPtr(0x22)));
                Ok(Watcher.RegisterFeatureCallback(LvDeviceFtr.DeviceTemperature, true, new IntPtr(0x33), new IntPtr(0x44)));
                Ok(Control.SetString(LvDeviceFtr.DeviceUserID, "First"));
                // Writing the same value a second time raises no event. Exactly one entry is
                // expected, carrying the two pointers given at registration.
                Ok(Control.SetString(LvDeviceFtr.DeviceUserID, "First"));
                Assert.Equal((Control, "DeviceUserID", new IntPtr(0x11), new IntPtr(0x22)), Assert.Single(Mine.Calls));
                // Registering with false removes the callback: a later change adds nothing, and
                // removing it again returns 1282.
                Ok(Control.RegisterFeatureCallback(LvDeviceFtr.DeviceUserID, false, IntPtr.Zero, IntPtr.Zero));
                Ok(Control.SetString(LvDeviceFtr.DeviceUserID, "Second"));
                Assert.Single(Mine.Calls);
                Assert.Equal(1282, Control.RegisterFeatureCallback(LvDeviceFtr.DeviceUserID, false, IntPtr.Zero, IntPtr.Zero));

                // DeviceTemperature moves on every poll: by hand, by the device's thread, by the system's.
                Ok(Watcher.Poll());
                Assert.Equal((Watcher, "DeviceTemperature", new IntPtr(0x33), new IntPtr(0x44)), Assert.Single(Theirs.Calls));
                // One entry is already present, so Wanted=4 waits for three events from the
                // device's own polling thread. Wait returns false after 3000 ms if too few arrive.
                Theirs.Wanted = 4;
                Ok(Watcher.StartPollingThread(5));
                Assert.True(Theirs.Enough.Wait(3000), "the polling thread reported no change");
                Ok(Watcher.StopPollingThread());
                // A second stop on an already stopped thread returns 1288.
                Assert.Equal(1288, Watcher.StopPollingThread());
                // Reset comes before raising Wanted, so the Enough left set by the device thread
                // cannot satisfy the next wait; e.g. with 5 entries, Wanted becomes 8.
                Theirs.Enough.Reset();
                Theirs.Wanted = Theirs.Count + 3;
                // Only the system's thread runs now, so new DeviceTemperature events prove that it
                // polls the open device.
                Ok(S.System.StartPollingThread(5, true));
                Assert.True(Theirs.Enough.Wait(3000), "the system's polling thread did not poll the device");
                Ok(S.System.StopPollingThread());
                // No DeviceUserID event from Control ever reached Watcher's collector.
                Assert.All(Theirs.Calls, C => Assert.Equal("DeviceTemperature", C.Name));
                // After unregistering, a manual poll adds nothing, even though the temperature
                // moves on every poll.
                Ok(Watcher.RegisterFeatureCallback(LvDeviceFtr.DeviceTemperature, false, IntPtr.Zero, IntPtr.Zero));
                int Before = Theirs.Count;
                Ok(Watcher.Poll());
                Assert.Equal(Before, Theirs.Count);

                // Registering a callback on LvReadoutWidth fails with 1284, the same status
                // SetInt64 on it gave in the failure table. With the flag on, that status becomes
                // the exception's HResult.
                LvLibrary.g_bThrowErrorEnabled = true;
                LvException Ex = Assert.Throws<LvException>(
                    () => Control.RegisterFeatureCallback(LvDeviceFtr.LvReadoutWidth, true, IntPtr.Zero, IntPtr.Zero));
                Assert.Equal(1284, Ex.HResult);
            }
        }

        [Fact]
        public void SavedSettingsLoadBackOntoTheCamera()
        {
            using (var S = new Session())
            {
                string First = S.Temp("first.txt");
                string Second = S.Temp("second.txt");
                LvDevice Device = S.Open(LeftId);
                Ok(Device.SetString(LvDeviceFtr.DeviceUserID, "Saved-Id"));
                Ok(Device.SetInt(LvDeviceFtr.Width, 1280));
                // The first file is the reference, saved after setting the user id and a Width of
                // 1280.
                Ok(Device.SaveSettings("Bench", First, (uint)LvSaveFlag.All));
                Assert.Contains("Width=1280", File.ReadAllLines(First));

                // The file's Width=1280 only fits once its later OffsetX=0 is applied.
                Ok(Device.SetString(LvDeviceFtr.DeviceUserID, "Changed"));
                Ok(Device.SetInt(LvDeviceFtr.Width, 128));
                // 128 + 1152 = 1280, so the image sits at its right edge when the load starts.
                Ok(Device.SetInt(LvDeviceFtr.OffsetX, 1152));
                Ok(Device.LoadSettings("Bench", First, (uint)LvSaveFlag.All));
                // The loaded DeviceUserID is checked through the interface lookup.
                Assert.Equal(LeftId, S.FindUser("Saved-Id"));
                Ok(Device.SaveSettings("Bench", Second, (uint)LvSaveFlag.All));
                // Line-by-line equality shows that every saved value, OffsetX included, was
                // restored.
                Assert.Equal(File.ReadAllLines(First), File.ReadAllLines(Second));
            }
        }

        [Fact]
        public void LoadSettingsRejectsAMissingFileAndAnotherModelsFile()
        {
            using (var S = new Session())
            {
                string Saved = S.Temp("left.txt");
                // Named but never created, so it serves as the missing file.
                string Missing = S.Temp("missing.txt");
                LvDevice Left = S.Open(LeftId);
                LvDevice Right = S.Open(RightId);
                // Both the missing file and a file saved by the other camera give 1291. The last
                // error text names the path in the first case and the model text in the second.
                Assert.Equal(1291, Left.LoadSettings("", Missing, 0));
                Assert.Contains(Missing, LvLibrary.GetLastErrorMessage());
                Ok(Left.SetString(LvDeviceFtr.DeviceUserID, "FromLeft"));
                // Saved with RemoteFtr only and holding FromLeft. Left then moves on to LeftAgain,
                // so no camera holds FromLeft.
                Ok(Left.SaveSettings("", Saved, (uint)LvSaveFlag.RemoteFtr));
                Ok(Left.SetString(LvDeviceFtr.DeviceUserID, "LeftAgain"));
                Assert.Equal(1291, Right.LoadSettings("", Saved, 0));
                Assert.Contains("SC-C1280", LvLibrary.GetLastErrorMessage());
                // The rejected load applied nothing: no camera has user id FromLeft, and the
                // lookup fails with 1282.
                Assert.Equal("status 1282", S.FindUser("FromLeft"));

                // IgnoreModel applies the lines; the colour PixelFormat fails on the mono camera.
                Assert.Equal(1285, Right.LoadSettings("", Saved, (uint)LvSaveFlag.IgnoreModel));
                Assert.Contains("line", LvLibrary.GetLastErrorMessage());
                Assert.Equal(RightId, S.FindUser("FromLeft"));
            }
        }

        [Fact]
        public unsafe void UniLutRoundTripsInByteUInt16AndPointerForms()
        {
            using (var S = new Session())
            {
                LvDevice Device = S.Open(LeftId);
                byte[] Bytes = Enumerable.Range(0, 256).Select(i => (byte)(255 - i)).ToArray();
                byte[] BytesBack = new byte[256];
                // Byte tables have 256 entries. Calls with and without the trailing 1 see the same
                // tables: Red written with it reads back without it, and Luminance the other way
                // round.
                Ok(Device.UniSetLut(LvLUTSelector.Luminance, Bytes, 256));
                Ok(Device.UniSetLut(LvLUTSelector.Red, Bytes.Reverse().ToArray(), 256, 1));
                Ok(Device.UniGetLut(LvLUTSelector.Red, BytesBack, 256));
                Assert.Equal(Bytes.Reverse(), BytesBack);
                Ok(Device.UniGetLut(LvLUTSelector.Luminance, BytesBack, 256, 1));
                Assert.Equal(Bytes, BytesBack);

                // 16-bit tables come in 1024 and 4096 entries; Long holds i * 16 + 3, e.g. 3, 19,
                // 35.
                ushort[] Words = Enumerable.Range(0, 1024).Select(i => (ushort)(1023 - i)).ToArray();
                ushort[] Long = Enumerable.Range(0, 4096).Select(i => (ushort)(i * 16 + 3)).ToArray();
                ushort[] Back = new ushort[4096];
                Ok(Device.UniSetLut(LvLUTSelector.Green, Words, 1024));
                Ok(Device.UniSetLut(LvLUTSelector.Blue, Long, 4096, 1));
                Ok(Device.UniGetLut(LvLUTSelector.Green, Back, 1024, 1));
                // Only the first 1024 entries of Back are compared, because Green holds 1024.
                Assert.Equal(Words, Back.Take(1024));
                Ok(Device.UniGetLut(LvLUTSelector.Blue, Back, 4096));
                Assert.Equal(Long, Back);

                // The pointer forms count bytes and see the same tables as the arrays.
                ushort[] Raw = new ushort[4096];
                fixed (ushort* pRaw = Raw)
                {
                    // Pointer sizes count bytes: 8192 bytes is 4096 entries and 2048 is 1024.
                    Ok(Device.UniGetLut(LvLUTSelector.Blue, (IntPtr)pRaw, 8192, 1));
                    Assert.Equal(Long, Raw);
                    Raw[0] = 9;
                    Ok(Device.UniSetLut(LvLUTSelector.Luminance, (IntPtr)pRaw, 8192));
                    // Red is set from Raw before Raw is overwritten with Green, so Red receives
                    // Long's first 1024 values with the 9 at index 0.
                    Ok(Device.UniSetLut(LvLUTSelector.Red, (IntPtr)pRaw, 2048, 1));
                    Ok(Device.UniGetLut(LvLUTSelector.Green, (IntPtr)pRaw, 2048));
                    Assert.Equal(Words, Raw.Take(1024));
                }
                // Long is changed to match Raw so it can serve as the expected Luminance table.
                Long[0] = 9;
                Ok(Device.UniGetLut(LvLUTSelector.Luminance, Back, 4096));
                Assert.Equal(Long, Back);
                Ok(Device.UniGetLut(LvLUTSelector.Red, Back, 1024));
                Assert.Equal(Long.Take(1024), Back.Take(1024));
            }
        }

        [Fact]
        public void UniSetLutArrayFormsRejectAWrongSizeWithALogLineAndResetOnNull()
        {
            using (var S = new Session("log.txt"))
            {
                // Reads back the path the session gave the log, inside the temp folder.
                string LogFile = Environment.GetEnvironmentVariable("SV_LOG_FILE");
                LvDevice Device = S.Open(LeftId);
                byte[] Bytes = Enumerable.Range(0, 256).Select(i => (byte)(255 - i)).ToArray();
                byte[] Back = new byte[256];
                Ok(Device.UniSetLut(LvLUTSelector.Luminance, Bytes, 256));
                // A 128-entry byte table and a 2048-entry 16-bit table are refused with 1280. Each
                // refusal logs one LVSTATUS_PARAMETER_INVALID line, and the table set before stays
                // in place.
                Assert.Equal(1280, Device.UniSetLut(LvLUTSelector.Luminance, new byte[128], 128));
                Assert.Equal(1280, Device.UniSetLut(LvLUTSelector.Luminance, new ushort[2048], 2048, 1));
                Ok(Device.UniGetLut(LvLUTSelector.Luminance, Back, 256));
                Assert.Equal(Bytes, Back);
                string[] Logged = File.ReadAllLines(LogFile);
                Assert.Equal(2, Logged.Count(l => l.Contains("LVSTATUS_PARAMETER_INVALID")));
                Assert.Contains(Logged, l => l.Contains("Size=128"));

                // A null table resets the selector to identity.
                Ok(Device.UniSetLut(LvLUTSelector.Luminance, (byte[])null, 256));
                Ok(Device.UniGetLut(LvLUTSelector.Luminance, Back, 256));
                Assert.Equal(Enumerable.Range(0, 256).Select(i => (byte)i), Back);

                LvLibrary.g_bThrowErrorEnabled = true;
                // With the flag on, the refusals still log, raising the count from 2 to 4.
                Assert.Equal(1280, Assert.Throws<LvException>(() => Device.UniSetLut(LvLUTSelector.Red, new ushort[9], 9)).HResult);
                LvException Ex = Assert.Throws<LvException>(() => Device.UniSetLut(LvLUTSelector.Red, new byte[255], 255));
                Assert.Equal(1280, Ex.HResult);
                Assert.Equal(4, File.ReadAllLines(LogFile).Count(l => l.Contains("LVSTATUS_PARAMETER_INVALID")));
            }
        }

        [Fact]
        public void FirmwareLoadsOnlyAnExistingFileThatFitsThePattern()
        {
            using (var S = new Session())
            {
                // The folder is a Temp path, so Dispose removes it together with the two files
                // written into it.
                string Folder = Directory.CreateDirectory(S.Temp("fw")).FullName;
                LvDevice Device = S.Open(LeftId);
                LvDevice Mono = S.Open(RightId, LvDeviceAccess.ReadOnly);
                string Pattern = null;
                Ok(Device.FwGetFilePattern(0, ref Pattern));
                Assert.Equal("SC-C1280_*.fwb", Pattern);
                var Version = new Changes();
                Device.OnFeatureChanged += Version.Handler;
                Ok(Device.RegisterFeatureCallback(LvDeviceFtr.DeviceFirmwareVersion, true, IntPtr.Zero, IntPtr.Zero));
                string Good = Path.Combine(Folder, "SC-C1280_2.5.1.fwb");
                string Other = Path.Combine(Folder, "VVW-M640_2.5.1.fwb");
                File.WriteAllBytes(Good, new byte[] { 1, 2, 3 });
                File.WriteAllBytes(Other, new byte[] { 1, 2, 3 });
                // A name that fits the pattern but does not exist gives 1291, and an existing file
                // with another prefix gives 1280. The ReadOnly camera gives 1283, as its other
                // refused writes do. None of these changes the firmware version.
                Assert.Equal(1291, Device.FwLoad(0, Path.Combine(Folder, "SC-C1280_9.fwb")));
                Assert.Equal(1280, Device.FwLoad(0, Other));
                Assert.Equal(1283, Mono.FwLoad(0, Other));
                Assert.Equal(0, Version.Count);

                // Loading changes DeviceFirmwareVersion; the same file again changes nothing.
                Ok(Device.FwLoad(0, Good));
                // The repeat load leaves DeviceFirmwareVersion unchanged, so exactly one event is
                // recorded.
                Ok(Device.FwLoad(0, Good));
                Assert.Equal("DeviceFirmwareVersion", Assert.Single(Version.Calls).Name);

                LvLibrary.g_bThrowErrorEnabled = true;
                LvException Ex = Assert.Throws<LvException>(() => Device.FwLoad(0, Other));
                Assert.Equal(1280, Ex.HResult);
                // The exception message includes the pattern that the rejected file failed to fit.
                Assert.Contains("SC-C1280_*.fwb", Ex.Message);
            }
        }
    }
}
