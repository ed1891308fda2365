using System;
using log4net;

namespace Logger
{
    /// <summary>
    /// Writes errors to the log4net logger of the given name.
    /// </summary>
    public class ExceptionLogger
    {
        private ILog m_objLogger;

        public ExceptionLogger(string name)
        {
            m_objLogger = LogManager.GetLogger(name);
        }

        /// <summary>
        /// Logs the exception at error level under the class and method it came from.
        /// </summary>
        public void LogError(string className, string methodName, Exception ex)
        {
            m_objLogger.Error(className + "." + methodName.Trim(), ex);
        }
    }
}
