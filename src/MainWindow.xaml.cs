/*
 * Looks up running processes by name and shows each one's id, name, memory and run time in a list.
 * It also tries to kill every process of a given name. The lookup button fills the list through
 * GetProcessInfo and sets or clears the status line. Double-clicking a row opens a message box
 * with that row's values. Stopping reads a separate text box and gives no status feedback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace TaskSniper
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }


    
        private void GetInfo_Click(object sender, RoutedEventArgs e)
        {
            string programName = txtProgramNameInfo.Text;
            List<ProcessInfo> processInfoList = GetProcessInfo(programName);
            // An empty list takes the else branch, whether no process matched or every match
            // failed to be read.
            if (processInfoList.Count > 0)
            {
                ListViewInfoTermination.ItemsSource = processInfoList;
                ClearStatusMessage();
            }
            else
            {
                ShowStatusMessage($"No processes found with the name '{programName}'.", Brushes.Red);
                // Clearing the source drops rows from an earlier lookup, so they are not left
                // beside the error text.
                ListViewInfoTermination.ItemsSource = null;
            }
        }

        private List<ProcessInfo> GetProcessInfo(string programName)
        {
            var processInfoList = new List<ProcessInfo>();
            var processes = Process.GetProcessesByName(programName);
            // Each returned Process is disposed in the finally block, including ones the catch
            // leaves out.
            foreach (var process in processes)
            {
                try
                {
                    // Working set is divided by 1,048,576 as a long, so the value is whole
                    // megabytes: 5,000,000 bytes gives 4, not 4.77. Runtime is the time elapsed
                    // since the process's start time.
                    var processInfo = new ProcessInfo
                    {
                        ProcessId = process.Id,
                        ProcessName = process.ProcessName,
                        MemoryUsage = process.WorkingSet64 / (1024 * 1024),
                        Runtime = DateTime.Now - process.StartTime
                    };
                    processInfoList.Add(processInfo);
                }
                catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
                {
                    // The process has exited, or access to its start time is denied: it is left out.
                }
                finally
                {
                    process.Dispose();
                }
            }
            return processInfoList;
        }

        private void ListViewInfoTermination_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // SelectedItem is null when no row is selected, so such a double-click does nothing.
            var selectedProcess = ListViewInfoTermination.SelectedItem as ProcessInfo;
            if (selectedProcess != null)
            {
                ShowNotification(selectedProcess);
            }
        }

        private void ShowNotification(ProcessInfo process)
        {
            string message = $"Process ID: {process.ProcessId}\n" +
                             $"Process Name: {process.ProcessName}\n" +
                             $"Memory Usage: {process.MemoryUsage} MB\n" +
                             $"Runtime: {process.Runtime}";
            MessageBox.Show(message, "Process Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void ShowStatusMessage(string message, SolidColorBrush colorBrush)
        {
            StatusMessage.Text = message;
            StatusMessage.Foreground = colorBrush;
        }

        /// <summary>
        /// Only the text is reset and the foreground keeps its last colour; ShowStatusMessage sets
        /// the colour again each time.
        /// </summary>
        private void ClearStatusMessage()
        {
            StatusMessage.Text = string.Empty;
        }


        private void StopProgram(string programName)
        {
            foreach (var process in Process.GetProcessesByName(programName))
            {
                // Kill throws if the process has already exited or access is denied; that process is
                // skipped and the loop goes on with the rest.
                try
                {
                    process.Kill();
                }
                catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
                {
                }
            }
        }

        private void StopProgram_Click(object sender, RoutedEventArgs e)
        {
            // This reads its own text box rather than the lookup one, and the shown list is not
            // refreshed after the kill.
            string programName = txtProgramName.Text;
            StopProgram(programName);
        }

        private void OpenWebsite_Click(object sender, RoutedEventArgs e)
        {
            string websiteUrl = "https://community.example/invite";
            Process.Start(websiteUrl);
        }

        /// <summary>
        /// These are the rows bound to the list view; GetProcessInfo fills MemoryUsage with whole
        /// megabytes.
        /// </summary>
        private class ProcessInfo
        {
            public int ProcessId { get; set; }
            public string ProcessName { get; set; }
            public double MemoryUsage { get; set; }
            public TimeSpan Runtime { get; set; }
        }
    }
}
