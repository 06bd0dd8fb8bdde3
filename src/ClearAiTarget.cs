/*
 * A parameterless action that asks the unit's AI manager to clear its target, storing 1 in
 * m_dReturn on success and 0 otherwise.
 */
using OBBENOR;
using GameCore;

public class ClearAiTarget : CUserAction
{

    public ClearAiTarget()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new ClearAiTarget();
    }
    public override string GetActionName()
    {

        return "ClearAiTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.ClearTarget() ? 1 : 0;
        // Always reports success; the outcome is only in m_dReturn.
        return true;
    }
}
