using System.Windows;

namespace ArchiveSyncWpf {
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application {
    }
}
