/*
 * Script action that accepts one region index as its parameter; running it changes nothing and
 * always reports success.
 */
using core.scene;
using core.message;
using GameCore;
using OBBENOR;

public class BeforeWuShuangRegion : CUserAction
{
    private int m_nRegionIndex;

    public BeforeWuShuangRegion()
    {
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new BeforeWuShuangRegion();
    }

    public override string GetActionName()
    {
        return "BeforeWuShuangRegion";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Parameter setup still fails when the region index cannot be defined, even though
        // execution never reads it.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// No controller call or cast is made, so any unit type passes.
    /// </summary>
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        return true;
    }
}
