using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BelneLia.SLM.SLMDashboardInfo;
using SLMLicenseProfiler.Interfaces;
using SLMLicenseProfiler.Model;
using SLMLicenseProfiler.Service;

namespace SLMLicenseProfiler.ViewModel
{
    /// <summary>
    /// View model of DiffLicenseFiles: reads two license files and lines up their licenses, so
    /// that row i of both lists shows the same license.
    /// </summary>
    public class VMCompareLicenseFile : INotifyPropertyChanged
    {
        #region Variables

        private const string TITLE = "Compare License Files";

        private readonly IConfigurator _configurator;
        private readonly IInteraction _interaction;
        private string _filePath1 = "";
        private string _filePath2 = "";
        private string _hiddenColumns = "";

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="configurator">gives the product names</param>
        /// <param name="interaction">shows the messages</param>
        public VMCompareLicenseFile(IConfigurator configurator, IInteraction interaction)
        {
            _configurator = configurator;
            _interaction = interaction;
            CmdDiffFiles = new RelayCommand(param => DiffFiles(),
                param => !string.IsNullOrEmpty(FilePath1) && !string.IsNullOrEmpty(FilePath2));
        }

        #endregion

        #region Properties

        public string FilePath1
        {
            get { return _filePath1; }
            set { _filePath1 = value; OnPropChanged(nameof(FilePath1)); }
        }

        public string FilePath2
        {
            get { return _filePath2; }
            set { _filePath2 = value; OnPropChanged(nameof(FilePath2)); }
        }

        /// <summary>
        /// Comma-separated headers of the columns to hide; setting it fills RemoveHeaders1.
        /// </summary>
        public string HiddenColumns
        {
            get { return _hiddenColumns; }
            set
            {
                _hiddenColumns = value ?? "";
                RemoveHeaders1 = _hiddenColumns.Split(',').Select(header => header.Trim()).Where(header => header.Length > 0).ToList();
                OnPropChanged(nameof(HiddenColumns));
                IsHeadersChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Headers of the columns hidden in both grids.
        /// </summary>
        public List<string> RemoveHeaders1 { get; private set; } = new List<string>();

        public List<LicenseInfoFlex> LicenseListFinal1 { get; private set; } = new List<LicenseInfoFlex>();

        public List<LicenseInfoFlex> LicenseListFinal2 { get; private set; } = new List<LicenseInfoFlex>();

        /// <summary>
        /// Compares the two files; it can run when both paths are filled in.
        /// </summary>
        public ICommand CmdDiffFiles { get; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the license lists are replaced.
        /// </summary>
        public event EventHandler IsListChanged;

        /// <summary>
        /// Raised when the hidden columns change.
        /// </summary>
        public event EventHandler IsHeadersChanged;

        /// <summary>
        /// Asks the window to close.
        /// </summary>
        public event EventHandler CloseRequest;

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads both files and replaces the two lists with their licenses lined up.
        /// </summary>
        private void DiffFiles()
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            foreach (string path in new[] { FilePath1, FilePath2 })
            {
                if (!File.Exists(path))
                {
                    _interaction.ShowSimpleMessage(TITLE, "The file " + path + " does not exist.", MessageBoxImage.Error);
                    return;
                }
            }

            List<string> failedLines = new List<string>();
            List<ILicenseSummaryInfo> licenses1 = ReadLicenses(FilePath1, failedLines);
            List<ILicenseSummaryInfo> licenses2 = ReadLicenses(FilePath2, failedLines);
            if (failedLines.Count > 0)
            {
                _interaction.ShowSimpleMessage(TITLE, "These license lines could not be read:" + Environment.NewLine + string.Join(Environment.NewLine, failedLines), MessageBoxImage.Warning);
            }

            Dictionary<string, string> productKeys = _configurator.LoadProductKeyMapDetails();
            LockMaskLookUp lockMasks = new LockMaskLookUp();
            List<LicenseInfoFlex> list1 = new List<LicenseInfoFlex>();
            List<LicenseInfoFlex> list2 = new List<LicenseInfoFlex>();
            foreach (ILicenseSummaryInfo license1 in licenses1)
            {
                // A name that occurs twice pairs with the next unpaired license of that name.
                ILicenseSummaryInfo license2 = licenses2.FirstOrDefault(license => license.FeatureName == license1.FeatureName);
                licenses2.Remove(license2);
                list1.Add(new LicenseInfoFlex(ToLicenseInfo(license1, productKeys, lockMasks)));
                list2.Add(new LicenseInfoFlex(ToLicenseInfo(license2, productKeys, lockMasks)));
            }
            foreach (ILicenseSummaryInfo license2 in licenses2)
            {
                list1.Add(new LicenseInfoFlex(ToLicenseInfo(null, productKeys, lockMasks)));
                list2.Add(new LicenseInfoFlex(ToLicenseInfo(license2, productKeys, lockMasks)));
            }

            LicenseListFinal1 = list1;
            LicenseListFinal2 = list2;
            IsListChanged?.Invoke(this, EventArgs.Empty);
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "EXIT", "VERBOSE");
        }

        /// <summary>
        /// One summary for each license line of the file: a non-blank line that does not start
        /// with '#'. Lines that cannot be decoded go to failedLines instead.
        /// </summary>
        private List<ILicenseSummaryInfo> ReadLicenses(string path, List<string> failedLines)
        {
            List<ILicenseSummaryInfo> licenses = new List<ILicenseSummaryInfo>();
            string contents = new JobService().GetFileData(path);
            foreach (string line in contents.Split('\n').Select(text => text.Trim()))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                ILicenseSummaryInfo license = new LicenseSummaryInfo(line);
                if (string.IsNullOrEmpty(license.ErrorMsg))
                {
                    licenses.Add(license);
                }
                else
                {
                    failedLines.Add(line + ": " + license.ErrorMsg);
                }
            }
            return licenses;
        }

        /// <summary>
        /// The license of a summary, or a blank one when it is null.
        /// </summary>
        private static LicenseInfo ToLicenseInfo(ILicenseSummaryInfo summary, Dictionary<string, string> productKeys, LockMaskLookUp lockMasks)
        {
            LicenseInfo info = new LicenseInfo() { VendorInfo = null, BirthDate = "", Bucket = "", ClientInfoList = null, ExpiryDate = "", LicenseName = "", LockCode = "", LockCriteria = "", ProductFamily = "", SystemName = "" };
            if (summary != null)
            {
                string productFamily;
                LOCKMASKINFO lockMask = lockMasks.LockMaskLookUpList.FirstOrDefault(mask => mask.Criteria == summary.LockCriteria);
                info.LicenseName = summary.FeatureName;
                info.ProductFamily = productKeys.TryGetValue(summary.FeatureName, out productFamily) ? productFamily : "";
                info.LockCode = summary.LockCode;
                info.LockCriteria = lockMask != null ? lockMask.Description : summary.LockCriteria.ToString();
                info.IsStandalone = summary.IsStandAlone ? 1 : 0;
                info.BirthDate = summary.DateBorn.ToString("yyyy-MM-dd");
                info.ExpiryDate = summary.DateExp.ToString("yyyy-MM-dd");
            }
            return info;
        }

        /// <summary>
        /// Raises PropertyChanged for the property.
        /// </summary>
        private void OnPropChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        #endregion
    }
}
