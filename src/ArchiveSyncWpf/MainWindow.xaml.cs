/*
 * Lets the user pick a file, parses it with CallRecord, prints the calls to the console and binds
 * the parsed list to the list box.
 */
using System.Windows;
using Microsoft.Win32;
using call_record;

namespace ArchiveSyncWpf {
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : Window {
        public MainWindow() {
            InitializeComponent();
        }

        private void OpenButton_Click(object sender, RoutedEventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            // ShowDialog returns a nullable bool, so cancelling (false or null) leaves the list
            // unchanged.
            if (dialog.ShowDialog(this) != true)
                return;
            CallRecord record = new CallRecord();
            record.ReadFile(dialog.FileName);
            record.Display();
            callListBox.ItemsSource = record.CallList;
        }
    }
}
