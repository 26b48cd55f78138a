using System;
using System.IO;
using System.Collections.Generic;
using BelneLia.SLM;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using SLMLicenseProfiler.Interfaces;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;
using SLMLicenseProfiler.Model;
using BelneLia.SLM.SLMDashboardInfo;
using BelneLia.SLM.SLMAlert;

namespace SLMLicenseProfiler.Service
{
    public class JobService
    {
        /// <summary>
        /// Every JobService created anywhere except MainWindow shares the "SemaphoreReader" named
        /// semaphore. Only one created from MainWindow uses "SemaphoreProcessor", so the two groups
        /// do not block each other.
        /// </summary>
        private string semaphoreName = "SemaphoreReader";
        public JobService()
        {            
            // Frame 1 is the method that called this constructor, so the semaphore chosen depends
            // on which class creates the instance.
            Type declaringType = new StackFrame(1).GetMethod().DeclaringType;
            if (typeof(MainWindow).Equals(declaringType))
            {
                this.semaphoreName = "SemaphoreProcessor";
            }            
        }

        #region Service Methods

        /// <summary>
        /// This is thread safe method has the logic to read the file contents
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetFileData(string path)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose,"ENTER","VERBOSE");
            Semaphore semaphore = null;
            bool taken = false;
            string contents = string.Empty;
            try
            {
                semaphore = GetSemaphore();
                // The semaphore is created with an initial count of 1, so only one reader or
                // writer with the same name runs at a time. Once taken, it is released in finally
                // even if the read throws.
                taken = semaphore.WaitOne();
                using (StreamReader reader = new StreamReader(
                        new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    // Returns an empty string on any failure, so callers cannot tell an empty file
                    // from one that failed to read.
                    contents = reader.ReadToEnd();
                }
            }
            
            catch (Exception e)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError,e,"ERROR");
            }
            finally
            {
                if (semaphore != null)
                {
                    if (taken)
                    {
                        semaphore.Release();
                    }
                    semaphore.Close();
                }
            }
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose,"EXIT","VERBOSE");
            return contents;
        }

        /// <summary>
        /// This is thread safe method has the logic to write the file contents
        /// </summary>
        /// <param name="text"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool SaveFile(string text, string path)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER", "VERBOSE");
            Semaphore semaphore = null;
            bool taken = false;
            try
            {
                semaphore = GetSemaphore();
                taken = semaphore.WaitOne();
                // Replaces the whole file each time. Returns false if writing or taking the
                // semaphore throws; a semaphore once taken is released in finally.
                File.WriteAllText(path, text);
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError, e, "ERROR");
                return false;
            }
            finally
            {
                if (semaphore != null)
                {
                    if (taken)
                    {
                        semaphore.Release();
                    }
                    semaphore.Close();
                }
            }
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "EXIT", "VERBOSE");
            return true;
        }

        /// <summary>
        /// This method is to get the semaphore.
        /// If semaphore already present return that else create a new one
        /// </summary>
        /// <returns></returns>
        private Semaphore GetSemaphore()
        {
            Semaphore semaphore = null;
            bool needNewOne = true;
            try
            {
                // TryOpenExisting already returns a handle. It is closed before the semaphore is
                // opened a second time, so no handle is left behind.
                if (Semaphore.TryOpenExisting(semaphoreName, out semaphore))
                {
                    semaphore.Close();
                    semaphore = Semaphore.OpenExisting(semaphoreName);
                    needNewOne = false;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceInfo, e, "INFO");
            }

            try
            {
                if (needNewOne)
                {
                    // Initial count 1 with a maximum of 64 works as a cross-process lock. If
                    // creation throws, this returns null and the caller's WaitOne throws.
                    semaphore = new Semaphore(1, 64, semaphoreName, out _);
                }

            }
            catch (Exception e)
            {
                Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceError, e, "ERROR");
            }

            return semaphore;
        }


        /// <summary>
        /// This method helps to open the tool
        /// </summary>
        /// <param name="tool"></param>
        public bool OpenTool(Tool tool)
        {
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "ENTER","VERBOSE");
            bool success=false;
            Semaphore semaphore = GetSemaphore();
            semaphore.WaitOne();


            // A PathRef of exactly "DynamicBinding\\" opens the alert setup dialog instead of
            // starting a process. The dialog is modal and holds the semaphore until it closes.
            if (tool.PathRef != "DynamicBinding\\")
            {
                // A tool already marked as running is not started again, and success stays false.
                if (!tool.IsRunning)
                {
                        try
                        {
                            // A command ending in "exe" starts directly. An HTA runs under mshta
                            // with its path quoted so spaces survive. Any other command starts
                            // nothing, and success stays false.
                            if (tool.ExecutionCommand != null && tool.ExecutionCommand.EndsWith("exe", StringComparison.CurrentCultureIgnoreCase))
                            {
                                tool.ProcessRunning = System.Diagnostics.Process.Start(tool.ExecutionCommand);
                                success = true;
                            }
                            else if (tool.IsHta)
                            {
                                ProcessStartInfo startInfo = new ProcessStartInfo();
                                startInfo.Arguments = string.Format("\"{0}\"", tool.ExecutionCommand);
                                startInfo.CreateNoWindow = true;
                                startInfo.UseShellExecute = false;
                                startInfo.FileName = "mshta.exe";
                                tool.ProcessRunning = System.Diagnostics.Process.Start(startInfo);
                                success = true;
                            }
                        }
                        catch (Exception)
                        {
                            System.Windows.Forms.MessageBox.Show(@"Could not open " + tool.Title + ". Please close the application and retry again.", @"aspenONE SLM License Profiler",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            success = false;
                        }
                }
            }
            else
            {
                AlertConfig  alertConfig = new AlertConfig();
                alertConfig.ShowDialog();
                success = true;
            }
            // If an exception escapes before this point, the semaphore is never released.
            semaphore.Release();
            if (semaphore != null)
            {
                semaphore.Close();
            }
            Trace.WriteLineIf(LicenseTraceListener.TraceSwitch.TraceVerbose, "EXIT", "VERBOSE");
            return success;
        }

        /// <summary>
        /// Polls every 200 ms until a process that did not exist before the launch shows a window
        /// title containing winText. With the default 5000 ms timeout, that is 25 checks. Returns
        /// null on timeout or on any error.
        /// </summary>
        private Process TriggerProcessWithWindowSpec(string exePath, string winText, int timeout = 5000)
        {
            
            HashSet<int> hashOrigProcIds = new HashSet<int>();
            Process[] procsBeforeScan = Process.GetProcesses();
            foreach (Process process in procsBeforeScan)
            {
                hashOrigProcIds.Add(process.Id);
            }

            Process newlyStartedProc = null;
            try
            {
                Process.Start(exePath);
                int currTime = 0;
                const int interval = 200;
                while ((newlyStartedProc == null) && (currTime < timeout))
                {
                    System.Threading.Tasks.Task tSleep = new System.Threading.Tasks.Task(() => {System.Threading.Thread.Sleep(interval); return; });
                    tSleep.Start();
                    tSleep.Wait();

                    newlyStartedProc = Process.GetProcesses().FirstOrDefault(p => !hashOrigProcIds.Contains(p.Id)
                        && !String.IsNullOrWhiteSpace(p.MainWindowTitle) && p.MainWindowTitle.Contains(winText));
                    currTime += interval;
                }
            }
            catch
            {
            }
            return newlyStartedProc;
        }

        #endregion
    }
}
