/*
 * Drives the RTSA application through its public surface and checks what it builds: the main
 * window's lifetime, which measurements exist under each presentation, how selecting or
 * configuring a measurement switches the RtsaVirtualMeas parameter, the remote-command nodes, and
 * the platform values in the application's data dictionary. NewApp constructs and initializes an
 * application in one step, and VirtualMeas reads the parameter through whichever measurement is
 * current. The presentation theory puts an IPresentation into the static InstrumentServiceProvider
 * and takes it out again in finally, because that registry is shared by the whole process.
 */
namespace Agilent.SA.RtsaApplication.Tests
{
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Agilent.SA.Data;
    using Agilent.SA.GPSA;
    using Agilent.SA.Instr.Core;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.Rtsa;
    using Agilent.SA.Types;
    using Agilent.SA.Util;
    using Keysight.SA.Data;
    using Xsa.Measurement.Core;
    using Xunit;

    public class RtsaApplicationTests
    {
        /// <summary>
        /// A settable presentation, so each theory row can choose what the application sees.
        /// </summary>
        private class Presentation : IPresentation
        {
            public UiType CurrentPresentation { get; set; }
        }

        /// <summary>
        /// measName goes to Initialize; passing the scpi name "PVTime" starts the application on
        /// power vs time, as the last assertion in
        /// SelectingAMeasurementSwitchesTheVirtualMeasurement expects.
        /// </summary>
        internal static RtsaApplication NewApp(string measName = null)
        {
            var app = new RtsaApplication();
            app.Initialize(null, measName);
            return app;
        }

        /// <summary>
        /// Reads the parameter through the current measurement, so after each switch it shows the
        /// value as seen from the newly selected measurement.
        /// </summary>
        internal static object VirtualMeas(IApplication app)
        {
            return app.CurrentMeasurement.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").Value;
        }

