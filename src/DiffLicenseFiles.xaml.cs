/*
 * Two WPF windows live here. One compares two license lists side by side in grids dg1 and dg2, and
 * the other shows a message bound to SimpleMsgVm. The comparison window follows three
 * VMCompareLicenseFile events: a list change rebinds both grids, a header change collapses the
 * listed columns and reruns the diff command, and a close request closes the window. Scrolling
 * either grid moves the other to the same offsets, and the other grid's ScrollViewer is found by
 * searching the visual tree. The message window binds its view model and closes when that view
 * model raises CloseRequest.
 */
#region "Directives"
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CS0618 // Type or member is obsolete
#endregion "Directives"

#region "References"

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using SLMLicenseProfiler;
using SLMLicenseProfiler.Model;
using SLMLicenseProfiler.ViewModel;
using BelneLia.SLM.SLMDashboardInfo;

#endregion "References" 

namespace SLMLicenseProfiler
{
    #region "Compare License Files"

    /// <summary>
    /**Interaction logic for DiffLicenseFiles.xaml **/
    /// </summary>
    public partial class DiffLicenseFiles : Window, INotifyPropertyChanged
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Conformed the view model, to be VMCompareLicenseFile.
        /// </summary>
        /// <param name="vm"></param>
        public DiffLicenseFiles(VMCompareLicenseFile vm)
        {
            // InitializeComponent must run first, because the handlers wired below touch dg1, dg2,
            // Path1 and Path2, which only exist once the XAML is loaded.
            InitializeComponent();
            _vm = vm;
            this.DataContext = _vm;
            _vm.IsListChanged += Load;
            _vm.CloseRequest += (sender, e) => Close();
            _vm.IsHeadersChanged += OnHeadersChanged;
        }

        #endregion "Constructors/Destructors"
        #region "Fields"

        /// <summary>
        /// View model of the window.
        /// </summary>
        VMCompareLicenseFile _vm;

        #endregion "Fields"

        #region "Public Methods"

        /// <summary>
        /// Handles a change of the license lists.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Load(object sender, EventArgs e)
        {
            // Reassigning ItemsSource picks up the view model's current list objects, so the grids
            // follow a list instance that has been replaced as well as one that has been changed
            // in place.
            dg1.ItemsSource = _vm.LicenseListFinal1;
            dg2.ItemsSource = _vm.LicenseListFinal2;
        }

        /// <summary>
        /// Used when onloaded event is triggered.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void OnLoadedEvent(object sender, RoutedEventArgs e)
        {
            // The placeholder has empty strings, zero counts and null vendor and client info. The
            // same LicenseInfoFlex instance is added to both lists, so each grid shows this blank
            // row once the window has loaded.
            LicenseInfoFlex dummyFlex = new LicenseInfoFlex(new LicenseInfo() { VendorInfo = null, BirthDate = "", Bucket = "", CheckedoutLicenses = 0, ClientInfoList = null, CommuterRemainingLicenses = 0, ExpiryDate = "", GlobalShare = 0, IsCommutable = 0, IsRedundant = 0, IsStandalone = 0, LicenseCommuted = 0, LicenseName = "", LockCode = "", LockCriteria = "", NetworkShareLimit = 0, ProductFamily = "", RemainingLicenses = 0, SystemName = "", TimeOutValue = 0, Tokens = 0, TokensCommuted = 0, TokensinUse = 0, TotalLicenses = 0 });
            _vm.LicenseListFinal1.Add(dummyFlex);
            _vm.LicenseListFinal2.Add(dummyFlex);
            dg1.ItemsSource = _vm.LicenseListFinal1;
            dg2.ItemsSource = _vm.LicenseListFinal2;
        }

        /// <summary>
        /// Handles to set the headers to its visible or not.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>

        public void ClickDiffLicenseFiles(object sender, RoutedEventArgs e)
        {
            // Each pass collapses the columns whose header matches one entry and restores every
            // other column to Auto width with MinWidth 20. Later passes therefore undo earlier
            // ones: with headers A and B, pass A hides A, then pass B restores A and hides B.
            for (int i = 0; i < _vm.RemoveHeaders1.Count; i++)
            {
                dg1.Columns.Where(x => x.Header.ToString().Equals(_vm.RemoveHeaders1[i])).ToList().ForEach(x => { x.MinWidth = 0; x.Width = 0; });
                dg1.Columns.Where(x => !x.Header.ToString().Equals(_vm.RemoveHeaders1[i])).ToList().ForEach(x => { x.MinWidth = 20; x.Width = DataGridLength.Auto; });
                dg2.Columns.Where(x => x.Header.ToString().Equals(_vm.RemoveHeaders1[i])).ToList().ForEach(x => { x.MinWidth = 0; x.Width = 0; });
                dg2.Columns.Where(x => !x.Header.ToString().Equals(_vm.RemoveHeaders1[i])).ToList().ForEach(x => { x.MinWidth = 20; x.Width = DataGridLength.Auto; });
            }
            // An empty RemoveHeaders1 skips both loops, so this is where every column in both
            // grids is made visible again.
            if (_vm.RemoveHeaders1.Count == 0)
            {
                dg1.Columns.ToList().ForEach(x => { x.MinWidth = 20; x.Width = DataGridLength.Auto; });
                dg2.Columns.ToList().ForEach(x => { x.MinWidth = 20; x.Width = DataGridLength.Auto; });
            }
            // This second pass only hides and never restores, so every header listed in
            // RemoveHeaders1 ends at zero width in both grids. With A and B, both A and B end
            // hidden. Matching compares Header.ToString() by exact, case-sensitive equality.
            for (int i = 0; i < _vm.RemoveHeaders1.Count; i++)
            {
                dg1.Columns.Where(x => x.Header.ToString().Equals(_vm.RemoveHeaders1[i])).ToList().ForEach(x => { x.MinWidth = 0; x.Width = 0; });
                dg2.Columns.Where(x => x.Header.ToString().Equals(_vm.RemoveHeaders1[i])).ToList().ForEach(x => { x.MinWidth = 0; x.Width = 0; });
            }
            // Refreshes dg2's default style after its column widths have changed.
            dg2.UpdateDefaultStyle();
        }

