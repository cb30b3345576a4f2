namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using Agilent.SA.Application.Controls;
    using Agilent.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.UTRACE;
    using Agilent.SA.Util;
    #endregion

    /// <summary>
    /// The Export Data panel: exports the trace that ExportTrace names, 13 being all traces.
    /// </summary>
    public class RtsaExportDataPanel : SoftPanel
    {
        public RtsaExportDataPanel(IDataDictionary data, IApplication app)
            : base(data, app)
        {
        }

        public void Export(string fileName)
        {
            // The parameter runs from 1, the enum from 0.
            int trace = _dataDictionary.SafeGet<IntParameter>("ExportTrace").Value;
            _application.ExportTrace((ExportTraces)(trace - 1), fileName);
        }
    }
}
