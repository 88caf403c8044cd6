/*
 * Tests the library, system, interface, device, stream and event wrappers, each opened from its
 * parent and closed through a ref that the close call sets to null. Each test calls OpenLibrary
 * first and CloseLibrary in finally, because opening a system needs the library. Failures normally
 * come back as nonzero statuses with a last error message. The static
 * LvLibrary.g_bThrowErrorEnabled turns them into LvException instead, so any test that sets it
 * clears it again.
 */
using System;
using NorbeNor.SynView;
using Xunit;

namespace NorbeNor.SynView.Tests
{
    // The library, the system, errors, finding and opening cameras.
    public class SystemTests
    {
        private const string LeftId = "SIM-DEV-0001";
        private const string RightId = "SIM-DEV-0002";

        /// <summary>
        /// Wraps every call that must succeed, so a nonzero status fails the test at that call.
        /// </summary>
        private static void Ok(int Status)
        {
            Assert.Equal(0, Status);
        }

        [Fact]
        public void OpenLibraryAndSystemAndFailingCallGivesStatusMessageAndException()
        {
            LvSystem System = null;
            LvSystem Named = null;
            LvSystem Missing = null;
            // Before OpenLibrary, opening the default system (empty name) returns 1288 and leaves
            // a message naming LvOpenLibrary.
            Assert.Equal(1288, LvSystem.Open("", ref System));
            Assert.Contains("LvOpenLibrary", LvLibrary.GetLastErrorMessage());
            Ok(LvLibrary.OpenLibrary());
            try
            {
                Ok(LvSystem.Open("", ref System));
                // An unknown system name returns 1282, leaves the ref null and puts the name into
                // the last error message.
                Assert.Equal(1282, LvSystem.Open("NoSuchSystem", ref Missing));
                Assert.Null(Missing);
                Assert.Contains("NoSuchSystem", LvLibrary.GetLastErrorMessage());

                // With the flag set, the failure throws instead: HResult carries the status, and
                // Message is the qualified method name, a colon and the last error message.
                LvLibrary.g_bThrowErrorEnabled = true;
                Ok(LvSystem.Open("SimSystem", ref Named));
                LvException Ex = Assert.Throws<LvException>(() => LvSystem.Open("NoSuchSystem", ref Missing));
                Assert.Equal(1282, Ex.HResult);
                Assert.Equal("NorbeNor::SynView::LvSystem::Open: " + LvLibrary.GetLastErrorMessage(), Ex.Message);
                Assert.Contains("NoSuchSystem", Ex.Message);
                // The flag is static and shared by all tests, so it is cleared here and again in
                // finally in case an assertion throws first.
                LvLibrary.g_bThrowErrorEnabled = false;

                Ok(LvSystem.Close(ref Named));
                Assert.Null(Named);
                Ok(System.UpdateInterfaceList());
            }
            finally
            {
                LvLibrary.g_bThrowErrorEnabled = false;
                Ok(LvLibrary.CloseLibrary());
            }

            // Closing the library closed the system; opening it again needs the library.
            Assert.Equal(1281, System.UpdateInterfaceList());
            // Named was nulled by Close, so it serves as a fresh ref, and the status is 1288
            // again, as before the first OpenLibrary.
            Assert.Equal(1288, LvSystem.Open("", ref Named));
        }

        [Fact]
        public void FindAndOpenTheRightCameraAndWalkBackToItsParents()
        {
            Ok(LvLibrary.OpenLibrary());
            try
            {
                LvSystem System = null;
                LvInterface Interface = null;
                string Id = null;
                Ok(LvSystem.Open("", ref System));
                Ok(System.UpdateInterfaceList(100));
                // A search by the second camera's serial number returns the ID of the interface
                // that holds it.
                Ok(System.FindInterface(LvFindBy.SerialNumber, "VM640-0093", ref Id));
                Assert.Equal("SimInterface", Id);
                Ok(System.OpenInterface(Id, ref Interface));
                // Assert.Same checks identity, so each parent getter must return the wrapper the
                // caller opened, not a new one.
                Assert.Same(System, Interface.GetParentSystem());
                Ok(Interface.UpdateDeviceList());
                Ok(Interface.UpdateDeviceList(100));

                // Each attribute of the second camera finds it, not the first one.
                var Searches = new (LvFindBy By, string Value)[]
                {
                    (LvFindBy.UserID, "CamRight"), (LvFindBy.VendorName, "Virtual Vision Works"), (LvFindBy.ModelName, "VVW-M640"),
                    (LvFindBy.TLType, "SIM"), (LvFindBy.DisplayName, "Virtual Vision Works VVW-M640 (VM640-0093)"),
                    (LvFindBy.GevIPAddress, "169.254.10.93"), (LvFindBy.GevMACAddress, "02:53:56:0A:00:93"),
                    (LvFindBy.SerialNumber, "VM640-0093"), (LvFindBy.Any, RightId), (LvFindBy.Any, "CamRight"),
                };
                foreach (var Search in Searches)
                {
                    Id = null;
                    // Id is reset before each search so a value left from the previous search
                    // cannot pass, and the message names the failing criterion.
                    Assert.True(0 == Interface.FindDevice(Search.By, Search.Value, ref Id), Search.By + " " + Search.Value);
                    Assert.Equal(RightId, Id);
                }
                // This returns LeftId, so the device opened below is the first camera.
                Ok(Interface.FindDevice(LvFindBy.Any, "SC1280-0417", ref Id));
                Assert.Equal(LeftId, Id);

                LvDevice Device = null;
                LvStream Stream = null;
                LvEvent Event = null;
                Ok(Interface.OpenDevice(Id, ref Device));
                Assert.Same(Interface, Device.GetParentInterface());
                Ok(Device.OpenStream("", ref Stream));
                Assert.Same(Device, Stream.GetParentDevice());
                Ok(System.OpenEvent(LvEventType.Module, ref Event));
                Assert.Same(System, Event.GetParentSystem());

                // Objects close in reverse order of opening, and each close nulls its ref, as the
                // next line checks.
                Ok(System.CloseEvent(ref Event));
                Ok(Device.CloseStream(ref Stream));
                Ok(Interface.CloseDevice(ref Device));
                Ok(System.CloseInterface(ref Interface));
                Ok(LvSystem.Close(ref System));
                Assert.True(Event == null && Stream == null && Device == null && Interface == null && System == null);
            }
            finally
            {
                LvLibrary.CloseLibrary();
            }
        }

