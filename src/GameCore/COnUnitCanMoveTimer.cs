/*
 * A timer that tells the rest of the game that a unit can move again. When it fires it posts an
 * OnCanMoveMsg for the bound unit, then asks the AI manager to stop this timer, so each start
 * delivers one message.
 */
using OBBENOR;

namespace GameCore
{
    //涉及到ai控制的改变,所有人物都一样.(稍后考虑每帧都延时的情况)
    class COnUnitCanMoveTimer : CTimer
    {
        public COnUnitCanMoveTimer()
        {
            m_pUnitAiMgr = null;        
        }

        public void Bind(CUnitAiMgr pUnitAiMgr)
        {
            m_pUnitAiMgr = pUnitAiMgr;
        }

        private CUnitAiMgr m_pUnitAiMgr = null;

        public override void OnTimer()
        {
            core.unit.OnCanMoveMsg oNetMsg = new core.unit.OnCanMoveMsg(m_pUnitAiMgr.Unit);
            m_pUnitAiMgr.Core.MessageDispatcher.PostMessage(oNetMsg);
            m_pUnitAiMgr.StopCanMoveTimer();
        }
    }
}
