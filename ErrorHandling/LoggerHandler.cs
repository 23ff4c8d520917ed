/*
 * Builds plain-text log entries and appends them to dated files under the common application-data
 * folder. CreateErrorMessage turns an exception, the calling assembly, a version string and
 * optional UI names into a report and returns it without writing it. SaveLastRequest and
 * SaveLastResponse build request and response entries and pass them to LogFileWrite with isError
 * false. Each entry opens with the OS caption from GetOSFriendlyName, the local time and the
 * version split by the Truncate extension. The LineNumber extension pulls a line number out of the
 * exception's stack-trace text for the error report.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Management;
using System.IO;

namespace ErrorHandling
{
    /// <summary>
    /// Holds only static members and no fields, so calls share nothing but the log files on disk.
    /// </summary>
    public class LoggerHandler
    {
        /// <summary>
        /// Form a Error message(in string)
        /// </summary>
        public static string CreateErrorMessage(
            Exception serviceException,
            string eventName = "",
            string controlName = "",
            string formName = "",
            Assembly thisasm = null, string version = "",
            Module mod = null)
        {
            StringBuilder sbMessage = new StringBuilder();
            // Built from the exception, this holds the frames the exception passed through, not
            // the current call stack.
            StackTrace st = new StackTrace(serviceException);

            // Picks the first stack frame whose method lives in thisasm; frames of dynamic call
            // sites have no method. With no such frame (or no frames) the method name stays empty.
            String method = (st.GetFrames() ?? new StackFrame[0]).Select(f => f.GetMethod())
                              .Where(m => m != null && m.Module.Assembly == thisasm)
                              .FirstOrDefault()?.Name;
            string buildVersion = string.Empty;
            // The first five characters give the version and the last five give the build, e.g.
            // "1.2.3.45678" gives "1.2.3" and "45678". A shorter version is used whole for both.
            string versions = version.Truncate(5);
            // A null version goes through Truncate unchanged, and this check skips Substring, so
            // both version parts print empty.
            if (!string.IsNullOrWhiteSpace(version))
            {
                buildVersion = version.Substring(Math.Max(0, version.Length - 5));
            }
            // The catch returns what was appended before the failure plus a fallback line. A
            // failed WMI lookup in GetOSFriendlyName still yields a partial report instead of an
            // exception.
            try
            {
                sbMessage.Append(string.Format("User OS Version: {0} \r\n", GetOSFriendlyName()));
                sbMessage.AppendLine(string.Format("Date Time: {0}", DateTime.Now));
                sbMessage.AppendLine(string.Format("Build Version: {0} (Build {1})", versions, buildVersion));
                // A null mod leaves the module name empty.
                sbMessage.AppendLine(string.Format("Module name: {0}", mod?.Name));
                sbMessage.AppendLine(string.Format("Method name: {0}", method));
                sbMessage.AppendLine("The exception is:-");
                sbMessage.AppendLine(string.Format("Exception Name: {0}", serviceException.Message));
                sbMessage.AppendLine(string.Format("Exception: {0}", serviceException.ToString()));

                if (serviceException.InnerException != null)
                {
                    sbMessage.AppendLine(string.Format("Inner Exception: {0}", serviceException.InnerException.ToString()));
                }

                if (!string.IsNullOrWhiteSpace(eventName))
                {
                    sbMessage.AppendLine(string.Format("Event Name: {0}", eventName));
                }

                if (!string.IsNullOrWhiteSpace(controlName))
                {
                    sbMessage.AppendLine(string.Format("Control Name: {0}", controlName));
                }

                // LineNumber gives 0 when the stack-trace text holds no parsable line number.
                sbMessage.AppendLine(string.Format("Error Line No: {0}", serviceException.LineNumber()));

                if (!string.IsNullOrWhiteSpace(formName))
                {
                    // Append rather than AppendLine puts the separator dashes on the same line as
                    // the form name.
                    sbMessage.Append(string.Format("Form Name: {0}", formName));
                }

                sbMessage.AppendLine("-------------------------------------------------------------\r\n");

                return sbMessage.ToString();
            }
            catch
            {
                sbMessage.AppendLine("Exception: Unknown Exception");
                return sbMessage.ToString();
            }
        }

        /// <summary>
        /// Save the last request
        /// </summary>
        public static void SaveLastRequest(string requestFrom, string methodName, string parameters = "", string version = "")
        {
            // Errors inside the try, including the OS lookup and the file write, are swallowed, so
            // a failed log write does not reach the caller.
            StringBuilder sbMessage = new StringBuilder();

            string buildVersion = string.Empty;
            string versions = version.Truncate(5);
            if (!string.IsNullOrWhiteSpace(version))
            {
                buildVersion = version.Substring(Math.Max(0, version.Length - 5));
            }
            try
            {
                sbMessage.Append(string.Format("User OS Version: {0} \r\n", GetOSFriendlyName()));
                sbMessage.AppendLine(string.Format("Date Time: {0}", DateTime.Now));
                sbMessage.AppendLine(string.Format("Build Version: {0} (Build {1})", versions, buildVersion));
                sbMessage.AppendLine(string.Format("Request from: {0}", requestFrom));
                sbMessage.AppendLine(string.Format("Method name: {0}", methodName));
                sbMessage.AppendLine(string.Format("Parameters: {0}", parameters));
                sbMessage.AppendLine("--------------------------------------------------------");
                LogFileWrite(sbMessage.ToString(), false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same layout as SaveLastRequest without the requester line. The parameters text
        /// is printed as the response, and the entry goes to the same last-message file.
        /// </summary>
        public static void SaveLastResponse(string methodName, string parameters = "", string version = "")
        {
            StringBuilder sbMessage = new StringBuilder();

            string buildVersion = string.Empty;
            string versions = version.Truncate(5);
            if (!string.IsNullOrWhiteSpace(version))
            {
                buildVersion = version.Substring(Math.Max(0, version.Length - 5));
            }
            try
            {
                sbMessage.Append(string.Format("User OS Version: {0} \r\n", GetOSFriendlyName()));
                sbMessage.AppendLine(string.Format("Date Time: {0}", DateTime.Now));
                sbMessage.AppendLine(string.Format("Build Version: {0} (Build {1})", versions, buildVersion));
                sbMessage.AppendLine(string.Format("Method name: {0}", methodName));
                sbMessage.AppendLine(string.Format("Responce: {0}", parameters));
                sbMessage.AppendLine("--------------------------------------------------------");
                LogFileWrite(sbMessage.ToString(), false);
            }
            catch
            {
            }
        }

        //Get the name of the OS.
        public static string GetOSFriendlyName()
        {
            // Stays empty when the WMI query returns no object. Only the first object's Caption is
            // used.
            string result = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
            using (ManagementObjectCollection operatingSystems = searcher.Get())
            {
                foreach (ManagementObject os in operatingSystems)
                {
                    // Disposes the object even though the loop is left by break.
                    using (os)
                    {
                        result = os["Caption"].ToString();
                        break;
                    }
                }
            }
            return result;
        }

        #region Log file write..............................................


        public static void LogFileWrite(string message, bool isError)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            DirectoryInfo dirInfo = null;
            try
            {
                //Appand date to log file name
                string date = DateTime.Today.ToString("yyyyMMdd");
                //Log file path
                string logFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                // yyyyMMdd gives an eight-digit day stamp, so each kind of log starts a new file
                // each day.
                logFilePath = Path.Combine(logFilePath, "Telbebex\\Device Test Tool\\Logs\\");

                //Set log file path and name
                if (isError)
                    logFilePath = Path.Combine(logFilePath, logFilePath + "DM_Log-" + date + ".txt");
                else
                    logFilePath = Path.Combine(logFilePath, logFilePath + "DM_LastMessageLog-" + date + ".txt");
                
                //Log file
                FileInfo fileInfo = new FileInfo(logFilePath);
                //Create path and file if not exist
                dirInfo = new DirectoryInfo(fileInfo.DirectoryName);
                // DirectoryInfo.Create does nothing when the folder already exists, so nested
                // missing folders are made in one call.
                if (!fileInfo.Exists)
                {
                    dirInfo.Create();
                }

                if (!fileInfo.Exists)
                {
                    fs = fileInfo.Create();
                }
                else
                {
                    // FileMode.Append opens at the end of the file, so earlier entries of the same
                    // day are kept.
                    fs = new FileStream(logFilePath, FileMode.Append);
                }

                sw = new StreamWriter(fs);
                sw.WriteLine(message);
            }
            finally
            {
                // Closing the writer first flushes its buffered text to the stream. Exceptions
                // still propagate after the finally, and SaveLastRequest and SaveLastResponse
                // swallow them.
                if (sw != null)
                {
                    sw.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Extension used by CreateErrorMessage to add a line number to the report.
    /// </summary>
    public static class ExceptionHelper
    {
        public static int LineNumber(this Exception e)
        {
            int lineNumber = 0;
            try
            {
                // The first frame with a line number is where the exception was thrown.
                string line = e.StackTrace.Substring(e.StackTrace.IndexOf(":line") + 5);
                // A null stack trace, or text that does not parse, falls to the catch and leaves
                // 0.
                lineNumber = Convert.ToInt32(line.Split('\r', '\n')[0]);
            }
            catch { }
            return lineNumber;
        }
    }

    public static class StringExt
    {
        /// <summary>
        /// Null or empty input is returned as is. Otherwise the value is cut to maxLength
        /// characters, e.g. "1.2.3.45678" with 5 gives "1.2.3".
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
