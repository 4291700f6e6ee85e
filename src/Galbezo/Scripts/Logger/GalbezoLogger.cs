/*
 * Every public method finishes the text and calls one of three abstract writers, so a subclass
 * only decides where a line goes. The format overloads run string.Format first, and the
 * StringAction overloads evaluate their delegates into an object array and reuse the format path.
 */
using System;

namespace Galbezo.Scripts.Logger
{
    /// <summary>
    /// Base of the loggers: builds each line, prefixed with the name of the class that logs, and
    /// hands it to the Write methods of the subclass. Debug and info lines share one level.
    /// </summary>
    public abstract class GalbezoLogger : IGalbezoLogger
    {
        private readonly string name;

        protected GalbezoLogger(Type type)
        {
            // Type.Name drops the namespace, so two types with the same simple name share a tag; a
            // generic type shows as, say, List`1.
            this.name = type.Name;
        }

        public void LogDebug(string message)
        {
            this.WriteInfo(this.Line(message));
        }

        public void LogDebug(string format, params object[] args)
        {
            // string.Format throws FormatException when the format names an index beyond args, so
            // a bad format string fails the logging call itself.
            this.WriteInfo(this.Line(string.Format(format, args)));
        }

        public void LogDebug(string format, params StringAction[] args)
        {
            this.LogDebug(format, Texts(args));
        }

        public void LogInfo(string message)
        {
            this.WriteInfo(this.Line(message));
        }

        public void LogInfo(string format, params object[] args)
        {
            this.WriteInfo(this.Line(string.Format(format, args)));
        }

        public void LogInfo(string format, params StringAction[] args)
        {
            this.LogInfo(format, Texts(args));
        }

        public void LogWarning(string message)
        {
            this.WriteWarning(this.Line(message));
        }

        public void LogWarning(string format, params object[] args)
        {
            this.WriteWarning(this.Line(string.Format(format, args)));
        }

        public void LogWarning(string format, params StringAction[] args)
        {
            this.LogWarning(format, Texts(args));
        }

        public void LogError(string message)
        {
            this.WriteError(this.Line(message));
        }

        public void LogError(string format, params object[] args)
        {
            this.WriteError(this.Line(string.Format(format, args)));
        }

        public void LogError(string format, params StringAction[] args)
        {
            this.LogError(format, Texts(args));
        }

        protected abstract void WriteInfo(string line);

        protected abstract void WriteWarning(string line);

        protected abstract void WriteError(string line);

        private string Line(string message)
        {
            // A type named Board logging "ready" gives the line "[Board] ready".
            return "[" + this.name + "] " + message;
        }

        private static object[] Texts(StringAction[] args)
        {
            // Every delegate runs here, in argument order, before any formatting; the cast boxes
            // each result so the array fits string.Format's params object[].
            return Array.ConvertAll(args, arg => (object) arg());
        }
    }
}
