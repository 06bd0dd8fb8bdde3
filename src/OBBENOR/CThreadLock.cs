using System.Threading;

namespace OBBENOR
{
    /// <summary>
    /// A re-entrant lock taken and released explicitly; guards state shared between the main
    /// thread and the socket callbacks.
    /// </summary>
    public class CThreadLock
    {
        private readonly object m_oLock = new object();

        public void Lock()
        {
            Monitor.Enter(m_oLock);
        }

        public void UnLock()
        {
            Monitor.Exit(m_oLock);
        }
    }
}
