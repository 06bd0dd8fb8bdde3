/*
 * A parameterless condition that passes when CheckBullet on the unit's AI manager returns true.
 */
using OBBENOR;
using GameCore;

public class CheckBullet : CConditionBase
{

    public CheckBullet()
    {
    }


    public override CConditionBase CreateCopy()
    {

        return new CheckBullet();
    }

    public override string GetConditionName()
    {
        return "CheckBullet";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // No parameters are read, so definition cannot fail.
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.CheckBullet();
    }
}
