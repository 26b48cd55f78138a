/*
 * Declares dialog operations: showing a message with an icon, asking plain or warning yes/no
 * questions, and asking for a file name to save or open.
 */
using System.Windows;

namespace SLMLicenseProfiler.Interfaces
{
    public interface IInteraction
    {
        void ShowSimpleMessage(string title, string msg, MessageBoxImage imgToShow = MessageBoxImage.Asterisk);

        bool AskYesNoQuestion(string title, string msg);

        bool AskYesNoQuestionWarning(string title, string msg);

        string GetSaveFilename(string title, bool warnIfExists = true, string extension = "");

        string GetOpenFilename(string title, string extension = "", string defaultDir = "");
    }
}
