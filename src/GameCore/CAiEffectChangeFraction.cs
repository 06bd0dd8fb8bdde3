/*
 * Moves the executing unit into a configured faction and announces the change through the
 * singleton core's message dispatcher.
 */
using core.buff;
using core.unit;

namespace GameCore
{
    public class CAiEffectChangeFraction : CAiEffect
    {
		private int fractionID;
        public CAiEffectChangeFraction()
        {
        }

        public override string GetName()
        {
            return("ChangeFraction");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectChangeFraction();
        }

		/// <summary>
		/// Rejects anything but a single integer argument; on failure TryParse leaves fractionID at
		/// 0.
		/// </summary>
		protected override bool _Param(string[] oVecArg)
		{
			if (oVecArg.Length != 1)
			{
				return false;
			}

			if (!int.TryParse(oVecArg[0], out fractionID))
			{
				return false;
			}
			return true;
		}

        public override bool Execute(CUnit pUnit)
        {
			// The int is narrowed to ushort, so in the default unchecked context 70000 wraps to
			// 4464 and -1 becomes 65535.
			pUnit.FactionID = (ushort)fractionID;
			ChangeFractionMessage msg = new ChangeFractionMessage(pUnit);
			CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
            return true;
        }	
    }
}
