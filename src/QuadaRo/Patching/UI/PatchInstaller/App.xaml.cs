using System.Resources;
using System.Threading;
using System.Windows;
using System.Xml.XPath;
using QuadaRo.Patching;

namespace QuadaRo.Patching.UI.PatchInstaller
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Private Members

        /// <summary>
        /// the named mutex used for installation
        /// </summary>
        private Mutex namedMutex = null;

        /// <summary>
        /// whether this process owns the named mutex
        /// </summary>
        private bool ownsMutex = false;

        #endregion Private Members

        #region Private Methods

        private void app_Startup(object sender, StartupEventArgs e)
        {
            // Create a named mutex to lock in PatchInstaller process
            try
            {
                // Passing true requests initial ownership; ownsMutex is true only if this call
                // created the mutex, so a second instance gets false and must not release it.
                this.namedMutex = new Mutex(true, "PatchInstaller_{C47B9628-8D45-4d3e-9228-D17B26002E8F}", out this.ownsMutex);
            }
            catch
            {
                // On failure, such as access denied, the app runs without the lock and app_Exit
                // skips cleanup.
                this.namedMutex = null;
            }
        }

        private void app_Exit(object sender, ExitEventArgs e)
        {
            if (null != this.namedMutex)
            {
                if (this.ownsMutex)
                {
                    // ReleaseMutex throws when the calling thread does not own the mutex, hence
                    // the ownsMutex check.
                    this.namedMutex.ReleaseMutex();
                }
                this.namedMutex.Close();
            }
        }

        #endregion Private Methods
    }
}
