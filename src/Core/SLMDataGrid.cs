/*
 * Extends the WPF DataGrid so that, once initialized, it fills itself with a fixed set of text
 * columns chosen by a content-category property. It also replaces the default sorting of four
 * columns with numeric or start-time comparers. Control runs from OnInitialized into
 * InitializeDataGrid, which reads the category once, so the category must be set before
 * initialization, for example as a XAML attribute; changing it later adds no columns. When a
 * column header is clicked, the Sorting handler matches the header text, flips that column's
 * direction and installs a new comparer as the CustomSort of the ItemsSource's default view.
 * Values that fail to parse sort after parsed ones when ascending and before them when descending.
 */
using BelneLia.SLM.SLMDashboardInfo;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SLMLicenseProfiler.Core
{
    public class SLMDataGrid : DataGrid
    {
        public SLMDataGrid()
        {
            // Columns are built by hand in InitializeDataGrid. Without this setting WPF would also
            // generate a column for every public property of the items, beside the hand-built
            // ones.
            AutoGenerateColumns = false;
            // Clicking a cell selects the whole row, and Ctrl or Shift extends the selection to
            // several rows.
            SelectionUnit = DataGridSelectionUnit.FullRow;
            SelectionMode = DataGridSelectionMode.Extended;
        }
        
        /// <summary>
        /// The attached property is registered under the name GridDataContentType but is read and
        /// written through the DataContentType wrapper below. Its default is Custom, for which
        /// InitializeDataGrid adds no columns.
        /// </summary>
        public static readonly DependencyProperty GridDataContentTypeProperty = DependencyProperty.RegisterAttached("GridDataContentType", typeof(DataContentCategories), typeof(SLMDataGrid), new PropertyMetadata(DataContentCategories.Custom));
        /// <summary>
        /// Content type that decides which columns the grid shows.
        /// </summary>
        public DataContentCategories DataContentType
        {
            get { return (DataContentCategories)GetValue(GridDataContentTypeProperty); }
            set { SetValue(GridDataContentTypeProperty, value); }
        }

        /// <summary>
        /// Raise the Initialized event and build the grid columns.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnInitialized(EventArgs e)
        {
            // The base call raises the Initialized event first, so handlers of that event see the
            // grid before any columns are added.
            base.OnInitialized(e);
            // Each call appends a full set of columns and subscribes the Sorting handler again, so
            // it must run only once per grid.
            InitializeDataGrid();
        }

        /// <summary>
        /// Initialize column headers based on content type.
        /// </summary>
        private void InitializeDataGrid()
        {
            //Sorting Support
            this.Sorting += SLMDataGrid_Sorting;
            
            // Replaces the system highlight brush inside this grid's resource scope, so selected
            // rows use the given colour instead of the system one.
            this.Resources[SystemColors.HighlightBrushKey] = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D4E8FA"));
            
            // Shared style for numeric-looking columns. TextAlignment set on the cell is inherited
            // by the TextBlock that each text column generates, which is what right-aligns the
            // values.
            Style dataRowStyle = new Style(typeof(DataGridCell));
            // Keeps cells focusable while removing their border, so the focused cell draws no
            // outline.
            dataRowStyle.Setters.Add(new Setter(DataGridCell.FocusableProperty, true));
            dataRowStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0)));
            // Stretching the cell to the full column width lets the text alignment take effect
            // across the whole column instead of within a content-sized cell.
            dataRowStyle.Setters.Add(new Setter(DataGridCell.HorizontalAlignmentProperty, HorizontalAlignment.Stretch));
            dataRowStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right));
            dataRowStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"))));

            // Same setters as the style above, except the text is centred. Used for Bucket, the
            // expiration date, the checkout time and Commuted.
            Style dataRowStyleCentered = new Style(typeof(DataGridCell));
            dataRowStyleCentered.Setters.Add(new Setter(DataGridCell.FocusableProperty, true));
            dataRowStyleCentered.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0)));
            dataRowStyleCentered.Setters.Add(new Setter(DataGridCell.HorizontalAlignmentProperty, HorizontalAlignment.Stretch));
            dataRowStyleCentered.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            dataRowStyleCentered.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"))));
          
            // The category is read here only. Custom, or any value other than License and Usage,
            // leaves Columns untouched, so such a grid shows only columns its owner adds.
            if (DataContentCategories.License.Equals(DataContentType))
            {
                // Binding paths are plain strings. A path that does not exist on the item leaves
                // the cell empty instead of throwing.
                DataGridTextColumn licenseName = new DataGridTextColumn();
                licenseName.Header = "License Name";
                // The first two columns have no CellStyle and keep the grid's default look and
                // left alignment.
                licenseName.Binding = new Binding("LicenseName");
                Columns.Add(licenseName);

                DataGridTextColumn productName = new DataGridTextColumn();
                productName.Header = "Product Name";
                // The "Product Name" header shows the item's ProductFamily property here, but
                // ProductName in the Usage layout.
                productName.Binding = new Binding("ProductFamily");
                Columns.Add(productName);

                // The header text "Bucket" is what SLMDataGrid_Sorting matches to apply
                // BucketSort, so renaming the header removes the numeric sort.
                DataGridTextColumn bucket = new DataGridTextColumn();
                bucket.Header = "Bucket";
                bucket.Binding = new Binding("Bucket");
                bucket.CellStyle = dataRowStyleCentered;
                Columns.Add(bucket);

                DataGridTextColumn tokenLicenseCount = new DataGridTextColumn();
                tokenLicenseCount.Header = "Total Licenses";
                tokenLicenseCount.Binding = new Binding("TotalLicenses");
                tokenLicenseCount.CellStyle = dataRowStyle;
                Columns.Add(tokenLicenseCount);

                // The header must stay "Licenses in Use" for the custom sort. LicensesInUseSort
                // parses the same CheckedoutLicenses property that this column shows.
                DataGridTextColumn licenseCountUsed = new DataGridTextColumn();
                licenseCountUsed.Header = "Licenses in Use";
                licenseCountUsed.Binding = new Binding("CheckedoutLicenses");
                licenseCountUsed.CellStyle = dataRowStyle;
                Columns.Add(licenseCountUsed);
            
                // The header must stay "Tokens in Use" for the custom sort. TokensInUseSort parses
                // TokensinUse, the property this column binds.
                DataGridTextColumn tokenUsed = new DataGridTextColumn();
                tokenUsed.Header = "Tokens in Use";
                tokenUsed.Binding = new Binding("TokensinUse");
                tokenUsed.CellStyle = dataRowStyle;
                Columns.Add(tokenUsed);

                // This and every later License column are sorted by the DataGrid's default sorting
                // on their binding path, not by a custom comparer.
                DataGridTextColumn licenseCommutedAwayInUse = new DataGridTextColumn();
                licenseCommutedAwayInUse.Header = "Licenses Commuted";
                licenseCommutedAwayInUse.Binding = new Binding("LicenseCommuted");
                licenseCommutedAwayInUse.CellStyle = dataRowStyle;
                Columns.Add(licenseCommutedAwayInUse);

                // No StringFormat is set, so the expiration value is shown as its own string form.
                DataGridTextColumn licenseExpDate = new DataGridTextColumn();
                licenseExpDate.Header = "Expiration Date";
                licenseExpDate.Binding = new Binding("ExpiryDate");
                licenseExpDate.CellStyle = dataRowStyleCentered;
                Columns.Add(licenseExpDate);

                DataGridTextColumn tokenUnits = new DataGridTextColumn();
                tokenUnits.Header = "Token Value";
                tokenUnits.Binding = new Binding("Tokens");
                tokenUnits.CellStyle = dataRowStyle;
                Columns.Add(tokenUnits);

                DataGridTextColumn tokenGlobalShare = new DataGridTextColumn();
                tokenGlobalShare.Header = "Global Share Value";
                tokenGlobalShare.Binding = new Binding("GlobalShare");
                tokenGlobalShare.CellStyle = dataRowStyle;
                Columns.Add(tokenGlobalShare);

                DataGridTextColumn licensesRemaining = new DataGridTextColumn();
                licensesRemaining.Header = "Commuter Licenses Remaining";
                licensesRemaining.Binding = new Binding("CommuterRemainingLicenses");
                licensesRemaining.CellStyle = dataRowStyle;
                Columns.Add(licensesRemaining);

                DataGridTextColumn tokenUnitsCommuted = new DataGridTextColumn();
                tokenUnitsCommuted.Header = "Commuted Token Value";
                tokenUnitsCommuted.Binding = new Binding("CommutedTokenValue");
                tokenUnitsCommuted.CellStyle = dataRowStyle;
                Columns.Add(tokenUnitsCommuted);

                DataGridTextColumn vendorInfo = new DataGridTextColumn();
                vendorInfo.Header = "Vendor Information";
                vendorInfo.Binding = new Binding("VendorInfo");
                vendorInfo.CellStyle = dataRowStyle;
                Columns.Add(vendorInfo);
                
                DataGridTextColumn birthDate = new DataGridTextColumn();
                birthDate.Header = "Birth Date";
                birthDate.Binding = new Binding("BirthDate");
                birthDate.CellStyle = dataRowStyle;
                Columns.Add(birthDate);
                
                DataGridTextColumn suiteValue = new DataGridTextColumn();
                suiteValue.Header = "Suite Value";
                suiteValue.Binding = new Binding("SuiteValue");
                suiteValue.CellStyle = dataRowStyle;
                Columns.Add(suiteValue);
                
                DataGridTextColumn commutedSuiteValue = new DataGridTextColumn();
                commutedSuiteValue.Header = "Commuted Suite Value";
                commutedSuiteValue.Binding = new Binding("CommutedSuiteValue");
                commutedSuiteValue.CellStyle = dataRowStyle;
                Columns.Add(commutedSuiteValue);
                
                DataGridTextColumn netShareLimit = new DataGridTextColumn();
                netShareLimit.Header = "Network Share Limit";
                netShareLimit.Binding = new Binding("NetworkShareLimit");
                netShareLimit.CellStyle = dataRowStyle;
                Columns.Add(netShareLimit);

                DataGridTextColumn locShareLimit = new DataGridTextColumn();
                locShareLimit.Header = "Local Share Limit";
                locShareLimit.Binding = new Binding("LocalShareLimit");
                locShareLimit.CellStyle = dataRowStyle;
                Columns.Add(locShareLimit);
                
                DataGridTextColumn versionInfoNumber = new DataGridTextColumn();
                versionInfoNumber.Header = "Version Info Number";
                versionInfoNumber.Binding = new Binding("VersionInfoNumber");
                versionInfoNumber.CellStyle = dataRowStyle;
                Columns.Add(versionInfoNumber);
                
                DataGridTextColumn minVersion = new DataGridTextColumn();
                minVersion.Header = "Min Product Version";
                minVersion.Binding = new Binding("MinProductVersion");
                minVersion.CellStyle = dataRowStyle;
                Columns.Add(minVersion);
                
                DataGridTextColumn maxVersion = new DataGridTextColumn();
                maxVersion.Header = "Max Product Version";
                maxVersion.Binding = new Binding("MaxProductVersion");
                maxVersion.CellStyle = dataRowStyle;
                Columns.Add(maxVersion);
                
                DataGridTextColumn lockingCriteria = new DataGridTextColumn();
                lockingCriteria.Header = "Lock Criteria";
                lockingCriteria.Binding = new Binding("LockingCriteria");
                lockingCriteria.CellStyle = dataRowStyle;
                Columns.Add(lockingCriteria);
                
                DataGridTextColumn lockCode = new DataGridTextColumn();
                lockCode.Header = "Lock Code";
                lockCode.Binding = new Binding("LockCode");
                lockCode.CellStyle = dataRowStyle;
                Columns.Add(lockCode);

                DataGridTextColumn commutableRule = new DataGridTextColumn();
                commutableRule.Header = "Commutable";
                commutableRule.Binding = new Binding("Commutable");
                commutableRule.CellStyle = dataRowStyle;
                Columns.Add(commutableRule);

                DataGridTextColumn licenseType = new DataGridTextColumn();
                licenseType.Header = "License Type";
                licenseType.Binding = new Binding("LicenseType");
                licenseType.CellStyle = dataRowStyle;
                Columns.Add(licenseType);

                DataGridTextColumn timeTamper = new DataGridTextColumn();
                timeTamper.Header = "Time Tamper";
                timeTamper.Binding = new Binding("TimeTamper");
                timeTamper.CellStyle = dataRowStyle;
                Columns.Add(timeTamper);
                
                DataGridTextColumn timeOutValue = new DataGridTextColumn();
                timeOutValue.Header = "Timeout Value";
                timeOutValue.Binding = new Binding("TimeOutValue");
                timeOutValue.CellStyle = dataRowStyle;
                Columns.Add(timeOutValue);
                
                DataGridTextColumn note = new DataGridTextColumn();
                note.Header = "Note";
                note.Binding = new Binding("Note");
                note.CellStyle = dataRowStyle;
                Columns.Add(note);
                
            }
            else if (DataContentCategories.Usage.Equals(DataContentType))
            {
                // Usage layout: one row per checkout, with Bucket, "Licenses in Use", "Tokens in
                // Use" and "Time Checked Out" getting custom sorting.
                DataGridTextColumn userName = new DataGridTextColumn();
                userName.Header = "User Name";
                userName.Binding = new Binding("User");
                Columns.Add(userName);

                DataGridTextColumn hostName = new DataGridTextColumn();
                hostName.Header = "Computer Name";
                hostName.Binding = new Binding("HostName");
                Columns.Add(hostName);
            
                DataGridTextColumn licenseName = new DataGridTextColumn();
                // This header is "License", not "License Name" as in the License layout.
                licenseName.Header = "License";
                licenseName.Binding = new Binding("LicenseName");
                Columns.Add(licenseName);

                DataGridTextColumn productName = new DataGridTextColumn();
                productName.Header = "Product Name";
                productName.Binding = new Binding("ProductName");
                Columns.Add(productName);
            
                // Same "Bucket" header as the License layout, so BucketSort must handle both item
                // types.
                DataGridTextColumn bucket = new DataGridTextColumn();
                bucket.Header = "Bucket";
                bucket.Binding = new Binding("Bucket");
                bucket.CellStyle = dataRowStyleCentered;
                Columns.Add(bucket);
            
                // Same header text as the License layout but bound to LicensesInUse.
                // LicensesInUseSort chooses between the two properties by item type.
                DataGridTextColumn licensesInUse = new DataGridTextColumn();
                licensesInUse.Header = "Licenses in Use";
                licensesInUse.Binding = new Binding("LicensesInUse");
                licensesInUse.CellStyle = dataRowStyle;
                Columns.Add(licensesInUse);
            
                // Binds Tokens. TokensInUseSort reads Tokens for LicenseUsageInfo items and
                // TokensinUse for LicenseInfoFlex items.
                DataGridTextColumn tokens = new DataGridTextColumn();
                tokens.Header = "Tokens in Use";
                tokens.Binding = new Binding("Tokens");
                tokens.CellStyle = dataRowStyle;
                Columns.Add(tokens);
            
                DataGridTextColumn startTime = new DataGridTextColumn();
                startTime.Header = "Time Checked Out";
                startTime.Binding = new Binding("StartTime");
                // The format is built once at initialization from the current culture's long time
                // pattern. With a pattern of "h:mm:ss tt" it becomes "yyyy-MMM-dd h:mm:ss tt". A
                // later culture change does not update it.
                startTime.Binding.StringFormat = "yyyy-MMM-dd " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                startTime.CellStyle = dataRowStyleCentered;
                Columns.Add(startTime);
            
                DataGridTextColumn commuted = new DataGridTextColumn();
                commuted.Header = "Commuted";
                commuted.Binding = new Binding("Commuted");
                commuted.CellStyle = dataRowStyleCentered;
                Columns.Add(commuted);
            }
        }

        //SORTING SUPPORT
        private void SLMDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Handles a header click by matching header text. Any header not matched below keeps
            // e.Handled false, so the DataGrid applies its default sort for that column.
            DataGridColumn column = e.Column;
            // The cast requires column headers to be strings or null; a header of another type
            // would throw here.
            if((string)column.Header == "Bucket")
            {
                // Marking the event handled stops the DataGrid's default sort, which would
                // otherwise override the custom order set below.
                e.Handled = true;

                // Toggle rule: a column with no direction or Descending becomes Ascending, and
                // Ascending becomes Descending, so the first click sorts ascending. Storing it on
                // the column also updates the header's sort arrow.
                System.ComponentModel.ListSortDirection direction = (column.SortDirection != System.ComponentModel.ListSortDirection.Ascending)
                                        ? System.ComponentModel.ListSortDirection.Ascending
                                        : System.ComponentModel.ListSortDirection.Descending;
                column.SortDirection = direction;

                // The explicit cast requires the default view of ItemsSource to be a
                // ListCollectionView, as it is for IList sources. A null ItemsSource yields a null
                // view, and no sort is applied.
                ListCollectionView lcv = (ListCollectionView)(CollectionViewSource.GetDefaultView(this.ItemsSource));
                // A new comparer is built on each click because each comparer carries a fixed
                // direction. Assigning CustomSort makes the view re-sort all items at once.
                System.Collections.IComparer bucketSort = new BucketSort(direction);
                if (lcv != null)
                    lcv.CustomSort = bucketSort;
            }
            // These are separate if blocks, but the four header texts differ, so at most one block
            // runs per click.
            if ((string)column.Header == "Licenses in Use")
            {
                e.Handled = true;

                System.ComponentModel.ListSortDirection direction = (column.SortDirection != System.ComponentModel.ListSortDirection.Ascending)
                                        ? System.ComponentModel.ListSortDirection.Ascending
                                        : System.ComponentModel.ListSortDirection.Descending;
                column.SortDirection = direction;

                ListCollectionView lcv = (ListCollectionView)(CollectionViewSource.GetDefaultView(this.ItemsSource));
                System.Collections.IComparer licenseUsedCountSort = new LicensesInUseSort(direction);
                if (lcv != null)
                    lcv.CustomSort = licenseUsedCountSort;
            }
            if ((string)column.Header == "Tokens in Use")
            {
                e.Handled = true;

                System.ComponentModel.ListSortDirection direction = (column.SortDirection != System.ComponentModel.ListSortDirection.Ascending)
                                        ? System.ComponentModel.ListSortDirection.Ascending
                                        : System.ComponentModel.ListSortDirection.Descending;
                column.SortDirection = direction;

                ListCollectionView lcv = (ListCollectionView)(CollectionViewSource.GetDefaultView(this.ItemsSource));
                System.Collections.IComparer tokenUsedSort = new TokensInUseSort(direction);
                if (lcv != null)
                    lcv.CustomSort = tokenUsedSort;
            }
            // Checkout time is ordered only among LicenseUsageInfo items; DateTimeCustomSort
            // treats any other pair as equal.
            if ((string)column.Header == "Time Checked Out")
            {
                e.Handled = true;

                System.ComponentModel.ListSortDirection direction = (column.SortDirection != System.ComponentModel.ListSortDirection.Ascending)
                                        ? System.ComponentModel.ListSortDirection.Ascending
                                        : System.ComponentModel.ListSortDirection.Descending;
                column.SortDirection = direction;

                ListCollectionView lcv = (ListCollectionView)(CollectionViewSource.GetDefaultView(this.ItemsSource));
                System.Collections.IComparer startTimeSort = new DateTimeCustomSort(direction);
                if (lcv != null)
                    lcv.CustomSort = startTimeSort;
            }

        }
    }

    // SORTING HELPER CLASSES

    // Bucket sort implements Icomparer and ListSortDirection for sorting
    public class BucketSort : System.Collections.IComparer
    {
        /// <summary>
        /// Set once in the constructor. Reversing the order needs a new instance, which the Sorting
        /// handler creates.
        /// </summary>
        private System.ComponentModel.ListSortDirection _direction;
        public BucketSort(System.ComponentModel.ListSortDirection direction)
        {
            _direction = direction;
        }

        /// <summary>
        /// Orders items by Bucket parsed as Int32. For example "3" and "10" parse to 3 and 10, so
        /// ascending returns -1 and "3" comes first, whereas a plain string sort would put "10"
        /// first. Both items are cast by the runtime type of x, so both must be the same type.
        /// </summary>
        public int Compare(object x, object y)
        {
            // Reference equality, which also returns 0 when both items are null.
            if (x == y) return 0;
            int valueX;
            int valueY;
            bool convertXSuccess;
            bool convertYSuccess;
            // A null x fails this type test and goes to the LicenseUsageInfo branch. There the
            // null-conditional reads give a null string, and TryParse returns false for it.
            if (x?.GetType() == typeof(SLMLicenseProfiler.Model.LicenseInfoFlex))
            {
                SLMLicenseProfiler.Model.LicenseInfoFlex xValues = (SLMLicenseProfiler.Model.LicenseInfoFlex)x;
                SLMLicenseProfiler.Model.LicenseInfoFlex yValues = (SLMLicenseProfiler.Model.LicenseInfoFlex)y;
                // x is known to be non-null here, so only y needs the null-conditional read.
                convertXSuccess = Int32.TryParse(xValues.Bucket, out valueX);
                convertYSuccess = Int32.TryParse(yValues?.Bucket, out valueY);
            }
            else
            {
                LicenseUsageInfo xValues = (LicenseUsageInfo)x;
                LicenseUsageInfo yValues = (LicenseUsageInfo)y;
                convertXSuccess = Int32.TryParse(xValues?.Bucket, out valueX);
                convertYSuccess = Int32.TryParse(yValues?.Bucket, out valueY);
            }
            // The magnitude comparison is written once, and the direction decides only the sign of
            // the result.
            if(convertXSuccess && convertYSuccess)
            {
                if (valueX == valueY) return 0;
                if (valueX > valueY)
                {
                    if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                        return 1;
                    else
                        return -1;
                }
                else
                {   // (valueX < valueY)
                    if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                        return -1;
                    else
                        return 1;
                }

            }
            else if(!convertXSuccess && convertYSuccess)
            {
                // Only x is unparseable, for example "" against "2". Ascending returns 1, putting
                // x after y, so unparseable or null buckets go to the end ascending and to the
                // start descending.
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return 1;
                else
                    return -1;
            }
            else if(!convertYSuccess && convertXSuccess)
            {
                // Mirror of the case above: a parseable x goes before an unparseable y when
                // ascending.
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return -1;
                else
                    return 1;
            }
            else
            {
                // Two unparseable values count as equal, so their relative order is left to the
                // view's sort.
                return 0;
            }
        }
    }
    // LicensesInUse sort implements Icomparer and ListSortDirection for sorting
    public class LicensesInUseSort : System.Collections.IComparer
    {
        /// <summary>
        /// Fixed at construction; the Sorting handler creates a new comparer for each click.
        /// </summary>
        private System.ComponentModel.ListSortDirection _direction;
        public LicensesInUseSort(System.ComponentModel.ListSortDirection direction)
        {
            _direction = direction;
        }

        /// <summary>
        /// Same ordering rules as BucketSort, but on licenses in use. For LicenseInfoFlex it parses
        /// the CheckedoutLicenses string; for LicenseUsageInfo it parses the text form of
        /// LicensesInUse.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == y) return 0;
            int valueX;
            int valueY;
            bool convertXSuccess;
            bool convertYSuccess;
            if (x?.GetType() == typeof(SLMLicenseProfiler.Model.LicenseInfoFlex))
            {
                SLMLicenseProfiler.Model.LicenseInfoFlex xValues = (SLMLicenseProfiler.Model.LicenseInfoFlex)x;
                SLMLicenseProfiler.Model.LicenseInfoFlex yValues = (SLMLicenseProfiler.Model.LicenseInfoFlex)y;
                convertXSuccess = Int32.TryParse(xValues.CheckedoutLicenses, out valueX);
                convertYSuccess = Int32.TryParse(yValues?.CheckedoutLicenses, out valueY);
            }
            else
            {
                LicenseUsageInfo xValues = (LicenseUsageInfo)x;
                LicenseUsageInfo yValues = (LicenseUsageInfo)y;
                // The null-conditional skips ToString for a null item, giving null and a failed
                // parse. A value whose text is not a valid Int32 is grouped with the unparseable
                // values.
                convertXSuccess = Int32.TryParse(xValues?.LicensesInUse.ToString(), out valueX);
                convertYSuccess = Int32.TryParse(yValues?.LicensesInUse.ToString(), out valueY);
            }
            if (convertXSuccess && convertYSuccess)
            {
                if (valueX == valueY) return 0;
                if (valueX > valueY)
                {
                    if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                        return 1;
                    else
                        return -1;
                }
                else
                {   // (valueX < valueY)
                    if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                        return -1;
                    else
                        return 1;
                }

            }
            else if (!convertXSuccess && convertYSuccess)
            {
                // An unparseable x sorts after a parseable y when ascending and before it when
                // descending.
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return 1;
                else
                    return -1;
            }
            else if (!convertYSuccess && convertXSuccess)
            {
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return -1;
                else
                    return 1;
            }
            else
            {
                // Neither value parses, so the pair is treated as equal.
                return 0;
            }
        }
    }
    // TokensInUse sort implements Icomparer and ListSortDirection for sorting
    public class TokensInUseSort : System.Collections.IComparer
    {
        /// <summary>
        /// Fixed at construction; the Sorting handler creates a new comparer for each click.
        /// </summary>
        private System.ComponentModel.ListSortDirection _direction;
        public TokensInUseSort(System.ComponentModel.ListSortDirection direction)
        {
            _direction = direction;
        }

        /// <summary>
        /// Same ordering rules as BucketSort, applied to TokensinUse for LicenseInfoFlex items and
        /// to the text form of Tokens for LicenseUsageInfo items.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (x == y) return 0;
            int valueX;
            int valueY;
            bool convertXSuccess;
            bool convertYSuccess;
            if (x?.GetType() == typeof(SLMLicenseProfiler.Model.LicenseInfoFlex))
            {
                SLMLicenseProfiler.Model.LicenseInfoFlex xValues = (SLMLicenseProfiler.Model.LicenseInfoFlex)x;
                SLMLicenseProfiler.Model.LicenseInfoFlex yValues = (SLMLicenseProfiler.Model.LicenseInfoFlex)y;
                convertXSuccess = Int32.TryParse(xValues.TokensinUse, out valueX);
                convertYSuccess = Int32.TryParse(yValues?.TokensinUse, out valueY);
            }
            else
            {
                LicenseUsageInfo xValues = (LicenseUsageInfo)x;
                LicenseUsageInfo yValues = (LicenseUsageInfo)y;
                // The round trip through ToString and TryParse means a Tokens value outside the
                // Int32 range, or with non-integer text, counts as unparseable.
                convertXSuccess = Int32.TryParse(xValues?.Tokens.ToString(), out valueX);
                convertYSuccess = Int32.TryParse(yValues?.Tokens.ToString(), out valueY);
            }
            if (convertXSuccess && convertYSuccess)
            {
                if (valueX == valueY) return 0;
                if (valueX > valueY)
                {
                    if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                        return 1;
                    else
                        return -1;
                }
                else
                {   // (valueX < valueY)
                    if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                        return -1;
                    else
                        return 1;
                }

            }
            else if (!convertXSuccess && convertYSuccess)
            {
                // An unparseable x sorts after a parseable y when ascending and before it when
                // descending.
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return 1;
                else
                    return -1;
            }
            else if (!convertYSuccess && convertXSuccess)
            {
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return -1;
                else
                    return 1;
            }
            else
            {
                // Neither value parses, so the pair is treated as equal.
                return 0;
            }
        }
    }
    // DateTime sort implements Icomparer and ListSortDirection for sorting
    public class DateTimeCustomSort : System.Collections.IComparer
    {
        /// <summary>
        /// Fixed at construction; the Sorting handler creates a new comparer for each click.
        /// </summary>
        private System.ComponentModel.ListSortDirection _direction;
        public DateTimeCustomSort(System.ComponentModel.ListSortDirection direction)
        {
            _direction = direction;
        }

        public int Compare(object x, object y)
        {
            // A null on either side compares equal to anything, so null rows are not moved
            // relative to their neighbours.
            if (x == y || x == null || y == null) return 0;
            // This is an exact type match, so subclasses and LicenseInfoFlex items all compare as
            // equal and stay unordered.
            if (x.GetType() != typeof(LicenseUsageInfo) || y.GetType() != typeof(LicenseUsageInfo)) return 0;
            LicenseUsageInfo xValues = (LicenseUsageInfo)x;
            LicenseUsageInfo yValues = (LicenseUsageInfo)y;

            // A later StartTime returns 1 when ascending, placing it after the earlier one, and -1
            // when descending.
            if (xValues.StartTime > yValues.StartTime)
            {
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return 1;
                else
                    return -1;
            }
            if (xValues.StartTime < yValues.StartTime)
            {
                if (_direction == System.ComponentModel.ListSortDirection.Ascending)
                    return -1;
                else
                    return 1;
            }
                // Equal start times leave the pair in the view's order.
                return 0;
        }
    }

    /// <summary>
    /// Numbering starts at 1, so the enum's default value 0 has no name. The property metadata uses
    /// Custom as its default instead.
    /// </summary>
    public enum DataContentCategories
    {
        License = 1,
        Usage = 2,
        Custom = 3
    }
}    
