/*
 * Shows a role model in the UI that the player can spin by dragging or click to play a random
 * display action with its sound. Start loads the role's action set and gives the model a collider.
 * Update turns mouse or single-touch input into press, drag and click, and uses IsHitRole to check
 * that the press began on the model.
 */
using UnityEngine;
using BRAVANIA.Data;

namespace BRAVANIA
{
    public class UIRoleAni : MonoBehaviour 
    {
        public GameObject Model;
        public int RoleID = 1;
        private CharacterController m_controller;
        private Animation m_ani;

        Vector3 m_startPos = Vector3.zero;
        float m_rotationY = 180;
        /// <summary>
        /// Set at press time and cleared when the gesture ends, so drags and clicks act only if the
        /// press landed on the model.
        /// </summary>
        bool m_hitRole;

        DisplayActionItem m_item = default(DisplayActionItem);
        /// <summary>
        /// Cooldown in seconds after a click starts an action; it counts down each frame and never
        /// goes below zero.
        /// </summary>
        float m_playInterval;
        void Start()
        {
            m_ani = Model.GetComponent<Animation>();

            m_item = DisplayActionTable.Instance.GetRoleDisplayAction(RoleID);
            // The CharacterController also serves as the collider that IsHitRole's raycast looks
            // for.
            m_controller = Model.AddComponent<CharacterController>();
            m_controller.radius = 0.8f;
            m_controller.center = new Vector3(0, 1.0f, 0);

            m_rotationY = 180;

            m_ani.CrossFade(m_item.DefaultAction);
        }
        private void OnEnable()
        {
            // OnEnable runs before Start on first activation, while m_ani is still null; on later
            // re-enables it snaps to the default action with no fade.
            if (m_ani != null)
            {
                m_ani.CrossFade(m_item.DefaultAction, 0);
            }
        }
        void Update()
        {
            if (Client.Instance.UICamera == null)
                return;

            Vector3 clickPosition = Vector3.zero;
            bool click = false;
            bool drag = false;
            bool finish = false;
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // Only a single touch is handled; with two or more fingers nothing happens this
                // frame.
                if (Input.touchCount == 1)
                {
                    var touch = Input.GetTouch(0);
                    //press state
                    if (touch.phase == TouchPhase.Began)
                    {
                        m_startPos = Input.GetTouch(0).position;
                        m_hitRole = IsHitRole(m_startPos);
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                    {
                        // A release within 10 pixels of the press is a click: press at (100,200)
                        // and release at (106,200) is 6 away; a farther release only ends the
                        // gesture.
                        if (Vector3.Distance(m_startPos, Input.GetTouch(0).position) < 10)
                        {
                            clickPosition = m_startPos;
                            click = true;
                        }
                        finish = true;
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Moved && !click)
                    {
                        clickPosition = Input.GetTouch(0).position;
                        drag = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    m_startPos = Input.mousePosition;
                    m_hitRole = IsHitRole(m_startPos);
                }

                if (Input.GetMouseButtonUp(0))
                {
                    if (Vector3.Distance(m_startPos, Input.mousePosition) < 10)
                    {
                        clickPosition = m_startPos;
                        click = true;
                    }
                    finish = true;
                }

                if (Input.GetMouseButton(0) && !click)
                {
                    clickPosition = Input.mousePosition;
                    drag = true;
                }
            }

            if (drag && m_hitRole)
            {
                // Horizontal pointer movement times 20 is added to the yaw, which the model gets
                // as a negative Y rotation.
                m_rotationY += Input.GetAxis("Mouse X") * 20;
                //rotate roleModel
                Model.transform.rotation = Quaternion.Euler(0, -m_rotationY, 0);
            }
            //click show action
            if (click && m_hitRole)
            {
                // Clicks are ignored while a display action plays or the cooldown runs.
                if (m_ani.IsPlaying(m_item.DefaultAction) && m_playInterval <= 0)
                {
                    // One random index picks both animation and sound, so AudioList needs at least
                    // as many entries as ActionList; the queued default returns the model to idle.
                    int i = Random.Range(0, m_item.ActionList.Count);
                    m_ani.CrossFade(m_item.ActionList[i]);
                    m_ani.CrossFadeQueued(m_item.DefaultAction);
                    AudioManager.Instance.Play(m_item.AudioList[i], 1.0f);
                    m_playInterval = 0.3f;
                }
            }

            if (finish)
            {
                m_hitRole = false;
            }

            m_playInterval -= Time.deltaTime;
            m_playInterval = Mathf.Max(0, m_playInterval);
        }

        bool IsHitRole(Vector3 pos)
        {
            var ray = Client.Instance.UICamera.ScreenPointToRay(pos);
            // The model must be on the NGUI layer to be found.
            int layerMask = 1 << LayerMask.NameToLayer("NGUI");//只检测layer：NGUI
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, layerMask);
            float minDist = float.MaxValue;
            bool findHero = false;
            float heroDist = 0;
            foreach (var hit in hits)
            {
                var dist = hit.distance;
                if (dist < minDist)
                {
                    minDist = dist;
                }
                if (Model == hit.collider.gameObject)
                {
                    findHero = true;
                    heroDist = dist;
                }
            }

            // True only when the model is the nearest hit, so a UI widget in front of it blocks
            // the press; no hits gives false.
            if (findHero && heroDist == minDist)
            {
                return true;
            }
            return false;
        }
    }
}