        [Fact]
        public void OpenAccessIsHonouredAndFailedSearchesOrOpensReportErrors()
        {
            Ok(LvLibrary.OpenLibrary());
            try
            {
                LvSystem System = null;
                LvInterface Interface = null;
                // Starting with "old" shows that the failed search below overwrites the ref with
                // an empty string.
                string Id = "old";
                Ok(LvSystem.Open("", ref System));
                Assert.Equal(1282, System.OpenInterface("NoSuchInterface", ref Interface));
                Ok(System.OpenInterface("", ref Interface));
                Assert.Equal(1282, Interface.FindDevice(LvFindBy.UserID, "Nobody", ref Id));
                Assert.Equal("", Id);
                Assert.Contains("Nobody", LvLibrary.GetLastErrorMessage());
                // A device ID given as a ModelName does not match, so a search compares only the
                // chosen attribute.
                Assert.Equal(1282, Interface.FindDevice(LvFindBy.ModelName, LeftId, ref Id));

                // The overload without access opens Exclusive: nothing else opens beside it.
                LvDevice Exclusive = null;
                LvDevice Second = null;
                LvDevice Right = null;
                Assert.Equal(1282, Interface.OpenDevice("SIM-DEV-9999", ref Second));
                Ok(Interface.OpenDevice(LeftId, ref Exclusive));
                // While LeftId is open through the overload without an access mode, even ReadOnly
                // gets 1283 and Second stays null, yet RightId still opens, so the lock applies to
                // one camera.
                Assert.Equal(1283, Interface.OpenDevice(LeftId, ref Second, LvDeviceAccess.ReadOnly));
                Assert.Null(Second);
                Ok(Interface.OpenDevice(RightId, ref Right, LvDeviceAccess.Exclusive));
                LvLibrary.g_bThrowErrorEnabled = true;
                LvException Ex = Assert.Throws<LvException>(() => Interface.OpenDevice(LeftId, ref Second, LvDeviceAccess.Exclusive));
                Assert.Equal(1283, Ex.HResult);
                Assert.Equal("NorbeNor::SynView::LvDevice::Open: " + LvLibrary.GetLastErrorMessage(), Ex.Message);
                LvLibrary.g_bThrowErrorEnabled = false;
                // Copy refers to the same wrapper. Once CloseDevice nulls Exclusive, closing
                // through Copy returns 1281 and leaves Copy non-null.
                LvDevice Copy = Exclusive;
                Ok(Interface.CloseDevice(ref Exclusive));
                Assert.Null(Exclusive);
                Assert.Equal(1281, Interface.CloseDevice(ref Copy));
                Assert.NotNull(Copy);

                // ReadOnly handles share the camera with one Control handle and cannot write.
                LvDevice ReadOnly = null;
                LvDevice Control = null;
                LvStream Stream = null;
                Ok(Interface.OpenDevice(LeftId, ref ReadOnly, LvDeviceAccess.ReadOnly));
                // Writing a feature and opening a stream are both refused with 1283 on a ReadOnly
                // handle.
                Assert.Equal(1283, ReadOnly.SetString(LvDeviceFtr.DeviceUserID, "Written"));
                Assert.Equal(1283, ReadOnly.OpenStream("", ref Stream));
                Ok(Interface.OpenDevice(LeftId, ref Second, LvDeviceAccess.ReadOnly));
                Ok(Interface.OpenDevice(LeftId, ref Control, LvDeviceAccess.Control));
                // The first Control handle opens beside two ReadOnly handles, but a second Control
                // open is refused.
                Assert.Equal(1283, Interface.OpenDevice(LeftId, ref Second, LvDeviceAccess.Control));
                Ok(Control.SetString(LvDeviceFtr.DeviceUserID, "Written"));
                // A search by the new user ID finds the left camera, so the write reaches the
                // value that searches compare.
                Ok(Interface.FindDevice(LvFindBy.UserID, "Written", ref Id));
                Assert.Equal(LeftId, Id);
                Ok(System.CloseInterface(ref Interface));
                Ok(LvSystem.Close(ref System));
            }
            finally
            {
                LvLibrary.g_bThrowErrorEnabled = false;
                LvLibrary.CloseLibrary();
            }
        }
    }
}
