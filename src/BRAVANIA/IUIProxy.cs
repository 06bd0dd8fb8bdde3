/*
 * Declares, inside the nested namespace BRAVANIA.UI, six callback delegate types and IUIProxy, one
 * interface through which callers reach the UI: attaching prefabs and HUD objects, setting labels,
 * sprites, textures, widgets, tweens and layers, registering input events, scheduling script
 * callbacks, and coroutines, tips, audio and decompression. Nearly every member takes the
 * GameObject or Transform it acts on as an argument. Script callbacks travel as plain object,
 * while the input events are typed through the delegates declared here. An interface has no
 * fields, so any state, such as a function cache or registered handlers, lives in the implementing
 * class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;  
using GameCore;
using System;

namespace BRAVANIA
{
    namespace UI
    {
        /// <summary>
        /// RegisterDropEvent is the only member here that takes this two-GameObject callback.
        /// </summary>
        public delegate void ObjectDelegate(GameObject go, GameObject obj);
        /// <summary>
        /// The most widely used callback type here: submit, click, double click, drag start, over,
        /// out and end events, both CenterChild forms and AddClickEvent and RemoveClickEvent all
        /// take it.
        /// </summary>
        public delegate void VoidDelegate(GameObject go);
        /// <summary>
        /// Hover, press, select and tooltip events take this callback; its bool is the second value
        /// passed on each call.
        /// </summary>
        public delegate void BoolDelegate(GameObject go, bool state);
        /// <summary>
        /// Only RegisterScrollEvent takes this callback.
        /// </summary>
        public delegate void FloatDelegate(GameObject go, float delta);
        /// <summary>
        /// Only RegisterDragEvent takes this callback, with a Vector2 delta.
        /// </summary>
        public delegate void VectorDelegate(GameObject go, Vector2 delta);
        /// <summary>
        /// Only RegisterKeyEvent takes this callback.
        /// </summary>
        public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

        /// <summary>
        /// Overloads split mostly on whether a parent GameObject is passed and whether the result
        /// is returned, handed to a script function typed object, or handed to a typed ResMgr
        /// callback.
        /// </summary>
        public interface IUIProxy
        {
            /// <summary>
            /// The AttachtUI overloads return the GameObject at once. The Async forms return
            /// nothing, so their result reaches the caller only through luaFunc or loadFinished.
            /// </summary>
            GameObject AttachtUI(string name);
            /// <summary>
            /// luaFunc is typed object, so the compiler does not check whatever script value is
            /// passed.
            /// </summary>
            void AttachtUIAsync(string name, object luaFunc);
            /// <summary>
            /// Same as AttachtUI(name), with the parent given by the caller.
            /// </summary>
            GameObject AttachtUI(string name, GameObject parent);
            void AttachtUIAsync(string name, object luaFunc, GameObject parent);
            /// <summary>
            /// Unlike the luaFunc forms, the compiler checks this callback against
            /// ResMgr.OnLoadFinished.
            /// </summary>
            void AttachtUIAsync(string name, ResMgr.OnLoadFinished loadFinished);
            void AttachtUIAsync(string name, ResMgr.OnLoadFinished loadFinished, GameObject parent);
            /// <summary>
            /// Takes a prefab name and returns the new object, while AttachAsHUD takes an object
            /// the caller already holds and returns nothing.
            /// </summary>
            GameObject AttachHUD(string name, GameObject target);
            void AttachAsHUD(GameObject ui, GameObject target);
            void NGUISetActive(GameObject go, bool state);
            Camera FindCameraForLayer(int layer);
            void SetUISoundVolumn(float volumn);
            void ChangeParentOnly(GameObject go, GameObject parent);
            /// <summary>
            /// Unlike ChangeParentOnly, this also takes the local position as three separate
            /// floats.
            /// </summary>
            void ChangeParentAndSetLocalPosition(GameObject go, GameObject parent, float x, float y, float z);
            void DetachHUD(GameObject go);
            /// <summary>
            /// Shows a tip for totalShowTime, while GetErrorCodeString only returns the text for
            /// the same code.
            /// </summary>
            void ShowErrorCodeTip(ECliRetCode code, float totalShowTime);
            string GetErrorCodeString(ECliRetCode code);
            void PlayAnimation(GameObject obj, string animName, object luaFunc, float callbackDelayTime);
            GameObject FindWithInactive(string name);
            /// <summary>
            /// Same parameter list as PlayAnimation; only the name differs.
            /// </summary>
            void PlayAnimationAutomatically(GameObject obj, string animName, object luaFunc, float callbackDelayTime);
            void AddHudText(GameObject obj, object value, Color c, float stayDuration);
            /// <summary>
            /// Takes the colour as four floats instead of a Color.
            /// </summary>
            void AddHudText(GameObject obj, object value, float r, float g, float b, float a, float stayDuration);
            /// <summary>
            /// Same parameter list as the Color overload of AddHudText; only the name differs.
            /// </summary>
            void AddHudText2(GameObject obj, object value, Color c, float stayDuration);
            /// <summary>
            /// Same parameter list as the float overload of AddHudText; only the name differs.
            /// </summary>
            void AddHudTextRGBA(GameObject obj, object value, float r, float g, float b, float a, float stayDuration);
            void SetLabelTextColor(GameObject obj, Color color);
            void SetLabelTextWrap(GameObject obj, string strText);
            void SetLabelText(GameObject obj, string strText);
            /// <summary>
            /// Sets text and colour in one call; SetLabelTextColor and SetLabelColor take a colour
            /// alone.
            /// </summary>
            void SetLabelText(GameObject obj, string strText, Color color);
            void SetLabelColor(GameObject obj, Color color);
            void SetLabelGradientColor(GameObject obj, string text, Color colorTop, Color colorBottom);
            string GetLabelText(GameObject obj);
            void SetUIInputText(GameObject obj, string strText);
            void SetSprite(GameObject obj, string name);
            void SetSpriteColor(GameObject obj, Color color);
            void ReplaceSpriteName(GameObject obj, string strAtlas, string strIconName);
            /// <summary>
            /// Returns bool, unlike SetSprite, so a caller can tell whether the texture was set.
            /// </summary>
            bool SetTexture(GameObject obj, string texName);
            bool SetRenderTexture(GameObject obj, RenderTexture tex);
            /// <summary>
            /// HeroUI.GreyHead passes its head icon and flag here through Client.UIProxy, when the
            /// head is not null.
            /// </summary>
            void SetTextureGrey(GameObject obj, bool bFlag);
            void SetWidgetColor(GameObject obj, Color c);
            void FlipTextureHorizontal(GameObject obj);
            void EnableBoxCollider(GameObject obj, bool enable);
            void SetSliderValue(GameObject obj, float value);
            void SetProgressValue(GameObject obj, float value);
            void SetProgressThumb(GameObject progress, GameObject thumb);
            /// <summary>
            /// Default arguments are copied into each call site at compile time, so changing 0.3f
            /// or 0 here does not affect callers that are already compiled.
            /// </summary>
            void SetProgressValueByTween(GameObject obj, float value, float duration = 0.3f, int numLoop = 0);
            void SetTweenProgressBarLabel(GameObject progress, GameObject label);
            /// <summary>
            /// Takes an int count of blinks per second, while RemoveTweenAlpha takes a float alpha.
            /// </summary>
            void AddTweenAlpha(GameObject go, int numBlinkPerSecond);
            /// <summary>
            /// alpha is 1 when the caller omits it.
            /// </summary>
            void RemoveTweenAlpha(GameObject go, float alpha = 1);
            /// <summary>
            /// Takes a column and row layout per page that CenterChild does not.
            /// </summary>
            void CenterChildWithoutGap(GameObject child, int numColumnPerRow, int numRowPerPage, VoidDelegate d);
            void CenterChild(GameObject child, VoidDelegate d);
            void SetFillAmount(GameObject obj, float value);
            void SetSpriteAlpha(GameObject obj, float value);
            void SetPanelAlpha(GameObject obj, float value);
            /// <summary>
            /// Returns nothing, unlike SetWidgetDepth, which returns an int.
            /// </summary>
            void SetPanelDepth(GameObject obj, int value);
            void SetTextureAlpha(GameObject obj, float value);
            /// <summary>
            /// HeroUI.TransparentHead passes 0.5f or 1f here, when the head is not null.
            /// </summary>
            void SetWidgetAlpha(GameObject obj, float alpha);
            void AddItemToGrid(GameObject item, GameObject grid);
            void GridRepositionNow(GameObject obj);
            void TableRepositionNow(GameObject obj);
            /// <summary>
            /// These two overloads take the layer either by name or by number.
            /// </summary>
            void SetParentAndAllChildrenToLayer(Transform parent, string layerName);
            void SetParentAndAllChildrenToLayer(Transform parent, int layer);
            /// <summary>
            /// Unlike the two SetParentAndAllChildrenToLayer forms above, the parent is not named
            /// in this method's name.
            /// </summary>
            void SetAllChildrenToLayer(Transform parent, int layer);
            void SetAllChildrenVisible(GameObject parent, bool bVisible);
            /// <summary>
            /// The same call as above, with a Transform in place of a GameObject.
            /// </summary>
            void SetAllChildrenVisible(Transform parent, bool bVisible);
            void DestroyAllChildren(GameObject go);
            void SetToggleSelected(GameObject go, bool bSelected);
            void SetToggleOptionCanBeNone(GameObject go, bool optionCanBeNone);
            bool IsToggleSelected(GameObject go);
            void ShowTip(string strTip, float showTimeInSecond);
            /// <summary>
            /// Returns the List&lt;string&gt; type that ShowManyTips takes.
            /// </summary>
            List<string> NewStringList();
            void ShowManyTips(List<string> strTips, float timeDelta);
            /// <summary>
            /// The only depth setter here that returns an int.
            /// </summary>
            int SetWidgetDepth(GameObject go, int depth);
            void SetWidgetWidth(GameObject obj, int width);
            void OnEnterScene();
            string GetNextStoryNameInCurrentScene();
            bool CacheNextStory();
            bool AlignWidget(GameObject src, GameObject dest, Edge edge, float relative, int spacing);
            /// <summary>
            /// Four members share the LuaFunction cache name: Begin, Cache with one function per
            /// call, End with an int interval, and Clear. EndCacheLuaFunction takes an int interval
            /// as CallLuaFunctionsFramely does.
            /// </summary>
            void BeginCacheLuaFunction();
            void CacheLuaFunction(object luaFunc);
            void EndCacheLuaFunction(int interval);
            void ClearCacheLuaFunction();
            void CallLuaFunctionsFramely(List<object> luaFuncs, int interval);
            /// <summary>
            /// Takes no count, unlike CallLuaFuncAfterFrames.
            /// </summary>
            void CallLuaFuncNextFrame(object luaFunc);
            /// <summary>
            /// afterNumFrame counts frames, while CallLuaFunctionTimely counts seconds in
            /// fWaitSecond.
            /// </summary>
            void CallLuaFuncAfterFrames(object luaFunc, int afterNumFrame);
            /// <summary>
            /// luaFuncWhenEnd may be left out, and it is then null.
            /// </summary>
            void CallLuaFunctionTimely(object luaFunc, float fWaitSecond, int nNumberOfTimes, object luaFuncWhenEnd = null);
            void SetHeroDragDropCloneEnable(GameObject obj, bool enable);
            void TweenAlphaPlayForward(GameObject obj);
            void TweenPositionPlayForward(GameObject obj);
            void TweenPositionPlayReverse(GameObject obj);
            void StartSpriteAnimation(GameObject obj);
            void RegisterSubmitEvent(GameObject obj, VoidDelegate d);
            void RegisterClickEvent(GameObject obj, VoidDelegate d);
            /// <summary>
            /// The delegate is stored and returned as object rather than VoidDelegate, so its type
            /// is not checked here.
            /// </summary>
            void SetClickEventDelegate(GameObject obj, object d);
            /// <summary>
            /// Returns the same object type that SetClickEventDelegate stores, so a caller must
            /// cast it to use it as a VoidDelegate.
            /// </summary>
            object GetClickEventDelegate(GameObject obj);
            void CallClickEventDelegate(GameObject obj);
            /// <summary>
            /// Counts frames in waitNumFrame, while CallClickEventDelegate takes no wait.
            /// </summary>
            void CallClickEventDelegateAfterNumFrame(GameObject obj, int waitNumFrame);
            /// <summary>
            /// Add and Remove come as a pair for click events; the other events here have only a
            /// Register member.
            /// </summary>
            void AddClickEvent(GameObject obj, VoidDelegate d);
            void RemoveClickEvent(GameObject obj, VoidDelegate d);
            void RegisterDoubleClickEvent(GameObject obj, VoidDelegate d);
            void RegisterHoverEvent(GameObject obj, BoolDelegate d);
            void RegistePressEvent(GameObject obj, BoolDelegate d);
            void RegisteSelectEvent(GameObject obj, BoolDelegate d);
            void RegisterScrollEvent(GameObject obj, FloatDelegate d);
            void RegisterDragStartEvent(GameObject obj, VoidDelegate d);
            void RegisterDragEvent(GameObject obj, VectorDelegate d);
            void RegisterDragOverEvent(GameObject obj, VoidDelegate d);
            void RegisterDragOutEvent(GameObject obj, VoidDelegate d);
            void RegisterDragEndEvent(GameObject obj, VoidDelegate d);
            void RegisterDropEvent(GameObject obj, ObjectDelegate d);
            void RegisterKeyEvent(GameObject obj, KeyCodeDelegate d);
            void RegisterTooltipEvent(GameObject obj, BoolDelegate d);
            void luaRegisterHeroDragDropReleaseEvent(GameObject obj, object func);
            /// <summary>
            /// Unlike the release form above, this returns bool; so does the tween form below,
            /// which takes a UnityEngine.Object rather than a GameObject.
            /// </summary>
            bool luaRegisterHeroDragDropEnableEvent(GameObject obj, object func);
            bool luaRegisterTweenOnFinishedEvent(UnityEngine.Object kTweener, object func);
            /// <summary>
            /// Takes one float delay, without the repeat count and end callback of
            /// CallLuaFunctionTimely.
            /// </summary>
            void DelayCallLuaFunc(object luaFunc, float fTime);
            bool IsAutoPlay();
            void AddRealTimeAnimationPlayerComponent(GameObject go, string initAnimationName);
            List<int> GetArenaFightingDifferenceList(int my_fighting);
            bool IsShowExceptionLog();
            /// <summary>
            /// Returns a GameObject and takes five separate bool flags, so their order at each call
            /// site matters.
            /// </summary>
            GameObject SetHeroInfo(GameObject uiAttached, HeroInfo heroInfo, bool isGrey, bool hideStar, bool hideLevel, bool hideType, bool hideKongfu);
            /// <summary>
            /// Takes a minimum and a maximum count along with numNeed.
            /// </summary>
            void SetItemInfoWithoutAttachPoint(GameObject uiItem, ItemConf itemInfo, int numItem_min, int numItem_max, bool isClickedShowTip, GameObject uiAttached, int numNeed);
            /// <summary>
            /// Takes the item id and count as uint, as GetItemString does for its count.
            /// </summary>
            void ShowGetItemTip(uint dwItemID, uint numItem);
            string GetItemString(string itemName, uint numItem);
            /// <summary>
            /// timeDelta is an int here but a float in ShowManyTips.
            /// </summary>
            void ShowGetManyItemTips(List<ItemChangeInfo> items, int timeDelta);
            void EnsureUISpeechButton(GameObject go);
            void SetUISpeechButtonChannel(GameObject go, uint channelID, uint targetID);
            string GetAudioFilename(core.chat.ChatMessage msg);
            void SaveAudioFile(core.chat.ChatMessage msg);
            void PlayAudio(core.chat.ChatMessage msg);
            /// <summary>
            /// Keep the returned Coroutine to stop this run through the Coroutine overload of
            /// StopCoroutineEx.
            /// </summary>
            Coroutine StartCoroutineEx(IEnumerator coroutine);
            /// <summary>
            /// Stops by name; the overload below stops by the Coroutine that StartCoroutineEx
            /// returns.
            /// </summary>
            void StopCoroutineEx(string coroutineName);
            void StopCoroutineEx(Coroutine coroutine);
            void SpringPanelToTargetPostion(GameObject goPanel, float x, float y);
            void OnCoreInitialzed();
            /// <summary>
            /// progress is an array, so values the method writes into it are visible to the caller
            /// afterwards. FileBuffer may be omitted, and it is then null.
            /// </summary>
            int Decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer = null);
        }
    }

}
