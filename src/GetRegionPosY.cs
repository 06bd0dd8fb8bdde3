/*
 * An action that reads one region index parameter and copies the Y position the AI manager returns
 * for that region into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetRegionPosY : CUserAction
{

    private int m_nRegionIndex;

    public GetRegionPosY()
    {
        m_nRegionIndex = 0;
    }


    public override CActionBase CreateCopy()
    {

        // The copy starts with region index zero rather than this instance's value.
        return new GetRegionPosY();
    }
    public override string GetActionName()
    {

        return "GetRegionPosY";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetRegionPosY(m_nRegionIndex);
        // Always reports success; the coordinate travels only through m_dReturn.
        return true;
    }
}
