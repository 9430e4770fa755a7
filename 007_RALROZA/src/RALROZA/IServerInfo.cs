/*
 * Holds the last timestamp received from the server, settable by callers.
 */
using System;



namespace RALROZA;

public interface IServerInfo
{
    DateTime LastServerTimestamp { get; set; }
}
