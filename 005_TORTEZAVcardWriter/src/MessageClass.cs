/*
 * Holds a single static log4net logger shared across the assembly.
 */
using log4net;

namespace TORTEZA.VcardWriter
{
    class MessageClass
    {
        internal static ILog m_ObjLogger = LogManager.GetLogger("");
    }
}
