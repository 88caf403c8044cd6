/*
 * Runs the library's call sequence once, in the order the library needs: library, system,
 * interface and device first, then features, stream, buffers and event, acquisition, image
 * processing, and closing in reverse. Every native status passes through Step, which prints it
 * with the last error text and counts non-zero results in Failures. A failing step does not end
 * the run. The exit code is 0 only when no step returned non-zero. Output files go into one folder
 * under the temp directory.
 */
using System;
using System.IO;
using System.Threading;
using NorbeNor.SynView;

// Does what a caller of the library does: opens the library and the system, finds and opens a
// camera, sets features, acquires a few frames, saves one, processes an image and closes
// everything, printing what each call returned.
class Program
{
    /// <summary>
    /// Count of non-zero statuses seen by Step; Main's exit code is 0 only while it stays 0.
    /// </summary>
    static int Failures;

    /// <summary>
    /// Prints the name padded to 44 columns and the status, adding the native last error text only
    /// for a non-zero status. It returns the status unchanged, so a call can be wrapped inline.
    /// </summary>
    static int Step(string Name, int Status)
    {
        if (Status != 0)
            Failures++;
        Console.WriteLine("{0,-44} {1}{2}", Name, Status, Status != 0 ? "  (" + LvLibrary.GetLastErrorMessage() + ")" : "");
        return Status;
    }

