using System.Diagnostics;
using System.Windows;
using Microsoft.Win32;
using SLMLicenseProfiler.Interfaces;
using SLMLicenseProfiler.ViewModel;

namespace SLMLicenseProfiler.Service
{
    /// <summary>
    /// User prompts shown with the program's message window and the system's dialogs.
    /// </summary>
    public class InteractionService : IInteraction
    {
        #region Service Methods

        /// <summary>
        /// Shows the message in a SimpleMsg dialog with the icon of its type.
        /// </summary>
        public void ShowSimpleMessage(string title, string msg, MessageBoxImage imgToShow = MessageBoxImage.Asterisk)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            SimpleMsgType msgType = SimpleMsgType.Undefined;
            switch (imgToShow)
            {
                case MessageBoxImage.Error: msgType = SimpleMsgType.Error; break;
                case MessageBoxImage.Warning: msgType = SimpleMsgType.Warning; break;
                case MessageBoxImage.Information: msgType = SimpleMsgType.Info; break;
                case MessageBoxImage.Question: msgType = SimpleMsgType.Info; break;
            }
            new SimpleMsg(new SimpleMsgVm(title, msg, msgType)).ShowDialog();
        }

        /// <summary>
        /// Asks a Yes/No question; true for Yes.
        /// </summary>
        public bool AskYesNoQuestion(string title, string msg)
        {
            return MessageBox.Show(msg, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Asks a Yes/No question with the warning icon; true for Yes.
        /// </summary>
        public bool AskYesNoQuestionWarning(string title, string msg)
        {
            return MessageBox.Show(msg, title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Asks for a file to save to; "" when cancelled.
        /// </summary>
        public string GetSaveFilename(string title, bool warnIfExists = true, string extension = "")
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.OverwritePrompt = warnIfExists;
            return ShowFileDialog(dialog, title, extension);
        }

        /// <summary>
        /// Asks for a file to open, starting in defaultDir; "" when cancelled.
        /// </summary>
        public string GetOpenFilename(string title, string extension = "", string defaultDir = "")
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = defaultDir;
            return ShowFileDialog(dialog, title, extension);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows a file dialog that offers files with the extension; the chosen path, or "".
        /// </summary>
        private static string ShowFileDialog(FileDialog dialog, string title, string extension)
        {
            dialog.Title = title;
            dialog.DefaultExt = extension;
            if (!string.IsNullOrEmpty(extension))
            {
                string pattern = "*." + extension.TrimStart('.');
                dialog.Filter = pattern + "|" + pattern;
            }
            return dialog.ShowDialog() == true ? dialog.FileName : "";
        }

        #endregion
    }
}
