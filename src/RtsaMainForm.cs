namespace Agilent.SA.RtsaApplication
{
    #region Using Directives

    using System;
    using System.Windows.Forms;
    using Agilent.SA.DisplayElements;
    #endregion

    /// <summary>
    /// The main window: holds the RTSA application and its view, starts the application when
    /// shown and stops and disposes it when closed.
    /// </summary>
    public class RtsaMainForm : Form
    {
        #region Local Data
        private RtsaApplication m_application;
        #endregion

        public RtsaMainForm()
        {
            m_application = new RtsaApplication();
            m_application.Initialize(null, null);
            Text = m_application.ApplicationName;
            Controls.Add(new RtsaApplicationView(new InstrumentStyle(), m_application) { Dock = DockStyle.Fill });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_application.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_application.Stop();
            m_application.Dispose();
            base.OnFormClosed(e);
        }
    }
}
