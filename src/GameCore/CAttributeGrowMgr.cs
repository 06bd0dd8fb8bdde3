/*
 * Builds and serves per-role attribute growth arrays. AttributeGrowMgr.Init reads every row of the
 * core's attribute growth table. It copies each row's stat columns into an int array indexed by
 * EAttribute and stores it keyed by role ID. GetAttributeGrowItem then looks rows up by role ID
 * and returns null for unknown IDs. Init needs the table manager's growth table to be available,
 * and each call discards what an earlier call built.
 */
using System.Collections.Generic;
using System;


namespace GameCore
{

    //角色属性成长比例表中一项的具体定义
    //角色ID，和对应的各属性比例值
    public class AttributeGrowItem
    {
        public uint RoleID;                             //成长项对应的角色ID
        /// <summary>
        /// Length is ATTR_END and the array is indexed by (int)EAttribute. Slots that Init does not
        /// fill stay 0, so those attributes get no growth.
        /// </summary>
        public int[] AttributeGrowValue;                //成长项中对应的各项属性值

        public AttributeGrowItem()
        {
           
        }
    }

    //角色属性成长比例管理器
    public class AttributeGrowMgr
    {
        private CCore m_pCore;
        //角色属性成长比例表，键值为角色ID
        private Dictionary<uint, AttributeGrowItem> AttributeGrowItems = new Dictionary<uint, AttributeGrowItem>();
        
        public AttributeGrowMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        public bool Init()
        {
            // Clearing first means a second Init rebuilds from scratch instead of failing on keys
            // left from the previous run.
            AttributeGrowItems.Clear();
            SortedDictionary<uint, AttributeGrowCfg> AttributeGrowTable = m_pCore.TableMgr.AttributeGrowTable.GetAllAttributeGrowCfg();
            foreach (KeyValuePair<uint, AttributeGrowCfg> Pair in AttributeGrowTable )
            {
                AttributeGrowItem NewItem = new AttributeGrowItem();
                NewItem.AttributeGrowValue = new int[(int)EAttribute.ATTR_END];
                for (int i = 0; i < NewItem.AttributeGrowValue.Length; i++)
                {
                    NewItem.AttributeGrowValue[i] = 0;
                }
                NewItem.RoleID = Pair.Value.m_dwRoleID;

                // HP growth is written to both the MAX_HP and HP slots. CalcAttribute reads the HP
                // slot when computing additional max HP.
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MAX_HP] = Pair.Value.m_nHP;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_HP] = Pair.Value.m_nHP;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_PHYSICS_ATTACK] = Pair.Value.m_nPhysicsAttack; ;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MAGICAL_ATTACK] = Pair.Value.m_nMagicalAttack; ;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_PHYSICS_DEFENCE] = Pair.Value.m_nPhysicsDefence;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MAGICAL_DEFENCE] = Pair.Value.m_nMagicalDefence;

                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_RATE] = Pair.Value.m_nMortalRate;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_RESIST_RATE] = Pair.Value.m_nMortalResistRate;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_AMPLIFY] = Pair.Value.m_nMortalAmplify;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_MORTAL_REDUCTION] = Pair.Value.m_nMortalReduction;

                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_DASH_RATE] = Pair.Value.m_nDashRate;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_DASH_REDUCTION] = Pair.Value.m_nDashReduction;

                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_DAMAGE_RESIST] = Pair.Value.m_nDamageResist;
                NewItem.AttributeGrowValue[(int)EAttribute.ATTR_DAMAGE_STRIKE] = Pair.Value.m_nDamageStrike;

                // Dictionary.Add throws if two rows share a RoleID. Init then returns false with
                // the earlier rows kept and the remaining rows never loaded.
                try
                {
                    AttributeGrowItems.Add(NewItem.RoleID, NewItem);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }


        //读取指定角色的属性成长比例表
        public AttributeGrowItem GetAttributeGrowItem(uint dwID)
        {
            // A null result is accepted by CalcAttribute, which then adds no growth.
            if (AttributeGrowItems.ContainsKey(dwID))
            {
                return AttributeGrowItems[dwID];
            }
            return null;
        }

    }
    
}
