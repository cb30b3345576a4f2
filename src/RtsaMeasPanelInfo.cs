/*
 * Describes the Meas Setup soft panel, passing the data dictionary through and wrapping the
 * application as the only constructor argument.
 */
namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    #endregion

    /// <summary>
    /// The Meas Setup panel.
    /// </summary>
    public class RtsaMeasPanelInfo : SoftPanelInfo
    {
        public RtsaMeasPanelInfo(IDataDictionary data, IApplication app)
            : base(data, new object[] { app })
        {
        }
    }
}
