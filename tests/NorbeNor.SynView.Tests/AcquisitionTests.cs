/*
 * Acquisition tests run against the camera opened through SimInterface and check both native
 * statuses and the frames it produces. Each test builds a Camera, which opens the library, system,
 * interface and device with a 64 x 32 frame and closes them all on Dispose; OpenStream adds
 * buffers and the NewBuffer event. Frames are taken through Grab or callbacks and compared byte
 * for byte with Expected, a pattern built from pixel position and frame id, through AssertFrame
 * and Pixels. The constants are the non-zero statuses expected from calls made in the wrong state,
 * with bad arguments, or on formats a call cannot handle.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using NorbeNor.SynView;
using Xunit;

namespace NorbeNor.SynView.Tests
{
    public class AcquisitionTests
    {
        /// <summary>
        /// Non-zero native statuses compared with what calls return; success is 0.
        /// </summary>
        const int InvalidParameter = 1280, NotImplemented = 1284, NotAvailable = 1285, WrongType = 1286;
        const int WrongState = 1288, TimedOut = 1289, Aborted = 1290;

        // The library, system, interface and colour camera with a small, fast frame; Dispose closes
        // the camera (its stream, buffers and events with it), then the library.
        sealed class Camera : IDisposable
        {
            /// <summary>
            /// Public fields so tests can pass them by ref to Open and Close calls; Dispose closes
            /// whichever of the device, interface and system are still non-null.
            /// </summary>
            public LvSystem System;
            public LvInterface Interface;
            public LvDevice Device;
            public LvStream Stream;
            public LvEvent Event;
            /// <summary>
            /// Unmanaged blocks from Alloc and file names from TempFile, both released in Dispose
            /// after the library is closed.
            /// </summary>
            readonly List<IntPtr> Blocks = new List<IntPtr>();
            readonly List<string> Files = new List<string>();

            public Camera(LvPixelFormat Format = LvPixelFormat.BGR8)
            {
                Ok(LvLibrary.OpenLibrary());
                // If any setup step fails, Dispose closes what did open, including the library,
                // before the assertion exception is rethrown.
                try
                {
                    Ok(LvSystem.Open("", ref System));
                    Ok(System.OpenInterface("SimInterface", ref Interface));
                    // The device is opened by its fixed id, without updating the interface or
                    // device lists first.
                    Ok(Interface.OpenDevice("SIM-DEV-0001", ref Device));
                    // 64 x 32 keeps frames small: 6144 bytes in BGR8 and 2048 in Mono8.
                    Ok(Device.SetInt(LvDeviceFtr.Width, 64));
                    Ok(Device.SetInt(LvDeviceFtr.Height, 32));
                    Ok(Device.SetEnum(LvDeviceFtr.PixelFormat, (uint)Format));
                    Ok(Device.SetFloat(LvDeviceFtr.ExposureTime, 2000));
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            // The stream (unless open), Count library-memory buffers with user pointers 0x10,
            // 0x20, ... (queued unless told) and the stream's NewBuffer event.
            public LvBuffer[] OpenStream(int Count, bool Queue = true)
            {
                // A test may open the stream itself first; then only buffers and the event are
                // added.
                if (Stream == null)
                {
                    Ok(Device.OpenStream("", ref Stream));
                }
                var Buffers = new LvBuffer[Count];
                for (int k = 0; k < Count; k++)
                {
                    // User pointers (k + 1) * 0x10 give 0x10, 0x20, and so on, so callback tests
                    // can tell buffers apart by E.pUserPointer.
                    Ok(Stream.OpenBuffer(IntPtr.Zero, 0, new IntPtr((k + 1) * 0x10), 0, ref Buffers[k]));
                    // Ok(0) keeps one call shape when queuing is off; those buffers stay unqueued
                    // until a test queues them or flushes AllToInput.
                    Ok(Queue ? Buffers[k].Queue() : 0);
                }
                Ok(Stream.OpenEvent(LvEventType.NewBuffer, ref Event));
                return Buffers;
            }

            // Caller memory, freed once the library is closed.
            public IntPtr Alloc(int Size)
            {
                // Freed only in Dispose, after CloseLibrary, so memory handed to buffers or
                // PutData outlives everything that uses it.
                Blocks.Add(Marshal.AllocHGlobal(Size));
                return Blocks[Blocks.Count - 1];
            }

            // A unique temp file name, deleted at the end.
            public string TempFile(string Extension)
            {
                // A GUID without dashes makes each name unique across calls and test runs.
                Files.Add(Path.Combine(Path.GetTempPath(), "acq-" + Guid.NewGuid().ToString("N") + Extension));
                return Files[Files.Count - 1];
            }

            public void Dispose()
            {
                // Throwing is turned off first, so a test that left it on cannot make the cleanup
                // calls throw; their statuses are ignored.
                LvLibrary.g_bThrowErrorEnabled = false;
                try
                {
                    // Closed from device up to system, each only if it was opened, so a
                    // constructor that failed part-way still cleans up.
                    if (Device != null)
                    {
                        Interface.CloseDevice(ref Device);
                    }
                    if (Interface != null)
                    {
                        System.CloseInterface(ref Interface);
                    }
                    if (System != null)
                    {
                        LvSystem.Close(ref System);
                    }
                }
                finally
                {
                    // In finally, so the library is closed and memory and files are freed even if
                    // a close call throws.
                    LvLibrary.CloseLibrary();
                    Blocks.ForEach(Marshal.FreeHGlobal);
                    Files.ForEach(File.Delete);
                }
            }
        }

        static void Ok(int Status)
        {
            // The actual status appears in the assertion message when a call does not return 0.
            Assert.Equal(0, Status);
        }

        static LvBuffer Grab(LvEvent Event)
        {
            LvBuffer Buffer = null;
            // Waits at most 2000 ms; a timeout fails the test through Ok instead of returning
            // null.
            Ok(Event.WaitAndGetNewBuffer(ref Buffer, 2000));
            return Buffer;
        }

        // The camera's frame: v = (x + y + FrameId) & 0xFF; Mono8 v, BGR8 v/2, v, v*3/4.
        static byte[] Expected(int Width, int Height, LvPixelFormat Format, uint FrameId)
        {
            var Bytes = new List<byte>();
            for (int i = 0; i < Width * Height; i++)
            {
                // For pixel i, x = i % Width and y = i / Width. For example, with Width 64, i = 65
                // and frame 1, x and y are both 1 and v = 3. & 0xFF wraps v past 255.
                uint v = (uint)(i % Width + i / Width + FrameId) & 0xFF;
                // BGR8 adds three bytes with integer division, so v = 3 gives 1, 3, 2; Mono8 adds
                // v alone.
                Bytes.AddRange(Format == LvPixelFormat.BGR8 ? new[] { (byte)(v / 2), (byte)v, (byte)(v * 3 / 4) } : new[] { (byte)v });
            }
            return Bytes.ToArray();
        }

        // The pixel bytes (frames and loaded files have unpadded lines).
        static byte[] Pixels(LvipImage Image)
        {
            // LinePitch * Height matches Expected's length only because lines are unpadded. For
            // example, 64 x 3 = 192 bytes a line and 6144 in all for 64 x 32 BGR8.
            var Bytes = new byte[Image.LinePitch * Image.Height];
            Marshal.Copy(Image.Data, Bytes, 0, Bytes.Length);
            return Bytes;
        }

        // Checks the buffer's frame through GetLvipImage; returns where its pixels are.
        static IntPtr AssertFrame(LvBuffer Buffer, uint Width, uint Height, LvPixelFormat Format, uint FrameId)
        {
            var Image = new LvipImage();
            try
            {
                // For a buffer with caller memory, the image's Data points into that memory, as
                // the first test checks.
                Ok(Buffer.GetLvipImage(ref Image));
                Assert.Equal(new[] { Width, Height }, new[] { Image.Width, Image.Height });
                Assert.Equal(Format, Image.PixelFormat);
                Assert.Equal(Expected((int)Width, (int)Height, Format, FrameId), Pixels(Image));
                // Only the address is returned, for comparison with caller memory; it is not read
                // after the image is disposed in finally.
                return Image.Data;
            }
            finally
            {
                Image.Dispose();
            }
        }

        [Fact]
        public void StreamFillsLibraryAndCallerBuffersWithTheCameraFrameUpToTheImageCount()
        {
            using (var Cam = new Camera())
            {
                // A 64 x 32 BGR8 frame (6144 bytes), then a process buffer.
                IntPtr Memory = Cam.Alloc(2 * 6144);
                LvBuffer Library = null, Caller = null, Small = null, None = null;
                Ok(Cam.Device.OpenStream("", ref Cam.Stream));
                Ok(Cam.Stream.OpenBuffer(IntPtr.Zero, 0, new IntPtr(0x11), 0, ref Library));
                // One byte short of the 6144-byte frame is refused with InvalidParameter, and the
                // ref stays null.
                Assert.Equal(InvalidParameter, Cam.Stream.OpenBuffer(Memory, 6143, new IntPtr(0x33), 0, ref Small));
                Assert.Null(Small);
                Ok(Cam.Stream.OpenBuffer(Memory, 6144, new IntPtr(0x22), 0, ref Caller));
                Assert.Equal(new IntPtr(0x22), Caller.GetUserPtr());
                Assert.Same(Cam.Stream, Caller.GetParentStream());
                Ok(Caller.AttachProcessBuffer(Memory + 6144, 6144));
                // Queue order sets fill order: Library before Caller.
                Ok(Library.Queue());
                Ok(Caller.Queue());
                Ok(Cam.Stream.OpenEvent(LvEventType.NewBuffer, ref Cam.Event));

                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 3));
                // Two buffers carry three frames. Frame 3 goes to Library because the loop
                // re-queued it after frame 1, ahead of Caller.
                var Order = new[] { Library, Caller, Library };
                for (uint Id = 1; Id <= 3; Id++)
                {
                    LvBuffer Buffer = Grab(Cam.Event);
                    Assert.Same(Order[Id - 1], Buffer);
                    IntPtr Data = AssertFrame(Buffer, 64, 32, LvPixelFormat.BGR8, Id);
                    // Only Caller's pixels must lie at the start of the allocated block.
                    Assert.True(Buffer != Caller || Data == Memory);
                    Ok(Buffer.Queue());
                }
                // Three images were asked for: a fourth never comes.
                Assert.Equal(TimedOut, Cam.Event.WaitAndGetNewBuffer(ref None, 200));
                Ok(Cam.Stream.Stop());

                Ok(Cam.Stream.CloseEvent(ref Cam.Event));
                // Closing sets the ref to null; Library and the event are left for Dispose and
                // CloseEvent.
                Ok(Cam.Stream.CloseBuffer(ref Caller));
                Assert.Null(Caller);
            }
        }

        [Fact]
        public void FlushQueueMovesOrDropsBuffersAsEachOperationSays()
        {
            using (var Cam = new Camera(LvPixelFormat.Mono8))
            {
                // Two Mono8 buffers, A and B in opening order, neither queued.
                var Buffers = Cam.OpenStream(2, Queue: false);
                LvBuffer A = Buffers[0], B = Buffers[1], Got = null;

                // Nothing queued: the running stream fills nothing until AllToInput queues both.
                Ok(Cam.Stream.Start());
                Assert.Equal(TimedOut, Cam.Event.WaitAndGetNewBuffer(ref Got, 100));
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.AllToInput));
                Assert.Same(A, Grab(Cam.Event));
                Assert.Same(B, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());

                // Stopped: input handed out as it is; UnqueuedToInput leaves the output alone.
                Ok(A.Queue());
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.InputToOutput));
                // B was handed out earlier and never queued again. It goes to the input queue
                // here, and the next InputToOutput moves it to the output side.
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.UnqueuedToInput));
                Assert.Same(A, Grab(Cam.Event));
                // OutputDiscard drops B, waiting to be handed out, and keeps A, queued.
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.InputToOutput));
                Ok(A.Queue());
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.OutputDiscard));
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.InputToOutput));
                Assert.Same(A, Grab(Cam.Event));
                // A wait of 0 returns TimedOut at once, which shows that OutputDiscard really
                // dropped B.
                Assert.Equal(TimedOut, Cam.Event.WaitAndGetNewBuffer(ref Got, 0));

                // AllDiscard empties the input queue: nothing is filled until a buffer is queued.
                Ok(A.Queue());
                Ok(B.Queue());
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.AllDiscard));
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default));
                Assert.Equal(TimedOut, Cam.Event.WaitAndGetNewBuffer(ref Got, 100));
                Ok(B.Queue());
                Assert.Same(B, Grab(Cam.Event));
                // Frame id 3: the first run's frames were 1 and 2, and moving buffers with
                // InputToOutput made no frame, so ids go on across Stop and Start.
                AssertFrame(B, 64, 32, LvPixelFormat.Mono8, 3);
                Ok(Cam.Stream.Stop());
            }
        }

        [Fact]
        public void DeviceAcquisitionArmsStartsStopsAndAbortsTheStream()
        {
            using (var Cam = new Camera(LvPixelFormat.Mono8))
            {
                LvBuffer Got = null;
                // With no stream open, AcquisitionStart gives WrongState. With a stream but no
                // buffers or event yet, AcquisitionArm does too.
                Assert.Equal(WrongState, Cam.Device.AcquisitionStart());
                Ok(Cam.Device.OpenStream("", ref Cam.Stream));
                Assert.Equal(WrongState, Cam.Device.AcquisitionArm());
                // The stream is already open, so this only adds two queued buffers and the event.
                Cam.OpenStream(2);

                // Armed, the size is locked; MultiFrame delivers AcquisitionFrameCount frames.
                Ok(Cam.Device.SetEnum(LvDeviceFtr.AcquisitionMode, (uint)LvAcquisitionMode.MultiFrame));
                Ok(Cam.Device.SetInt(LvDeviceFtr.AcquisitionFrameCount, 2));
                Ok(Cam.Device.AcquisitionArm());
                Assert.Equal(WrongState, Cam.Device.SetInt(LvDeviceFtr.Width, 96));
                Ok(Cam.Device.AcquisitionStart(0));
                AssertFrame(Grab(Cam.Event), 64, 32, LvPixelFormat.Mono8, 1);
                AssertFrame(Grab(Cam.Event), 64, 32, LvPixelFormat.Mono8, 2);
                // AcquisitionFrameCount 2 ends delivery after the second frame, so this wait times
                // out.
                Assert.Equal(TimedOut, Cam.Event.WaitAndGetNewBuffer(ref Got, 150));
                Ok(Cam.Device.AcquisitionStop());
                // After AcquisitionStop the width is no longer locked.
                Ok(Cam.Device.SetInt(LvDeviceFtr.Width, 96));

                // Abort stops a Continuous acquisition and drops its output.
                Ok(Cam.Device.SetEnum(LvDeviceFtr.AcquisitionMode, (uint)LvAcquisitionMode.Continuous));
                // Both buffers were handed out and not queued again; AllToInput queues them for
                // the continuous run.
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.AllToInput));
                Ok(Cam.Device.AcquisitionStart());
                // 96 wide now, and frame id 3 follows the two MultiFrame frames.
                AssertFrame(Grab(Cam.Event), 96, 32, LvPixelFormat.Mono8, 3);
                Ok(Cam.Device.AcquisitionAbort());
                Assert.Equal(TimedOut, Cam.Event.WaitAndGetNewBuffer(ref Got, 50));
                // Abort has already stopped the stream, so Stop gives WrongState.
                Assert.Equal(WrongState, Cam.Stream.Stop());
            }
        }

        [Fact]
        public void NewBufferCallbackGetsTheOpenedBufferItsUserPointerAndParamAndRequeuedBuffersRefill()
        {
            // Counts five deliveries. Once it is set, later callbacks are ignored, since frames
            // keep coming until Stop.
            using (var Done = new CountdownEvent(5))
            using (var Cam = new Camera(LvPixelFormat.Mono8))
            {
                var Buffers = Cam.OpenStream(2);
                var Calls = new List<Tuple<object, LvBuffer, IntPtr, IntPtr, int>>();
                Cam.Event.OnEventNewBuffer += (Sender, E) =>
                {
                    if (!Done.IsSet)
                    {
                        // Queued again at once, so two buffers carry every frame.
                        Calls.Add(Tuple.Create(Sender, E.Buffer, E.pUserPointer, E.pUserParam, E.Buffer?.Queue() ?? -1));
                        Done.Signal();
                    }
                };
                // 0x5A5A comes back in every callback as E.pUserParam.
                Ok(Cam.Event.SetCallbackNewBuffer(true, new IntPtr(0x5A5A)));
                Ok(Cam.Event.StartThread());
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default));
                bool Delivered = Done.Wait(3000);
                // CallbackMustExit is false while the thread runs and true after StopThread.
                Assert.False(Cam.Event.CallbackMustExit());
                Ok(Cam.Event.StopThread());
                Assert.True(Cam.Event.CallbackMustExit());
                Ok(Cam.Stream.Stop());

                Assert.True(Delivered);
                for (int k = 0; k < 5; k++)
                {
                    Assert.Same(Cam.Event, Calls[k].Item1);
                    // The two buffers alternate: calls 0, 2 and 4 get the first (user pointer
                    // 0x10), and calls 1 and 3 get the second (0x20).
                    Assert.Same(Buffers[k % 2], Calls[k].Item2);
                    Assert.Equal(new IntPtr((k % 2 + 1) * 0x10), Calls[k].Item3);
                    Assert.Equal(new IntPtr(0x5A5A), Calls[k].Item4);
                    // Each re-queue made inside the callback returned 0.
                    Assert.Equal(0, Calls[k].Item5);
                }
                Ok(Cam.Stream.CloseEvent(ref Cam.Event));
                Assert.Null(Cam.Event);
            }
        }

        [Fact]
        public void CallbackMapsEachBufferToItsObjectBeyondEightBuffersAndInAReusedSlot()
        {
            using (var Done = new CountdownEvent(9))
            using (var Cam = new Camera(LvPixelFormat.Mono8))
            {
                // Nine buffers outgrow the stream's eight slots; the first slot is then reused.
                var Buffers = Cam.OpenStream(9, Queue: false);
                // Closing buffer 0 frees its slot, and the reopened buffer, with user pointer
                // 0x999, is opened after the other eight.
                Ok(Cam.Stream.CloseBuffer(ref Buffers[0]));
                Ok(Cam.Stream.OpenBuffer(IntPtr.Zero, 0, new IntPtr(0x999), 0, ref Buffers[0]));
                var Calls = new List<Tuple<LvBuffer, IntPtr>>();
                Cam.Event.OnEventNewBuffer += (Sender, E) =>
                {
                    if (!Done.IsSet)
                    {
                        Calls.Add(Tuple.Create(E.Buffer, E.pUserPointer));
                        Done.Signal();
                    }
                };
                Ok(Cam.Event.SetCallbackNewBuffer(true, IntPtr.Zero));
                Ok(Cam.Event.StartThread());
                // Queued in the order they were opened: the reopened one last.
                Ok(Cam.Stream.FlushQueue(LvQueueOperation.AllToInput));
                // Nine images, one per buffer, so none has to be queued again.
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 9));
                bool Delivered = Done.Wait(3000);
                Ok(Cam.Event.StopThread());
                Ok(Cam.Stream.Stop());

                Assert.True(Delivered);
                for (int k = 0; k < 9; k++)
                {
                    // Call k gets buffer (k + 1) % 9: call 0 gets buffer 1 with 0x20, and call 8
                    // gets the reopened buffer 0 with 0x999.
                    int Index = (k + 1) % 9;
                    Assert.Same(Buffers[Index], Calls[k].Item1);
                    Assert.Equal(new IntPtr(Index == 0 ? 0x999 : (Index + 1) * 0x10), Calls[k].Item2);
                }
            }
        }

        [Fact]
        public void DataEventsDeliverPutDataBytesWithTheParamAndFlushDropsWhatIsQueued()
        {
            // Callbacks run on the event threads; the collection hands their results to the test
            // thread, which waits with a timeout.
            using (var Received = new BlockingCollection<Tuple<object, byte[], ulong, IntPtr>>())
            using (var Cam = new Camera())
            {
                var Events = new LvEvent[2];
                Tuple<object, byte[], ulong, IntPtr> Got;
                LvEventHandler Handler = (Sender, E) =>
                {
                    // The bytes are copied out during the callback, so the tuple does not depend
                    // on E.pBuffer afterwards.
                    var Bytes = new byte[E.Size];
                    Marshal.Copy(E.pBuffer, Bytes, 0, Bytes.Length);
                    Received.Add(Tuple.Create(Sender, Bytes, E.Size, E.pUserParam));
                };
                Action<LvEvent, byte[]> Put = (Event, Bytes) =>
                {
                    // The data block comes from Alloc and is freed only in Dispose.
                    IntPtr Data = Cam.Alloc(Bytes.Length);
                    Marshal.Copy(Bytes, 0, Data, Bytes.Length);
                    Ok(Event.PutData(Data, (ulong)Bytes.Length));
                };
                // One event on the system and one on the device; the loop runs the same checks on
                // each.
                Ok(Cam.System.OpenEvent(LvEventType.Error, ref Events[0]));
                Ok(Cam.Device.OpenEvent(LvEventType.FeatureDevEvent, ref Events[1]));
                for (int k = 0; k < 2; k++)
                {
                    // Put before the thread delivers, then flushed: never seen.
                    Events[k].OnEvent += Handler;
                    Put(Events[k], new byte[] { 9, 9, 9, 9 });
                    Ok(Events[k].Flush());
                    // The param 0x50 + k tells which event's callback delivered the data.
                    Ok(Events[k].SetCallback(true, new IntPtr(0x50 + k)));
                    Ok(Events[k].StartThread());
                    Put(Events[k], new byte[] { 1, 2, (byte)k });
                    // Had Flush kept the 9, 9, 9, 9 put earlier, it would arrive first and fail
                    // the byte check below.
                    Assert.True(Received.TryTake(out Got, 3000));
                    Assert.Same(Events[k], Got.Item1);
                    Assert.Equal(new byte[] { 1, 2, (byte)k }, Got.Item2);
                    Assert.Equal(3ul, Got.Item3);
                    Assert.Equal(new IntPtr(0x50 + k), Got.Item4);
                    Ok(Events[k].StopThread());
                }
                Ok(Cam.System.CloseEvent(ref Events[0]));
                Ok(Cam.Device.CloseEvent(ref Events[1]));
            }
        }

        [Fact]
        public void FrameSavesAsBmpJpgAndTifThatLoadBackWithItsSizeAndFormat()
        {
            using (var Cam = new Camera())
            {
                string Bmp = Cam.TempFile(".bmp"), Jpg = Cam.TempFile(".jpg"), Tif = Cam.TempFile(".tif");
                LvBuffer Buffer = Cam.OpenStream(1)[0];
                // One image into the single queued buffer.
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 1));
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());
                Ok(Buffer.SaveImageToBmpFile(Bmp));
                Ok(Buffer.SaveImageToJpgFile(Jpg, 90));
                Ok(Buffer.SaveImageToTifFile(Tif));

                // BMP and TIF keep the very pixels; JPEG is lossy.
                var Loads = new Func<LvipImage, int>[]
                {
                    I => I.LoadFromBmp(Bmp, LvipOption.None),
                    I => I.LoadFromTiff(Tif, LvipOption.None),
                    I => I.LoadFromJpeg(Jpg, LvipOption.None),
                };
                for (int k = 0; k < 3; k++)
                {
                    using (var Image = new LvipImage())
                    {
                        Ok(Loads[k](Image));
                        Assert.Equal(new[] { 64u, 32u }, new[] { Image.Width, Image.Height });
                        Assert.Equal(LvPixelFormat.BGR8, Image.PixelFormat);
                        // k = 2 is the JPEG, so only its size and format are checked.
                        Assert.True(k == 2 || Expected(64, 32, LvPixelFormat.BGR8, 1).SequenceEqual(Pixels(Image)));
                    }
                }
            }
        }

        [Fact]
        public void WhiteBalanceNeedsAColourFrameAndChunkDataParsesOnlyWithChunkModeActive()
        {
            using (var Cam = new Camera())
            {
                var Changed = new List<string>();
                // Records feature names; RegisterFeatureCallback enables notification for
                // LvUniBalanceRatio.
                Cam.Device.OnFeatureChanged += (Sender, E) => Changed.Add(E.Name);
                Ok(Cam.Device.RegisterFeatureCallback(LvDeviceFtr.LvUniBalanceRatio, true, IntPtr.Zero, IntPtr.Zero));
                // Set before the stream starts, because chunk mode is locked while it runs, as the
                // size test shows.
                Ok(Cam.Device.SetBool(LvDeviceFtr.ChunkModeActive, true));
                LvBuffer Buffer = Cam.OpenStream(1)[0];
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 1));
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());

                // The pattern's red is 3/4 of its green: the balance ratios change.
                Ok(Buffer.UniCalculateWhiteBalance());
                // Exactly one change, for the balance ratio.
                Assert.Equal(new[] { "LvUniBalanceRatio" }, Changed);
                Assert.False(Cam.Device.IsAvailable(LvDeviceFtr.ChunkWidth));
                Ok(Buffer.ParseChunkData());
                // ChunkWidth becomes available only after the frame's chunk data is parsed.
                Assert.True(Cam.Device.IsAvailable(LvDeviceFtr.ChunkWidth));

                // A Mono frame without chunk data.
                Ok(Cam.Device.SetBool(LvDeviceFtr.ChunkModeActive, false));
                Ok(Cam.Device.SetEnumStr(LvDeviceFtr.PixelFormat, "Mono8"));
                Ok(Buffer.Queue());
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 1));
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());
                // A Mono8 frame gives WrongType for white balance, and parsing a frame without
                // chunk data gives NotAvailable.
                Assert.Equal(WrongType, Buffer.UniCalculateWhiteBalance());
                Assert.Equal(NotAvailable, Buffer.ParseChunkData(true));
            }
        }

        [Fact]
        public void RendererDisplaysOnlyWithAWindowAndAFormatItCanShow()
        {
            using (var Cam = new Camera())
            {
                LvBuffer Buffer = Cam.OpenStream(1)[0];
                LvRenderer Renderer = null;
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 1));
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());
                Ok(Cam.Stream.OpenRenderer(ref Renderer));

                // Without a window, both calls give WrongState; passing IgnoreInvalidWinHandle
                // makes CanDisplayImage return 0.
                Assert.Equal(WrongState, Renderer.CanDisplayImage(Buffer));
                Assert.Equal(WrongState, Renderer.DisplayImage(Buffer));
                Ok(Renderer.CanDisplayImage(Buffer, (uint)LvRenderFlags.IgnoreInvalidWinHandle));
                // Repaint also gives WrongState before a window is set.
                Assert.Equal(WrongState, Renderer.Repaint());
                Ok(Renderer.SetWindow(new IntPtr(0x4242)));
                Ok(Renderer.CanDisplayImage(Buffer));
                Ok(Renderer.DisplayImage(Buffer));
                Ok(Renderer.Repaint());

                Ok(Cam.Device.SetEnumStr(LvDeviceFtr.PixelFormat, "Mono16"));
                Ok(Buffer.Queue());
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 1));
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());
                // Mono16 frames give NotImplemented from both calls, even with a window set.
                Assert.Equal(NotImplemented, Renderer.CanDisplayImage(Buffer, 0));
                Assert.Equal(NotImplemented, Renderer.DisplayImage(Buffer, 0));

                Ok(Cam.Stream.CloseRenderer(ref Renderer));
                Assert.Null(Renderer);
            }
        }

        [Fact]
        public void SizeIsLockedWhileTheStreamRunsAndAFrameThatOutgrowsCallerMemoryHasNoImage()
        {
            using (var Cam = new Camera())
            {
                // 64 x 32 BGR8 = 6144 bytes; at 128 x 32 the frame no longer fits.
                IntPtr Memory = Cam.Alloc(6144);
                LvBuffer Buffer = null;
                var Image = new LvipImage();
                Ok(Cam.Device.OpenStream("", ref Cam.Stream));
                Ok(Cam.Stream.OpenBuffer(Memory, 6144, IntPtr.Zero, 0, ref Buffer));
                // A process buffer of size 0 is refused.
                Assert.Equal(InvalidParameter, Buffer.AttachProcessBuffer(Memory, 0));
                Ok(Buffer.Queue());
                Ok(Cam.Stream.OpenEvent(LvEventType.NewBuffer, ref Cam.Event));
                // An image count of 0 is refused, while Start() with no count keeps the stream
                // running until Stop.
                Assert.Equal(InvalidParameter, Cam.Stream.Start(LvStreamStartFlags.Default, 0));

                Ok(Cam.Stream.Start());
                // A running stream refuses a second Start, and refuses changes to width, pixel
                // format and chunk mode.
                Assert.Equal(WrongState, Cam.Stream.Start());
                Assert.Equal(WrongState, Cam.Device.SetInt(LvDeviceFtr.Width, 128));
                Assert.Equal(WrongState, Cam.Device.SetEnumStr(LvDeviceFtr.PixelFormat, "Mono8"));
                Assert.Equal(WrongState, Cam.Device.SetBool(LvDeviceFtr.ChunkModeActive, true));
                // With throwing on, the same refusal comes as an LvException that holds the status
                // in HResult and the last error text in its message. The flag is reset in finally
                // so later calls return statuses again.
                LvLibrary.g_bThrowErrorEnabled = true;
                try
                {
                    var X = Assert.Throws<LvException>(() => Cam.Device.SetInt(LvDeviceFtr.Width, 128));
                    Assert.Equal(WrongState, X.HResult);
                    Assert.StartsWith("LvSetInt", LvLibrary.GetLastErrorMessage());
                    Assert.Contains(LvLibrary.GetLastErrorMessage(), X.Message);
                }
                finally
                {
                    LvLibrary.g_bThrowErrorEnabled = false;
                }
                // The frame queued before these checks is still delivered.
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());

                // 128 x 32 BGR8 needs 12288 bytes, twice the 6144-byte block. The buffer is still
                // delivered, but GetLvipImage and saving give WrongState.
                Ok(Cam.Device.SetInt(LvDeviceFtr.Width, 128));
                Ok(Buffer.Queue());
                Ok(Cam.Stream.Start(LvStreamStartFlags.Default, 1));
                Assert.Same(Buffer, Grab(Cam.Event));
                Ok(Cam.Stream.Stop());
                try
                {
                    Assert.Equal(WrongState, Buffer.GetLvipImage(ref Image));
                }
                finally
                {
                    Image.Dispose();
                }
                Assert.Equal(WrongState, Buffer.SaveImageToBmpFile(Cam.TempFile(".bmp")));
            }
        }

        [Fact]
        public void KillEndsAWaitForANewBufferWithAborted()
        {
            using (var Cam = new Camera())
            {
                // Without a timeout the wait lasts until Kill (repeated until the waiter returns).
                Cam.OpenStream(1);
                LvBuffer Got = null;
                int Result = 0;
                // A background thread, so a wait that never ends does not keep the test process
                // alive.
                var Waiter = new Thread(() => Result = Cam.Event.WaitAndGetNewBuffer(ref Got)) { IsBackground = true };
                Waiter.Start();
                var Until = DateTime.UtcNow.AddSeconds(3);
                // Join(20) gives the waiter 20 ms between Kills. After 3 s the loop stops and the
                // asserts report the result.
                while (!Waiter.Join(20) && DateTime.UtcNow < Until)
                {
                    Ok(Cam.Event.Kill());
                }
                Assert.False(Waiter.IsAlive);
                // Read only after the waiter has ended; Aborted is the status of a killed wait.
                Assert.Equal(Aborted, Result);
            }
        }
    }
}
