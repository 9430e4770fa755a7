/*
 * Logging facade with five levels, Debug, Info, Warn, Error and Fatal, each offering the same five
 * overloads: a plain message, a message with an exception, and three format variants. Each level
 * also has an Is...Enabled flag a caller can test before building a costly message.
 */
using System;

namespace RALROZA.Common;

public interface ILogManager {
    /// <summary>
    /// Init takes the logger name and location; header is optional and defaults to null.
    /// </summary>
    void Init(string loggerName, string loggerLocation, string header = null);

    void Debug(Object message);
    void Debug(Object message, Exception exception);
    /// <summary>
    /// The IFormatProvider overload lets the caller choose the culture for formatting, and the
    /// single object overload spares the params array allocation.
    /// </summary>
    void DebugFormat(IFormatProvider provider, string format, params object[] args);
    void DebugFormat(string format, params object[] args);
    void DebugFormat(string format, object arg0);

    void Error(Object message);
    void Error(Object message, Exception exception);
    void ErrorFormat(IFormatProvider provider, string format, params object[] args);
    void ErrorFormat(string format, params object[] args);
    void ErrorFormat(string format, object arg0);

    void Fatal(Object message);
    void Fatal(Object message, Exception exception);
    void FatalFormat(IFormatProvider provider, string format, params object[] args);
    void FatalFormat(string format, params object[] args);
    void FatalFormat(string format, object arg0);

    void Info(Object message);
    void Info(Object message, Exception exception);
    void InfoFormat(IFormatProvider provider, string format, params object[] args);
    void InfoFormat(string format, params object[] args);
    void InfoFormat(string format, object arg0);

    Boolean IsDebugEnabled { get; }
    Boolean IsErrorEnabled { get; }
    Boolean IsFatalEnabled { get; }
    Boolean IsInfoEnabled { get; }
    Boolean IsWarnEnabled { get; }

    void KillLogger();

    void Warn(Object message);
    void Warn(Object message, Exception exception);
    void WarnFormat(IFormatProvider provider, string format, params object[] args);
    void WarnFormat(string format, params object[] args);
    void WarnFormat(string format, object arg0);
}
