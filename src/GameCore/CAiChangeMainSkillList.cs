namespace GameCore
{
    /// <summary>
    /// Script effect that switches an NPC's main skill list to the index given in its single
    /// argument.
    /// </summary>
    public class CAiChangeMainSkillList : CAiEffect
    {
        private int m_nIndex;

        public CAiChangeMainSkillList()
        {
        }

        public override string GetName()
        {
            return("ChangeMainSkillList");
        }

        public override CAiEffect Create()
        {
            return new CAiChangeMainSkillList();
        }

	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = int.Parse(oVecArg[0]);
            return true;
        }

        /// <summary>
        /// Does nothing and returns false unless the unit has an AI manager with an NPC controller
        /// and its AI type is EAT_NPC.
        /// </summary>
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            return pUnit.UnitAiMgr.NpcAiCtrl.ChangeMainSkillList(m_nIndex);
        }	
    }
}
