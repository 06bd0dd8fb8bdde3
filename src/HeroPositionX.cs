/*
 * AI script action with no parameters that stores the hero's X position, as reported by the owning
 * unit's UnitAiMgr, in m_dReturn; HeroPositionZ supplies Z.
 */
using OBBENOR;

public class HeroPositionX : CUserAction
{
    public HeroPositionX()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new HeroPositionX();
    }

    public override string GetActionName()
    {
        return "HeroPositionX";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetHeroPositionX();

        return true;
    }
}
