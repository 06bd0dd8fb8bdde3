/*
 * Passes a configured integer to the unit's AI manager through AddNappAfterSkill on execution.
 */
namespace GameCore
{
    public class CAiEffectNappAfterSkill : CAiEffect
    {
		private int m_nNappTime;
        public CAiEffectNappAfterSkill()
        {
        }

        public override string GetName()
        {
            return("NappAfterSkill");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectNappAfterSkill();
        }

		/// <summary>
		/// Needs exactly one argument that int.TryParse accepts, e.g. "500"; "5.0" or two arguments
		/// make it return false.
		/// </summary>
		protected override bool _Param(string[] oVecArg)
		{
			if (oVecArg.Length != 1)
			{
				return false;
			}

			if (!int.TryParse(oVecArg[0], out m_nNappTime))
			{
				return false;
			}

			return true;
		}

        public override bool Execute(CUnit pUnit)
        {
            // Returns true regardless of what AddNappAfterSkill does.
            pUnit.UnitAiMgr.AddNappAfterSkill(m_nNappTime);
            return true;
        }	
    }
}
