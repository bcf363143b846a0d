/*
 * Shows trace events as colored text in a Windows Forms control. Each TraceEvent overload checks
 * the disposed and closed flags and applies the optional Filter. It then prefixes the message with
 * the event type and, if requested, a time. Finally it picks a color by event type and passes the
 * text to the ControlTextWriter built in the constructor. After Dispose, events throw; after
 * Close, they are silently dropped.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BELSATRO {
    internal class ControlTraceListener : TextWriterTraceListener, IDisposable {
        /// <summary>
        /// Set only by Dispose(bool); once true, both TraceEvent overloads throw
        /// ObjectDisposedException instead of writing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Set by Close; TraceEvent then returns without writing, so closing silences the listener
        /// without raising an error.
        /// </summary>
        private bool _closed;

        public ControlTraceListener(Control control, string name) {
            Name = name;
            // TraceEvent casts Writer back to ControlTextWriter, so assigning a writer of another
            // type later would make every write throw InvalidCastException.
            Writer = new ControlTextWriter(control);
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            _disposed = true;
        }

        public override void Close() {
            base.Close();
            _closed = true;
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message) {
            // The disposed check comes before the closed check, so a listener that is both closed
            // and disposed throws rather than returning quietly.
            if(_disposed) {
                throw new ObjectDisposedException(GetType().FullName);
            }
            if(_closed) {
                return;
            }

            // Args and data are passed as null because this overload receives an already finished
            // message.
            if(Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null)) {
                return;
            }

            // Timestamp is tested before DateTime, so when both options are set the short form
            // wins, e.g. "14:05:09 - Warning: disk low" followed by a newline.
            if(TraceOutputOptions.HasFlag(TraceOptions.Timestamp)) {
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - {1}: {2}", eventCache.DateTime.ToLocalTime().ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), eventType.ToString(), message) + Environment.NewLine;
            } else if(TraceOutputOptions.HasFlag(TraceOptions.DateTime)) {
                // This is the invariant culture's general date and time format, so the full date
                // appears before the time.
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - {1}: {2}", eventCache.DateTime.ToLocalTime().ToString(System.Globalization.CultureInfo.InvariantCulture), eventType.ToString(), message) + Environment.NewLine;
            } else {
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", eventType.ToString(), message) + Environment.NewLine;
            }

            // Only Critical, Error, Warning and Verbose get a color; Information and any other
            // event type take the default branch and use the writer's uncolored Write.
            switch(eventType) {
                case TraceEventType.Critical:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.Purple);
                    break;
                case TraceEventType.Error:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.Red);
                    break;
                case TraceEventType.Warning:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.DarkOrange);
                    break;
                case TraceEventType.Verbose:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.DarkSlateGray);
                    break;
                default:
                    ((ControlTextWriter)Writer).Write(message);
                    break;
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args) {
            if(_disposed) {
                throw new ObjectDisposedException(GetType().FullName);
            }
            if(_closed) {
                return;
            }

            if(Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null)) {
                return;
            }

            string message;
            // With args, a format "{0} items" and args {3} give "3 items"; with null args the
            // format text is used verbatim, so braces in it are not read as placeholders.
            if(args != null) {
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
            } else {
                message = format;
            }

            // The prefix and color rules below match the single-message overload, so both
            // overloads produce identical output for the same final text.
            if(TraceOutputOptions.HasFlag(TraceOptions.Timestamp)) {
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - {1}: {2}", eventCache.DateTime.ToLocalTime().ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), eventType.ToString(), message) + Environment.NewLine;
            } else if(TraceOutputOptions.HasFlag(TraceOptions.DateTime)) {
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - {1}: {2}", eventCache.DateTime.ToLocalTime().ToString(System.Globalization.CultureInfo.InvariantCulture), eventType.ToString(), message) + Environment.NewLine;
            } else {
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", eventType.ToString(), message) + Environment.NewLine;
            }

            switch(eventType) {
                case TraceEventType.Critical:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.Purple);
                    break;
                case TraceEventType.Error:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.Red);
                    break;
                case TraceEventType.Warning:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.DarkOrange);
                    break;
                case TraceEventType.Verbose:
                    ((ControlTextWriter)Writer).Write(message, System.Drawing.Color.DarkSlateGray);
                    break;
                default:
                    ((ControlTextWriter)Writer).Write(message);
                    break;
            }
        }
    }
}
