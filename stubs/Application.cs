// Stand-in of the host framework (the instrument's application framework, which can't be had here):
// the application base classes, the measurements and their traces (there is no acquisition
// hardware: traces hold zeros until written), the application view with its row of front-panel
// keys, the soft panels and the measurement view.
namespace Agilent.SA.Application
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows.Forms;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.Templates;
    using Agilent.SA.Data;
    using Agilent.SA.DisplayElements;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Instr.Core;
    using Agilent.SA.UTRACE;
    using Keysight.Ccl.Api.UI.Scpi;

    public abstract class ApplicationBase : IApplication, IDisposable
    {
        protected Type[] m_measList;
        protected StringCollection _confNames;

        public string ApplicationName { get; protected set; }
        public string Name { get { return ApplicationName; } }
        public int HelpContext { get; protected set; }
        public IDataDictionary DataDictionary { get; } = new DataDictionary();
        public Dictionary<string, IMeasurement> Measurements { get; } = new Dictionary<string, IMeasurement>();
        public ScpiTree ScpiTree { get; private set; }

        public virtual IMeasurement CurrentMeasurement { get; set; }

        public virtual void Initialize(IApplicationInfo appInfo, string measName)
        {
            GetPlatformInformation();
            AddMeasurements();
            ScpiTree = new ScpiTree();
            AddScpi(ScpiTree);
            AddConfInitNode();
        }

        protected virtual void GetPlatformInformation() { }
        protected virtual void AddMeasurements() { }
        protected virtual void AddScpi(ScpiTree theTree) { }

        protected void AddMeasurement(string name, IMeasurement meas) { Measurements.Add(name, meas); }
        protected void AddMeasurement(IMeasurement meas) { AddMeasurement(meas.Name, meas); }

        protected void SetDefaultOrSelectedMeasurement(IMeasurement defaultMeas, string measName)
        {
            CurrentMeasurement = Measurements.Values.FirstOrDefault(m => m.Name == measName || m.ScpiName == measName) ?? defaultMeas;
        }

        public void Start() { DoStart(); }
        public void Stop() { DoStop(); }
        public void Resume() { DoResume(); }
        public void ExportTrace(ExportTraces trace, string file) { DoExportTrace(trace, file); }
        public void ImportTrace(WhichTrace trace, string file) { DoImportTrace(trace, file); }

        protected virtual void DoStart() { }
        protected virtual void DoStop() { }
        protected virtual void DoResume() { }
        protected abstract void DoExportTrace(ExportTraces trace, string file);
        protected abstract void DoImportTrace(WhichTrace trace, string file);

        public abstract void GetMeasurementName(out int measIndex);

        protected virtual void AddConfInitNode()
        {
            AddConfInitCmd(new ConfMeas(CurrentMeasurement, this), null, _confNames[0]);
        }

        protected void AddConfInitCmd(ConfMeas conf, ConfMeas init, string name)
        {
            ScpiTree.AddNode(":CONFigure:" + name, conf.Configure);
            ScpiTree.AddNode(":CONFigure:" + name + ":NDEFault", conf.ConfigureNoDefault);
            ScpiTree.AddNode(":INITiate:" + name, (init ?? conf).ConfigureNoDefault);
        }

        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        public class ConfMeas
        {
            protected IMeasurement _meas;
            private readonly IApplication m_app;

            public ConfMeas(IMeasurement meas, IApplication app)
            {
                _meas = meas;
                m_app = app;
            }

            public virtual void Configure()
            {
                _meas.DataDictionary.Preset();
                m_app.CurrentMeasurement = _meas;
            }

            public virtual void ConfigureNoDefault() { m_app.CurrentMeasurement = _meas; }
        }
    }

    public abstract class ApplicationView : UserControl
    {
        protected IApplication _application;
        protected SoftPanelContainer _softPanelContainer = new SoftPanelContainer { Dock = DockStyle.Right, Width = 120 };
        private readonly FlowLayoutPanel m_keys = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

        public ApplicationView() : this(null, null) { }

        public ApplicationView(InstrumentStyle theStyle, IApplication theApp)
        {
            _application = theApp;
            Controls.Add(_softPanelContainer);
            Controls.Add(m_keys);
            AddKey("Mode Setup", ModeSetup);
            AddKey("Meas Setup", ShowMeasurePanel);
            AddKey("Save", Save);
            AddKey("Recall", Recall);
            AddKey("Export Data", ExportData);
            AddKey("Import Data", ImportData);
        }

        public IApplication Application { get { return _application; } }
        public IDataDictionary DataDictionary { get { return _application.DataDictionary; } }
        public SoftPanelContainer PanelBase { get { return _softPanelContainer; } }
        public MeasViewContainer ActiveMeasurementView { get; set; }

        public void AddView(IMeasurement meas, MeasViewContainer view)
        {
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            view.BringToFront();
        }

        public virtual void ShowMeasurePanel() { }
        protected virtual void ProcessModeSetup() { }
        protected abstract Type RecallPanelType { get; }
        protected abstract Type SavePanelType { get; }

        public void ModeSetup() { ProcessModeSetup(); }
        public void Save() { ActivatePanel(SavePanelType); }
        public void Recall() { ActivatePanel(RecallPanelType); }
        public void ExportData() { ShowRegisteredPanel(SaveRecallPanelType.ExportData); }
        public void ImportData() { ShowRegisteredPanel(SaveRecallPanelType.ImportData); }

        private void ActivatePanel(Type panelType)
        {
            _softPanelContainer.SetContext(new SoftPanelActivationInfo(panelType, new object[] { DataDictionary, _application }));
        }

        private void ShowRegisteredPanel(SaveRecallPanelType type)
        {
            var saveRecallUi = (ISaveRecallUI)InstrumentServiceProvider.GetService<ISaveRecallService>();
            _softPanelContainer.ShowPanel(saveRecallUi.GetPanel(type, _application.Name));
        }

        private void AddKey(string text, Action press)
        {
            var key = new Button { Text = text, AutoSize = true };
            key.Click += delegate { press(); };
            m_keys.Controls.Add(key);
        }
    }

    public class SoftPanelInfo
    {
        public SoftPanelInfo(IDataDictionary data, object[] args) { }
        public int HelpContext { get; set; }
    }

    public class ModeSetupPanelBaseInfo : SoftPanelInfo
    {
        public ModeSetupPanelBaseInfo(IDataDictionary data, object[] args) : base(data, args) { }
    }
}

