using System.Windows;
using PatchInstaller.Patching.UI;
using PatchInstaller.Utilities;

namespace QuadaRo.Patching.UI.PatchInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void mainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Windows keeps PendingFileRenameOperations only while files wait to be replaced at the
            // next restart; a key that can't be opened leaves GetValue returning null.
            RegistryHelper registryHelper = new RegistryHelper();
            registryHelper.OpenKey("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Control\Session Manager");
            object pendingRenames = registryHelper.GetValue("PendingFileRenameOperations");
            registryHelper.Close();

            if (null != pendingRenames)
            {
                RebootWindow rebootWindow = new RebootWindow();
                rebootWindow.Owner = this;
                rebootWindow.ShowDialog();
                // Closing the last window ends the program, and App's app_Exit releases the mutex.
                this.Close();
            }
            else
            {
                this.txtStatus.Text = "No restart is needed to finish installing the patch.";
            }
        }
    }
}
