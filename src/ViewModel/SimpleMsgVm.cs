using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SLMLicenseProfiler.ViewModel
{
    /// <summary>
    /// View model of SimpleMsg: a title, a message and the system icon of its type.
    /// </summary>
    public class SimpleMsgVm
    {
        #region Constructors/Destructors

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="title">window title</param>
        /// <param name="message">message</param>
        /// <param name="msgType">type of the message, which chooses the icon</param>
        public SimpleMsgVm(string title, string message, SimpleMsgType msgType)
        {
            Title = title;
            Message = message;
            MsgType = msgType;
            OpenLogCommand = new RelayCommand(OpenLog);
            CloseCommand = new RelayCommand(param => CloseRequest?.Invoke(this, EventArgs.Empty));
        }

        #endregion

        #region Properties

        public string Title { get; }

        public string Message { get; }

        public SimpleMsgType MsgType { get; }

        /// <summary>
        /// System icon of the message type; none for Undefined.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                System.Drawing.Icon icon = null;
                switch (MsgType)
                {
                    case SimpleMsgType.Error: icon = System.Drawing.SystemIcons.Error; break;
                    case SimpleMsgType.Warning: icon = System.Drawing.SystemIcons.Warning; break;
                    case SimpleMsgType.Info: icon = System.Drawing.SystemIcons.Information; break;
                    case SimpleMsgType.Success: icon = System.Drawing.SystemIcons.Shield; break;
                }
                return icon == null ? null : Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }

        public ICommand OpenLogCommand { get; }

        public ICommand CloseCommand { get; }

        #endregion

        #region Events

        /// <summary>
        /// Asks the window to close.
        /// </summary>
        public event EventHandler CloseRequest;

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens the log file with the program the system has for it.
        /// </summary>
        private void OpenLog(object parameter)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            try
            {
                Process.Start(LicenseTraceListener.LogFilePath);
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError, ex, "ERROR");
            }
        }

        #endregion
    }
}
