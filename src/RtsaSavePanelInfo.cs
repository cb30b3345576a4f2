namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using Agilent.SA.Application;
    using Agilent.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.UTRACE;
    using Agilent.SA.Util;
    #endregion

    /// <summary>
    /// The Save panel: saves the trace that RtsaSaveTrace names, 13 being all traces.
    /// </summary>
    public class RtsaSavePanelInfo : SoftPanelInfo
    {
        #region Local Data
        private IDataDictionary m_data;
        private IApplication m_application;
        #endregion

        public RtsaSavePanelInfo(IDataDictionary data, IApplication app)
            : base(data, new object[] { app })
        {
            m_data = data;
            m_application = app;
        }

        public void Save(string fileName)
        {
            // The parameter runs from 1, the enum from 0.
            int trace = m_data.SafeGet<IntParameter>("RtsaSaveTrace").Value;
            m_application.ExportTrace((ExportTraces)(trace - 1), fileName);
        }
    }
}
