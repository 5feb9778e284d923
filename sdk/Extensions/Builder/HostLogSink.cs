/*
 * A Serilog sink that renders each event's message and forwards it to the host's static log,
 * choosing one of three calls by level.
 */
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Sdk.Extensions.Builder
{
    /// <summary>
    /// Writes Serilog's events to the host's log, by level.
    /// </summary>
    internal sealed class HostLogSink : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            // RenderMessage fills in the property values, and string values appear in double
            // quotes.
            var message = logEvent.RenderMessage();

            // Error and Fatal go to Error with the event's exception, which may be null; Warning
            // goes to Warn; Verbose, Debug and Information go to Info. The exception is dropped
            // below Error.
            if (logEvent.Level >= LogEventLevel.Error)
                PluginContext.Log.Error(message, logEvent.Exception);
            else if (logEvent.Level == LogEventLevel.Warning)
                PluginContext.Log.Warn(message);
            else
                PluginContext.Log.Info(message);
        }
    }
}