namespace Agilent.SA.GPSA
{
    using System;
    using Agilent.Physics;
    using Agilent.Physics.Base.Services;
    using Agilent.Physics.Base.Services.Impl;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.MeasFramework;
    using Agilent.SA.Tools;
    using Keysight.Ccl.Api.UI.Scpi;

    public abstract class GPSAApplication : ApplicationBase
    {
        protected GPSAMeasurement m_GPSAMeasurement;
        protected PhysicsLayer m_phys = new PhysicsLayer();
        protected PhysicsDatabase m_db = new PhysicsDatabase();
        protected IMessageService m_msgService = new MessageService();

        protected override void GetPlatformInformation() { DataDictionary["SupportsNfe"] = SupportsNfe(); }
        protected virtual bool SupportsNfe() { return true; }

        protected override void AddMeasurements()
        {
            AddGpsaMeasurement(true);
            if (m_GPSAMeasurement.MeasConfig.SupportExternalMixing)
                SetupExternalMixing();
        }

        protected abstract void AddGpsaMeasurement(bool xScaleEnabled);
        protected virtual void SetupExternalMixing() { }

        protected override void AddScpi(ScpiTree theTree)
        {
            m_GPSAMeasurement.AddScpi(theTree);
        }

        protected void SetAmplitudeCorrectionStates(bool on)
        {
            if (m_GPSAMeasurement.MeasConfig.SupportAmpcor)
                m_GPSAMeasurement.AmplitudeCorrectionsOn = on;
        }

        protected void OnCustomizeDeps(object sender, EventArgs e) { }
    }

    public class GPSAMeasurement : IMeasurement
    {
        public GPSAMeasurement(PhysicsLayer phys, IApplication app, PhysicsDatabase db, IMessageService msgService, MeasConfig cfg)
        {
            MeasConfig = cfg;
            UserTraceUI = new UserTraceUI(app.DataDictionary);
        }

        public event EventHandler CustomizeDepsEvent;

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ScpiName { get; set; }
        public int HelpContext { get; set; }
        public IDataDictionary DataDictionary { get; } = new Agilent.SA.Data.DataDictionary();
        public IMeasurementInfo MeasurementInfo { get; private set; } = new MeasurementInfo();
        public MeasConfig MeasConfig { get; }
        public UserTraceUI UserTraceUI { get; }
        public bool AmplitudeCorrectionsOn { get; set; }
        public bool NonClippingForExternalMixing { get; private set; }

        public void Init()
        {
            if (CustomizeDepsEvent != null) CustomizeDepsEvent(this, EventArgs.Empty);
        }

        public void SetMeasurementInfo(IMeasurementInfo info) { MeasurementInfo = info; }
        public void AddNonClippingParameters(bool externalMixing) { NonClippingForExternalMixing = externalMixing; }
        public virtual void AddScpi(ScpiTree theTree) { }
    }
}

