/*
 * Supplies the process entry point for the RTSA application. Main is marked STAThread, the
 * threading model Windows Forms expects, and passes the command-line arguments unchanged to the
 * base class's generic DoMain routine, which carries out startup.
 */
namespace Agilent.SA.RtsaApplication
{
	#region Using directives

	using System;
    
	using System.Windows.Forms;

    using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.DisplayElements;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Data;
	using Agilent.SA.Util;
	using Agilent.SA.MeasFramework;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Tools;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.Rtsa;

    #endregion

    #region RtsaMain class

    /// <summary>
    /// Entry point class for the RTSA application.
    /// </summary>
    internal class RtsaMain : Agilent.Sa.SystemBase.ApplicationMainBase
    {

        #region Methods
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The type arguments tell the shared startup routine which entry class and which main
            // form type to use for this application.
            Agilent.Sa.SystemBase.ApplicationMainBase.DoMain<RtsaMain, RtsaMainForm>(args);
        }
        #endregion
    }
    #endregion
}
