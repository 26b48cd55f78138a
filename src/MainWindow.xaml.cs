#pragma warning disable IDE1006 // Naming Styles

#region "Directives"

using System.Diagnostics;
using System.Windows;
using SLMLicenseProfiler.Interfaces;
using SLMLicenseProfiler.Model;
using SLMLicenseProfiler.Service;
using SLMLicenseProfiler.ViewModel;

#endregion "Directives"

namespace SLMLicenseProfiler
{
    #region "Class"

    /// <summary>
    /// Interaction logic for MainWindow.xaml: lists the license servers and opens the configured
    /// tools and the license file comparison.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region "Fields"

        /// <summary>
        /// Servers and tools of the program.
        /// </summary>
        private readonly IConfigurator _configurator;

        /// <summary>
        /// Opens the tools. Created in the constructor below, so it uses the
        /// "SemaphoreProcessor" semaphore.
        /// </summary>
        private readonly JobService _jobService;

        #endregion "Fields"

        #region "Constructors/Destructors"

        /// <summary>
        /// Starts the trace log, loads the servers and tools and shows them.
        /// </summary>
        public MainWindow()
        {
            Trace.Listeners.Add(new LicenseTraceListener());
            InitializeComponent();
            _jobService = new JobService();
            _configurator = new Configurator();
            _configurator.LoadServerItems();
            _configurator.LoadToolItems();
            ServerListBox.ItemsSource = _configurator.ServerList;
            ToolButtons.ItemsSource = _configurator.ToolItems;
        }

        #endregion "Constructors/Destructors"

        #region "Private Methods"

        /// <summary>
        /// Opens the tool of the clicked button.
        /// </summary>
        /// <param name="sender">the tool's button</param>
        /// <param name="e">e</param>
        private void OpenTool(object sender, RoutedEventArgs e)
        {
            _jobService.OpenTool((Tool)((FrameworkElement)sender).DataContext);
        }

        /// <summary>
        /// Opens the comparison of two license files.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CompareLicenseFiles(object sender, RoutedEventArgs e)
        {
            new DiffLicenseFiles(new VMCompareLicenseFile(_configurator, new InteractionService())).ShowDialog();
        }

        #endregion "Private Methods"
    }

    #endregion "Class"
}
#pragma warning restore IDE1006 // Naming Styles
