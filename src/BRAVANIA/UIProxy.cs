/*
 * Gives the client and its Lua scripts one object for building and driving NGUI screens. UI
 * prefabs are loaded through ResMgr, parented under the client's UI objects, and then edited
 * through wrappers that get or add the needed NGUI component on the target object. Update runs
 * every frame and keeps each registered HUD element placed over the screen position of its world
 * target; AttachAsHUD and AttachHUD add entries, while DetachHUD, OnEnterScene and Update itself
 * remove them. Lua callbacks are run at once, a set number of frames later, after a number of
 * seconds, or in batches collected between BeginCacheLuaFunction and EndCacheLuaFunction. The same
 * object also shows tips, saves chat voice data and unpacks zip archives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LuaInterface;
using GameCore;
using ICSharpCode.SharpZipLib.Zip;

namespace BRAVANIA
{
    namespace UI.NGUI
    {
        /// <summary>
        /// The UI helper that Client.UIProxy holds (added by name to the client's object): builds UI
        /// prefabs under the UI root, sets the NGUI widgets the views and the Lua UI use, wires
        /// their events, and runs Lua functions later (next frame, after frames, on a timer). A
        /// widget missing on a placeholder object is added on first use.
        /// </summary>
        public class UIProxy : MonoBehaviour, IUIProxy
        {
            /// <summary>
            /// Prefab path that ShowTip loads for every tip. It is a public static field, so any
            /// code can change which prefab later tips use.
            /// </summary>
            public static string TipUI = "UI/Widget/UI_Tip";

            /// <summary>
            /// Pairs a HUD object with the world transform it follows. Update drops an entry as
            /// soon as either side has been destroyed.
            /// </summary>
            private class HudInfo
            {
                public GameObject UI;
                public Transform Target;
            }

            /// <summary>
            /// Read and pruned by Update each frame. AttachAsHUD adds entries, and DetachHUD and
            /// OnEnterScene remove them.
            /// </summary>
            private readonly List<HudInfo> m_huds = new List<HudInfo>();
            /// <summary>
            /// Maps a progress bar to the label that UpdateProgressLabel writes a percentage into
            /// while the bar tweens. SetTweenProgressBarLabel fills it.
            /// </summary>
            private readonly Dictionary<GameObject, GameObject> m_progressLabels = new Dictionary<GameObject, GameObject>();
            /// <summary>
            /// This map and the next two hold one value per object. The indexer replaces the old
            /// value, so each new registration for an object wins.
            /// </summary>
            private readonly Dictionary<GameObject, bool> m_dragDropCloneEnable = new Dictionary<GameObject, bool>();
            private readonly Dictionary<GameObject, object> m_dragDropReleaseFuncs = new Dictionary<GameObject, object>();
            private readonly Dictionary<GameObject, object> m_dragDropEnableFuncs = new Dictionary<GameObject, object>();
            private readonly Dictionary<UnityEngine.Object, object> m_tweenFinishedFuncs = new Dictionary<UnityEngine.Object, object>();
            /// <summary>
            /// Keyed by speech button. Each entry holds { channelID, targetID } in that order.
            /// </summary>
            private readonly Dictionary<GameObject, uint[]> m_speechChannels = new Dictionary<GameObject, uint[]>();
            /// <summary>
            /// Null means no batch is open, and CacheLuaFunction then calls its function at once. A
            /// list means BeginCacheLuaFunction has run and functions are being gathered for
            /// EndCacheLuaFunction.
            /// </summary>
            private List<object> m_cachedLuaFuncs = null;
            /// <summary>
            /// Starts at full volume, 1. Only SetUISoundVolumn changes it.
            /// </summary>
            private float m_uiSoundVolume = 1f;
            private bool m_isCoreInitialized = false;
            /// <summary>
            /// Holds the text of the most recent ShowTip call, even when the tip prefab failed to
            /// load.
            /// </summary>
            private string m_lastTip = string.Empty;

            public float UISoundVolume { get { return m_uiSoundVolume; } }
            public bool IsCoreInitialized { get { return m_isCoreInitialized; } }
            public string LastTip { get { return m_lastTip; } }

            /// <summary>
            /// Moves each HUD element so that it sits over the screen point of its target.
            /// </summary>
            void Update()
            {
                // Walks the list backwards so that RemoveAt does not shift an entry that has not
                // been visited yet.
                for (int i = m_huds.Count - 1; i >= 0; i--)
                {
                    HudInfo hud = m_huds[i];
                    // Unity's null check is also true for destroyed objects. This removes an entry
                    // once its UI or its target has been destroyed elsewhere.
                    if (null == hud.UI || null == hud.Target)
                    {
                        m_huds.RemoveAt(i);
                        continue;
                    }
                    // With no main camera, the HUD stays where it was last placed. The entry is
                    // still kept.
                    if (null != Camera.main)
                    {
                        // Screen coordinates are measured from the bottom-left corner. Subtracting
                        // half the screen size makes the offset relative to the centre. For
                        // example, on a 1920x1080 screen, a point at (1000, 600) gives a local
                        // position of (40, 60).
                        Vector3 sp = Camera.main.WorldToScreenPoint(hud.Target.position);
                        hud.UI.transform.localPosition = new Vector3(sp.x - Screen.width * 0.5f, sp.y - Screen.height * 0.5f, 0f);
                    }
                }
            }

            /// <summary>
            /// Returns the component of type T on obj, adding one if there is none, so placeholder
            /// objects gain a widget on first use. It returns null for a null obj. Callers that set
            /// a property on the result straight away therefore need a non-null obj.
            /// </summary>
            private static T Widget<T>(GameObject obj) where T : Component
            {
                if (null == obj)
                {
                    return null;
                }
                T t = obj.GetComponent<T>();
                if (null == t)
                {
                    t = obj.AddComponent<T>();
                }
                return t;
            }

            /// <summary>
            /// Anything that is not a LuaFunction, null included, is skipped without an error. This
            /// makes every Lua callback parameter in this class optional.
            /// </summary>
            private static void CallLua(object luaFunc, params object[] args)
            {
                LuaFunction func = luaFunc as LuaFunction;
                if (null != func)
                {
                    func.Call(args);
                }
            }

            #region attach
            /// <summary>
            /// Uses the client's UIAttach object as the parent.
            /// </summary>
            public GameObject AttachtUI(string name)
            {
                return AttachtUI(name, Client.Instance.UIAttach);
            }

            public GameObject AttachtUI(string name, GameObject parent)
            {
                // Loads synchronously. A failed load is logged and returns null, and nothing is
                // parented.
                GameObject ui = ResMgr.Instance.LoadUI(name);
                if (null == ui)
                {
                    Logger.LogError("AttachtUI failed: {0}", name);
                    return null;
                }
                Attach(ui, parent);
                return ui;
            }

            /// <summary>
            /// Setting transform.parent keeps the world position, so the local position and scale
            /// are reset afterwards to place the UI at the parent's origin at scale 1. With a null
            /// parent the object is not reparented, but it is still reset.
            /// </summary>
            private static void Attach(GameObject ui, GameObject parent)
            {
                if (null != parent)
                {
                    ui.transform.parent = parent.transform;
                }
                ui.transform.localPosition = Vector3.zero;
                ui.transform.localScale = Vector3.one;
            }

            public void AttachtUIAsync(string name, object luaFunc)
            {
                AttachtUIAsync(name, luaFunc, Client.Instance.UIAttach);
            }

            /// <summary>
            /// The Lua function is called even when loading failed, with a null argument. The Lua
            /// side has to check what it receives.
            /// </summary>
            public void AttachtUIAsync(string name, object luaFunc, GameObject parent)
            {
                ResMgr.Instance.LoadUIAsync(name, (obj) =>
                {
                    GameObject ui = obj as GameObject;
                    if (null != ui)
                    {
                        Attach(ui, parent);
                    }
                    CallLua(luaFunc, ui);
                });
            }

            public void AttachtUIAsync(string name, ResMgr.OnLoadFinished loadFinished)
            {
                AttachtUIAsync(name, loadFinished, Client.Instance.UIAttach);
            }

            /// <summary>
            /// Same flow as the Lua overload above. The delegate gets null when the load failed,
            /// and a null delegate is skipped.
            /// </summary>
            public void AttachtUIAsync(string name, ResMgr.OnLoadFinished loadFinished, GameObject parent)
            {
                ResMgr.Instance.LoadUIAsync(name, (obj) =>
                {
                    GameObject ui = obj as GameObject;
                    if (null != ui)
                    {
                        Attach(ui, parent);
                    }
                    if (null != loadFinished)
                    {
                        loadFinished(ui);
                    }
                });
            }

            /// <summary>
            /// Loads the prefab under the client's UIHUD object and registers it to follow target.
            /// It returns null when the load fails, and nothing is registered then.
            /// </summary>
            public GameObject AttachHUD(string name, GameObject target)
            {
                GameObject ui = AttachtUI(name, Client.Instance.UIHUD);
                if (null != ui)
                {
                    AttachAsHUD(ui, target);
                }
                return ui;
            }

            /// <summary>
            /// Reparents ui under UIHUD without resetting its position, since Update sets the
            /// position from the next frame onwards. Calling this twice for the same ui adds a
            /// second entry.
            /// </summary>
            public void AttachAsHUD(GameObject ui, GameObject target)
            {
                if (null == ui || null == target)
                {
                    return;
                }
                ui.transform.parent = Client.Instance.UIHUD.transform;
                m_huds.Add(new HudInfo { UI = ui, Target = target.transform });
            }

            /// <summary>
            /// Only stops the following. The object itself is neither destroyed nor moved.
            /// </summary>
            public void DetachHUD(GameObject go)
            {
                m_huds.RemoveAll((h) => h.UI == go);
            }

            public void NGUISetActive(GameObject go, bool state)
            {
                if (null != go)
                {
                    go.SetActive(state);
                }
            }

            /// <summary>
            /// Tests the layer's bit in the UI camera's culling mask. For example, layer 5 tests
            /// the mask bit 32. If the UI camera does not render the layer, or is missing,
            /// Camera.main is returned, and that can itself be null.
            /// </summary>
            public Camera FindCameraForLayer(int layer)
            {
                Camera ui = Client.Instance.UICamera;
                if (null != ui && (ui.cullingMask & (1 << layer)) != 0)
                {
                    return ui;
                }
                return Camera.main;
            }

            /// <summary>
            /// Only stores the value, which is then read back through UISoundVolume.
            /// </summary>
            public void SetUISoundVolumn(float volumn)
            {
                m_uiSoundVolume = volumn;
            }

            /// <summary>
            /// A null parent moves go to the scene root. As with any assignment to
            /// transform.parent, the world position is kept.
            /// </summary>
            public void ChangeParentOnly(GameObject go, GameObject parent)
            {
                go.transform.parent = null != parent ? parent.transform : null;
            }

            /// <summary>
            /// The local position is applied after reparenting, so it is relative to the new
            /// parent, or to the world when parent is null.
            /// </summary>
            public void ChangeParentAndSetLocalPosition(GameObject go, GameObject parent, float x, float y, float z)
            {
                ChangeParentOnly(go, parent);
                go.transform.localPosition = new Vector3(x, y, z);
            }

            /// <summary>
            /// Searches the whole UI root by name. It also finds inactive objects, because it walks
            /// transforms directly instead of using GameObject.Find, which skips inactive ones.
            /// </summary>
            public GameObject FindWithInactive(string name)
            {
                Transform found = FindDeep(Client.Instance.UIRoot.transform, name);
                return null != found ? found.gameObject : null;
            }

            /// <summary>
            /// Depth-first, parent before children, so the first match in that order is returned.
            /// The root itself can match.
            /// </summary>
            private static Transform FindDeep(Transform parent, string name)
            {
                if (parent.name == name)
                {
                    return parent;
                }
                for (int i = 0; i < parent.childCount; i++)
                {
                    Transform found = FindDeep(parent.GetChild(i), name);
                    if (null != found)
                    {
                        return found;
                    }
                }
                return null;
            }
            #endregion

            #region tips and error codes
            public void ShowErrorCodeTip(ECliRetCode code, float totalShowTime)
            {
                ShowTip(GetErrorCodeString(code), totalShowTime);
            }

            /// <summary>
            /// Uses the enum member's name as the MultiLang key.
            /// </summary>
            public string GetErrorCodeString(ECliRetCode code)
            {
                return MultiLang.GetText(code.ToString());
            }

            /// <summary>
            /// Loads a fresh tip prefab for each call, writes the text into it and schedules it to
            /// be destroyed after showTimeInSecond. Overlapping calls therefore show several tips
            /// at once.
            /// </summary>
            public void ShowTip(string strTip, float showTimeInSecond)
            {
                m_lastTip = strTip;
                Logger.Log("Tip: {0}", strTip);
                GameObject tip = ResMgr.Instance.LoadUI(TipUI);
                if (null == tip)
                {
                    return;
                }
                Attach(tip, Client.Instance.UIAttach);
                Transform text = tip.transform.Find("Text");
                // If the prefab has no "Text" child, SetLabelText adds a UILabel to the tip root
                // itself and writes there.
                SetLabelText(null != text ? text.gameObject : tip, strTip);
                Destroy(tip, showTimeInSecond);
            }

            /// <summary>
            /// Gives Lua a typed list to fill before it calls ShowManyTips.
            /// </summary>
            public List<string> NewStringList()
            {
                return new List<string>();
            }

            /// <summary>
            /// Copies the list, so changes the caller makes afterwards do not affect tips that are
            /// still waiting.
            /// </summary>
            public void ShowManyTips(List<string> strTips, float timeDelta)
            {
                StartCoroutine(DoShowManyTips(new List<string>(strTips), timeDelta));
            }

            /// <summary>
            /// Shows one tip every timeDelta seconds, and each one lasts timeDelta, so each tip
            /// goes as the next appears. For example, three tips with 0.5 appear at 0, 0.5 and 1.0
            /// seconds.
            /// </summary>
            private IEnumerator DoShowManyTips(List<string> tips, float timeDelta)
            {
                foreach (string tip in tips)
                {
                    ShowTip(tip, timeDelta);
                    yield return new WaitForSeconds(timeDelta);
                }
            }

            /// <summary>
            /// An unknown item ID shows nothing. A known one shows a one-second tip built from the
            /// item name and count.
            /// </summary>
            public void ShowGetItemTip(uint dwItemID, uint numItem)
            {
                ItemConf item = Player.Instance.GetItemMgr().GetItem(dwItemID);
                if (null == item)
                {
                    return;
                }
                ShowTip(GetItemString(item.m_strItemName, numItem), 1f);
            }

            public string GetItemString(string itemName, uint numItem)
            {
                return MultiLang.GetTextF("{0} x{1}", itemName, numItem);
            }

            /// <summary>
            /// Items the item manager does not know are skipped. Each tip uses the item's change
            /// amount m_wItemDelta, and the int interval is passed on as seconds.
            /// </summary>
            public void ShowGetManyItemTips(List<ItemChangeInfo> items, int timeDelta)
            {
                List<string> tips = new List<string>();
                foreach (ItemChangeInfo info in items)
                {
                    ItemConf item = Player.Instance.GetItemMgr().GetItem(info.m_dwItemID);
                    if (null != item)
                    {
                        tips.Add(GetItemString(item.m_strItemName, info.m_wItemDelta));
                    }
                }
                ShowManyTips(tips, timeDelta);
            }
            #endregion

            #region animation
            public void PlayAnimation(GameObject obj, string animName, object luaFunc, float callbackDelayTime)
            {
                StartCoroutine(DoPlayAnimation(obj, animName, luaFunc, callbackDelayTime));
            }

            /// <summary>
            /// Activates obj first so that the animation can play. Unlike PlayAnimation, this needs
            /// a non-null obj.
            /// </summary>
            public void PlayAnimationAutomatically(GameObject obj, string animName, object luaFunc, float callbackDelayTime)
            {
                obj.SetActive(true);
                StartCoroutine(DoPlayAnimation(obj, animName, luaFunc, callbackDelayTime));
            }

            /// <summary>
            /// Waits for the clip's length plus callbackDelayTime, then calls the Lua function with
            /// obj. For example, a 1.5 s clip with a 0.2 delay calls back after 1.7 s. If there is
            /// no Animation component or no state of that name, the length stays 0 and only the
            /// delay is waited.
            /// </summary>
            private IEnumerator DoPlayAnimation(GameObject obj, string animName, object luaFunc, float callbackDelayTime)
            {
                float length = 0f;
                if (null != obj && null != obj.animation)
                {
                    obj.animation.Play(animName);
                    AnimationState state = obj.animation[animName];
                    if (null != state)
                    {
                        length = state.length;
                    }
                }
                yield return new WaitForSeconds(length + callbackDelayTime);
                CallLua(luaFunc, obj);
            }

            /// <summary>
            /// Reuses an existing StoryAnimationPlayer or adds one, then starts initAnimationName
            /// on it.
            /// </summary>
            public void AddRealTimeAnimationPlayerComponent(GameObject go, string initAnimationName)
            {
                StoryAnimationPlayer player = go.GetComponent<StoryAnimationPlayer>();
                if (null == player)
                {
                    player = go.AddComponent<StoryAnimationPlayer>();
                }
                player.PlayAnimation(initAnimationName, 0f);
            }
            #endregion

            #region hud text
            /// <summary>
            /// Creates a child object with a UILabel at obj's origin and destroys it after
            /// stayDuration seconds. A null value shows empty text, and a null obj does nothing.
            /// </summary>
            public void AddHudText(GameObject obj, object value, Color c, float stayDuration)
            {
                if (null == obj)
                {
                    return;
                }
                GameObject text = new GameObject("HudText");
                text.transform.parent = obj.transform;
                text.transform.localPosition = Vector3.zero;
                UILabel label = text.AddComponent<UILabel>();
                label.text = null != value ? value.ToString() : string.Empty;
                label.color = c;
                Destroy(text, stayDuration);
            }

            /// <summary>
            /// This overload and the next two all forward to the Color overload above.
            /// </summary>
            public void AddHudText(GameObject obj, object value, float r, float g, float b, float a, float stayDuration)
            {
                AddHudText(obj, value, new Color(r, g, b, a), stayDuration);
            }

            public void AddHudText2(GameObject obj, object value, Color c, float stayDuration)
            {
                AddHudText(obj, value, c, stayDuration);
            }

            public void AddHudTextRGBA(GameObject obj, object value, float r, float g, float b, float a, float stayDuration)
            {
                AddHudText(obj, value, new Color(r, g, b, a), stayDuration);
            }
            #endregion

            #region widgets
            public void SetLabelTextColor(GameObject obj, Color color)
            {
                Widget<UILabel>(obj).color = color;
            }

            /// <summary>
            /// Turns each literal two-character sequence backslash-n into a real line break. For
            /// example, "a\\nb" becomes two lines.
            /// </summary>
            public void SetLabelTextWrap(GameObject obj, string strText)
            {
                Widget<UILabel>(obj).text = strText.Replace("\\n", "\n");
            }

            public void SetLabelText(GameObject obj, string strText)
            {
                Widget<UILabel>(obj).text = strText;
            }

            public void SetLabelText(GameObject obj, string strText, Color color)
            {
                UILabel label = Widget<UILabel>(obj);
                label.text = strText;
                label.color = color;
            }

            public void SetLabelColor(GameObject obj, Color color)
            {
                Widget<UILabel>(obj).color = color;
            }

            /// <summary>
            /// Sets the text and turns on NGUI's vertical gradient, running from colorTop down to
            /// colorBottom.
            /// </summary>
            public void SetLabelGradientColor(GameObject obj, string text, Color colorTop, Color colorBottom)
            {
                UILabel label = Widget<UILabel>(obj);
                label.text = text;
                label.applyGradient = true;
                label.gradientTop = colorTop;
                label.gradientBottom = colorBottom;
            }

            /// <summary>
            /// Like every Widget-based getter, this adds a UILabel if obj has none. The returned
            /// text then comes from that new label.
            /// </summary>
            public string GetLabelText(GameObject obj)
            {
                return Widget<UILabel>(obj).text;
            }

            public void SetUIInputText(GameObject obj, string strText)
            {
                Widget<UIInput>(obj).value = strText;
            }

            public void SetSprite(GameObject obj, string name)
            {
                Widget<UISprite>(obj).spriteName = name;
            }

            public void SetSpriteColor(GameObject obj, Color color)
            {
                Widget<UISprite>(obj).color = color;
            }

            public void ReplaceSpriteName(GameObject obj, string strAtlas, string strIconName)
            {
                UISprite sprite = Widget<UISprite>(obj);
                sprite.atlasName = strAtlas;
                sprite.spriteName = strIconName;
            }

            /// <summary>
            /// The texture is loaded before obj is checked. It returns false when either one is
            /// null, and true once the texture is assigned.
            /// </summary>
            public bool SetTexture(GameObject obj, string texName)
            {
                Texture tex = ResMgr.Instance.LoadTexture(texName);
                if (null == tex || null == obj)
                {
                    return false;
                }
                Widget<UITexture>(obj).mainTexture = tex;
                return true;
            }

            /// <summary>
            /// Assigns the render texture only when both arguments are non-null, and reports false
            /// otherwise.
            /// </summary>
            public bool SetRenderTexture(GameObject obj, RenderTexture tex)
            {
                if (null == tex || null == obj)
                {
                    return false;
                }
                Widget<UITexture>(obj).mainTexture = tex;
                return true;
            }

            public void SetTextureGrey(GameObject obj, bool bFlag)
            {
                Widget<UITexture>(obj).isGrey = bFlag;
            }

            public void SetWidgetColor(GameObject obj, Color c)
            {
                Widget<UIWidget>(obj).color = c;
            }

            /// <summary>
            /// Negates the x scale, so calling it twice restores the original orientation.
            /// </summary>
            public void FlipTextureHorizontal(GameObject obj)
            {
                Vector3 scale = obj.transform.localScale;
                obj.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
            }

            /// <summary>
            /// Only toggles a collider that already exists; no collider is added.
            /// </summary>
            public void EnableBoxCollider(GameObject obj, bool enable)
            {
                Collider collider = obj.GetComponent<Collider>();
                if (null != collider)
                {
                    collider.enabled = enable;
                }
            }

            public void SetSliderValue(GameObject obj, float value)
            {
                Widget<UISlider>(obj).value = value;
            }

            public void SetProgressValue(GameObject obj, float value)
            {
                Widget<UIProgressBar>(obj).value = value;
            }

            /// <summary>
            /// The thumb object gets a UIWidget if it has none, and that widget becomes the bar's
            /// thumb.
            /// </summary>
            public void SetProgressThumb(GameObject progress, GameObject thumb)
            {
                Widget<UIProgressBar>(progress).thumb = Widget<UIWidget>(thumb);
            }

            /// <summary>
            /// The bar runs to full numLoop times, then to value, over duration in all.
            /// </summary>
            public void SetProgressValueByTween(GameObject obj, float value, float duration = 0.3f, int numLoop = 0)
            {
                // Gets or adds the UIProgressBar and passes obj as well, so DoProgressTween can
                // find a label registered for it.
                StartCoroutine(DoProgressTween(Widget<UIProgressBar>(obj), obj, value, duration, numLoop));
            }

            /// <summary>
            /// Moves a virtual position from the current value up to numLoop + value over duration
            /// and shows only its fractional part, so the bar wraps once for each whole number it
            /// passes. For example, start 0.4, value 0.7 and numLoop 2 give distance 2.3: the bar
            /// fills from 0.4, wraps twice and stops at 0.7. If distance is not positive, or
            /// duration is not positive, the loop is skipped and the bar jumps to value.
            /// </summary>
            private IEnumerator DoProgressTween(UIProgressBar bar, GameObject obj, float value, float duration, int numLoop)
            {
                float start = bar.value;
                float distance = numLoop + value - start;
                float elapsed = 0f;
                while (elapsed < duration && distance > 0f)
                {
                    elapsed += Time.deltaTime;
                    float pos = start + distance * Mathf.Min(1f, elapsed / duration);
                    bar.value = pos - (int)pos;
                    // A whole-number end point has a fractional part of 0. This check shows the
                    // real target instead, for example a full bar when value is 1.
                    if (pos >= numLoop + value)
                    {
                        bar.value = value;
                    }
                    UpdateProgressLabel(obj, bar.value);
                    yield return null;
                }
                bar.value = value;
                UpdateProgressLabel(obj, value);
            }

            /// <summary>
            /// Writes the value as a truncated percentage, for example 0.678 becomes "67%". Nothing
            /// happens unless a label was registered for this bar and still exists.
            /// </summary>
            private void UpdateProgressLabel(GameObject obj, float value)
            {
                GameObject label;
                if (m_progressLabels.TryGetValue(obj, out label) && null != label)
                {
                    SetLabelText(label, string.Format("{0}%", (int)(value * 100)));
                }
            }

            public void SetTweenProgressBarLabel(GameObject progress, GameObject label)
            {
                // Replaces any label registered earlier for the same bar.
                m_progressLabels[progress] = label;
            }

            /// <summary>
            /// Starts a TweenAlpha from 1 to 0 and a DoBlink coroutine that sets the widget's alpha
            /// each frame while the tween plays. RemoveTweenAlpha stops both.
            /// </summary>
            public void AddTweenAlpha(GameObject go, int numBlinkPerSecond)
            {
                TweenAlpha tween = Widget<TweenAlpha>(go);
                tween.from = 1f;
                tween.to = 0f;
                tween.PlayForward();
                StartCoroutine(DoBlink(tween, numBlinkPerSecond));
            }

            /// <summary>
            /// The alpha follows |cos(pi * t / period)|. For example, 2 blinks per second gives a
            /// period of 0.5 s, with alpha 1 at t = 0, 0 at 0.25 s and 1 again at 0.5 s. A count of
            /// zero or less uses a period of one second. The loop ends once the tween stops playing
            /// or is destroyed.
            /// </summary>
            private IEnumerator DoBlink(TweenAlpha tween, int numBlinkPerSecond)
            {
                UIWidget widget = tween.GetComponent<UIWidget>();
                float period = numBlinkPerSecond > 0 ? 1f / numBlinkPerSecond : 1f;
                float t = 0f;
                while (null != tween && tween.isPlaying)
                {
                    t += Time.deltaTime;
                    if (null != widget)
                    {
                        widget.alpha = Mathf.Abs(Mathf.Cos(t / period * Mathf.PI));
                    }
                    yield return null;
                }
            }

            /// <summary>
            /// Clears isPlaying first so that DoBlink leaves its loop on its next check, since
            /// Destroy only takes effect at the end of the frame. It then sets the widget's alpha
            /// to the given value, 1 by default.
            /// </summary>
            public void RemoveTweenAlpha(GameObject go, float alpha = 1)
            {
                TweenAlpha tween = go.GetComponent<TweenAlpha>();
                if (null != tween)
                {
                    tween.isPlaying = false;
                    Destroy(tween);
                }
                UIWidget widget = go.GetComponent<UIWidget>();
                if (null != widget)
                {
                    widget.alpha = alpha;
                }
            }

            /// <summary>
            /// The column and row counts are not used. The call forwards to CenterChild.
            /// </summary>
            public void CenterChildWithoutGap(GameObject child, int numColumnPerRow, int numRowPerPage, VoidDelegate d)
            {
                CenterChild(child, d);
            }

            /// <summary>
            /// Does not move anything itself. It only passes child to d when d is given.
            /// </summary>
            public void CenterChild(GameObject child, VoidDelegate d)
            {
                if (null != d)
                {
                    d(child);
                }
            }

            public void SetFillAmount(GameObject obj, float value)
            {
                Widget<UISprite>(obj).fillAmount = value;
            }

            public void SetSpriteAlpha(GameObject obj, float value)
            {
                Widget<UISprite>(obj).alpha = value;
            }

            public void SetPanelAlpha(GameObject obj, float value)
            {
                Widget<UIPanel>(obj).alpha = value;
            }

            public void SetPanelDepth(GameObject obj, int value)
            {
                Widget<UIPanel>(obj).depth = value;
            }

            public void SetTextureAlpha(GameObject obj, float value)
            {
                Widget<UITexture>(obj).alpha = value;
            }

            public void SetWidgetAlpha(GameObject obj, float alpha)
            {
                Widget<UIWidget>(obj).alpha = alpha;
            }

            /// <summary>
            /// Places item at the grid's origin at scale 1. It then sets repositionNow, so the grid
            /// rearranges on its next update instead of during this call.
            /// </summary>
            public void AddItemToGrid(GameObject item, GameObject grid)
            {
                item.transform.parent = grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                Widget<UIGrid>(grid).repositionNow = true;
            }

            /// <summary>
            /// Repositions during this call, unlike AddItemToGrid, which only sets the flag.
            /// </summary>
            public void GridRepositionNow(GameObject obj)
            {
                Widget<UIGrid>(obj).Reposition();
            }

            public void TableRepositionNow(GameObject obj)
            {
                Widget<UITable>(obj).Reposition();
            }

            public void SetParentAndAllChildrenToLayer(Transform parent, string layerName)
            {
                // Converts the layer name with LayerMask.NameToLayer before recursing.
                SetParentAndAllChildrenToLayer(parent, LayerMask.NameToLayer(layerName));
            }

            public void SetParentAndAllChildrenToLayer(Transform parent, int layer)
            {
                parent.gameObject.layer = layer;
                SetAllChildrenToLayer(parent, layer);
            }

            /// <summary>
            /// Sets every descendant, not only the direct children, by recursing depth-first.
            /// </summary>
            public void SetAllChildrenToLayer(Transform parent, int layer)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    Transform child = parent.GetChild(i);
                    child.gameObject.layer = layer;
                    SetAllChildrenToLayer(child, layer);
                }
            }

            public void SetAllChildrenVisible(GameObject parent, bool bVisible)
            {
                SetAllChildrenVisible(parent.transform, bVisible);
            }

            /// <summary>
            /// Changes only the direct children. Deeper objects keep their own active flag, but
            /// they are hidden while their parent is inactive.
            /// </summary>
            public void SetAllChildrenVisible(Transform parent, bool bVisible)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    parent.GetChild(i).gameObject.SetActive(bVisible);
                }
            }

            /// <summary>
            /// Destroy is deferred to the end of the frame, so the children still count in
            /// childCount right after this call. Walking from the last index down keeps the indices
            /// valid in any case.
            /// </summary>
            public void DestroyAllChildren(GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                {
                    Destroy(go.transform.GetChild(i).gameObject);
                }
            }

            public void SetToggleSelected(GameObject go, bool bSelected)
            {
                Widget<UIToggle>(go).value = bSelected;
            }

            public void SetToggleOptionCanBeNone(GameObject go, bool optionCanBeNone)
            {
                Widget<UIToggle>(go).optionCanBeNone = optionCanBeNone;
            }

            public bool IsToggleSelected(GameObject go)
            {
                return Widget<UIToggle>(go).value;
            }

            /// <summary>
            /// Returns the depth the widget had before.
            /// </summary>
            public int SetWidgetDepth(GameObject go, int depth)
            {
                // Returning the old depth lets a caller restore it later.
                UIWidget widget = Widget<UIWidget>(go);
                int old = widget.depth;
                widget.depth = depth;
                return old;
            }

            public void SetWidgetWidth(GameObject obj, int width)
            {
                Widget<UIWidget>(obj).width = width;
            }

            /// <summary>
            /// Places src next to dest's edge, treating both widgets as centred, and copies dest's
            /// local position, so both need the same parent. relative runs from 0 to 1 along the
            /// edge, with 0.5 centred. For example, Top with dest 100x40, src 60x20, spacing 4 and
            /// relative 1 moves y up by 34 and x right by 50. An edge value the switch does not
            /// list leaves src at dest's position.
            /// </summary>
            public bool AlignWidget(GameObject src, GameObject dest, Edge edge, float relative, int spacing)
            {
                if (null == src || null == dest)
                {
                    return false;
                }
                UIWidget s = Widget<UIWidget>(src);
                UIWidget d = Widget<UIWidget>(dest);
                Vector3 pos = dest.transform.localPosition;
                switch (edge)
                {
                    case Edge.Top:
                        pos.y += (d.height + s.height) * 0.5f + spacing;
                        pos.x += d.width * (relative - 0.5f);
                        break;
                    case Edge.Bottom:
                        pos.y -= (d.height + s.height) * 0.5f + spacing;
                        pos.x += d.width * (relative - 0.5f);
                        break;
                    case Edge.Left:
                        pos.x -= (d.width + s.width) * 0.5f + spacing;
                        pos.y += d.height * (relative - 0.5f);
                        break;
                    case Edge.Right:
                        pos.x += (d.width + s.width) * 0.5f + spacing;
                        pos.y += d.height * (relative - 0.5f);
                        break;
                }
                src.transform.localPosition = pos;
                return true;
            }

            /// <summary>
            /// Moves the panel in this call, keeping its z.
            /// </summary>
            public void SpringPanelToTargetPostion(GameObject goPanel, float x, float y)
            {
                goPanel.transform.localPosition = new Vector3(x, y, goPanel.transform.localPosition.z);
            }
            #endregion

            #region scene and story
            /// <summary>
            /// Drops HUD entries whose objects are gone, then discards any batch of Lua functions
            /// that is still open, so those functions never run.
            /// </summary>
            public void OnEnterScene()
            {
                m_huds.RemoveAll((h) => null == h.UI || null == h.Target);
                ClearCacheLuaFunction();
            }

            /// <summary>
            /// The stories of a map are named after it: "map{ID}".
            /// </summary>
            public string GetNextStoryNameInCurrentScene()
            {
                // Returns empty when the core, the scene or its map config is missing, or when no
                // story of that name exists. For example, map ID 12 gives "map12".
                CCore core = CSingletonCore.Instance().Core;
                if (null == core || null == core.Scene || null == core.Scene.MapCfg)
                {
                    return string.Empty;
                }
                string name = "map" + core.Scene.MapCfg.m_wMapID;
                return StoryPlayer.Instance.HasStory(name) ? name : string.Empty;
            }

            /// <summary>
            /// Only reports whether the current map has a story; nothing is stored.
            /// </summary>
            public bool CacheNextStory()
            {
                return GetNextStoryNameInCurrentScene() != string.Empty;
            }
            #endregion

            #region lua calls
            /// <summary>
            /// Starts a new batch. Any batch that is still open is dropped without running.
            /// </summary>
            public void BeginCacheLuaFunction()
            {
                m_cachedLuaFuncs = new List<object>();
            }

            /// <summary>
            /// Outside a batch, the function runs at once.
            /// </summary>
            public void CacheLuaFunction(object luaFunc)
            {
                if (null != m_cachedLuaFuncs)
                {
                    m_cachedLuaFuncs.Add(luaFunc);
                }
                else
                {
                    CallLua(luaFunc);
                }
            }

            /// <summary>
            /// Runs the batch interval frames apart and closes it. With no open batch, nothing
            /// happens.
            /// </summary>
            public void EndCacheLuaFunction(int interval)
            {
                if (null != m_cachedLuaFuncs)
                {
                    CallLuaFunctionsFramely(m_cachedLuaFuncs, interval);
                    m_cachedLuaFuncs = null;
                }
            }

            public void ClearCacheLuaFunction()
            {
                m_cachedLuaFuncs = null;
            }

            public void CallLuaFunctionsFramely(List<object> luaFuncs, int interval)
            {
                // Copies the list so the caller can reuse or clear it while the coroutine is still
                // running.
                StartCoroutine(DoCallFramely(new List<object>(luaFuncs), interval));
            }

            /// <summary>
            /// The first function runs at once, and each later one runs interval frames after the
            /// previous one. For example, three functions with interval 2 run on frames 0, 2 and 4.
            /// An interval of 0 runs them all in the same frame.
            /// </summary>
            private IEnumerator DoCallFramely(List<object> luaFuncs, int interval)
            {
                foreach (object func in luaFuncs)
                {
                    CallLua(func);
                    for (int i = 0; i < interval; i++)
                    {
                        yield return null;
                    }
                }
            }

            public void CallLuaFuncNextFrame(object luaFunc)
            {
                CallLuaFuncAfterFrames(luaFunc, 1);
            }

            public void CallLuaFuncAfterFrames(object luaFunc, int afterNumFrame)
            {
                StartCoroutine(DoCallAfterFrames(luaFunc, afterNumFrame));
            }

            /// <summary>
            /// With afterNumFrame 0 there is no yield, and since Unity runs a coroutine up to its
            /// first yield inside StartCoroutine, the function is called during this call.
            /// </summary>
            private IEnumerator DoCallAfterFrames(object luaFunc, int afterNumFrame)
            {
                for (int i = 0; i < afterNumFrame; i++)
                {
                    yield return null;
                }
                CallLua(luaFunc);
            }

            public void CallLuaFunctionTimely(object luaFunc, float fWaitSecond, int nNumberOfTimes, object luaFuncWhenEnd = null)
            {
                StartCoroutine(DoCallTimely(luaFunc, fWaitSecond, nNumberOfTimes, luaFuncWhenEnd));
            }

            /// <summary>
            /// Waits before each call. For example, 1 second and 3 times calls at 1, 2 and 3 s,
            /// then calls luaFuncWhenEnd right after the third call. With nNumberOfTimes at 0 or
            /// below, only luaFuncWhenEnd is called, at once.
            /// </summary>
            private IEnumerator DoCallTimely(object luaFunc, float fWaitSecond, int nNumberOfTimes, object luaFuncWhenEnd)
            {
                for (int i = 0; i < nNumberOfTimes; i++)
                {
                    yield return new WaitForSeconds(fWaitSecond);
                    CallLua(luaFunc);
                }
                CallLua(luaFuncWhenEnd);
            }

            /// <summary>
            /// A single timed call: it waits fTime seconds and runs once, with no end function.
            /// </summary>
            public void DelayCallLuaFunc(object luaFunc, float fTime)
            {
                CallLuaFunctionTimely(luaFunc, fTime, 1);
            }
            #endregion

            #region tweens and drag-drop
            public void SetHeroDragDropCloneEnable(GameObject obj, bool enable)
            {
                // Stores one flag per object, and later calls replace it.
                m_dragDropCloneEnable[obj] = enable;
            }

            public void TweenAlphaPlayForward(GameObject obj)
            {
                Widget<TweenAlpha>(obj).PlayForward();
            }

            public void TweenPositionPlayForward(GameObject obj)
            {
                Widget<TweenPosition>(obj).PlayForward();
            }

            public void TweenPositionPlayReverse(GameObject obj)
            {
                Widget<TweenPosition>(obj).PlayReverse();
            }

            public void StartSpriteAnimation(GameObject obj)
            {
                obj.SetActive(true);
                if (null != obj.animation)
                {
                    obj.animation.Play();
                }
            }

            public void luaRegisterHeroDragDropReleaseEvent(GameObject obj, object func)
            {
                // Stores func without checking its type, unlike the enable and tween registrations
                // below, which accept only a LuaFunction.
                m_dragDropReleaseFuncs[obj] = func;
            }

            public bool luaRegisterHeroDragDropEnableEvent(GameObject obj, object func)
            {
                // Reports false and stores nothing when func is not a LuaFunction.
                if (!(func is LuaFunction))
                {
                    return false;
                }
                m_dragDropEnableFuncs[obj] = func;
                return true;
            }

            public bool luaRegisterTweenOnFinishedEvent(UnityEngine.Object kTweener, object func)
            {
                // Both the tweener and the function must have the right type, or nothing is
                // stored.
                if (!(kTweener is UITweener) || !(func is LuaFunction))
                {
                    return false;
                }
                m_tweenFinishedFuncs[kTweener] = func;
                return true;
            }
            #endregion

            #region events
            public void RegisterSubmitEvent(GameObject obj, VoidDelegate d)
            {
                // Assigning replaces any existing submit handler, and a null d clears it. The
                // class's VoidDelegate is wrapped in NGUI's own delegate type. The register
                // methods below follow the same replace-or-clear pattern.
                UIEventListener.Get(obj).onSubmit = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            public void RegisterClickEvent(GameObject obj, VoidDelegate d)
            {
                UIEventListener.Get(obj).onClick = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            /// <summary>
            /// d may be a VoidDelegate, NGUI's own delegate or a Lua function.
            /// </summary>
            public void SetClickEventDelegate(GameObject obj, object d)
            {
                // The checks run in order: NGUI's delegate is used as is, the class's VoidDelegate
                // is wrapped, and a Lua function is called with the clicked object. Anything else,
                // null included, clears the handler.
                UIEventListener listener = UIEventListener.Get(obj);
                if (d is UIEventListener.VoidDelegate)
                {
                    listener.onClick = (UIEventListener.VoidDelegate)d;
                }
                else if (d is VoidDelegate)
                {
                    listener.onClick = new UIEventListener.VoidDelegate((VoidDelegate)d);
                }
                else if (d is LuaFunction)
                {
                    LuaFunction func = (LuaFunction)d;
                    listener.onClick = (go) => func.Call(go);
                }
                else
                {
                    listener.onClick = null;
                }
            }

            public object GetClickEventDelegate(GameObject obj)
            {
                // Returns whatever onClick holds, which may combine several handlers added by
                // AddClickEvent, or null.
                return UIEventListener.Get(obj).onClick;
            }

            public void CallClickEventDelegate(GameObject obj)
            {
                UIEventListener.Get(obj).Click();
            }

            public void CallClickEventDelegateAfterNumFrame(GameObject obj, int waitNumFrame)
            {
                StartCoroutine(DoClickAfterFrames(obj, waitNumFrame));
            }

            /// <summary>
            /// obj is checked after the wait, because it may have been destroyed during those
            /// frames.
            /// </summary>
            private IEnumerator DoClickAfterFrames(GameObject obj, int waitNumFrame)
            {
                for (int i = 0; i < waitNumFrame; i++)
                {
                    yield return null;
                }
                if (null != obj)
                {
                    CallClickEventDelegate(obj);
                }
            }

            public void AddClickEvent(GameObject obj, VoidDelegate d)
            {
                // Adds d alongside any existing click handlers, unlike RegisterClickEvent, which
                // replaces them.
                UIEventListener.Get(obj).onClick += new UIEventListener.VoidDelegate(d);
            }

            public void RemoveClickEvent(GameObject obj, VoidDelegate d)
            {
                // Removal works because two wrappers of the same d instance compare equal, since
                // they share both target and method. A different delegate instance is not removed.
                UIEventListener.Get(obj).onClick -= new UIEventListener.VoidDelegate(d);
            }

            public void RegisterDoubleClickEvent(GameObject obj, VoidDelegate d)
            {
                UIEventListener.Get(obj).onDoubleClick = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            public void RegisterHoverEvent(GameObject obj, BoolDelegate d)
            {
                UIEventListener.Get(obj).onHover = null != d ? new UIEventListener.BoolDelegate(d) : null;
            }

            public void RegistePressEvent(GameObject obj, BoolDelegate d)
            {
                UIEventListener.Get(obj).onPress = null != d ? new UIEventListener.BoolDelegate(d) : null;
            }

            public void RegisteSelectEvent(GameObject obj, BoolDelegate d)
            {
                UIEventListener.Get(obj).onSelect = null != d ? new UIEventListener.BoolDelegate(d) : null;
            }

            public void RegisterScrollEvent(GameObject obj, FloatDelegate d)
            {
                UIEventListener.Get(obj).onScroll = null != d ? new UIEventListener.FloatDelegate(d) : null;
            }

            public void RegisterDragStartEvent(GameObject obj, VoidDelegate d)
            {
                UIEventListener.Get(obj).onDragStart = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            public void RegisterDragEvent(GameObject obj, VectorDelegate d)
            {
                UIEventListener.Get(obj).onDrag = null != d ? new UIEventListener.VectorDelegate(d) : null;
            }

            public void RegisterDragOverEvent(GameObject obj, VoidDelegate d)
            {
                UIEventListener.Get(obj).onDragOver = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            public void RegisterDragOutEvent(GameObject obj, VoidDelegate d)
            {
                UIEventListener.Get(obj).onDragOut = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            public void RegisterDragEndEvent(GameObject obj, VoidDelegate d)
            {
                UIEventListener.Get(obj).onDragEnd = null != d ? new UIEventListener.VoidDelegate(d) : null;
            }

            public void RegisterDropEvent(GameObject obj, ObjectDelegate d)
            {
                UIEventListener.Get(obj).onDrop = null != d ? new UIEventListener.ObjectDelegate(d) : null;
            }

            public void RegisterKeyEvent(GameObject obj, KeyCodeDelegate d)
            {
                UIEventListener.Get(obj).onKey = null != d ? new UIEventListener.KeyCodeDelegate(d) : null;
            }

            public void RegisterTooltipEvent(GameObject obj, BoolDelegate d)
            {
                UIEventListener.Get(obj).onTooltip = null != d ? new UIEventListener.BoolDelegate(d) : null;
            }
            #endregion

            #region game data
            public bool IsAutoPlay()
            {
                CCore core = CSingletonCore.Instance().Core;
                // Reports false when there is no core. Otherwise it is true for any AI state other
                // than EAPS_NOAI.
                return null != core && core.GetCurAiState() != EAutoPlayState.EAPS_NOAI;
            }

            /// <summary>
            /// The arena's fighting-strength steps come from no table or reply the client has; the
            /// Lua arena page that asks for them is not part of this build.
            /// </summary>
            public List<int> GetArenaFightingDifferenceList(int my_fighting)
            {
                throw new NotImplementedException("GetArenaFightingDifferenceList: no source for the arena steps");
            }

            public bool IsShowExceptionLog()
            {
                return false;
            }

            /// <summary>
            /// Fills a hero head (UI/Widget/Player_Head: Head, Level/Number, Star, Type, Kongfu)
            /// under uiAttached.
            /// </summary>
            public GameObject SetHeroInfo(GameObject uiAttached, HeroInfo heroInfo, bool isGrey, bool hideStar, bool hideLevel, bool hideType, bool hideKongfu)
            {
                // Always loads a new head prefab under uiAttached. The head is returned unfilled
                // when heroInfo is null, and null when the load fails.
                GameObject head = AttachtUI("UI/Widget/Player_Head", uiAttached);
                if (null == head || null == heroInfo)
                {
                    return head;
                }
                // Looks the role up through the core, so the core must exist here. A role with no
                // icon entry leaves the texture as it was, but the grey flag is still set.
                RoleItem role = CSingletonCore.Instance().Core.GetRoleItem(heroInfo.m_dwTemplateID);
                Transform icon = head.transform.Find("Head");
                if (null != icon && null != role)
                {
                    Data.IconItem item = Data.IconTable.Instance.GetIcon((int)role.IconID);
                    if (null != item)
                    {
                        SetTexture(icon.gameObject, item.Name);
                    }
                    SetTextureGrey(icon.gameObject, isGrey);
                }
                // A hide flag deactivates the child, but its text is still set. Children missing
                // from the prefab are skipped.
                SetChildLabel(head, "Level/Number", heroInfo.m_wLevel.ToString(), hideLevel);
                SetChildLabel(head, "Star", heroInfo.m_wStarLevel.ToString(), hideStar);
                SetChildLabel(head, "Kongfu", heroInfo.m_wKungfuLevel.ToString(), hideKongfu);
                Transform type = head.transform.Find("Type");
                if (null != type)
                {
                    type.gameObject.SetActive(!hideType);
                }
                return head;
            }

            /// <summary>
            /// Shared by SetHeroInfo and SetItemInfoWithoutAttachPoint. Through SetLabelText, it
            /// adds a UILabel to the child if it has none.
            /// </summary>
            private void SetChildLabel(GameObject parent, string path, string text, bool hide)
            {
                Transform child = parent.transform.Find(path);
                if (null == child)
                {
                    return;
                }
                child.gameObject.SetActive(!hide);
                SetLabelText(child.gameObject, text);
            }

            /// <summary>
            /// Fills an item slot (UI/Widget/Item: Icon, bg, Number01, Number02). Number01 shows
            /// the count, or min~max when they differ; Number02 the count needed when given.
            /// </summary>
            public void SetItemInfoWithoutAttachPoint(GameObject uiItem, ItemConf itemInfo, int numItem_min, int numItem_max, bool isClickedShowTip, GameObject uiAttached, int numNeed)
            {
                // Returns before attaching, so a null item leaves uiItem where it was.
                if (null == uiItem || null == itemInfo)
                {
                    return;
                }
                if (null != uiAttached)
                {
                    Attach(uiItem, uiAttached);
                }
                Data.IconItem icon = Data.IconTable.Instance.GetIcon((int)itemInfo.m_dwIconID);
                Transform iconObj = uiItem.transform.Find("Icon");
                if (null != icon && null != iconObj)
                {
                    SetTexture(iconObj.gameObject, icon.Name);
                }
                Data.IconItem quality = Data.IconTable.Instance.GetIcon((int)itemInfo.m_dwQualityIconID);
                Transform bg = uiItem.transform.Find("bg");
                if (null != quality && null != bg)
                {
                    SetTexture(bg.gameObject, quality.Name);
                }
                // Equal bounds show one number, for example 3. Otherwise both bounds are shown,
                // for example "2~5". A max of 0 or less hides Number01, and numNeed of 0 or less
                // hides Number02.
                string count = numItem_min == numItem_max ? numItem_min.ToString() : string.Format("{0}~{1}", numItem_min, numItem_max);
                SetChildLabel(uiItem, "Number01", count, numItem_max <= 0);
                SetChildLabel(uiItem, "Number02", numNeed.ToString(), numNeed <= 0);
                if (isClickedShowTip)
                {
                    // Replaces any click handler already on uiItem with a two-second tip showing
                    // the item description.
                    RegisterClickEvent(uiItem, (go) => ShowTip(itemInfo.m_strDescription, 2f));
                }
            }
            #endregion

            #region speech
            /// <summary>
            /// Checks for and adds the component by its type name, and adds it only once.
            /// </summary>
            public void EnsureUISpeechButton(GameObject go)
            {
                if (null == go.GetComponent("UISpeechRecognition"))
                {
                    go.AddComponent("UISpeechRecognition");
                }
            }

            public void SetUISpeechButtonChannel(GameObject go, uint channelID, uint targetID)
            {
                // Stores one channel/target pair per button, and a later call replaces it.
                m_speechChannels[go] = new uint[] { channelID, targetID };
            }

            /// <summary>
            /// A voice message's file: persistentDataPath/Audio/{sender}_{time}.amr.
            /// </summary>
            public string GetAudioFilename(core.chat.ChatMessage msg)
            {
                // For example, sender 1001 and time 1600 give
                // persistentDataPath/Audio/1001_1600.amr. The same sender and time always map to
                // the same file.
                return Path.Combine(Application.persistentDataPath, "Audio", string.Format("{0}_{1}.amr", msg.SourceID, msg.Time));
            }

            public void SaveAudioFile(core.chat.ChatMessage msg)
            {
                // A message with no voice data writes nothing.
                if (null == msg.Voice || msg.Voice.Count == 0)
                {
                    return;
                }
                string file = GetAudioFilename(msg);
                // Creates the Audio folder when needed. WriteAllBytes replaces any file already
                // there.
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, msg.Voice.ToArray());
            }

            /// <summary>
            /// The voice SDK plays the saved file; its stand-in has no player, so this only saves it.
            /// </summary>
            public void PlayAudio(core.chat.ChatMessage msg)
            {
                SaveAudioFile(msg);
                Logger.LogWarning("No voice player for {0}", GetAudioFilename(msg));
            }
            #endregion

            #region coroutines
            public Coroutine StartCoroutineEx(IEnumerator coroutine)
            {
                // These wrappers let callers start and stop coroutines on this object. Stopping by
                // name only affects coroutines that were started with that method-name string.
                return StartCoroutine(coroutine);
            }

            public void StopCoroutineEx(string coroutineName)
            {
                StopCoroutine(coroutineName);
            }

            public void StopCoroutineEx(Coroutine coroutine)
            {
                StopCoroutine(coroutine);
            }
            #endregion

            public void OnCoreInitialzed()
            {
                // Only ever set to true here, and read back through IsCoreInitialized.
                m_isCoreInitialized = true;
            }

            /// <summary>
            /// Unpacks zipArchive into outPath. progress[0] counts the files written. Returns 1 on
            /// success, -1 when the archive cannot be opened, -2 when its entries cannot be read,
            /// -3 when an entry cannot be written out.
            /// </summary>
            public int Decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer = null)
            {
                ZipFile zip;
                try
                {
                    // Any failure to open the archive, such as a missing or invalid file, becomes
                    // -1.
                    zip = new ZipFile(zipArchive);
                }
                catch (Exception)
                {
                    return -1;
                }
                using (zip)
                {
                    // All entries are listed before any file is written, so a damaged entry table
                    // returns -2 with nothing written.
                    List<ZipEntry> entries = new List<ZipEntry>();
                    try
                    {
                        foreach (ZipEntry entry in zip)
                        {
                            entries.Add(entry);
                        }
                    }
                    catch (Exception)
                    {
                        return -2;
                    }
                    // One buffer, the caller's or a new 64 KiB one, is reused for every entry.
                    byte[] buffer = FileBuffer ?? new byte[64 * 1024];
                    foreach (ZipEntry entry in entries)
                    {
                        try
                        {
                            // Entry names are relative paths inside the archive and are joined
                            // under outPath.
                            string target = Path.Combine(outPath, entry.Name);
                            if (entry.IsDirectory)
                            {
                                Directory.CreateDirectory(target);
                                continue;
                            }
                            // Creates parent folders that have no directory entry of their own in
                            // the archive.
                            string dir = Path.GetDirectoryName(target);
                            if (!string.IsNullOrEmpty(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }
                            using (Stream input = zip.GetInputStream(entry))
                            using (FileStream output = File.Create(target))
                            {
                                int read;
                                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    output.Write(buffer, 0, read);
                                }
                            }
                            // Only file entries add to the count; directory entries do not.
                            if (null != progress && progress.Length > 0)
                            {
                                progress[0]++;
                            }
                        }
                        catch (Exception)
                        {
                            // Stops at the first entry that fails. Files already written stay on
                            // disk, and the archive is still closed by the using block.
                            return -3;
                        }
                    }
                }
                return 1;
            }
        }
    }
}
