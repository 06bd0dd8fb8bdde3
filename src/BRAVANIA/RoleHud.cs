/*
 * Attaches the HUD prefab to the role when constructed, caches its HP and Caster bars, and routes
 * bar values and popups through Client.UIProxy until UnInit detaches and destroys it. When the
 * prefab cannot be attached, the bar methods do nothing, text popups fall back to the role's own
 * object, images are skipped, and FX still play on the role's transform.
 */
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The bars and popups over a role's head: UI/Battle/HUD_Role (children HP and Caster,
    /// progress bars) follows the role in the HUD panel; damage numbers, texts, images and FX pop
    /// over it.
    /// </summary>
    public class RoleHud
    {
        public static string HudUI = "UI/Battle/HUD_Role";

        private readonly Role m_role;
        private GameObject m_ui;
        private GameObject m_hp;
        private GameObject m_caster;

        public RoleHud(Role role)
        {
            m_role = role;
            m_ui = Client.UIProxy.AttachHUD(HudUI, role.gameObject);
            if (null != m_ui)
            {
                Transform hp = m_ui.transform.Find("HP");
                Transform caster = m_ui.transform.Find("Caster");
                m_hp = null != hp ? hp.gameObject : null;
                m_caster = null != caster ? caster.gameObject : null;
                if (null != m_caster)
                {
                    // The casting bar starts hidden and stays so until SetPercentCaster gets a
                    // value below 1.
                    m_caster.SetActive(false);
                }
            }
        }

        public void Show(bool show)
        {
            if (null != m_ui)
            {
                m_ui.SetActive(show);
            }
        }

        public void Update()
        {
        }

        public void UnInit()
        {
            if (null != m_ui)
            {
                Client.UIProxy.DetachHUD(m_ui);
                Object.Destroy(m_ui);
                // Clearing the field makes a second UnInit a no-op and turns later Show and bar
                // calls into nothing.
                m_ui = null;
            }
        }

        public void SetPercentHP(float percent)
        {
            if (null != m_hp)
            {
                Client.UIProxy.SetProgressValue(m_hp, percent);
            }
        }

        /// <summary>
        /// The casting bar shows while a cast runs and hides at 1.
        /// </summary>
        public void SetPercentCaster(float percent)
        {
            if (null == m_caster)
            {
                return;
            }
            m_caster.SetActive(percent < 1f);
            Client.UIProxy.SetProgressValue(m_caster, percent);
        }

        public void PopupNumeric(float value, string desc)
        {
            // The value is truncated toward zero: -37.8 with no desc pops "-37", and 12.5 with "+"
            // pops "+12"; negative values pop red, others white.
            string text = string.IsNullOrEmpty(desc) ? ((int)value).ToString() : desc + (int)value;
            Client.UIProxy.AddHudText(HudTarget(), text, value < 0 ? new Color(1f, 0f, 0f, 1f) : new Color(1f, 1f, 1f, 1f), 1f);
        }

        public void PopupText(string text, Color color)
        {
            Client.UIProxy.AddHudText(HudTarget(), text, color, 1f);
        }

        public void PopImage(int id)
        {
            Data.IconItem icon = Data.IconTable.Instance.GetIcon(id);
            if (null == icon || null == m_ui)
            {
                return;
            }
            // The image sits at the HUD's origin and is destroyed one second later.
            GameObject image = new GameObject("PopImage");
            image.transform.parent = m_ui.transform;
            image.transform.localPosition = Vector3.zero;
            Client.UIProxy.SetTexture(image, icon.Name);
            Object.Destroy(image, 1f);
        }

        public void PopFx(string fx)
        {
            FxManager.Instance.Play(fx, m_role.transform, Vector3.zero, 1f);
        }

        private GameObject HudTarget()
        {
            return null != m_ui ? m_ui : m_role.gameObject;
        }
    }
}
