/*
 * Binds one unit to the Boss_HP node. Init finds the node and its optional children, shows it,
 * writes the unit's name and draws the HP bar once. Update redraws HP from the unit's attributes,
 * so the owner must keep calling it for the bar to follow the unit. SetPercentCaster drives the
 * cast bar, and UnInit hides the node and drops the unit, after which Update does nothing. Missing
 * Name, HP or Caster children are skipped rather than treated as errors.
 */
using UnityEngine;
using core.unit;

namespace BRAVANIA
{
    /// <summary>
    /// The boss (or elite) bar at the top of the battle UI: node Boss_HP with Name, HP (progress)
    /// and Caster (progress). Init fails when the battle UI has no such node.
    /// </summary>
    public class BossHP
    {
        private GameCore.CUnit m_unit;
        private GameObject m_root;
        private GameObject m_hp;
        private GameObject m_caster;

        public bool Init(GameCore.CUnit unit, Transform battleUI)
        {
            if (null == unit || null == battleUI)
            {
                return false;
            }
            Transform root = battleUI.Find("Boss_HP");
            if (null == root)
            {
                return false;
            }
            m_unit = unit;
            m_root = root.gameObject;
            // The node is shown as soon as it is found, even if some of its children turn out to
            // be missing.
            m_root.SetActive(true);
            Logger.Log("Boss bar: {0}", unit.RoleItem.Name);
            Transform name = root.Find("Name");
            Transform hp = root.Find("HP");
            Transform caster = root.Find("Caster");
            m_hp = null != hp ? hp.gameObject : null;
            m_caster = null != caster ? caster.gameObject : null;
            if (null != name)
            {
                Client.UIProxy.SetLabelText(name.gameObject, unit.RoleItem.Name);
            }
            if (null != m_caster)
            {
                // The cast bar stays hidden until SetPercentCaster gets a value below 1.
                m_caster.SetActive(false);
            }
            Update();
            return true;
        }

        public void Update()
        {
            if (null == m_unit || null == m_hp)
            {
                return;
            }
            IAttributes attr = m_unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (null == attr)
            {
                return;
            }
            int max = attr[EAttribute.ATTR_MAX_HP];
            // The multiplication by 1f forces float division. For example, HP 300 of 1200 gives
            // 0.25, and a max of 0 or less gives 0 instead of dividing by zero.
            Client.UIProxy.SetProgressValue(m_hp, max > 0 ? attr[EAttribute.ATTR_HP] * 1f / max : 0f);
        }

        public void SetPercentCaster(float percent)
        {
            if (null == m_caster)
            {
                return;
            }
            // A value of 1 or more hides the bar, for example once a cast completes. The value is
            // still written either way.
            m_caster.SetActive(percent < 1f);
            Client.UIProxy.SetProgressValue(m_caster, percent);
        }

        public void UnInit()
        {
            if (null != m_root)
            {
                m_root.SetActive(false);
            }
            // m_hp keeps its reference, but Update returns early because it checks the unit first.
            m_unit = null;
        }
    }
}
