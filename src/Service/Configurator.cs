/*
 * Builds the data the profiler shows: product key names from an XML file in the shared
 * program-data folder, launchable tools from an XML file beside the running assembly, license
 * servers from the machine registry plus a per-user XML file, and one registry option for the user
 * view. Servers from both sources gather in one list. LoadServerItems reads the registry first,
 * then the file, skipping names already held (compared case-insensitively after trimming), and
 * then copies the registry addresses into the user file. Most file reads and writes go through
 * JobService, which holds a named semaphore around each. No method here clears ToolItems or the
 * server list, so repeated loads append.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Xml;
using SLM = BelneLia.SLM;
using System.Windows;
using SLMLicenseProfiler.Interfaces;
using SLMLicenseProfiler.Model;
using System.Linq;
using Microsoft.Win32;

namespace SLMLicenseProfiler.Service
{
    /// <summary>
    /// Callers run the Load methods first; until then ToolItems and ServerList stay empty and
    /// DisableUserView stays null.
    /// </summary>
    public class Configurator : IConfigurator
    {
        #region Properties
        private const string TOOL_CONFIG_FILE = "\\Config\\SLMtoolsconfig.xml";
        /// <summary>
        /// Appended to the roaming per-user AppData folder; the server file loader and
        /// SaveServertoUserConfig both use the resulting path.
        /// </summary>
        private const string SERVER_ITEMS_FILE = "\\BelneLia\\SLM\\SeverList.xml";
        /// <summary>
        /// Opened under HKEY_LOCAL_MACHINE; every value under it is read as one server address or a
        /// comma-separated list of them.
        /// </summary>
        private const string SERVER_ITEMS_KEY = "SOFTWARE\\BelneLia\\SLM\\Configuration\\Servers";
        /// <summary>
        /// Appended to the shared program-data folder, so every user reads the same key map.
        /// </summary>
        private const string PRODUCT_KEYMAP_PATH = "\\BelneLia\\SLM\\ProductKeyMap.xml";
        
        private const string GREYED = "_greyed.";
       
        /// <summary>
        /// Filled by both server loaders and returned as is by ServerList, so callers holding the
        /// list see entries added later.
        /// </summary>
        private List<IModelBase> servers = new List<IModelBase>();
        

      
        /// <summary>
        /// Collection of ToolItem
        /// </summary>
        public List<IModelBase> ToolItems { get; } = new List<IModelBase>();

        /// <summary>
        /// Opened under HKEY_LOCAL_MACHINE; only its DisableUserView value is read.
        /// </summary>
        private const string OPTIONS_ITEMS_KEY = "SOFTWARE\\BelneLia\\SLM\\AspenOneLicensingTool";
        #endregion

        #region Constructors
        /// <summary>
        /// Creates Instance of Configurator
        /// </summary>
        public Configurator()
        {
            
        }
        #endregion

        #region Service Methods
        /// <summary>
        /// Return list of Keymap details
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> LoadProductKeyMapDetails()
        {
            Dictionary<String, String> productKeys =
                   new Dictionary<String, String>();
            // If this file is missing, the empty dictionary is returned.
            string productKeyMapPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                    PRODUCT_KEYMAP_PATH;

            if (File.Exists(productKeyMapPath))
            {
                XmlDocument doc = new XmlDocument();
                JobService jService = new JobService();
                try
                {
                    // GetFileData returns an empty string when the read fails, so LoadXml throws
                    // here too. After the message the document stays empty, no Product elements
                    // are found and an empty dictionary is returned.
                    doc.LoadXml(jService.GetFileData(productKeyMapPath));
                }
                catch (Exception)
                {
                    MessageBox.Show("Error loading ProductKeyMap.xml.", "SLM License Profiler", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // Product elements at any depth are taken in document order.
                XmlNodeList xnList = doc.GetElementsByTagName("Product");
                for (int index = 0; index < xnList.Count; index++)
                {

                    XmlAttributeCollection productCatalog =
                                                        xnList.Item(index)?.Attributes;
                    // filter productkey
                    if(productCatalog != null)
                    {
                        // Attributes are taken by position, not by name: the first is the key and
                        // the second the display name, whatever they are called.
                        string key = productCatalog[0].Value;
                        string name = productCatalog[1].Value;

                        // A repeated key keeps the last name: "A" with "X" and then "A" with "Y"
                        // leave "A" mapped to "Y".
                        if (!productKeys.ContainsKey(key))
                        {
                            productKeys.Add(key, name);
                        }
                        else
                        {
                            productKeys[key] = name;
                        }
                    }
                    
                }
            }

            return productKeys;
        }      


        /// <summary>
        /// This method reads the tool config xml and adds each tool under ToolItems.
        /// </summary>
        public void LoadToolItems()
        {
            // The config file sits in a Config folder under the executing assembly's directory; if
            // it is missing, no tools are added.
            string toolConfigFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) +
                                    TOOL_CONFIG_FILE;
            if (File.Exists(toolConfigFile))
            {
                JobService jService = new JobService();
                // GetFileData yields an empty string on a failed read, which Parse rejects with an
                // exception that leaves this method.
                XDocument doc = XDocument.Parse(jService.GetFileData(toolConfigFile));
                foreach (XElement element in doc.Descendants("Tool"))
                {
                    // Each tool resolves its PathRef with its own locator, so one tool's install
                    // path is never left over for the next.
                    IFileIO locator = new LocatorService();
                    Tool tool = new Tool();
                    // A missing Title attribute leaves Title null.
                    tool.Title = (string)element.Attribute("Title");
                    tool.PathRef = (string)element.Attribute("PathRef") ?? "";
                    // The locator keeps its result in InstallPath; an empty, unresolvable or
                    // DynamicBinding PathRef leaves it empty or null.
                    locator.GetSoftwareDirectoryLocation(tool.PathRef);
                    // A missing Command becomes "", so the string calls below never see null.
                    string command = (string)element.Attribute("Command") ?? "";
                    // For example, InstallPath C:\Tools and Command run.exe give C:\Tools\run.exe.
                    // With no install path the command stays empty even if Command was set.
                    tool.ExecutionCommand = string.IsNullOrEmpty(locator.InstallPath) ? "" : Path.Combine(locator.InstallPath, command);
                    // IsHta comes from the raw Command attribute, checked case-insensitively, so
                    // "Report.HTA" counts.
                    tool.IsHta = command.EndsWith(".hta", StringComparison.OrdinalIgnoreCase);
                    ToolItems.Add(tool);
                }
            }
        }

        /// <summary>
        /// List of Server
        /// </summary>
        public List<IModelBase> ServerList
        {
            get { return servers; }
        }

        /// <summary>
        /// Stays null when the option is absent or holds a value other than 0 or 1.
        /// </summary>
        private bool? disableUserView;

        public bool? DisableUserView
        {
            get => disableUserView;
            set => disableUserView = value;
        }

        /// <summary>
        /// This method helps in saving config xml.
        /// </summary>
        /// <param name="address"></param>
        public void SaveServertoUserConfig(string address)
        {
            // This uses the per-user roaming AppData folder, the same file that
            // LoadServerItemsFromFile reads. If the file does not exist, or already holds the
            // address (compared as IsServerExists does), nothing is written.
            string userConfigFile = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                                               SERVER_ITEMS_FILE;
            // LoadServerItemsFromFile creates this file when it is missing, which is why
            // LoadServerItems loads the file before saving to it.
            if (File.Exists(userConfigFile))
            {
                XDocument doc = XDocument.Load(userConfigFile);
                // Address elements anywhere in the file count, matched case-insensitively after
                // trimming.
                if (doc.Descendants("Address").Any(a => a.Value.ToLower().Trim().Equals(address.ToLower().Trim())))
                {
                    return;
                }

                XElement server = new XElement("Server",
                                      new XElement("Address", address));

                // The new Server element goes at the end of the root; a document with no root gets
                // nothing added but is still saved.
                doc.Root?.Add(server);

                doc.Save(userConfigFile);
            }
        }

        /// <summary>
        /// This method helps in reading config xml and adds the server  under server list.
        /// </summary>
        public void LoadServerItems()
        {
            // Registry servers go in first, so on a name clash the file entry is the one skipped
            // and the Registry storage type is kept.
            LoadServerItemsFromRegistry();
            
            // This set also takes the fixed "Local License File" entry added with the registry
            // servers, so that address is passed on to the user file as well.
            HashSet<string> regAddresses = new HashSet<string>();
            foreach(var srv in ServerList)
            {
                if(srv is Server)
                {
                    regAddresses.Add((srv as Server).Address);
                }
            }

            // File entries whose name matches one already listed are skipped, so a server present
            // in both sources appears once.
            LoadServerItemsFromFile();

            // Only file addresses not already in the registry set end up here, so newAddrs never
            // shares an entry with regAddresses and every registry address is passed on.
            // SaveServertoUserConfig writes only the ones the user file does not hold yet, so
            // repeated loads add nothing.
            HashSet<string> newAddrs = new HashSet<string>();
            foreach (var srv in ServerList)
            {
                if(srv is Server)
                {
                    if(!regAddresses.Contains((srv as Server).Address))
                    {
                        newAddrs.Add((srv as Server).Address);
                    }
                }
            }

            foreach(string addr in regAddresses)
            {
                if(!newAddrs.Contains(addr))
                {
                    SaveServertoUserConfig(addr);
                }
            }
        }

        private void LoadServerItemsFromFile()
        {
            // check if file is there
            string commonAppData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string userConfigFile = commonAppData + SERVER_ITEMS_FILE;
            JobService jService = new JobService();
            XDocument doc = new XDocument();

            // On first run the file is created empty, and no servers come from it this time.
            if (!File.Exists(userConfigFile))
            {
                // create the folder structure if the path is unavailable, so that we can
                // write the file in next step #SLM-Server Cleanup.
                string[] tokens = SERVER_ITEMS_FILE.Split('\\');
                string currentFolderPath = commonAppData;
                // The constant splits into "", "BelneLia", "SLM" and "SeverList.xml". The loop
                // stops before the file name and skips the empty first token, creating
                // AppData\BelneLia and then AppData\BelneLia\SLM.
                for (int i = 0; i < tokens.Length - 1; i++) // ignore the file name itself
                {
                    string currentFolder = tokens[i];
                    if (currentFolder.Trim().Length > 0)
                    {
                        currentFolderPath = currentFolderPath + "\\" + currentFolder;
                        if (!Directory.Exists(currentFolderPath))
                        {
                            Directory.CreateDirectory(currentFolderPath);
                        }
                    }
                }
                // The file starts with an empty config root, which SaveServertoUserConfig later
                // appends Server elements to.
                doc = new XDocument(new XElement("config"));
                jService.SaveFile(doc.ToString(), userConfigFile);
            }
            else
            {
                doc = XDocument.Parse(jService.GetFileData(userConfigFile));
                // Address elements are read at any depth, but only when at least one Server
                // element exists.
                if (doc.Descendants("Server").Any())
                {
                    var addresses = doc.Descendants("Address");
                    Server server = null;
                    foreach (var address in addresses)
                    {
                        // Names already listed, from the registry or from earlier in this file,
                        // are skipped; file entries are not pinged.
                        if (!IsServerExists(address.Value))
                        {
                            server = new Server();
                            server.Address = address.Value;
                            server.Name = server.Address;
                            // The storage type records where each entry came from: this file, the
                            // registry, or the local license file.
                            server.StorageType = StorageLocation.ServerFromAppData;
                            servers.Add(server);
                        }

                    }
                }
            }
        }

        private void LoadServerItemsFromRegistry()
        {
            // A missing key gives null, in which case only the local entry is added.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(SERVER_ITEMS_KEY);
            Server server = null;
            if (rk != null)
            {
                string[] valueNames = rk.GetValueNames();
                string[] serversAddresses = new string[valueNames.Length];
                for (int i = 0; i < valueNames.Length; i++)
                {
                    var valueName = valueNames[i];
                    // Each value is turned into a string, whatever its registry type.
                    var value = rk.GetValue(valueName).ToString();
                    serversAddresses[i] = value;
                }

                foreach (var serverAddress in serversAddresses)
                {
                    // A value like "hostA,hostB" yields two servers; each part goes through the
                    // same reachability and duplicate checks as a single address.
                    if (serverAddress.Contains(','))
                    {
                        // Parts are trimmed, so "a, b" gives "b".
                        foreach (var singleServerAddress in serverAddress.Split(','))
                        {
                            server = GetServerObject(singleServerAddress.Trim());
                            if (server != null)
                            {
                                servers.Add(server);
                            }
                        }
                    }
                    else
                    {
                        server = GetServerObject(serverAddress);
                        if (server != null)
                        {
                            servers.Add(server);
                        }
                    }
                }
                rk.Close();
            }

            // Adding Local Server
            server = new Server();
            // This entry is added on every call, whether or not the registry key exists, and
            // without the duplicate check.
            server.Address = "Local License File";
            server.Name = server.Address;
            server.StorageType = StorageLocation.WindowsFile;
            servers.Add(server);
        }

        /// <summary>
        /// This method retrieves the SLM options from the registry
        /// </summary>
        public void LoadOptionsFromRegistry()
        {
            // Reset first so that a value from an earlier call does not survive a missing key or
            // value.
            DisableUserView = null;
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(OPTIONS_ITEMS_KEY);
            if (rk != null)
            {
                try
                {
                    // A missing value unboxes from null and throws, and a value that is not a
                    // DWORD fails the cast; both are caught below and leave DisableUserView null.
                    int disableUserViewRegValue = (int)rk.GetValue("DisableUserView");
                    if (disableUserViewRegValue == 1)
                    {
                        DisableUserView = true;
                    }
                    else if (disableUserViewRegValue == 0)
                    {
                        DisableUserView = false;
                    }

                }
                catch { }
                // Closed after the try, so the key is released even when reading the value fails.
                rk.Close();
            }
        }

        /// <summary>
        /// This method will check for whether the server name already exists 
        /// </summary>
        /// <param name="serverName"></param>
        /// <returns></returns>
        private bool IsServerExists(string serverName)
        {
            bool exists = false;
            foreach (Server server in servers)
            {
                // Compares trimmed, lowercased names, so " HostA " matches "hosta"; every entry in
                // the list is cast to Server here.
                if (server.Name.ToLower().Trim().Equals(serverName.ToLower().Trim()))
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Returns null for an address to leave out. Otherwise it returns a new Registry-typed
        /// Server whose name and address are the given string.
        /// </summary>
        private Server GetServerObject(string serverName)
        {
            Server server = null;
            try
            {
                using (System.Net.NetworkInformation.Ping pingServer = new System.Net.NetworkInformation.Ping())
                {
                    // The ping only filters: a host that fails it is still kept unless its first
                    // resolved address is the loopback address.
                    System.Net.NetworkInformation.PingReply reply = pingServer.Send(serverName);
                    if(reply != null)
                    {
                        if(reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                        { 
                            if(System.Net.Dns.GetHostAddresses(serverName)[0].ToString() == System.Net.IPAddress.Loopback.ToString())
                            {
                                return null;
                            } 
                        }
                    }
                }
            }
            catch
            {
                // Any failure of the ping or name resolution, such as an unknown host or an empty
                // address, drops the entry.
                return null;
            }           

            // A name already listed returns null, so registry values naming the same server twice
            // add it once.
            if (!IsServerExists(serverName))
            {
                server = new Server();
                server.Address = serverName;
                server.Name = server.Address;
                server.StorageType = StorageLocation.Registry;
            }

            return server;
        }
        #endregion
    }
}
