/*
 * AI script action that reads a target unit id and asks the owning unit's UnitAiMgr to rotate
 * toward it, storing 1 or 0 for the result in m_dReturn.
 */
using OBBENOR;
using UnityEngine;

public class RotateToAttackTarget : CUserAction
{
    // 输入参数
    private uint m_dwTargetUnitID;

    public RotateToAttackTarget()
    {
        m_dwTargetUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new RotateToAttackTarget();
    }

    public override string GetActionName()
    {
        return "RotateToAttackTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_dwTargetUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // Both boolean flags of RotateBeforeCastSkill are passed as false on this path.
        m_dReturn = unit.UnitAiMgr.RotateBeforeCastSkill(m_dwTargetUnitID, false, false) ? 1 : 0;

        return true;
    }
}
