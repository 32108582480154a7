/*
 * Sets up three log4net loggers in the static constructor and exposes static methods that log at
 * Debug, Fatal and Info levels. The constructor builds a log folder from the user's application
 * data folder and the LogFile_name setting, deletes the files directly in it, and creates a
 * year/month subfolder. It then loads the log4net configuration and points each rolling file
 * appender into that subfolder. Any exception during setup is caught and dropped, so the methods
 * log with whatever configuration was reached.
 */
using System;
using System.IO;

using System.Configuration;
using log4net;
namespace VisualValoSSR.Commun
{
    /// <summary>
    /// Class de log de visual valo 
    /// </summary>
    public class LogManager
    {
       private static readonly ILog traceLogger = log4net.LogManager.GetLogger("visualvalologgertracesql");
       private static readonly ILog errorLogger = log4net.LogManager.GetLogger("visualvalologgererrorfile");
       private static readonly ILog queryLogger = log4net.LogManager.GetLogger("query");
        static LogManager()
        {
            try
            {
                // No separator is added, so the LogFile_name setting must supply its own leading
                // and trailing slashes.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationManager.AppSettings["LogFile_name"];
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                else
                {
                    // GetFiles lists only top-level files, so earlier year/month subfolders and
                    // their logs are kept.
                    foreach (string f in Directory.GetFiles(path))
                    {
                        File.Delete(f);
                    }
                }

                DateTime time = DateTime.Now;
                // Month is zero-padded, so month 3 gives the suffix "<year>/03/".
                path = path + time.Year + "/" + time.Month.ToString("00") + "/";

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }


                // The appenders must be loaded from configuration before their File can be
                // overridden below.
                log4net.Config.XmlConfigurator.Configure();
                foreach (log4net.Appender.IAppender appender in LogManager.traceLogger.Logger.Repository.GetAppenders())
                {
                    // Only rolling file appenders get a month folder path; any other type is skipped.
                    log4net.Appender.RollingFileAppender rollingAppender = appender as log4net.Appender.RollingFileAppender;
                    if (rollingAppender == null) continue;
                    // An appender with any other name keeps an empty prefix and writes to the
                    // month folder path itself.
                    string prefixe = "";

                    if (rollingAppender.Name == "visualvaloFileDebug")
                    {
                        prefixe = "DEBUG_";
                    }
                    else if (rollingAppender.Name == "visualvaloFileError")
                    {
                        prefixe = "FATAL_";
                    }
                    else if (rollingAppender.Name == "visualvaloFileQueries")
                    {
                        prefixe = "QUERIES_";
                    }
                    rollingAppender.File = path + prefixe;
                    // ActivateOptions makes the appender use the new File value.
                    rollingAppender.ActivateOptions();

                }


            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Méthode static de log des messages
        /// </summary>
        /// <param name="message"></param>
        public static void trace(string message)
        {
            traceLogger.Debug(message);
        }

        /// <summary>
        /// Méthode static de log des messages
        /// </summary>
        /// <param name="message"></param>
        public static void fatal(string message)
        {
            errorLogger.Fatal(message);
        }

        /// <summary>
        /// Méthode static de log des messages
        /// </summary>
        /// <param name="query"></param>
        public static void query(string query)
        {
            queryLogger.Info(query);
        }

    }
}