namespace Agilent.SA.MeasFramework
{
    using Agilent.SA.InstInterfaces;

    public class MeasConfig
    {
        public bool Support_RF2_Input_75ohm { get; set; }
        public bool Support_RF2_Input_MXE { get; set; }
        public bool Support_RF2_Input_mmWave { get; set; }
        public bool SupportUsbPreamp { get; set; }
        public bool SupportAmpcor { get; set; }
        public bool SupportWidebandStreaming { get; set; }
        public bool SupportExternalMixing { get; set; }
    }

    public class MeasurementInfo : IMeasurementInfo { }

    public class VirtualMeasurement : IMeasurement
    {
        public VirtualMeasurement(string name, IApplication app, IMeasurement source, MeasConfig cfg)
        {
            Name = name;
            DataDictionary = source.DataDictionary;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ScpiName { get; set; }
        public int HelpContext { get; set; }
        public IDataDictionary DataDictionary { get; }
        public IMeasurementInfo MeasurementInfo { get; } = new MeasurementInfo();
    }
}

namespace Agilent.SA.Measurements.Rtsa
{
    using Agilent.Physics;
    using Agilent.Physics.Base.Services;
    using Agilent.SA.GPSA;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.MeasFramework;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;

    public enum RtsaVirtualMeas { Spectrum, PowerVsTime }

    public class RtsaMeasurement : GPSAMeasurement
    {
        public RtsaMeasurement(PhysicsLayer phys, IApplication app, PhysicsDatabase db, IMessageService msgService, MeasConfig cfg)
            : base(phys, app, db, msgService, cfg)
        {
            DataDictionary.Add("RtsaVirtualMeas", new EnumParameter
            {
                Key = "RtsaVirtualMeas", DefaultValue = RtsaVirtualMeas.Spectrum, Value = RtsaVirtualMeas.Spectrum,
            });
        }

        public override void AddScpi(ScpiTree theTree)
        {
            theTree.AddNode(":TRACe:TRIGger:COUPle", null);
            theTree.AddNode(":TRACe:CAPTure:MAXimum", null);
        }
    }
}

namespace Agilent.SA.Tools
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.UTRACE;

    public class UserTraceUI
    {
        private readonly double[][] m_traces;

        public UserTraceUI(IDataDictionary appData)
        {
            int points = (int)appData["DefaultPoints"];
            m_traces = Enumerable.Range(0, (int)appData["NUM_TRACES"]).Select(i => new double[points]).ToArray();
        }

        public void DoExportTrace(ExportTraces trace, string file)
        {
            var traces = trace == ExportTraces.AllTraces ? m_traces : new[] { m_traces[(int)trace] };
            File.WriteAllLines(file, Enumerable.Range(0, traces[0].Length).Select(
                i => string.Join(",", traces.Select(t => t[i].ToString("R", CultureInfo.InvariantCulture)))));
        }

        public void DoImportTrace(WhichTrace trace, string file)
        {
            var values = File.ReadAllLines(file).Select(
                l => double.Parse(l.Split(',')[0], CultureInfo.InvariantCulture)).ToArray();
            var target = m_traces[(int)trace];
            Array.Copy(values, target, Math.Min(values.Length, target.Length));
        }
    }
}

namespace Agilent.SA.Application.Controls
{
    using System;
    using System.Windows.Forms;
    using Agilent.SA.InstInterfaces;

    public class SoftPanel : UserControl
    {
        protected IDataDictionary _dataDictionary;
        protected IApplication _application;

        public SoftPanel(IDataDictionary data, IApplication app)
        {
            _dataDictionary = data;
            _application = app;
        }
    }

    public class SoftPanelActivationInfo
    {
        public SoftPanelActivationInfo(Type panelType, object[] args)
        {
            PanelType = panelType;
            Args = args;
        }

        public Type PanelType { get; }
        public object[] Args { get; }
    }

    public class SoftPanelContainer : Panel
    {
        public object CurrentPanel { get; private set; }

        public void SetContext(SoftPanelActivationInfo info)
        {
            ShowPanel(Activator.CreateInstance(info.PanelType, info.Args));
        }

        public void ShowPanel(object panel)
        {
            CurrentPanel = panel;
            Controls.Clear();
            var control = panel as Control ?? new Label { Text = panel.ToString() };
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }
    }
}

namespace Agilent.SA.Application.Templates
{
    using System.Windows.Forms;
    using Agilent.SA.InstInterfaces;

    public class MeasViewContainer : UserControl
    {
        public MeasViewContainer(IMeasurement meas, ApplicationView view)
        {
            Controls.Add(new Label { Text = meas.DisplayName, Dock = DockStyle.Fill });
        }
    }
}
