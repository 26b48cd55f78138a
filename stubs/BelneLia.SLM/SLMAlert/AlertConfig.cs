// Stand-in for BelneLia.SLM.SLMAlert.AlertConfig of the maker's SLM library, which is not
// available here: a plain window in place of the alert setup dialog.
using System.Windows;

namespace BelneLia.SLM.SLMAlert
{
    /// <summary>
    /// Alert setup dialog.
    /// </summary>
    public class AlertConfig : Window
    {
        public AlertConfig()
        {
            Title = "Configure Alerts";
            Width = 400;
            Height = 300;
        }
    }
}
