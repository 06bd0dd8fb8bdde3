/*
 * A parameterless condition that passes when CanMoveWithoutSkill on the unit's AI manager returns
 * true.
 */
using OBBENOR;
using GameCore;

public class CanMoveWithoutSkill : CConditionBase
{

    public CanMoveWithoutSkill()
    {
    }

    public override CConditionBase CreateCopy()
    {

        return new CanMoveWithoutSkill();
    }
    public override string GetConditionName()
    {

        return "CanMoveWithoutSkill";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {

        // No parameters are read, so definition cannot fail.
        return true;
    }
    protected override bool _Check(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.CanMoveWithoutSkill();
    }
}
