/*
 * Shows a dialog saying a restart is needed to finish the patch, and reports the user's
 * confirmation to the caller through the dialog result.
 */
using System.Windows;
using System.Windows.Controls;

namespace PatchInstaller.Patching.UI
{
    /// <summary>
    /// Interaction logic for RebootWindow.xaml
    /// </summary>
    public partial class RebootWindow : Window
    {
        public RebootWindow()
        {
            // The named text blocks exist only after this call, so the texts below must be set
            // after it.
            InitializeComponent();
            this.txtReboot.Text = "Your computer must be restarted to finish installing the patch.";
            this.txtWarning.Text = "Save your work and close all other programs before you restart.";
        }

        private void Finish_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog then returns true to the caller; this works only when the window was
            // opened modally.
            this.DialogResult = true;            
            this.Close();
        }
    }
}
