/*
 * Declares the contract that game code and script callbacks use to drive the UI: one interface,
 * IUIProxy, plus the delegate types and small enums its members take. Most members take the target
 * GameObject as their first argument. Callbacks arrive in one of two forms: a typed delegate such
 * as VoidDelegate, or an untyped System.Object holding a script function. The interface holds no
 * state or implementation of its own. Call order, caching and error handling are left to the
 * implementing class.
 */
namespace BRAVANIA.UI
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using core.chat;

    /// <summary>
    /// Two-valued selector; the names suggest a check on either topmost position or visibility, but
    /// nothing in this interface takes it as a parameter.
    /// </summary>
    public enum UILayerCheckType
    {
        TopUI,
        Visible,
    }

    /// <summary>
    /// UI事件输入类型
    /// </summary>
    public enum InputType
    {
        Drag    //UI元素拖曳操作.
    }

    /// <summary>
    /// Only two values exist, Default and BoxCollider, so any switch over this type has just those
    /// cases to handle.
    /// </summary>
    public enum VariableType
    {
        Default,
        BoxCollider,
    }

    /// <summary>
    /// 这些特殊事件一般不需要监听,因为大部分事件逻辑,后面会统一进行处理.
    /// </summary>
    public enum NPCEventType
    {
        SkillBeginWithIndicator,
        SkillBeginCasting,
    }

    /// <summary>
    /// Members are grouped loosely by concern: loading and parenting, HUD text, widget setters,
    /// tweens, deferred script calls, event registration, items and chat audio, coroutines and
    /// archives. Overloads usually differ only in whether a parent GameObject or a separate colour
    /// form is supplied.
    /// </summary>
    public interface IUIProxy
    {
        void GridReposition(GameObject obj);
        /// <summary>
        /// Synchronous load returns the created GameObject directly; the overload taking a parent
        /// places it under that object instead.
        /// </summary>
        GameObject AttachtUI(string name);
        GameObject AddChild(GameObject parent, GameObject prefab);
        /// <summary>
        /// 异步加载界面
        /// </summary>
        void AttachtUIAsync(string name, System.Object luaFunc);
        GameObject AttachtUI(string name, GameObject parent);
        void AttachtUIAsync(string name, System.Object luaFunc, GameObject parent);
        void AttachtUIAsync(string name, ResMgr.OnLoadFinished loadFinished);
        void AttachtUIAsync(string name, ResMgr.OnLoadFinished loadFinished, GameObject parent);
        /// <summary>
        /// AttachHUD loads by name and returns the new object for the target, while AttachAsHUD
        /// reuses an existing ui object; DetachHUD takes only the object, not its target.
        /// </summary>
        GameObject AttachHUD(string name, GameObject target);
        void AttachAsHUD(GameObject ui, GameObject target);

        void NGUISetActive(GameObject go, bool state);
        Camera FindCameraForLayer(int layer);

        void SetUISoundVolumn(float volumn);

        void ChangeParentOnly(GameObject go, GameObject parent);
        GameObject GetTemplateChild(GameObject parent, int index);
        void ChangeParentAndSetLocalPosition(GameObject go, GameObject parent, float x, float y, float z);
        void DetachHUD(GameObject go);

        /// Error Code Occurred
        void ShowErrorCodeTip(ECliRetCode code, float totalShowTime = 3f);
        string GetErrorCodeString(ECliRetCode code);

        /// <summary>
        /// Both PlayAnimation and PlayAnimationAutomatically share an identical signature,
        /// including a script callback and a float delay before it.
        /// </summary>
        void PlayAnimation(GameObject obj, string animName, System.Object luaFunc, float callbackDelayTime);
        GameObject FindWithInactive(string name);

        void PlayAnimationAutomatically(GameObject obj, string animName, System.Object luaFunc, float callbackDelayTime);

        Component GetHudTextComponent(GameObject obj);
        Component[] GetHudTextComponents(GameObject obj);
        /// <summary>
        /// Takes a Component, such as one returned by GetHudTextComponent or GetHudTextComponents,
        /// instead of a GameObject. A caller can therefore look the component up once and reuse it
        /// across calls.
        /// </summary>
        void AddHudTextFast(Component component, System.Object value, Color c, float stayDuration);
        void AddHudText(GameObject obj, System.Object value, Color c, float stayDuration);
        /// <summary>
        /// Same as the Color overload but with the colour split into four float channels r, g, b,
        /// a.
        /// </summary>
        void AddHudText(GameObject obj, System.Object value, float r, float g, float b, float a, float stayDuration);
        void AddHudText2(GameObject obj, System.Object value, Color c, float stayDuration);
        void AddHudTextRGBA(GameObject obj, System.Object value, float r, float g, float b, float a, float stayDuration);

        void SetLabelTextColor(GameObject obj, Color color);
        void SetLabelTextWrap(GameObject obj, string strText);
        void SetLabelText(GameObject obj, string strText);
        void SetLabelText(GameObject obj, string strText, Color color);
        void SetLabelColor(GameObject obj, Color color);
        void SetLabelGradientColor(GameObject obj, string text, Color colorTop, Color colorBottom);
        string GetLabelText(GameObject obj);
        void SetUIInputText(GameObject obj, string strText);
        void SetInputboxText(GameObject obj, string strText);
        string GetInputboxText(GameObject obj);
        void SetSprite(GameObject obj, string name);
        void SetSpriteColor(GameObject obj, Color color);
        void ReplaceSpriteName(GameObject obj, string strAtlas, string strIconName);
        /// <summary>
        /// Unlike the other setters, the three texture setters return bool, letting callers detect
        /// whether the texture was applied.
        /// </summary>
        bool SetTexture(GameObject obj, string texName);
        bool SetRenderTexture(GameObject obj, RenderTexture tex);
        bool SetTexture2D(GameObject obj, Texture2D tex);
        void SetTextureGrey(GameObject obj, bool bFlag);
        void SetWidgetColor(GameObject obj, Color c);
        void FlipTextureHorizontal(GameObject obj);
        void EnableBoxCollider(GameObject obj, bool enable);

        void SetSliderValue(GameObject obj, float value);
        void SetProgressValue(GameObject obj, float value);
        void SetProgressThumb(GameObject progress, GameObject thumb);
        /// <summary>
        /// duration defaults to 0.3 seconds and numLoop to 0 when omitted.
        /// </summary>
        void SetProgressValueByTween(GameObject obj, float value, float duration = 0.3f, int numLoop = 0);
        void SetTweenProgressBarLabel(GameObject progress, GameObject label);

        void AddTweenAlpha(GameObject go, int numBlinkPerSecond);
        /// <summary>
        /// alpha defaults to 1 when omitted.
        /// </summary>
        void RemoveTweenAlpha(GameObject go, float alpha = 1);

        /// <summary>
        /// 这个是拖曳容纳一个Item的Frame，使得它的中心和一个Grid的某一行某一列对齐.
        /// 如果该行不存在，则不进行拖曳.
        /// </summary>
        void CenterChildWithoutGap(GameObject child, int numColumnPerRow, int numRowPerPage, VoidDelegate d);

        void CenterChild(GameObject child, VoidDelegate d);
        void SetFillAmount(GameObject obj, float value);
        void SetSpriteAlpha(GameObject obj, float value);
        void SetPanelAlpha(GameObject obj, float value);
        void SetPanelDepth(GameObject obj, int value);
        int GetPanelDepth(GameObject obj);
        void SetTextureAlpha(GameObject obj, float value);
        void SetWidgetAlpha(GameObject obj, float alpha);

        void AddItemToGrid(GameObject item, GameObject grid);
        void GridRepositionNow(GameObject obj);
        void TableRepositionNow(GameObject obj);
        void SetActivate(GameObject obj, int idx);

        /// <summary>
        /// Two overloads select the layer either by its name string or by its int index.
        /// </summary>
        void SetParentAndAllChildrenToLayer(Transform parent, string layerName);
        void SetParentAndAllChildrenToLayer(Transform parent, int layer);
        // 不处理自己的层，只设置除自己以外的子child的层
        void SetAllChildrenToLayer(Transform parent, int layer);

        void SetAllChildrenVisible(GameObject parent, bool bVisible);
        void SetAllChildrenVisible(Transform parent, bool bVisible);

        void DestroyAllChildren(GameObject go);

        void SetToggleSelected(GameObject go, bool bSelected);
        void SetToggleOptionCanBeNone(GameObject go, bool optionCanBeNone);
        bool IsToggleSelected(GameObject go);

        void ShowTip(string strTip, float showTimeInSecond = 3f);
        /// <summary>
        /// Returns a fresh List&lt;string&gt; that a caller can fill and hand to ShowManyTips.
        /// </summary>
        List<string> NewStringList();
        /// <summary>
        /// timeDelta here is a float, whereas ShowGetManyItemTips takes an int timeDelta.
        /// </summary>
        void ShowManyTips(List<string> strTips, float timeDelta);

        /// <summary>
        /// Depth是0~8191.
        /// </summary>
        int SetWidgetDepth(GameObject go, int depth);

        void SetWidgetWidth(GameObject obj, int width);

        void OnEnterScene();

        string GetNextStoryNameInCurrentScene();
        bool CacheNextStory();
        // 用以实现UI对齐
        bool AlignWidget(GameObject src, GameObject dest, Edge edge, float relative, int spacing);

        /// <summary>
        /// The four caching members work as a set. EndCacheLuaFunction takes the same int interval
        /// parameter as CallLuaFunctionsFramely, which receives its functions as a ready-made list
        /// instead of one at a time.
        /// </summary>
        void BeginCacheLuaFunction();
        void CacheLuaFunction(System.Object luaFunc);
        void EndCacheLuaFunction(int interval);
        void ClearCacheLuaFunction();

        void CallLuaFunctionsFramely(List<object> luaFuncs, int interval);

        void CallLuaFuncNextFrame(System.Object luaFunc);

        void CallLuaFuncAfterFrames(System.Object luaFunc, int afterNumFrame);
        /// <summary>
        /// nNumberOfTimes counts the calls spaced fWaitSecond apart; luaFuncWhenEnd is optional and
        /// defaults to null.
        /// </summary>
        void CallLuaFunctionTimely(System.Object luaFunc, float fWaitSecond, int nNumberOfTimes,
                                   System.Object luaFuncWhenEnd = null);

        void SetHeroDragDropCloneEnable(GameObject obj, bool enable);

        void TweenAlphaPlayForward(GameObject obj);
        void TweenPositionPlayForward(GameObject obj);
        void TweenPositionPlayReverse(GameObject obj);

        void StartSpriteAnimation(GameObject obj);

        void RegisterSubmitEvent(GameObject obj, VoidDelegate d);
        void RegisterClickEvent(GameObject obj, VoidDelegate d);

        /// <summary>
        /// The click delegate is stored and returned as System.Object, so GetClickEventDelegate
        /// hands back whatever form was set and callers must know its type.
        /// </summary>
        void SetClickEventDelegate(GameObject obj, System.Object d);

        System.Object GetClickEventDelegate(GameObject obj);

        void CallClickEventDelegate(GameObject obj);

        void CallClickEventDelegateAfterNumFrame(GameObject obj, int waitNumFrame);

        /// <summary>
        /// Add and Remove come in a matched pair for click handlers, while the Register methods
        /// have no removal counterpart in this interface.
        /// </summary>
        void AddClickEvent(GameObject obj, VoidDelegate d);
        void RemoveClickEvent(GameObject obj, VoidDelegate d);

        void RegisterDoubleClickEvent(GameObject obj, VoidDelegate d);
        void RegisterHoverEvent(GameObject obj, BoolDelegate d);
        /// <summary>
        /// RegistePressEvent and RegisteSelectEvent both take a BoolDelegate, which passes the
        /// sender and a bool state.
        /// </summary>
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
        void RegisterTweenOnFinishedEvent(GameObject obj, VoidDelegate d);

        //LUA特殊注册接口，由于上述的DELEGATE并不能传入一个LUA的FUNCTION,所以直接用lua的function来替代
        void luaRegisterHeroDragDropReleaseEvent(GameObject obj, System.Object func);

        /// <summary>
        /// These script-function registrations return bool, so a caller can tell whether the
        /// handler was attached.
        /// </summary>
        bool luaRegisterHeroDragDropEnableEvent(GameObject obj, System.Object func);

        /// <summary>
        /// kTweener is typed as UnityEngine.Object rather than GameObject, unlike the other
        /// registration members.
        /// </summary>
        bool luaRegisterTweenOnFinishedEvent(UnityEngine.Object kTweener, System.Object func);

        void DelayCallLuaFunc(System.Object luaFunc, float fTime);

        bool IsAutoPlay();
        void AddRealTimeAnimationPlayerComponent(GameObject go, string initAnimationName);

        List<int> GetArenaFightingDifferenceList(int my_fighting);

        bool IsShowExceptionLog();
        /// <summary>
        /// The five bool flags each control one part of the hero display, and the configured
        /// GameObject is returned.
        /// </summary>
        GameObject SetHeroInfo(GameObject uiAttached, HeroInfo heroInfo, bool isGrey, bool hideStar,
                               bool hideLevel, bool hideType, bool hideKongfu);
        /// <summary>
        /// numNeed defaults to -1 when omitted; a minimum and a maximum item count are passed
        /// separately.
        /// </summary>
        void SetItemInfoWithoutAttachPoint(GameObject uiItem, ItemConf itemInfo, int numItem_min, int numItem_max,
                                                          bool isClickedShowTip, GameObject uiAttached, int numNeed = -1);
        void ShowGetItemTip(uint dwItemID, uint numItem);
        string GetItemString(string itemName, uint numItem);
        void ShowGetManyItemTips(List<ItemChangeInfo> items, int timeDelta);
        void EnsureUISpeechButton(GameObject go);
        void SetUISpeechButtonChannel(GameObject go, uint channelID, uint targetID);
        // ------------------------------------------------------------
        string GetAudioFilename(ChatMessage msg);
        // 保存文字消息的音频媒体；播放音频消息
        void SaveAudioFile(ChatMessage msg);
        void PlayAudio(ChatMessage msg);

        // ------------------------------------------------------------
        Coroutine StartCoroutineEx(IEnumerator coroutine);
        /// <summary>
        /// A coroutine can be stopped either by name or by the Coroutine handle returned from
        /// StartCoroutineEx.
        /// </summary>
        void StopCoroutineEx(string coroutineName);
        void StopCoroutineEx(Coroutine coroutine);

        void SpringPanelToTargetPostion(GameObject goPanel, float x, float y);

        void OnCoreInitialzed();

        bool GameStringValid(string input, string description, int minLength, int maxLength, bool needFilter);
        void SetScrollBarValue(GameObject scrollBar, float value);
        float GetWidgetHeight(GameObject obj);
        void CallFunctionAfterFrames(VoidDelegate func, int afterNumFrame);
        void EnableTextureAsync(bool enable);

        /// <summary>
        /// progress is an int array, so values the implementation writes into it are visible to the
        /// caller while or after decompressing. FileBuffer defaults to null, as it does in
        /// ZipTotalFiles.
        /// </summary>
        int Decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer = null);
        int ZipTotalFiles(string zipArchive, byte[] FileBuffer = null);

        /// <summary>
        /// The four ShowGodWeaponEffect overloads differ only in whether a bless item id and a
        /// layer name are supplied.
        /// </summary>
        void ShowGodWeaponEffect(GameObject weaponObj, uint weaponid, uint godblessitemid, string layername);
        void ShowGodWeaponEffect2(GameObject weaponObj, uint weaponid, uint godblessitemid);
        void ShowGodWeaponEffect(GameObject weaponObj, uint weaponid);
        void ShowGodWeaponEffect(GameObject weaponObj, uint weaponid, string layername);

        bool IsIphoneX();
    }

    /// <summary>
    /// Every event delegate receives the sender GameObject first, followed by event data: a drag
    /// delta, a dropped object, a key, a bool state or a float scroll delta.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);

    /// <summary>
    /// Edge values are passed to AlignWidget to pick the side, or the centre, used for alignment.
    /// </summary>
    public enum Edge
    {
        Left,
        Right,
        Top,
        Bottom,
        Center,
    }
}
