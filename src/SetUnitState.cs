/*
 * AI script action that reads a string parameter through the string table, asks the owning unit's
 * UnitAiMgr to set that unit state, and stores 1 or 0 in m_dReturn.
 */
using OBBENOR;

public class SetUnitState : CUserAction
{
    // 输入参数
    private string m_strUnitState;

    public SetUnitState()
    {
        // Starts empty; _DefineParam replaces it with the scripted state string.
        m_strUnitState = string.Empty;
    }

    public override CActionBase CreateCopy()
    {
        return new SetUnitState();
    }

    public override string GetActionName()
    {
        return "SetUnitState";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_STRING_PARAM(out m_strUnitState, roStringTable))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;
        
        m_dReturn = unit.UnitAiMgr.SetUnitState(m_strUnitState)?1:0;       
        
        return true;        
    }
}
