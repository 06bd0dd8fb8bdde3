/*
 * A timer that makes a unit walk to a fixed X/Z point once the unit has an event handler. Bind
 * must set the AI manager and target before the timer fires. Each tick either waits, issues a
 * single walk request and kills itself, or gives up.
 */
using OBBENOR;

namespace GameCore
{
    //涉及到ai控制的改变,所有人物都一样.(稍后考虑每帧都延时的情况)
    class CCheckHandlerTimer : CTimer
    {
        public CCheckHandlerTimer()
        {
            m_pUnitAiMgr = null;
        }

        public void Bind(CUnitAiMgr pUnitAiMgr, float x, float z)
        {
            m_pUnitAiMgr = pUnitAiMgr;
            px = x;
            pz = z;
        }

        CUnitAiMgr m_pUnitAiMgr = null;
        float px = 0.0f;
        float pz = 0.0f;
        /// <summary>
        /// This is a countdown of ticks. Starting at 100, the decrement reaches 0 on the 100th
        /// tick, which kills the timer without moving. So the walk can only be issued on ticks 1 to
        /// 99, on the first of them where OnEventHandler is non-null.
        /// </summary>
        int count = 100;
        public override void OnTimer()
        {
            count--;
            if (count == 0)
            {
                m_pUnitAiMgr.Core.TimerMgr.KillTimer(this);
                return;
            }
            // With no handler yet, return and keep the timer alive so a later tick can try again.
            if (m_pUnitAiMgr.Unit.OnEventHandler == null)
                return;
            FloatVector3 dest = new FloatVector3();
            dest.m_fX = px;
            dest.m_fZ = pz;
            m_pUnitAiMgr.Core.PathMgr.RequestMove(m_pUnitAiMgr.Unit, 
                m_pUnitAiMgr.Unit.Position.Coordinate, dest, 
                EMoveState.MOVE_STATE_WALK, false, 1.0f, true, true, false);
            // Killing the timer right after the request makes the move happen at most once per
            // Bind.
            m_pUnitAiMgr.Core.TimerMgr.KillTimer(this);
        }
    }
}
