/*
 * Gives the RTSA measurement its own view type, handing the measurement and the application view
 * straight to MeasViewContainer and adding no behavior of its own.
 */
namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using Agilent.SA.Application;
    using Agilent.SA.Application.Templates;
    using Agilent.SA.InstInterfaces;
    #endregion

    /// <summary>
    /// The view of the RTSA measurement.
    /// </summary>
    public class RtsaMeasViewContainer : MeasViewContainer
    {
        public RtsaMeasViewContainer(IMeasurement meas, ApplicationView view)
            : base(meas, view)
        {
        }
    }
}
