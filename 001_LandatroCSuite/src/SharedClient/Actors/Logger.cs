using System;
using Serilog.Events;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// Writes an actor's caught exception to the app log at the given Akka level, with where it
    /// happened and the source (actor) name.
    /// </summary>
    public static class Logger
    {
        public static void Log(Exception exception, Akka.Event.LogLevel level, Comman.ErrorAt errorAt, string source)
        {
            var serilogLevel = level == Akka.Event.LogLevel.DebugLevel ? LogEventLevel.Debug
                : level == Akka.Event.LogLevel.InfoLevel ? LogEventLevel.Information
                : level == Akka.Event.LogLevel.WarningLevel ? LogEventLevel.Warning
                : LogEventLevel.Error;
            Serilog.Log.Write(serilogLevel, exception, "{ErrorAt} in {Source}", errorAt, source);
        }
    }
}
