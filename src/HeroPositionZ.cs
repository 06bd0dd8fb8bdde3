/*
 * AI script action with no parameters that writes the hero's Z position from the owning unit's
 * UnitAiMgr into m_dReturn; it is the counterpart of HeroPositionX.
 */
using OBBENOR;

public class HeroPositionZ : CUserAction
{
    public HeroPositionZ()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new HeroPositionZ();
    }

    public override string GetActionName()
    {
        return "HeroPositionZ";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetHeroPositionZ();

        return true;
    }
}
