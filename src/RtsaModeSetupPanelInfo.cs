/*
 * Builds the RTSA mode setup panel: it hands the dictionary and argument array to the base class
 * unchanged, then sets its help context.
 */
namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    #endregion

	public class RtsaModeSetupPanelInfo : ModeSetupPanelBaseInfo
    {
        public RtsaModeSetupPanelInfo(IDataDictionary data, object[] args)
            : base( data, args )
		{
            HelpContext = 51001;
		}
    }
}
