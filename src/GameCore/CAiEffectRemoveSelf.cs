/*
 * Removes the executing unit from its scene, optionally with an animation ID taken from the
 * argument.
 */
using System;

namespace GameCore
{
    public class CAiEffectRemoveSelf : CAiEffect
    {
		/// <summary>
		/// -1 is what RemoveUnit receives when no argument was given.
		/// </summary>
		private int m_nAniID = -1;
        public CAiEffectRemoveSelf()
        {
        }

        public override string GetName()
        {
            return("RemoveSelf");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectRemoveSelf();
        }

		protected override bool _Param(string[] oVecArg)
		{
			// Zero or two or more arguments are accepted and keep the default; a single argument
			// must parse as an int or the call fails.
			if (oVecArg.Length == 1)
			{
				int nAniId = 0;
				if (!Int32.TryParse(oVecArg[0], out nAniId))
				{
					return false;
				}
				m_nAniID = nAniId;
			}

			return true;
		}

        public override bool Execute(CUnit pUnit)
        {
			pUnit.Core.Scene.RemoveUnit(pUnit.UnitID, m_nAniID);
			return(true);
        }	
    }
}
