/*
 * Animates one dropped chest through a state machine. It slides along the ground while its drop
 * animation plays, idles for a second, then opens with an effect. Its item icon then flies across
 * the UI to the manager's PropTarget, and the chest removes itself. ChestMgr creates it and sets
 * Mgr, item ID and velocity before Start runs; Start builds the model and a hidden icon, and
 * FixedUpdate steps the states. Removal goes through ChestMgr.RemoveChest, which destroys the
 * object and so triggers OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using BRAVANIA.Data;
using GameCore;

namespace BRAVANIA
{
    public class Chest : MonoBehaviour
    {
        public uint m_dwItemID;
        public ChestMgr Mgr;
        public GameObject Model;
        /// <summary>
        /// Ground velocity per second, applied only in the jump state; ChestMgr gives it a random
        /// direction.
        /// </summary>
        public Vector3 Velocity = Vector3.zero;

        /// <summary>
        /// Seconds spent idle before opening, and also the seconds the icon takes to fly to its
        /// target.
        /// </summary>
        private const float FlyTime = 1f;

        public enum EChestState
        {
            none = 0,
            jump = 1,
            idle = 2,
            open = 3,
            fly = 4,
        };

        private EChestState m_eState;
        private float m_timer = 0;

        private Animation m_animation;
        private GameObject m_icon;
        private GameObject m_fx;

        private Vector3 m_startPosition = Vector3.zero;

        // Use this for initialization
        private void Start()
        {
            m_eState = EChestState.jump;
            m_timer = 0;
            Model = LoadResource("Char/GD_chest01_A/GD_chest01_A_anim", "Char/GD_chest01_A/GD_chest01_A_skin");
            Model.transform.parent = transform;
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localRotation = Quaternion.identity;

            // In asset bundle mode, direct children with renderers use light probes; deeper
            // descendants are not visited.
            if (ResMgr.UseAbMode)
            {
                for (int i = 0; i < Model.transform.childCount; ++i)
                {
                    Transform c = Model.transform.GetChild(i);
                    if (c.gameObject.renderer != null)
                    {
                        c.gameObject.renderer.useLightProbes = true;
                    }
                }
            }

            m_animation = Model.animation;
            m_animation.Play("bout_001");
            ItemConf itemConf = Player.Instance.GetItemMgr().GetItem(m_dwItemID);
            IconItem icon = IconTable.Instance.GetIcon((int)itemConf.m_dwIconID);
            // An unknown icon ID leaves the chest with no icon, so it is removed at once.
            if (icon == null)
            {
                Logger.LogError(string.Format("Icon id {0} is invalid", itemConf.m_dwIconID)); 
                Mgr.RemoveChest(this);
                return;
            }
            m_icon = Client.UIProxy.AttachtUI("UI/Widget/Item");
            Client.UIProxy.SetTexture(m_icon.transform.Find("Icon").gameObject, icon.Name);
            Client.UIProxy.SetTexture(m_icon.transform.Find("bg").gameObject, IconTable.Instance.GetIcon((int)itemConf.m_dwQualityIconID).Name);
            m_icon.transform.Find("Att").gameObject.SetActive(false);
            m_icon.transform.Find("Number01").gameObject.SetActive(false);
            m_icon.transform.Find("Number02").gameObject.SetActive(false);

            // Stays hidden until the open state reveals it, 0.3 seconds after opening.
            m_icon.SetActive(false);
        }

        // 操作状态 (Update状态不准)
        void FixedUpdate()
        {
            // No icon means Start never finished building it, so the chest is removed instead of
            // animating.
            if (m_icon == null)
            {
                Mgr.RemoveChest(this);
                return;
            }
            
            if (m_eState == EChestState.jump)
            {
                // Moves by Velocity each fixed step and snaps to ground height. For example,
                // velocity (1, 0, 0) with a 0.02 step shifts x by 0.02.
                Vector3 p = transform.position + Velocity * Time.fixedDeltaTime;
                transform.position = SceneUtility.Instance.GetGroundPosition(p.x, p.z);

                if (!m_animation.IsPlaying("bout_001"))
                {
                    m_timer = 0;
                    m_eState = EChestState.idle;
                    m_animation.Play("idle");
                }
            }
            else if (m_eState == EChestState.idle)
            {
                // m_timer was zeroed on entering idle, so opening happens FlyTime seconds later.
                m_timer += Time.fixedDeltaTime;
                if (m_timer < FlyTime) return;
                m_timer = 0;
                m_eState = EChestState.open;
                m_animation.Play("hit");
                m_fx = ResMgr.Instance.Load("Fx/FX_drop_xiangzi") as GameObject;
                m_fx.transform.position = transform.position;
            }
            else if (m_eState == EChestState.open)
            {
                if (!m_animation.IsPlaying("hit"))
                {
                    Model.SetActive(false);
                }
                m_timer += Time.fixedDeltaTime;
                if (m_timer < 0.3f) return;
                m_icon.SetActive(true);
                // Without a main camera the start position cannot be computed. The timer is set to
                // FlyTime, so the next fly step removes the chest at once.
                if (null == Camera.main)
                {
                    m_timer = 1f;
                }
                else
                {
                    Vector3 position = Camera.main.WorldToScreenPoint(transform.position);
                    m_startPosition = UserControl.Instance.ScreenToUI(position);
                    m_timer = 0;
                }
                m_eState = EChestState.fly;
            }
            else if (m_eState == EChestState.fly)
            {
                if (!m_animation.IsPlaying("hit"))
                {
                    Model.SetActive(false);
                }
                m_timer += Time.fixedDeltaTime;
                if (m_timer >= FlyTime)
                {
                    Mgr.RemoveChest(this);
                    return;
                }
                if (m_icon != null)
                {
                    // Straight line from the start UI position to PropTarget; for example, m_timer
                    // 0.25 puts the icon a quarter of the way along.
                    m_icon.transform.localPosition = m_startPosition + (Mgr.PropTarget - m_startPosition) * m_timer / FlyTime;
                }
            }
        }

        /// <summary>
        /// Frees the icon widget and the open effect along with the chest.
        /// </summary>
        void OnDestroy()
        {
            UnityEngine.Object.Destroy(m_icon);
            UnityEngine.Object.Destroy(m_fx);

        }

        /// <summary>
        /// Merges two loaded prefabs: each child of the skinned mesh object moves under the
        /// animation object, and the empty mesh root is destroyed. The children are copied to a
        /// list first because reparenting while enumerating the transform would change what the
        /// loop walks.
        /// </summary>
        GameObject LoadResource(string animationRes, string skinnedMesh) 
        {
            GameObject animateGameObject = ResMgr.Instance.Load(animationRes) as GameObject;
            GameObject meshGameObject = ResMgr.Instance.Load(skinnedMesh) as GameObject;
            List<Transform> children = new List<Transform>();
            foreach (Transform trans in meshGameObject.transform)
            {
                children.Add(trans);
            }
            foreach (Transform trans in children)
            {
                trans.parent = animateGameObject.transform ;
            }
            GameObject.Destroy(meshGameObject);
            return animateGameObject;
        }

    }
}
// End of file.
