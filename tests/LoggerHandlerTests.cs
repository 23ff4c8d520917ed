/*
 * Checks the logging and error-report helpers against the log files they write on this machine.
 * LogFileWrite sends text to the dated DM_Log file when its flag is true and to DM_LastMessageLog
 * when it is false. CreateErrorMessage builds a report for an exception, and the last request and
 * response savers keep their own failures to themselves. LogFile rebuilds the path the logger uses
 * from the shared application data folder and today's date, so each test reads back what was
 * written that day.
 */
using System;
using System.IO;
using System.Reflection;
using ErrorHandling;
using Xunit;

namespace Tests
{
    public class LoggerHandlerTests
    {
        /// <summary>
        /// The name, a dash, today's date as yyyyMMdd and .txt, under the Logs folder of the common
        /// application data folder.
        /// </summary>
        private static string LogFile(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Telbebex", "Device Test Tool", "Logs", name + "-" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
        }

        /// <summary>
        /// Throws and catches so that the exception carries a real stack trace, which one that is
        /// only constructed lacks.
        /// </summary>
        private static Exception Thrown()
        {
            try
            {
                throw new InvalidOperationException("broken");
            }
            catch (Exception e)
            {
                return e;
            }
        }

        [Fact]
        public void LogFilesAreWrittenThenAppended()
        {
            // GUIDs make each text unique, so text left in the shared log files by earlier runs
            // cannot satisfy the asserts.
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();

            LoggerHandler.LogFileWrite(first, true);
            LoggerHandler.LogFileWrite(second, true);
            LoggerHandler.LogFileWrite(first, false);

            string errors = File.ReadAllText(LogFile("DM_Log"));
            // first must be found, and before second, which shows that the second call added to
            // DM_Log rather than replacing it.
            Assert.True(errors.IndexOf(first) >= 0 && errors.IndexOf(first) < errors.IndexOf(second));
            // The call with false put the same text into the last-message log instead.
            Assert.Contains(first, File.ReadAllText(LogFile("DM_LastMessageLog")));
        }

        [Fact]
        public void ErrorReportStopsAtTheFixedLineWhereTheSystemNameCannotBeRead()
        {
            Exception error = Thrown();

            // WMI is missing under Mono, so the report's first line already fails.
            string report = LoggerHandler.CreateErrorMessage(error, "Click", "btnOK", "MainForm", Assembly.GetExecutingAssembly(), "1.0.0.0", typeof(LoggerHandlerTests).Module);

            // Trim removes the surrounding line breaks, so this proves that nothing besides the
            // fallback line was written.
            Assert.Equal("Exception: Unknown Exception", report.Trim());
        }

        [Fact]
        public void ErrorReportIsMadeWithoutAFrameOfTheGivenAssemblyAndForAShortVersion()
        {
            Exception error = Thrown();

            // Only an assembly is given, and it is LoggerHandler's, while the exception's frames
            // all belong to this test assembly.
            Assert.NotEmpty(LoggerHandler.CreateErrorMessage(error, thisasm: typeof(LoggerHandler).Assembly));
            // An exception that was never thrown has no stack trace at all.
            Assert.NotEmpty(LoggerHandler.CreateErrorMessage(new Exception("never thrown")));
            // Empty event, control and form names, with a version shorter than five characters.
            Assert.NotEmpty(LoggerHandler.CreateErrorMessage(error, "", "", "", Assembly.GetExecutingAssembly(), "1.0"));
        }

        [Fact]
        public void LastRequestAndResponseLogsNeverReachTheCaller()
        {
            string log = LogFile("DM_LastMessageLog");
            // The empty write makes sure the file exists, because FileInfo.Length throws for a
            // missing file.
            LoggerHandler.LogFileWrite(string.Empty, false);
            long length = new FileInfo(log).Length;

            // Each saver is called once with a long version and once with a short one.
            LoggerHandler.SaveLastRequest("127.0.0.1", "Test", "a=1", "1.0.0.0");
            LoggerHandler.SaveLastResponse("Test", "OK", "1.0.0.0");
            LoggerHandler.SaveLastRequest("127.0.0.1", "Test", "a=1", "1.0");
            LoggerHandler.SaveLastResponse("Test", "OK", "1.0");

            // Here the system name cannot be read, and the catch keeps what it writes out.
            Assert.Equal(length, new FileInfo(log).Length);
        }

        [Fact]
        public void VersionsAreCutToFiveCharacters()
        {
            // Truncate is an extension method, so it can be called statically on null and returns
            // null; 1.2.3.45678 is cut to 1.2.3, while 1.2 is shorter than five and is returned
            // unchanged.
            Assert.Null(StringExt.Truncate(null, 5));
            Assert.Equal("1.2.3", "1.2.3.45678".Truncate(5));
            Assert.Equal("1.2", "1.2".Truncate(5));
        }
    }
}