        /// <summary>
        /// Scroll Changed handling.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Whichever grid raised the event, the other grid is moved to the same horizontal and
            // vertical offsets, which keeps their rows and columns aligned. That move raises
            // ScrollChanged on the other grid, which then sets the first grid to offsets it
            // already has.
            if (sender == dg1)
            {
                var scrollViewer = GetScrollViewer(dg2);
                if (scrollViewer != null)
                {
                    scrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
                    scrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                }
            }
            else
            {
                var scrollViewer = GetScrollViewer(dg1);
                if (scrollViewer != null)
                {
                    scrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
                    scrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
                }
            }
        }

        /// <summary>
        /// Get scroll viewver on data grid.
        /// </summary>
        /// <param name="element">uielement.</param>
        /// <returns></returns>
        public static ScrollViewer GetScrollViewer(UIElement element)
        {
            // A null element, or a tree with no ScrollViewer, gives null. A grid that has not yet
            // built its template has no visual children, so it also gives null.
            if (element == null) return null;

            ScrollViewer retour = null;
            // The search is depth-first and fully explores child 0 before it looks at child 1. The
            // retour == null condition stops it at the first ScrollViewer found. A child that is
            // not a UIElement is passed on as null, yields null, and the search moves to the next
            // sibling.
            for (Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(element) && retour == null; i++)
            {
                if (VisualTreeHelper.GetChild(element, i) is ScrollViewer)
                {
                    retour = (ScrollViewer)(VisualTreeHelper.GetChild(element, i));
                }
                else
                {
                    retour = GetScrollViewer(VisualTreeHelper.GetChild(element, i) as UIElement);
                }
            }
            return retour;
        }

        private void OnHeadersChanged(object sender, EventArgs e)
        {
            // Reuses the click handler with a fresh RoutedEventArgs to reapply the column widths.
            // The diff is rerun only when both path boxes hold text and CmdDiffFiles reports that
            // it can execute.
            RoutedEventArgs args = new RoutedEventArgs();
            ClickDiffLicenseFiles(sender, args);
            if (!(string.IsNullOrEmpty(Path1.Text) || string.IsNullOrEmpty(Path2.Text)))
            {
                if (_vm.CmdDiffFiles.CanExecute(null))
                {
                    _vm.CmdDiffFiles.Execute(null);
                }
            }
        }

        #endregion "Public Methods"

        #region "INotifyPropertyChanged Members"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private helper method raise the property changed event 
        /// for a specified property.
        /// </summary>
        /// <param name="propName">string name</param>
        private void OnPropChanged(string propName)
        {
            // The delegate is null while no handler is subscribed, so the event is raised only
            // when at least one listener exists.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion "INotifyPropertyChanged Members"


    }

    #endregion "Compare License Files"

    #region "Simple Message Box"

    /// <summary>
    /// Interaction logic for SimpleMsg.xaml
    /// </summary>
    public partial class SimpleMsg : Window
    {
        #region Variables

        // ViewModel for Simple Message.
        private SimpleMsgVm _simpleMsgVM;

        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Default ctor
        /// </summary>
        public SimpleMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="simpleMsgVM">view model</param>
        public SimpleMsg(SimpleMsgVm simpleMsgVM)
            : this()
        {
            // Entry is traced at verbose level. Any exception from storing or initializing the
            // view model is traced at error level and swallowed, so the constructor still
            // completes.
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            try
            {
                _simpleMsgVM = simpleMsgVM;
                Initialize();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError, ex, "ERROR");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// SimpleMsg initializer
        /// </summary>
        private void Initialize()
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            try
            {
                // Binds the window to the view model and lets the view model close the window by
                // raising CloseRequest. With a null view model, DataContext stays null, the
                // subscription throws, and the exception is only traced, leaving the window
                // without a close handler.
                this.DataContext = _simpleMsgVM;
                _simpleMsgVM.CloseRequest += new EventHandler(_simpleMsgVM_CloseRequest);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError, ex, "ERROR");
            }

        }

        /// <summary>
        /// Close request
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _simpleMsgVM_CloseRequest(object sender, EventArgs e)
        {
            // Runs whenever the view model raises CloseRequest and closes this window.
            this.Close();
        }

        #endregion
    }

    #endregion "Simple Message Box"


}
#pragma warning restore IDE1006 // Naming Styles
#pragma warning restore CS0618 // Type or member is obsolete
