/*
 * Sets up log4net once, on first use of the class, with a single file appender writing to
 * MarsOne.log under the shared application data folder, and exposes the resulting logger.
 */
#region Using Directives

using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

#endregion

namespace EvraRex.MarsOne.Framework
{
    /// <summary>
    /// 本地日志：写入 CommonApplicationData\EvraRex\MarsOne\Log\MarsOne.log
    /// </summary>
    public static class LocalLogger
    {
        public static readonly string LogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "EvraRex", "MarsOne", "Log", "MarsOne.log");

        /// <summary>
        /// Must stay below LogFile: static fields initialize in textual order, and CreateLogger
        /// reads LogFile, which would still be null if the two were swapped.
        /// </summary>
        public static readonly ILog Logger = CreateLogger();

        private static ILog CreateLogger()
        {
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender();
            appender.File = LogFile;
            appender.AppendToFile = true;
            // MinimalLock opens the file only for each write, so several processes can append to
            // the same log.
            appender.LockingModel = new FileAppender.MinimalLock();
            appender.Layout = layout;
            appender.ActivateOptions();
            // Only this assembly's repository is configured, with the appender on its root, so
            // loggers from other assemblies are not sent to this file.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(LocalLogger).Assembly), appender);
            return LogManager.GetLogger(typeof(LocalLogger));
        }
    }
}