    static int Main()
    {
        // The settings file, the frame and the processed images are written here; CreateDirectory
        // does nothing if the folder already exists.
        string OutDir = Path.Combine(Path.GetTempPath(), "synview-example");
        Directory.CreateDirectory(OutDir);

        // Handles start null and are filled through ref by the Open calls; the Close calls at the
        // end take them by ref as well.
        LvSystem System = null;
        LvInterface Interface = null;
        LvDevice Device = null;
        LvStream Stream = null;
        LvEvent Event = null;
        // Filled through ref by the Find calls; empty until a search has written an id.
        string InterfaceId = "", LeftId = "", RightId = "", FoundId = "";

        // The library is opened before any system, as LvSystem.Open needs it.
        Step("LvLibrary.OpenLibrary", LvLibrary.OpenLibrary());
        Step("LvSystem.Open(\"\")", LvSystem.Open("", ref System));
        // The interface list is updated before searching it; FindInterface writes the id that
        // OpenInterface then uses.
        Step("UpdateInterfaceList", System.UpdateInterfaceList());
        Step("FindInterface(Any, \"SimInterface\")", System.FindInterface(LvFindBy.Any, "SimInterface", ref InterfaceId));
        Step("OpenInterface(" + InterfaceId + ")", System.OpenInterface(InterfaceId, ref Interface));
        // The device list is updated in the same way before the cameras are looked up by user id.
        Step("UpdateDeviceList", Interface.UpdateDeviceList());
        Step("FindDevice(UserID, \"CamLeft\")", Interface.FindDevice(LvFindBy.UserID, "CamLeft", ref LeftId));
        Step("FindDevice(UserID, \"CamRight\")", Interface.FindDevice(LvFindBy.UserID, "CamRight", ref RightId));
        Console.WriteLine("Cameras: {0}, {1}", LeftId, RightId);
        // Only the left camera is opened; the right one is only looked up and printed.
        Step("OpenDevice(" + LeftId + ")", Interface.OpenDevice(LeftId, ref Device));

        // Features: the user id finds the camera again; the settings file keeps them.
        Step("SetString(DeviceUserID, \"ExampleCam\")", Device.SetString(LvDeviceFtr.DeviceUserID, "ExampleCam"));
        // Finding the camera under the new user id checks that SetString took effect.
        Step("FindDevice(UserID, \"ExampleCam\")", Interface.FindDevice(LvFindBy.UserID, "ExampleCam", ref FoundId));
        Console.WriteLine("Found by user id: {0}", FoundId);
        Step("SetInt(Width, 320)", Device.SetInt(LvDeviceFtr.Width, 320));
        Step("SetInt(Height, 240)", Device.SetInt(LvDeviceFtr.Height, 240));
        Step("SetEnumStr(PixelFormat, \"BGR8\")", Device.SetEnumStr(LvDeviceFtr.PixelFormat, "BGR8"));
        Step("SetFloat(ExposureTime, 2000)", Device.SetFloat(LvDeviceFtr.ExposureTime, 2000));
        string Settings = Path.Combine(OutDir, "camera.txt");
        Step("SaveSettings(" + Settings + ")", Device.SaveSettings("", Settings, (uint)LvSaveFlag.All));
        // The user id is changed after saving, so the second FindDevice for ExampleCam finds the
        // camera only if LoadSettings restored the saved value.
        Step("SetString(DeviceUserID, \"Changed\")", Device.SetString(LvDeviceFtr.DeviceUserID, "Changed"));
        Step("LoadSettings", Device.LoadSettings("", Settings, (uint)LvSaveFlag.All));
        Step("FindDevice(UserID, \"ExampleCam\")", Interface.FindDevice(LvFindBy.UserID, "ExampleCam", ref FoundId));

        // Acquisition: five frames delivered by callback into four re-queued buffers.
        Step("OpenStream", Device.OpenStream("", ref Stream));
        // Each buffer gets no caller memory (IntPtr.Zero, size 0) and the user pointer i, which
        // the callback prints as the buffer number.
        LvBuffer[] Buffers = new LvBuffer[4];
        for (int i = 0; i < Buffers.Length; i++)
        {
            Stream.OpenBuffer(IntPtr.Zero, 0, new IntPtr(i), 0, ref Buffers[i]);
            // Queued before the stream starts, so it has buffers to fill.
            Buffers[i].Queue();
        }
        Step("OpenEvent(NewBuffer)", Stream.OpenEvent(LvEventType.NewBuffer, ref Event));
        // Written by the callback on the event thread and read after the wait to save the frame.
        LvBuffer LastBuffer = null;
        int Frames = 0;
        // Set by the callback after the fifth frame; Main blocks on it.
        ManualResetEvent Done = new ManualResetEvent(false);
        // Runs once per delivered buffer. Frames 1 to 4 are queued back so the four buffers keep
        // going. Frame 5 is not queued back, so its buffer is not refilled before it is saved, and
        // Done is signalled.
        Event.OnEventNewBuffer += (Sender, E) =>
        {
            Frames++;
            Console.WriteLine("  frame {0} in buffer {1}", Frames, E.pUserPointer);
            LastBuffer = E.Buffer;
            if (Frames < 5)
                E.Buffer.Queue();
            else
                Done.Set();
        };
        // The handler is attached before callbacks are enabled and the thread is started, so the
        // first frame already has a subscriber.
        Step("SetCallbackNewBuffer", Event.SetCallbackNewBuffer(true, IntPtr.Zero));
        Step("StartThread", Event.StartThread());
        // Asks for five images with four buffers, so at least one buffer must be re-queued. For
        // example, frames 1 to 4 fill buffers 0 to 3, and frame 5 fills buffer 0 again after the
        // callback re-queued it.
        Step("Stream.Start(Default, 5)", Stream.Start(LvStreamStartFlags.Default, 5));
        // Waits at most five seconds; the run goes on to stop and save whether or not Done was
        // set.
        Done.WaitOne(5000);
        // The callback thread is stopped before the stream.
        Step("StopThread", Event.StopThread());
        Step("Stream.Stop", Stream.Stop());
        string FrameFile = Path.Combine(OutDir, "frame.bmp");
        // Saves the frame of the last delivered buffer, the one that was not queued again.
        Step("SaveImageToBmpFile(" + FrameFile + ")", LastBuffer.SaveImageToBmpFile(FrameFile));

        // Image processing on the frame: mirror it, save it in three formats, load each back.
        using (LvipImage Frame = new LvipImage())
        using (LvipImage Mirrored = new LvipImage())
        using (LvipImage Loaded = new LvipImage())
        {
            // Reads the saved BMP back into an image so the image-processing calls can work on it.
            Step("LoadFromBmp(frame.bmp)", Frame.LoadFromBmp(FrameFile, LvipOption.None));
            Console.WriteLine("Frame: {0}x{1} {2}", Frame.Width, Frame.Height, Frame.PixelFormat);
            // ReallocateDst lets the call set up the empty Mirrored image for the result.
            Step("Mirror(left-right)", Frame.Mirror(Mirrored, false, true, LvipOption.ReallocateDst, null));
            Step("SaveToBmp", Mirrored.SaveToBmp(Path.Combine(OutDir, "mirrored.bmp"), LvipOption.None));
            // 90 is passed as the JPEG quality.
            Step("SaveToJpeg", Mirrored.SaveToJpeg(Path.Combine(OutDir, "mirrored.jpg"), 90));
            Step("SaveToTiff", Mirrored.SaveToTiff(Path.Combine(OutDir, "mirrored.tif"), LvipOption.None));
            // Loaded is reused for all three reads, so the size and format printed afterwards come
            // from the TIFF, the last one loaded.
            Step("LoadFromBmp(mirrored.bmp)", Loaded.LoadFromBmp(Path.Combine(OutDir, "mirrored.bmp"), LvipOption.None));
            Step("LoadFromJpeg(mirrored.jpg)", Loaded.LoadFromJpeg(Path.Combine(OutDir, "mirrored.jpg"), LvipOption.None));
            Step("LoadFromTiff(mirrored.tif)", Loaded.LoadFromTiff(Path.Combine(OutDir, "mirrored.tif"), LvipOption.None));
            Console.WriteLine("Loaded back: {0}x{1} {2}", Loaded.Width, Loaded.Height, Loaded.PixelFormat);

            // Text on an overlay, painted onto the image; black is the transparent colour.
            using (LvipOverlay Overlay = new LvipOverlay(Frame.Width, Frame.Height, LvPixelFormat.BGR8))
            {
                // Wiping to black and then making black transparent means only what is drawn
                // afterwards shows when the overlay is painted.
                Step("Overlay.Wipe(black)", Overlay.Wipe(0x000000));
                Step("Overlay.SetTransparentColor(black)", Overlay.SetTransparentColor(0x000000));
                // Text size 24 on a black background, which the transparent colour hides.
                Step("Overlay.SetTextParams", Overlay.SetTextParams("", 24, 0xFFFF00, 0x000000, LvipTextAttr.None, 0));
                Step("Overlay.WriteText", Overlay.WriteText("SynView", 8, 8));
                // Paints onto Frame, not Mirrored, so overlay.bmp shows the text on the unmirrored
                // frame.
                Step("Overlay.Paint", Overlay.Paint(Frame, 0, 0));
                Step("SaveToBmp(overlay.bmp)", Frame.SaveToBmp(Path.Combine(OutDir, "overlay.bmp"), LvipOption.None));
            }
        }

        // Closes in reverse order of opening: event, buffers, stream, device, interface, system
        // and library.
        Step("CloseEvent", Stream.CloseEvent(ref Event));
        for (int i = 0; i < Buffers.Length; i++)
            Stream.CloseBuffer(ref Buffers[i]);
        Step("CloseStream", Device.CloseStream(ref Stream));
        Step("CloseDevice", Interface.CloseDevice(ref Device));
        Step("CloseInterface", System.CloseInterface(ref Interface));
        Step("LvSystem.Close", LvSystem.Close(ref System));
        Step("LvLibrary.CloseLibrary", LvLibrary.CloseLibrary());
        Console.WriteLine("Files in {0}", OutDir);
        // 0 only if every Step returned 0.
        return Failures == 0 ? 0 : 1;
    }
}
