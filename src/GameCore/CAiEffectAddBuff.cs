/*
 * Parses a buff ID and level from two arguments and, when executed, adds that buff to the unit's
 * BuffList component, naming the unit itself as the caster with source Other and a final argument
 * of 0.
 */
namespace GameCore
{
    public class CAiEffectAddBuff : CAiEffect
    {
	private ushort buffID;
	private ushort buffLevel;
        public CAiEffectAddBuff()
        {
        }

        public override string GetName()
        {
            return("AddBuff");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectAddBuff();
        }

	/// <summary>
	/// Requires exactly two arguments; ushort.Parse throws a FormatException or OverflowException
	/// for non-numeric text or values outside 0–65535, such as 70000.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 2)
            {
                return false;
            }
            buffID = ushort.Parse(oVecArg[0]);
	    buffLevel = ushort.Parse(oVecArg[1]);

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		core.buff.BuffList battleCommonDataComponent = pUnit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
					battleCommonDataComponent.AddBuff(buffID, buffLevel, pUnit.UnitID, core.buff.EBuffSource.Other, 0);
            return true;
        }	
    }
}
