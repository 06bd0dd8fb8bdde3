/*
 * Finishes a buffered move for CAutoPlayAiCtrl: a tick does nothing while the unit isn't standing,
 * and once it stands the timer requests a walk to the controller's StartMovePoint and reports the
 * operation.
 */
using OBBENOR;

namespace GameCore
{
    class CAutoPlayCheckStandTimer : CTimer
    {
        CAutoPlayAiCtrl m_pAutoPlayAiCtrl = null;
        public CAutoPlayCheckStandTimer()
        {
            m_pAutoPlayAiCtrl = null;
        }
        /// <summary>
        /// OnTimer reads the bound controller, so binding must happen before the timer fires.
        /// </summary>
        public void Bind(CAutoPlayAiCtrl pAutoPlayAiCtrl)
        {
            m_pAutoPlayAiCtrl = pAutoPlayAiCtrl;
        }
        public override void OnTimer()
        {
            if (m_pAutoPlayAiCtrl.Unit.GetMoveState() != EMoveState.MOVE_STATE_STAND)
            {
                return;
            }
            m_pAutoPlayAiCtrl.Core.PathMgr.RequestStartMove(m_pAutoPlayAiCtrl.Unit, (float)m_pAutoPlayAiCtrl.StartMovePoint.x, (float)m_pAutoPlayAiCtrl.StartMovePoint.y, EMoveState.MOVE_STATE_WALK);
            m_pAutoPlayAiCtrl.OnPlayerOperate(EMoveState.MOVE_STATE_WALK);
        }
    }
}
