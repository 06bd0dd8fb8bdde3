/*
 * Removes a buff by ID from the executing unit's BuffList component; it is registered under the
 * name "RemoveBuff".
 */
using core.buff;
using core.unit;

namespace GameCore
{
    public class CAiEffectRemoveBuffID : CAiEffect
    {
        private ushort buffID;

        public CAiEffectRemoveBuffID()
        {
        }

        public override string GetName()
        {
            return("RemoveBuff");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectRemoveBuffID();
        }

        /// <summary>
        /// Reads only oVecArg[0]: extra arguments are ignored, an empty array throws
        /// IndexOutOfRangeException, and text outside 0–65535 makes TryParse fail so false is
        /// returned.
        /// </summary>
        protected override bool _Param(string[] oVecArg)
        {
            if (!ushort.TryParse(oVecArg[0], out buffID))
            {
                return false;
            }
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit == null)
            {
                return false;
            }

            // The as-cast yields null if the component is missing or of another type, giving
            // false; otherwise RemoveBuffID's own result is returned.
            BuffList battleCommonDataComponent = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (battleCommonDataComponent != null)
            {
                return battleCommonDataComponent.RemoveBuffID(buffID);
            }
            return false;
        }	
    }
}
