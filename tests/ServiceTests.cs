/*
 * Drives the service calibration tab of the shared simulated host through its boxes and buttons,
 * and checks what lands in the instrument's data sets. Each test gets a fresh tab: the constructor
 * waits for an idle instrument, raises the user level to Service and opens the document. Dispose
 * puts the level back. The helpers reach the tab's private controls by field name and run every
 * read and write on the host's UI thread through UI. Tests that change instrument-wide state
 * restore it, because the instrument and its values outlive each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalroVex.Host;
using CalroVex.PublicInterfaces.Guardian;
using CalroVex.ThermalGeneral;
using CalroVex.ThermalResources.Properties;
using CalroVex.Utils;
using CalroVex.XmlRpc;
using CalroVex.XmlRpc.BaseInterface;
using Xunit;
using static Tests.TestHost;

namespace Tests
{
    /// <summary>
    /// The "host" collection turns off parallel runs, so these tests take turns on the one host and
    /// instrument.
    /// </summary>
    [Collection("host")]
    public class ServiceTests : IDisposable
    {
        private readonly Control tab;

        /// <summary>
        /// The Service level is set before the document opens, so the tab is built with the
        /// controls a service user sees, such as btnShowInstError.
        /// </summary>
        public ServiceTests()
        {
            WaitFor(() => Instrument.IsIdle);
            tab = UI(() =>
            {
                Host.UserLevel = UserLevel.Service;
                return OpenFromCalibrate("Calibrations.ServiceCalibrationDoc");
            });
        }

        /// <summary>
        /// Without this, the Service level would stay on for whichever test of the collection runs
        /// next.
        /// </summary>
        public void Dispose() { UI(() => Host.UserLevel = UserLevel.Standard); }

        /// <summary>
        /// Looks the control up as a private field of the tab, searching base types too, by the
        /// designer name as written.
        /// </summary>
        private T Box<T>(string name) where T : Control { return Field<T>(tab, name); }

        private static T Value<T>(string name) where T : class, ITADataSet { return UI(() => Instrument.Value<T>(name)); }

        private void Type(string box, string text) { UI(() => Box<Control>(box).Text = text); }

        /// <summary>
        /// Calls the protected OnClick through reflection rather than PerformClick, so the Click
        /// handlers run through the same path whatever state the button is in.
        /// </summary>
        private void Press(string button) { UI(() => typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Box<Button>(button), new object[] { EventArgs.Empty })); }

        private bool Shown(string control) { return UI(() => Box<Control>(control).Visible); }

        [Fact]
        public void ShowsTheInstrumentsValuesAndAppliesASerialNumberChange()
        {
            Assert.Equal("TC-1001", UI(() => Box<TextBox>("txtTCSeriaoNo").Text));
            Assert.Equal("K", UI(() => Box<ComboBox>("cmbTCType").Text));
            Assert.Equal(HostSettings.InstrumentSerialNumber, UI(() => Box<TextBox>("txtInstrumentSerialNo").Text));
            Assert.False(Shown("btnApplyBalanceSeriaoNo"));
            // The Apply button stays hidden until a box holds something other than what was read
            // from the instrument.
            Type("txtBananceSerialNo", "BAL-9");
            Assert.True(Shown("btnApplyBalanceSeriaoNo"));
            Press("btnApplyBalanceSeriaoNo");
            Assert.Equal("BAL-9", Value<TAStringSet>("Instrument.CustomDataObjs.Transducer_USBSetting_BalanceSerialNumber").value);
            Assert.False(Shown("btnApplyBalanceSeriaoNo"));

            UI(() => Box<ComboBox>("cmbTCType").SelectedIndex = 1);
            Assert.True(Shown("btnApplyTCType"));
            Press("btnApplyTCType");
            // Index 1 of the combo goes to the thermocouple type list as selection 1.
            Assert.Equal(1, Value<TAListSet<string>>("Instrument.CustomDataObjs.Transducer_TGAThermoTypeList").selections[0]);
            Assert.True(Shown("btnYesResetTime"));
        }

        [Fact]
        public void RoomTemperatureAndPunchForceCalibrationsApplyAndReset()
        {
            Type("txtHeaterTemp", "1.5");
            Type("txtSampleTemp", "-0.5");
            Assert.True(Shown("btnApplySampleTemp"));
            Press("btnApplySampleTemp");
            Assert.Equal(1.5, Value<TADoubleSet>("Instrument.CustomDataObjs.Transducer_USBSetting_RoomTempCal_HeaterCalTemp").value);
            Assert.Equal(-0.5, Value<TADoubleSet>("Instrument.CustomDataObjs.Transducer_USBSetting_RoomTempCal_SampleCalTemp").value);
            Assert.False(Shown("btnApplySampleTemp"));
            Press("btnResetRoomTemp");
            // Reset writes 0 back to the heater value, which had been 1.5.
            Assert.Equal(0, Value<TADoubleSet>("Instrument.CustomDataObjs.Transducer_USBSetting_RoomTempCal_HeaterCalTemp").value);

            Type("txtObserve1", "x");
            Assert.Equal(Resources.StringIncorrect_format, UI(() => Field<ErrorProvider>(tab, "errorProvider1").GetError(Box<TextBox>("txtObserve1"))));
            // Apply, shown for another box's change, leaves the table as it was while a box is not a number.
            double measured = Value<TADoubleArraySet>("Instrument.AutoSampler.PunchForceCalibration.Table").Measured[1].value;
            Type("txtObserve2", "2.2");
            Assert.True(Shown("btnApplyPunchForce"));
            Press("btnApplyPunchForce");
            Assert.Equal(measured, Value<TADoubleArraySet>("Instrument.AutoSampler.PunchForceCalibration.Table").Measured[1].value);
            // With all four boxes numeric, Apply writes observe 1 and 2 into Measured[0] and [1],
            // and corrected 1 and 2 into Correct[0] and [1].
            foreach (var (box, text) in new[] { ("txtObserve1", "1.1"), ("txtObserve2", "2.2"), ("txtCorrected1", "1"), ("txtCorrected2", "2") })
                Type(box, text);
            Press("btnApplyPunchForce");
            var table = Value<TADoubleArraySet>("Instrument.AutoSampler.PunchForceCalibration.Table");
            Assert.Equal(new[] { 1.1, 2.2, 1, 2 }, new[] { table.Measured[0].value, table.Measured[1].value, table.Correct[0].value, table.Correct[1].value });
            Press("btnResetPunchForce");
            // table was fetched before the reset and is read again, so this passes only if the
            // reset changes the values inside that same object.
            Assert.Equal(0, table.Measured[1].value);
            Assert.Equal("0", UI(() => Box<TextBox>("txtObserve2").Text));
        }

        [Fact]
        public void PunchForceFileOpensInTheHostOrTheModuleNamesTheMissingFile()
        {
            string file = UI(() => PunchForceFile.PathOf(Instrument));
            UI(() => PunchForceFile.Reset(Instrument));
            Press("button5");
            // The message must name the file, and only its last path segment is compared. For
            // "a/b\c.dat", replacing '/' and splitting on '\' gives "c.dat".
            Assert.Contains(file.Replace('/', '\\').Split('\\').Last(), TAMessageBox.Shown.Last());
            // Random(2) is seeded, so the appended data is the same on every run.
            UI(() => PunchForceFile.Append(Instrument, 3, new Random(2)));
            Press("button5");
            // The path the host reports uses '\', so it is turned into '/' before comparing.
            Assert.Equal(file, UI(() => Host.ActiveDoc.FileName).Replace(@"\", "/"));
        }

        [Fact]
        public void BalanceCommandsNeedALoadedPanAndAnIdleInstrument()
        {
            // With pan 0 the auto-zero button is disabled; with pan 2 it is enabled.
            UI(() => Instrument.Status.SamplePanNumber.Update(0));
            Assert.False(UI(() => Box<Button>("btnBalanceAutoZero").Enabled));
            UI(() => Instrument.Status.SamplePanNumber.Update(2));
            Assert.True(UI(() => Box<Button>("btnBalanceAutoZero").Enabled));
            WaitFor(() => Instrument.Signal("Signal.TGA.Weight").value > 5);
            Press("btnBalanceAutoZero");
            // Auto-zero must bring the weight from above 5 to within 0.5 of zero, and clearing the
            // offset must bring it back above 5.
            WaitFor(() => Math.Abs(Instrument.Signal("Signal.TGA.Weight").value) < 0.5);
            Press("btnBalanceClearOffset");
            WaitFor(() => Instrument.Signal("Signal.TGA.Weight").value > 5);
            // Both the instrument state and the procedure status are set, and both are set back to
            // Idle at the end.
            UI(() => Instrument.Status.InstrumentState.Update("Test"));
            UI(() => Instrument.Status.ProcedureStatus.Update("Common.Procedure.State.Test"));
            Assert.False(UI(() => Box<Button>("btnBalanceAutoZero").Enabled));
            Assert.False(UI(() => Box<TextBox>("txtHeaterTemp").Enabled));
            UI(() => Instrument.Status.InstrumentState.Update("Idle"));
            UI(() => Instrument.Status.ProcedureStatus.Update("Common.Procedure.State.Idle"));
            Assert.True(UI(() => Box<TextBox>("txtHeaterTemp").Enabled));
            // Leaves no pan loaded for the tests that share this instrument after this one.
            UI(() => Instrument.Status.SamplePanNumber.Update(0));
        }

        [Fact]
        public void InstrumentSerialChangeWarnsThenShutsDownAndErrorsAreForServiceUsers()
        {
            Assert.True(Shown("btnShowInstError"));
            // The press must raise no exception on the UI thread, or the assembly's NoUIExceptions
            // check fails the test.
            Press("btnShowInstError");

            string serial = HostSettings.InstrumentSerialNumber;
            try
            {
                Type("txtInstrumentSerialNo", "TGA5500-0002");
                Press("btnApplyInstrumentSerialNo");
                // The warning is the second-to-last message shown, because one more message
                // follows it.
                Assert.Contains(Resources.ChangeInstSerialNumberWarning, TAMessageBox.Shown[TAMessageBox.Shown.Count - 2]);
                Assert.Equal("TGA5500-0002", Value<TAStringSet>("Instrument.Hub.USBSetting.TransducerSerialNumber").value);
                Assert.True(EmbeddedUpgrade.ShutdownRequested);
                Assert.True(UI(() => Instrument.Startup.InstOffline));
                // With the connection closed, neither a second Apply nor the change after it can read the serial number.
                Type("txtInstrumentSerialNo", "TGA5500-0003");
                Press("btnApplyInstrumentSerialNo");
                Type("txtInstrumentSerialNo", "TGA5500-0004");
                Assert.False(Shown("btnApplyInstrumentSerialNo"));
            }
            finally
            {
                // Puts the shared instrument back online with its original serial number, in the
                // Startup fields and in the data set, even when an assertion above failed.
                UI(() =>
                {
                    Instrument.Startup.InstOffline = false;
                    Instrument.Startup.InstSerial = serial;
                    Instrument.Value<TAStringSet>("Instrument.Hub.USBSetting.TransducerSerialNumber").Update(serial);
                });
            }
        }
    }
}
