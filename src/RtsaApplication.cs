namespace Agilent.SA.RtsaApplication
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Agilent.SA.Application.Controls;
    using Agilent.SA.Application;
	using Agilent.SA.InstInterfaces;
    using Agilent.SA.UTRACE;
	using Agilent.SA.Instr.Core;
	using Agilent.SA.Ccl.Common;
    using Agilent.SA.Application.Templates;
	using Agilent.SA.MeasFramework;
	using Agilent.SA.Data;
    using Agilent.SA.Util;
    using Agilent.SA.DisplayElements;
    using Agilent.SA.GPSA;
    using Agilent.SA.Measurements;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Measurements.Rtsa;
    using Agilent.Physics.Base.Services;
	using Agilent.Physics.Base.Services.Impl;
    using Agilent.Physics;
    using Agilent.SA.Types;
    using Keysight.SA.Data;
    using Xsa.Measurement.Core;
    using Keysight.Ccl.Api.UI.Scpi;
    #region Application Class

    /// <summary>
    /// The RTSA application.
    /// </summary>
    public class RtsaApplication : GPSAApplication
	{
		#region CONSTANTS

		/// <summary>
		/// <c>MAX_POINTS</c> is the maximum number of points in the
		/// display.  This corresponds to the maximum number of available
		/// data points in the data history.  
		/// </summary>
		protected const int MAX_POINTS = 	1024;     
		
		/// <summary>
		/// <c>DEFAULT_POINTS</c> is the default number of points in the 
		/// display.
		/// </summary>
		protected const int DEFAULT_POINTS = 871;
		protected const int NUM_TRACES = 12;
		protected const int MAX_NUM_DETECTORS = 1;
		
		#endregion
		
        #region Local Data
        protected IBooleanParameter m_resumeIO;
        private RtsaMeasurement m_RtsaMeasurement;
        private IMeasurementInfo _rtsaMeasurementInfo;
        private IMeasurementInfo _pvtMeasurementInfo;
        private IMeasurement _pvtMeas;
        #endregion
        #region Constructor
        /// <summary>
        /// The RtsaApplication constructor.
        /// </summary>
		public RtsaApplication() : base()
        {
                  
			m_measList = new Type[1];
			m_measList[0] = typeof(GPSAMeasurement);  // for future expansion
            
			//----- Set the ApplicationName. This is used elsewhere  ----------
			ApplicationName = "RTSA";
            HelpContext = 51000;

			// The order here defines the measurement indices reported by GetMeasurementName:
			// "RTSA" is 0 and "PVTime" is 1.
			_confNames = new StringCollection();
			_confNames.Add("RTSA"); 
			_confNames.Add("PVTime"); 
        }
        #endregion

        #region Initialize
        /// <summary>
        /// The RtsaApplication Initialize method.
        /// </summary>
		public override void Initialize (IApplicationInfo appInfo, String measName)
		{
			base.Initialize(appInfo, measName);

            // This cast relies on AddGpsaMeasurement having created an RtsaMeasurement, which
            // base.Initialize is expected to trigger; any other type would throw
            // InvalidCastException here.
            m_RtsaMeasurement = (RtsaMeasurement)m_GPSAMeasurement;
            SetDefaultOrSelectedMeasurement(m_RtsaMeasurement, measName);
        }

        #endregion

         #region DoStart

        protected override void DoStart()
        {
            // Amplitude corrections are turned on before the base start runs and turned off before
            // the base stop runs.
            SetAmplitudeCorrectionStates(true);
            base.DoStart();
        }
        protected override void DoStop()
        {
            SetAmplitudeCorrectionStates(false);
            base.DoStop();
        }

        #endregion 
        #region Measurement Methods
        protected override void AddGpsaMeasurement(bool xScaleEnabled)
        {
            m_GPSAMeasurement = new RtsaMeasurement(m_phys, this, m_db, m_msgService, CreateRtsaMeasConfig());
            // Dispose unsubscribes this handler, so the measurement does not keep a reference to
            // this application.
            m_GPSAMeasurement.CustomizeDepsEvent += OnCustomizeDeps;

            // initialize our single measurement
            m_GPSAMeasurement.Init();
            m_GPSAMeasurement.DisplayName = "Spectrum";
            m_GPSAMeasurement.Name = "RTSA";
            m_GPSAMeasurement.ScpiName = "RTSA";
            m_GPSAMeasurement.HelpContext = 52002;
            _rtsaMeasurementInfo = m_GPSAMeasurement.MeasurementInfo;
            AddMeasurement("RTSA", m_GPSAMeasurement);

            if (IsXa)
            {
                // Power vs Time is a virtual measurement layered on the same underlying spectrum
                // measurement, so both share one data dictionary and switch through the
                // RtsaVirtualMeas parameter.
                var meas = new VirtualMeasurement("PVT", this, m_GPSAMeasurement, CreatePvTMeasConfig())
                {
                    DisplayName = "Power vs Time",
                    ScpiName = "PVTime",
                    HelpContext = 52084,
                };
                _pvtMeas = meas;
                _pvtMeasurementInfo = _pvtMeas.MeasurementInfo;
                AddMeasurement(meas);
            }
        }

        private MeasConfig CreateRtsaMeasConfig()
        {
            var cfg = new MeasConfig();
            cfg.Support_RF2_Input_75ohm = true;
            cfg.Support_RF2_Input_MXE = false;
            cfg.Support_RF2_Input_mmWave = true;
            cfg.SupportUsbPreamp = false;
            cfg.SupportAmpcor = true;
            cfg.SupportWidebandStreaming = true;
            cfg.SupportExternalMixing = true;
            return cfg;
        }

        private MeasConfig CreatePvTMeasConfig()
        {
            var cfg = new MeasConfig();
            cfg.Support_RF2_Input_75ohm = true;
            cfg.Support_RF2_Input_MXE = false;
            cfg.SupportUsbPreamp = false;
            cfg.SupportAmpcor = true;
            cfg.SupportWidebandStreaming = true;
            return cfg;
        }

        private static bool IsXa
        {
            get
            {
                var p = InstrumentServiceProvider.GetService<IPresentation>();
                // With no presentation service registered, the Xa behavior is assumed, so Power vs
                // Time is still added and the measurement setter still switches.
                return p == null || p.CurrentPresentation == UiType.Xa;
            }
        }

        public override IMeasurement CurrentMeasurement
        {
            get { return m_GPSAMeasurement; }
            set
            {
                if (IsXa)
                {
                    IMeasurementInfo info = _rtsaMeasurementInfo;
                    RtsaVirtualMeas measType = RtsaVirtualMeas.Spectrum;
                    if (value == _pvtMeas)
                    {
                        measType = RtsaVirtualMeas.PowerVsTime;
                        info = _pvtMeasurementInfo;
                    }
                    // Selects which virtual measurement the shared spectrum measurement computes;
                    // any value other than the power-versus-time object falls back to Spectrum.
                    // Outside the Xa presentation the setter does nothing, and the getter always
                    // returns the single underlying measurement.
                    m_GPSAMeasurement.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").Value = measType;
                    m_GPSAMeasurement.SetMeasurementInfo(info);
                }
            }
        }

        protected override void SetupExternalMixing()
        {
            if (m_GPSAMeasurement != null)
            {
                // Passing true adds the parameters that must not be clipped while external mixing
                // is in use.
                m_GPSAMeasurement.AddNonClippingParameters(true);
            }
        }

        protected override bool SupportsNfe()
        {
            return false;
        }

        protected override void DoExportTrace(ExportTraces trace, string fileName)
        {
            m_GPSAMeasurement.UserTraceUI.DoExportTrace(trace, fileName);
        }
        protected override void DoImportTrace(WhichTrace trace, string fileName)
        {
            m_GPSAMeasurement.UserTraceUI.DoImportTrace(trace, fileName);
        }
    
        protected override void AddConfInitNode()
		{
			base.AddConfInitNode();

			// Add other measurements' configure
			// Index 1 of _confNames is "PVTime", the order set in the constructor; reordering that
			// list would register this configure command under the wrong name.
			AddConfInitCmd(new PvtConfMeas(CurrentMeasurement, this), null, _confNames[1]);

		}
        public override void GetMeasurementName(out int measIndex)
        {
            if (CurrentMeasurement != null)
            {
                var param = CurrentMeasurement.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas");
                // Only Spectrum maps to "RTSA"; every other RtsaVirtualMeas value is reported as
                // "PVTime".
                if (param.Value.Equals(RtsaVirtualMeas.Spectrum))
                {
                    measIndex = _confNames.IndexOf("RTSA");
                }
                else
                {
                    measIndex = _confNames.IndexOf("PVTime");
                }
            }
            else
            {
                // -1 signals that no measurement is current.
                measIndex = -1;
            }
        }

        #endregion 
        #region DataDictionary Methods
        /// <summary>
		/// GetPlatformInformation
		/// </summary>
		protected override void GetPlatformInformation() 
        {
			// this call always sets up all the defaults
			base.GetPlatformInformation();
			// -----------------  modifications specific to this Application below  ------------------

			DataDictionary["MaxPoints"] = MAX_POINTS;
			DataDictionary["DefaultPoints"] = DEFAULT_POINTS;
			DataDictionary["MaxNumDetectors"] = MAX_NUM_DETECTORS;
			DataDictionary["NUM_TRACES"] = NUM_TRACES;          // used for trace export

			// Make import/export trace parameters range from 1->12
			// We use 1..x instead of 0..x-1 for the traces
			var iParam = new IntParameter{ DefaultValue = 1, MaxValue = NUM_TRACES, MinValue = 1, Key = "ImportTrace" };
			// Export allows one more than NUM_TRACES, so the range is 1 to 13 while import stops
			// at 12.
			var eParam = new IntParameter{ DefaultValue = 1, MaxValue = NUM_TRACES+1, MinValue = 1, Key = "ExportTrace" };
			DataDictionary["ImportTrace"] = iParam;
			DataDictionary["ExportTrace"] = eParam;

			double freq = 100.0;
			DataDictionary["SpanMin"] = freq;	// this is a double because bigger than 32 bits
			DataDictionary["NonZeroSpanMin"] = freq;

            // Save matches export with a range of 1 to 13, while recall, like import, is limited
            // to 1 to 12.
            var saveTraceParam = new IntParameter { DefaultValue = 1, MaxValue = NUM_TRACES + 1, MinValue = 1, Key = "RtsaSaveTrace" };
            var recallTraceParam = new IntParameter { DefaultValue = 1, MaxValue = NUM_TRACES, MinValue = 1, Key = "RtsaRecallTrace" };

            DataDictionary["RtsaSaveTrace"] = saveTraceParam;
            DataDictionary["RtsaRecallTrace"] = recallTraceParam;

			m_resumeIO = new BooleanParameter();
			m_resumeIO.Key = "ResumeIO";
			m_resumeIO.DefaultValue = false;		// Default OFF
			m_resumeIO.Value		= m_resumeIO.DefaultValue;
			m_resumeIO.SaveRecallType = SaveRecallEnum.PersistentNoApp;
			DataDictionary.Add("ResumeIO", m_resumeIO);
        }

        protected override void DoResume()
        {
            // Resume sets the ResumeIO flag before the base resume runs. The flag persists without
            // being tied to the application state.
            m_resumeIO.Value = true;
            base.DoResume();
        }

        protected override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            // Both nodes keep their numeric suffix internally but hide it from the
            // customer-visible remote command syntax; a node that is absent is skipped.
            var node = theTree.FindNode(":TRACe:TRIGger:COUPle");
            if (node != null)
            {
                node.NumericSuffixCustomerVisible = false;
            }
            node = theTree.FindNode(":TRACe:CAPTure:MAXimum");
            if (node != null)
            {
                node.NumericSuffixCustomerVisible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_GPSAMeasurement != null)
                {
                    m_GPSAMeasurement.CustomizeDepsEvent -= OnCustomizeDeps;
                }
            }
            base.Dispose(disposing);
        }
        #endregion        
        #region PvtConfMeas Class
        protected class PvtConfMeas : ApplicationBase.ConfMeas
        {
			public PvtConfMeas(IMeasurement meas, IApplication app) :
				base(meas, app)
			{
			}
			public override void Configure()
			{
				// call base class Configure so that it uses correct default states
				base.Configure();
                // This runs after the base defaults have been applied, so the measurement ends up
                // in Power vs Time rather than the default Spectrum.
                _meas.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").Value = RtsaVirtualMeas.PowerVsTime;
			}

            public override void ConfigureNoDefault()
            {
                // The measurement is switched to Power vs Time without resetting the other
                // parameters to their defaults.
                _meas.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").Value = RtsaVirtualMeas.PowerVsTime;
            }
        }
        #endregion
    }
    #endregion

    #region ApplicationView Class

    /// <summary>
    /// The RtsaApplicationView.
    /// </summary>
    public class RtsaApplicationView : ApplicationView
	{
		#region Local Data
        private RtsaMeasViewContainer m_rtsaMeasViewContainer;
		private System.ComponentModel.IContainer components;
		#endregion

        #region Constructor/Destructor
        /// <summary>
		/// The ApplicationView Constructor
		/// </summary>
		public RtsaApplicationView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary>
		/// The ApplicationView Constructor
		/// </summary>
		public RtsaApplicationView(InstrumentStyle theStyle, IApplication theApp)
			: base(theStyle, theApp)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();


			if (Application != null)
			{
				IMeasurement aMeas = Application.CurrentMeasurement;

				// The save and recall panels are registered before the view container is added,
				// using the measurement that is current at construction.
				AddSaveRecallStuff(aMeas);

				//----- add the RtsaViewContainer to the Application View
                m_rtsaMeasViewContainer = new RtsaMeasViewContainer(aMeas, this);
				AddView(aMeas, m_rtsaMeasViewContainer);
				ActiveMeasurementView = m_rtsaMeasViewContainer;
            }
		}
        #endregion
        #region AddSaveRecallStuff
        /// <summary>
        /// AddSaveRecallStuff
        /// </summary>
        /// <param name="imeas"></param>
        private void AddSaveRecallStuff(IMeasurement imeas)
        {
            // This is null if the measurement is not a GPSAMeasurement, and the import panel
            // receives it as given.
            GPSAMeasurement aMeas = imeas as GPSAMeasurement;

            // register my Export ASCII data panel:
            SoftPanel exportPanel = new RtsaExportDataPanel(this.DataDictionary, _application);
            // The cast assumes the save/recall service also implements ISaveRecallUI; if it does
            // not, InvalidCastException is thrown.
            ISaveRecallUI saveRecallUi = (ISaveRecallUI)InstrumentServiceProvider.GetService<ISaveRecallService>();
            saveRecallUi.Register(SaveRecallPanelType.ExportData, _application.Name, exportPanel);

            // register my Import solution line:
            SoftPanel importPanel = new RtsaImportDataPanel(this.DataDictionary, _application, aMeas);
            saveRecallUi.Register(SaveRecallPanelType.ImportData, _application.Name, importPanel);
        }
        #endregion
        #region ShowMeasurePanel and ProcessModeSetup
        /// <summary>
		/// The opening panel to use for Measurement panels
		/// </summary>
		public override void ShowMeasurePanel()
		{
            // Bring up the Meas Setup Panel.
			if(_softPanelContainer != null) 
                _softPanelContainer.SetContext(new SoftPanelActivationInfo(typeof(RtsaMeasPanelInfo),
                                               new Object[] { DataDictionary, _application }));
		}


        /// <summary>
        /// The opening panel for the Mode panels.
        /// </summary>
        protected override void ProcessModeSetup()
        {
            // The arguments are passed positionally to RtsaModeSetupPanelInfo, whose constructor
            // takes a data dictionary and an object array, so the flags travel as that array.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RtsaModeSetupPanelInfo),
                                 new Object[] { null, new Object[] { true, false } }));
        }
        #endregion  // ShowMeasurePanel and ProcessModeSetup

        #region RecallPanelType and SavePanelType

        /// <summary>
        /// The panel to set when Recall panel button is pushed.
        /// </summary>
        override protected Type RecallPanelType
        {
            get { return typeof(RtsaRecallPanel); }
        }

        /// <summary>
        /// The panel to set when Save panel button is pushed.
        /// </summary>
        override protected Type SavePanelType
        {
            get { return typeof(RtsaSavePanelInfo); }
        }


        #endregion RecallPanelType and SavePanelType

        #region Dispose and InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        ///  Required method for Designer support - do not modify 
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		}
        #endregion
        #endregion
    }
    #endregion
}
