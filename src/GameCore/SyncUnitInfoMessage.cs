/*
 * Message tagged SyncUnitInfo that holds the unit passed to its constructor.
 */
using core.message;

namespace GameCore
{
    public class SyncUnitInfoMessage : Message
    {
        public SyncUnitInfoMessage(CUnit oUnit)
            : base(MessageType.SyncUnitInfo)
        {
            m_oUnit = oUnit;
        }

        private CUnit m_oUnit = null;
    }
}
