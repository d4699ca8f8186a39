/*
 * Static log facade over UnityEngine.Debug. Trace, Debug and Info go to Debug.Log, Warning goes to
 * LogWarning, and Error and Fatal go to LogError. The params overloads format the message with
 * string.Format before passing it on.
 */
namespace Model
{
    /// <summary>
    /// The game's log, written through UnityEngine.Debug.
    /// </summary>
    public static class Log
    {
        public static void Trace(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void Debug(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void Info(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void Warning(string msg)
        {
            UnityEngine.Debug.LogWarning(msg);
        }

        public static void Error(string msg)
        {
            UnityEngine.Debug.LogError(msg);
        }

        /// <summary>
        /// Braces in the message are format placeholders: a literal brace must be doubled, and a
        /// placeholder such as "{1}" with only one argument throws FormatException.
        /// </summary>
        public static void Trace(string message, params object[] args)
        {
            Trace(string.Format(message, args));
        }

        public static void Debug(string message, params object[] args)
        {
            Debug(string.Format(message, args));
        }

        public static void Info(string message, params object[] args)
        {
            Info(string.Format(message, args));
        }

        public static void Warning(string message, params object[] args)
        {
            Warning(string.Format(message, args));
        }

        public static void Error(string message, params object[] args)
        {
            Error(string.Format(message, args));
        }

        public static void Fatal(string message, params object[] args)
        {
            // Fatal has no level of its own and is logged as an error.
            Error(string.Format(message, args));
        }
    }
}
