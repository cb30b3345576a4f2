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
    /// The Recall panel: recalls a file into the trace that RtsaRecallTrace names.
    /// </summary>
    public class RtsaRecallPanel : SoftPanel
    {
        public RtsaRecallPanel(IDataDictionary data, IApplication app)
            : base(data, app)
        {
        }

        public void Recall(string fileName)
        {
            // The parameter runs from 1, the enum from 0.
            int trace = _dataDictionary.SafeGet<IntParameter>("RtsaRecallTrace").Value;
            _application.ImportTrace((WhichTrace)(trace - 1), fileName);
        }
    }
}
