/*
 * A parameterless action that asks the unit's AI manager to change the unit's speed, recording
 * success as 1 and failure as 0.
 */
using OBBENOR;
using GameCore;

public class ChangeUnitSpeed : CUserAction
{

    public ChangeUnitSpeed()
    {
    }

    public override CActionBase CreateCopy()
    {

        return new ChangeUnitSpeed();
    }
    public override string GetActionName()
    {

        return "ChangeUnitSpeed";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.ChangeUnitSpeed() ? 1 : 0;
        // Always reports success; the real outcome is only in m_dReturn.
        return true;
    }
}
