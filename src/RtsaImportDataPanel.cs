namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using Agilent.SA.Application.Controls;
    using Agilent.SA.Data;
    using Agilent.SA.GPSA;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.UTRACE;
    using Agilent.SA.Util;
    #endregion

    /// <summary>
    /// The Import Data panel: imports a file into the trace that ImportTrace names.
    /// </summary>
    public class RtsaImportDataPanel : SoftPanel
    {
        #region Local Data
        private GPSAMeasurement m_measurement;
        #endregion

        public RtsaImportDataPanel(IDataDictionary data, IApplication app, GPSAMeasurement meas)
            : base(data, app)
        {
            m_measurement = meas;
        }

        public void Import(string fileName)
        {
            // The parameter runs from 1, the enum from 0.
            int trace = _dataDictionary.SafeGet<IntParameter>("ImportTrace").Value;
            m_measurement.UserTraceUI.DoImportTrace((WhichTrace)(trace - 1), fileName);
        }
    }
}
