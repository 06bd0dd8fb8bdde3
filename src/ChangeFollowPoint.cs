/*
 * A parameterless action that asks the unit's AI manager to change its follow point and stores the
 * outcome in m_dReturn as 1 or 0.
 */
using OBBENOR;
using GameCore;

public class ChangeFollowPoint : CUserAction
{

    public ChangeFollowPoint()
    {
    }

    public override CActionBase CreateCopy()
    {

        return new ChangeFollowPoint();
    }
    public override string GetActionName()
    {

        return "ChangeFollowPoint";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.ChangeFollowPoint() ? 1 : 0;
        // Always reports success; the real outcome is only in m_dReturn.
        return true;
    }
}
