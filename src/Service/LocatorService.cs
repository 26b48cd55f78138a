/*
 * Turns a tool's PathRef string, shaped as a kind, a backslash and the rest, into an install path
 * or a command option. Callers read these through the properties after calling
 * GetSoftwareDirectoryLocation. "Registry" PathRefs read a value under HKEY_LOCAL_MACHINE.
 * "EnvironmentVariable" PathRefs naming the common application data folder resolve to that folder.
 * "DynamicBinding" sets the command option to "ConfigureAlerts". Errors are logged and not thrown,
 * and fields a call does not touch keep their earlier values.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using BelneLia.SLM;
using SLMLicenseProfiler.Interfaces;
using BelneLia.SLM.SLMDashboardInfo;

namespace SLMLicenseProfiler.Service
{
    public class LocatorService : IFileIO
    {
        string _type;
        string _key;
        string _location;
        string _installPath;
        string _commandOption;

        public void GetSoftwareDirectoryLocation(string pathref)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose,"ENTER","VERBOSE");
            try
            {
                _commandOption = "";
                if (pathref != "")
                {
                    // A PathRef without a backslash makes the index -1, so Substring throws and
                    // the catch below only logs it.
                    _type = pathref.Substring(0, pathref.IndexOf('\\'));

                    if (_type == "Registry")
                    {
                        // For example, "Registry\SOFTWARE\Foo\InstallDir" gives the key
                        // "SOFTWARE\Foo\" with its trailing backslash and the value name
                        // "InstallDir".
                        _key = pathref.Substring(pathref.IndexOf('\\') + 1, ((pathref.LastIndexOf('\\') - pathref.IndexOf('\\')))); 
                        _location = pathref.Substring(pathref.LastIndexOf("\\") + 1);

                        // A missing key makes OpenSubKey return null, and the null-conditional
                        // read then sets _installPath to null.
                        using (RegistryKey HKLM = Registry.LocalMachine.OpenSubKey(_key))
                        {
                            // If the value is missing, GetValue returns null and ToString throws.
                            // That is caught, the key is still closed, and _installPath keeps its
                            // previous value.
                            _installPath = HKLM?.GetValue(_location).ToString();
                        }
                    }
                    else if (_type == "EnvironmentVariable")
                    {
                        _key = "";
                        _location = pathref.Substring(pathref.IndexOf('\\') + 1);
                        // Any other folder name leaves _installPath as it was.
                        if (_location == "Environment.SpecialFolder.CommonApplicationData")
                        {
                            _installPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                        }
                    }
                    else if (_type == "DynamicBinding")
                    {
                        _key = "";
                        _commandOption = "ConfigureAlerts";

                    }
                }
                else
                {
                    // An empty PathRef clears all the results; _commandOption was already cleared
                    // above.
                    _type = "";
                    _key = "";
                    _location = "";
                    _installPath = "";
                }
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError,e,"ERROR");
            }
        }

        public string InstallPath
        {           
            get {
                return this._installPath;
            }
            set {
                _installPath = value;
            }
        }

        public string CommandOption {
            get
            {
                return _commandOption;
            }
            set
            {
                _commandOption = value;
            }

        }
    }
}
