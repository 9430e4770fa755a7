/*
 * Implements the application's logging interface as a lazily created singleton over a named
 * log4net repository. Init must run first: it sets up a console appender through
 * BasicConfigurator, adds a size-rolled file appender that records Info and above, and sets a
 * static flag. Until that flag is set, logging members throw ApplicationException; after it, they
 * forward to one static log4net logger. The settings target and platform given to Init add two
 * gates: Debug output only for Kiosk, and Info output suppressed for Player on Android.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using RALROZA.Common;
using RALROZA.Utility.Enums;
using System;
using System.Linq;

namespace RALROZA.Interfaces
{
    public class Log4NetManager : RALROZA.Common.ILogManager
    {
        /// <summary>
        /// Both keep their enum defaults until Init stores the passed values; the Debug and Info
        /// gates read them.
        /// </summary>
        private SettingsTarget settingsTarget;
        private Platform platform;

        /// <summary>
        /// These are static, so initialization state and the logger are shared by every caller of
        /// Instance. The flag is never reset, not even by KillLogger.
        /// </summary>
        private static bool _initialized = false;
        private static log4net.ILog _log4netLogger = null;

        private static object synclock = new object();
        private static Log4NetManager _self = null;

        /// <summary>
        /// Backup-file count for the file appender. It is 3 unless the Init overload taking an
        /// archive count overwrites it.
        /// </summary>
        private int archiveFileCount = 3;

        private Log4NetManager()
        {
        }

        /// <summary>
        /// Double-checked locking. The outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static RALROZA.Common.ILogManager Instance
        {
            get
            {
                if(_self == null)
                    lock(synclock)
                    {
                        if(_self == null)
                            _self = new Log4NetManager();
                    }

                return _self;
            }
        }

        /// <summary>
        /// Both overloads without a SettingsTarget always throw, so initialization has to go
        /// through an overload that takes one.
        /// </summary>
        public void Init(string loggerName, string loggerLocation, int archiveFileCount, string header = null)
        {
            throw new Exception("DO NOT USE INIT WITHOUT SETTINGS TARGET");
        }

        public void Init(string loggerName, string loggerLocation, string header = null)
        {
            throw new Exception("DO NOT USE INIT WITHOUT SETTINGS TARGET");
        }

        /// <summary>
        /// Stores the archive count in the field before delegating, because the other overload has
        /// no such parameter and reads the field when building the file appender.
        /// </summary>
        public void Init(string loggerName, string loggerLocation, int archiveFileCount, SettingsTarget settingsTarget, string header = null, Platform platform = Platform.Windows)
        {
            this.archiveFileCount = archiveFileCount;
            Init(loggerName, loggerLocation, settingsTarget, header, platform);
        }

        public void Init(string loggerName, string loggerLocation, SettingsTarget settingsTarget, string header = null, Platform platform = Platform.Windows)
        {
            // Reuses the repository named loggerName if it already exists and creates it
            // otherwise, so a second Init does not fail on a duplicate repository name.
            var hierarchy = log4net.LogManager.GetAllRepositories().Any(x => x.Name == loggerName) ?
                log4net.LogManager.GetRepository(loggerName) :
                log4net.LogManager.CreateRepository(loggerName);

            this.settingsTarget = settingsTarget;
            this.platform = platform;

            // BasicConfigurator adds a console appender to this repository's root, so output also
            // reaches the console regardless of the file filter below.
            BasicConfigurator.Configure(hierarchy);

            // The logger fetched from the named repository is kept in the static field that every
            // logging member uses.
            _log4netLogger = log4net.LogManager.GetLogger(loggerName, loggerName);

            log4net.GlobalContext.Properties["NDC"] = "main";

            var console = new ConsoleAppender();

            // Size-based rolling: once the file passes 1000KB it is rolled, keeping at most
            // archiveFileCount backups. New runs append to an existing file.
            var logFile = new RollingFileAppender()
            {
                Name = "MainLog",
                File = loggerLocation,
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaximumFileSize = "1000KB",
                MaxSizeRollBackups = archiveFileCount,
            };

            // Each line carries the date, thread, level padded to five characters, logger name,
            // nested diagnostic context and message.
            var pattern = "%d [%t] %-5p %c [%x] - %m%n";

            var layout = new PatternLayout(pattern);
            if (!string.IsNullOrWhiteSpace(header))
            {
                layout.Header = header;
            }
            layout.ActivateOptions();

            logFile.Layout = layout;

            var filter = new LevelRangeFilter();
            // Only LevelMin is set, so Info, Warn, Error and Fatal reach the file while Debug does
            // not.
            filter.LevelMin = log4net.Core.Level.Info;

            logFile.AddFilter(filter);

            try
            {
                // Any exception from activating the file appender is discarded, so Init still
                // finishes and sets the flag even if the file could not be opened.
                logFile.ActivateOptions();
            }
            catch (Exception)
            {
            }

            // The file appender is attached to each logger currently in the repository, including
            // the one fetched above, and the repository is marked configured.
            var loggers = log4net.LogManager.GetCurrentLoggers(loggerName);
            foreach (var logger in loggers)
            {
                var log = logger.Logger as Logger;
                log.AddAppender(logFile);
                log.Repository.Configured = true;
            }

            _initialized = true;
        }

        /// <summary>
        /// Shuts down log4net as a whole. The static flag stays set, so later calls still pass the
        /// initialization check.
        /// </summary>
        public void KillLogger()
        {
            log4net.LogManager.Shutdown();
        }



        /// <summary>
        /// Like the other Is*Enabled properties, this throws before Init and otherwise reports the
        /// log4net logger's own level check.
        /// </summary>
        public bool IsDebugEnabled
        {
            get
            {
                if(!_initialized)
                {
                    OnNotInitialized();
                }
                return _log4netLogger.IsDebugEnabled;
            }
        }

        public bool IsErrorEnabled
        {
            get
            {
                if(!_initialized)
                {
                    OnNotInitialized();
                }
                return _log4netLogger.IsErrorEnabled;
            }
        }

        public bool IsFatalEnabled
        {
            get
            {
                if(!_initialized)
                {
                    OnNotInitialized();
                }

                return _log4netLogger.IsFatalEnabled;
            }
        }

        public bool IsInfoEnabled
        {
            get
            {
                if(!_initialized)
                {
                    OnNotInitialized();
                }

                return _log4netLogger.IsInfoEnabled;
            }
        }

        public bool IsWarnEnabled
        {
            get
            {
                if(!_initialized)
                {
                    OnNotInitialized();
                }

                return _log4netLogger.IsWarnEnabled;
            }

        }

        /// <summary>
        /// Every Debug overload writes only when the settings target is Kiosk. For any other target
        /// it does nothing after the initialization check, and even Kiosk debug lines reach only
        /// the console because the file filter starts at Info.
        /// </summary>
        public void Debug(object message)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            if (settingsTarget == SettingsTarget.Kiosk)
            {
                _log4netLogger.Debug(message);
            }
        }

        public void Debug(object message, Exception exception)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            if(settingsTarget == SettingsTarget.Kiosk)
            {
                _log4netLogger.Debug(message, exception);
            }
        }

        public void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            if(settingsTarget == SettingsTarget.Kiosk)
            {
                _log4netLogger.DebugFormat(provider, format, args);
            }
        }

        public void DebugFormat(string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            if(settingsTarget == SettingsTarget.Kiosk)
            {
                _log4netLogger.DebugFormat(format, args);
            }
        }

        public void DebugFormat(string format, object arg0)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            if(settingsTarget == SettingsTarget.Kiosk)
            {
                _log4netLogger.DebugFormat(format, arg0);
            }
        }

        /// <summary>
        /// The Error, Fatal and Warn members have no target or platform gate: after the
        /// initialization check they always forward.
        /// </summary>
        public void Error(object message)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }
            _log4netLogger.Error(message);
        }

        public void Error(object message, Exception exception)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }
            _log4netLogger.Error(message, exception);
        }

        public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }
            _log4netLogger.ErrorFormat(provider, format, args);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.ErrorFormat(format, args);
        }

        public void ErrorFormat(string format, object arg0)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.ErrorFormat(format, arg0);
        }

        public void Fatal(object message)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.Fatal(message);
        }

        public void Fatal(object message, System.Exception exception)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.Fatal(message, exception);
        }

        public void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.FatalFormat(provider, format, args);
        }

        public void FatalFormat(string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.FatalFormat(format, args);
        }

        public void FatalFormat(string format, object arg0)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.FatalFormat(format, arg0);
        }

        public void Info(object message)
        {
            // With Player on Android every Info overload returns at once, before the
            // initialization check, so in that combination it never throws even when Init has not
            // run.
            if (platform == Platform.Android && settingsTarget == SettingsTarget.Player)
            {
                return;
            }

            if (!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.Info(message);
        }

        public void Info(object message, Exception exception)
        {
            if (platform == Platform.Android && settingsTarget == SettingsTarget.Player)
            {
                return;
            }

            if (!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.Info(message, exception);
        }

        public void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
            if(platform == Platform.Android && settingsTarget == SettingsTarget.Player)
            {
                return;
            }

            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.InfoFormat(provider ,format, args);
        }

        public void InfoFormat(string format, params object[] args)
        {
            if(platform == Platform.Android && settingsTarget == SettingsTarget.Player)
            {
                return;
            }

            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.InfoFormat(format, args);
        }

        public void InfoFormat(string format, object arg0)
        {
            if(platform == Platform.Android && settingsTarget == SettingsTarget.Player)
            {
                return;
            }
            if(!_initialized)
            {
                OnNotInitialized();
            }
            _log4netLogger.InfoFormat(format, arg0);
        }

        public void Warn(object message)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.Warn(message);
        }

        public void Warn(object message, Exception exception)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.Warn(message, exception);
        }

        public void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.WarnFormat(provider, format, args);
        }

        public void WarnFormat(string format, params object[] args)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.WarnFormat(format, args);
        }

        public void WarnFormat(string format, object arg0)
        {
            if(!_initialized)
            {
                OnNotInitialized();
            }

            _log4netLogger.WarnFormat(format, arg0);
        }

        /// <summary>
        /// Throws ApplicationException; logging members call it whenever the static flag is false.
        /// </summary>
        private void OnNotInitialized()
        {
            throw new ApplicationException("ILogManager not initialized");
        }

    }
}
