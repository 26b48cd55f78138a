#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CS0618 // Type or member is obsolete

#region "Directives"

using System;
using System.CodeDom.Compiler;
using System.Windows;

#endregion "Directives"

namespace SLMLicenseProfiler
{
    #region "Class"

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

    #endregion "Class"
}
#pragma warning restore IDE1006 // Naming Styles
#pragma warning restore CS0618 // Type or member is obsolete
