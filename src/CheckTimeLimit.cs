/*
 * A parameterless condition that passes when CheckTimeLimit on the unit's AI manager returns true.
 */
using OBBENOR;
using GameCore;

public class CheckTimeLimit : CConditionBase
{

    public CheckTimeLimit()
    {
    }

    public override CConditionBase CreateCopy()
    {

        return new CheckTimeLimit();
    }
    public override string GetConditionName()
    {

        return "CheckTimeLimit";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        // No parameters are read, so definition cannot fail.
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.CheckTimeLimit();
    }
}
