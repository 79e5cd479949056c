/*
 * Example window whose handlers exercise the library's dialogs: one shows a waiting message for
 * two seconds, the other throws and catches a nested exception and passes it to ExceptionDialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using BelneLia.Visualisation.Controls.Dialogs;

namespace Example
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // The overlay shows until its first caption, message or Clear.
            waiting.Clear();
        }

        /// <summary>
        /// The handler is async void, so it returns to the dispatcher at the await and the window
        /// stays responsive during the delay.
        /// </summary>
        private async void Wait_Click(object sender, RoutedEventArgs e)
        {
            object tag = waiting.AddMessage("Working…");
            await Task.Delay(2000);
            // The tag from AddMessage is what identifies this message for removal.
            waiting.RemoveMessage(tag);
        }

        private void Exception_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The exception is thrown and caught so that it carries a stack trace before it
                // reaches the dialog.
                throw new InvalidOperationException("The example failed on purpose.",
                    new ArgumentException("The inner exception."));
            }
            catch (Exception exception)
            {
                ExceptionDialog.ShowDlg(this, exception);
            }
        }
    }
}