        /// <summary>
        /// Writes 871 lines with one invariant-culture value each, i * 0.5 + offset; for example,
        /// offset 3 gives 3, 3.5, 4 and so on. 871 is the DefaultPoints value asserted below.
        /// </summary>
        internal static string TraceFile(int offset)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, Enumerable.Range(0, 871).Select(i => (i * 0.5 + offset).ToString(CultureInfo.InvariantCulture)));
            return file;
        }

        [Fact]
        public void MainWindowShowsTheViewAndStartsAndStopsTheApplication()
        {
            var form = new RtsaMainForm();
            form.Show();
            // WinForms posts Shown as a message, so the queue has to be pumped before OnShown
            // starts the application, and the amplitude-correction check below depends on that
            // start.
            System.Windows.Forms.Application.DoEvents();
            var view = form.Controls.OfType<RtsaApplicationView>().Single();
            var meas = (GPSAMeasurement)view.Application.CurrentMeasurement;
            Assert.Equal("RTSA", form.Text);
            // The measurement view's first child is expected to be the label carrying the
            // measurement's display name.
            Assert.Equal("Spectrum", view.ActiveMeasurementView.Controls[0].Text);
            Assert.True(meas.AmplitudeCorrectionsOn);
            form.Close();
            // Closing raises FormClosed, which stops and disposes the application; the corrections
            // are expected to be off afterwards.
            Assert.False(meas.AmplitudeCorrectionsOn);
        }

        /// <summary>
        /// With no presentation or with Xa, both measurements exist and selecting RTSA resets the
        /// parameter to Spectrum; with any other presentation, only RTSA exists and the PowerVsTime
        /// written beforehand is kept.
        /// </summary>
        [Theory]
        [InlineData(null, new[] { "RTSA", "PVT" }, RtsaVirtualMeas.Spectrum)]
        [InlineData(UiType.Xa, new[] { "RTSA", "PVT" }, RtsaVirtualMeas.Spectrum)]
        [InlineData(UiType.Other, new[] { "RTSA" }, RtsaVirtualMeas.PowerVsTime)]
        public void PowerVsTimeIsAddedAndSelectedOnlyInXa(UiType? ui, string[] names, RtsaVirtualMeas afterSelect)
        {
            // Passing null removes any registered presentation, which covers the row where the
            // service is absent.
            InstrumentServiceProvider.SetService<IPresentation>(ui == null ? null : new Presentation { CurrentPresentation = ui.Value });
            try
            {
                var app = NewApp();
                Assert.Equal(names, app.Measurements.Keys);
                var rtsa = app.Measurements["RTSA"];
                Assert.Equal(("Spectrum", "RTSA", 52002), (rtsa.DisplayName, rtsa.ScpiName, rtsa.HelpContext));
                IMeasurement pvt;
                if (app.Measurements.TryGetValue("PVT", out pvt))
                    Assert.Equal(("Power vs Time", "PVTime", 52084), (pvt.DisplayName, pvt.ScpiName, pvt.HelpContext));
                // The parameter is set first so that the effect of the selection on it can be
                // seen.
                rtsa.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").Value = RtsaVirtualMeas.PowerVsTime;
                app.CurrentMeasurement = rtsa;
                Assert.Equal(afterSelect, VirtualMeas(app));
            }
            finally { InstrumentServiceProvider.SetService<IPresentation>(null); }
        }

        [Fact]
        public void SelectingAMeasurementSwitchesTheVirtualMeasurement()
        {
            var app = new RtsaApplication();
            int index;
            // Before Initialize there is no measurement, and the index is expected to be -1.
            app.GetMeasurementName(out index);
            Assert.Equal(-1, index);
            app.Initialize(null, null);
            var rtsa = (GPSAMeasurement)app.CurrentMeasurement;
            var rtsaInfo = rtsa.MeasurementInfo;
            var pvt = app.Measurements["PVT"];

            app.CurrentMeasurement = pvt;
            app.GetMeasurementName(out index);
            // Selecting PVT is expected to give index 1 and to replace the RTSA measurement's
            // MeasurementInfo with PVT's; switching back should restore the original info object.
            Assert.Equal((RtsaVirtualMeas.PowerVsTime, 1, pvt.MeasurementInfo), (VirtualMeas(app), index, rtsa.MeasurementInfo));
            app.CurrentMeasurement = rtsa;
            app.GetMeasurementName(out index);
            Assert.Equal((RtsaVirtualMeas.Spectrum, 0, rtsaInfo), (VirtualMeas(app), index, rtsa.MeasurementInfo));
            Assert.Equal(RtsaVirtualMeas.PowerVsTime, VirtualMeas(NewApp("PVTime")));
        }

        [Fact]
        public void ConfigureCommandsPresetAndSwitchTheMeasurement()
        {
            var app = NewApp();
            // MinValue stays 0, so 7 lies inside 0..10 and reads back unchanged; DefaultValue 5 is
            // what a preset writes.
            var other = new IntParameter { DefaultValue = 5, MaxValue = 10, Value = 7 };
            app.CurrentMeasurement.DataDictionary.Add("Other", other);

            // NDEFault only switches the measurement, so 7 is kept; the plain CONFigure form
            // presets first and gives 5. Because Other sits in RTSA's dictionary, the reset under
            // :CONFigure:PVTime shows that PVT presets that same dictionary.
            app.ScpiTree.Execute(":CONFigure:PVTime:NDEFault");
            Assert.Equal((RtsaVirtualMeas.PowerVsTime, 7), (VirtualMeas(app), other.Value));
            app.ScpiTree.Execute(":CONFigure:RTSA");
            Assert.Equal((RtsaVirtualMeas.Spectrum, 5), (VirtualMeas(app), other.Value));
            other.Value = 7;
            app.ScpiTree.Execute(":CONFigure:PVTime");
            Assert.Equal((RtsaVirtualMeas.PowerVsTime, 5), (VirtualMeas(app), other.Value));
        }

        [Fact]
        public void TraceNodesHideTheirNumericSuffix()
        {
            var tree = NewApp().ScpiTree;
            // The two TRACe nodes added by the RTSA measurement are expected to hide their numeric
            // suffix, while the configure nodes keep the default of true.
            Assert.False(tree.FindNode(":TRACe:TRIGger:COUPle").NumericSuffixCustomerVisible);
            Assert.False(tree.FindNode(":TRACe:CAPTure:MAXimum").NumericSuffixCustomerVisible);
            Assert.True(tree.FindNode(":CONFigure:RTSA").NumericSuffixCustomerVisible);
        }

        [Fact]
        public void PlatformInformationFillsTheDataDictionary()
        {
            var data = NewApp().DataDictionary;
            // SupportsNfe is expected to be false, unlike the GPSAApplication default of true.
            Assert.Equal(new object[] { 1024, 871, 12, 100.0, false, false },
                new[] { "MaxPoints", "DefaultPoints", "NUM_TRACES", "SpanMin", "SupportsNfe" }.Select(k => data[k])
                    .Concat(new object[] { ((BooleanParameter)data["ResumeIO"]).Value }));
            // Import and recall run from 1 to 12, and export and save from 1 to 13, where 13 means
            // all traces. Writing 99 reads back as the maximum because IntParameter clamps in its
            // getter, so 99 gives 12 or 13.
            foreach (var trace in new[] { ("ImportTrace", 12), ("RtsaRecallTrace", 12), ("ExportTrace", 13), ("RtsaSaveTrace", 13) })
            {
                var p = (IntParameter)data[trace.Item1];
                p.Value = 99;
                Assert.Equal((1, 1, trace.Item2, trace.Item2), (p.DefaultValue, p.MinValue, p.MaxValue, p.Value));
            }
        }

        [Fact]
        public void ResumeSetsResumeIO()
        {
            var app = NewApp();
            // Resume is expected to switch the ResumeIO boolean on.
            app.Resume();
            Assert.True(((BooleanParameter)app.DataDictionary["ResumeIO"]).Value);
        }

        [Fact]
        public void InitializeSetsUpExternalMixing()
        {
            // Initialization is expected to have set up external mixing, which turns on the
            // non-clipping flag.
            Assert.True(((GPSAMeasurement)NewApp().CurrentMeasurement).NonClippingForExternalMixing);
        }
    }
}
