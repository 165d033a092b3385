using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Writes the services' error and debug lines. A log path is "folder|file prefix"; lines go to
    /// folder/prefix + date + ".log". Logging never throws.
    /// </summary>
    public static class Logger
    {
        private static readonly object lockObj = new object();

        /// <summary>
        /// Writes an error line when logging is on.
        /// </summary>
        public static void Error(string message, bool logFlag, string logPath)
        {
            if (logFlag)
            {
                Write("ERROR", message, logPath);
            }
        }

        /// <summary>
        /// Writes a debug line (callers check the debug mode first).
        /// </summary>
        public static void Debug(string message, string logPath)
        {
            Write("DEBUG", message, logPath);
        }

        /// <summary>
        /// Writes an error line for an exception with its HRESULT, method and log code.
        /// </summary>
        public static void HrError(string logPath, bool logFlag, string methodName, string logCode, string cabinetId, Exception ex)
        {
            string code = ErrorMessageCreator.GetLogCodeByHR(methodName, logCode, Utility.GetErrCode(ex));
            Error(CreateLogMessage(cabinetId + "," + code, ex.GetType().ToString(), ex.Message, ex.StackTrace), logFlag, logPath);
        }

        /// <summary>
        /// Joins the parts of a log line with commas.
        /// </summary>
        public static string CreateLogMessage(params string[] parts)
        {
            return string.Join(",", parts);
        }

        /// <summary>
        /// Debug line: cabinet, code and phase ("Begin"/"End").
        /// </summary>
        public static string CreateDebugMessage(string cabinetId, string logCode, string phase)
        {
            return CreateLogMessage(cabinetId, logCode, phase);
        }

        /// <summary>
        /// Debug line with one argument text.
        /// </summary>
        public static string CreateDebugMessage(string cabinetId, string logCode, string phase, string args)
        {
            return CreateLogMessage(cabinetId, logCode, phase, args);
        }

        /// <summary>
        /// Debug line with several argument texts, joined with "|".
        /// </summary>
        public static string CreateDebugMessage(string cabinetId, string logCode, string phase, ArrayList args)
        {
            return CreateLogMessage(cabinetId, logCode, phase, string.Join("|", args.ToArray()));
        }

        private static void Write(string level, string message, string logPath)
        {
            if (string.IsNullOrEmpty(logPath))
            {
                return;
            }
            try
            {
                string[] parts = logPath.Split('|');
                string prefix = parts.Length > 1 ? parts[1] : string.Empty;
                string file = Path.Combine(parts[0], prefix + DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ".log");
                string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "," + level + "," + message + Environment.NewLine;
                lock (lockObj)
                {
                    Directory.CreateDirectory(parts[0]);
                    File.AppendAllText(file, line, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                // A log that cannot be written does not stop the call being logged.
            }
        }
    }
}
