/*
 * Bridges Lua scripts and the NGUI-based interface: each public method takes a GameObject, fetches
 * the relevant NGUI or Unity component from it and reads or writes one property, or wraps a
 * LuaFunction passed as a plain object into an NGUI or Unity callback. Awake must run first,
 * because it compares the UI camera's aspect ratio with 16:9 and the resulting flags drive the
 * root scaling, mask, camera FOV and hero offset helpers. Loaded prefabs are placed under a parent
 * through AddChild, which keeps their local position, rotation and scale. Delayed, repeated and
 * frame-spaced work runs as coroutines on this component. Shared state is a cached list of Lua
 * functions with its cancel flag and coroutine handle, two keyed dictionaries of repeating
 * coroutines, the cut-scene index and the async-texture switch. The cached list is driven by
 * BeginCacheLuaFunction, then CacheLuaFunction, then EndCacheLuaFunction.
 */
using UnityEngine;
using System.Collections;
using GameCore;
using System;
using core;
using System.Collections.Generic;
using BRAVANIA;
using BRAVANIA.UI;
using LuaInterface;
using Object = UnityEngine.Object;

/// <summary>
/// Most methods call GetComponent on the passed object and use the result without a null check, so
/// the object must carry that component or the call throws. The methods that do check are noted
/// where they appear.
/// </summary>
public class UIProxy : MonoBehaviour, BRAVANIA.UI.IUIProxy
{
    /// <summary>
    /// Cut scenes are looked up by this base name for index 0 and by the base name plus the index
    /// after that, e.g. "CutScene", "CutScene1", "CutScene2".
    /// </summary>
    string cutSceneName = "CutScene";
    /// <summary>
    /// OnEnterScene resets this index and GetNextStoryNameInCurrentScene advances it. Because it
    /// persists between calls, the next search resumes at the cut scene where the last story was
    /// found.
    /// </summary>
    int currentCutSceneIndex = 0;

    /// <summary>
    /// Holds the functions queued between BeginCacheLuaFunction and EndCacheLuaFunction. The
    /// running batch coroutine reads this same list and clears it when it finishes.
    /// </summary>
    private List<object> cachedLuaFuncs = new List<object>();
    /// <summary>
    /// Checked by _CallLuaFunctionsFramely before and after each call. Every batch started through
    /// EndCacheLuaFunction or CallLuaFunctionsFramely shares this one flag, so raising it ends all
    /// of them at their next check.
    /// </summary>
    private bool cachedLuaFuncsCancelFlag = false;
    /// <summary>
    /// Handle of the most recent EndCacheLuaFunction batch, kept so that BeginCacheLuaFunction can
    /// stop it.
    /// </summary>
    private Coroutine cachedLuaFuncsCoroutine = null;

    /// <summary>
    /// When true, SetTexture hands the request to SetTextureAsync and reports success before the
    /// texture has loaded.
    /// </summary>
    bool enableTextureAsync = false;

    /// <summary>
    /// Set in Awake within a 0.001 tolerance. Greater and Less use the wider aspectThr, so an
    /// aspect about 0.006 away from 16:9 (about 1.7838 against 1.7778) leaves all three flags
    /// false.
    /// </summary>
    public bool IsEqual_16_9;
    /// <summary>
    /// True when the UI camera is wider than 16:9 by more than aspectThr. Every 16:9 layout helper
    /// below keys off this flag.
    /// </summary>
    public bool IsGreater_16_9;
    /// <summary>
    /// True when the UI camera is narrower than 16:9 by more than aspectThr.
    /// </summary>
    public bool IsLess_16_9;

    /// <summary>
    /// Margin that an aspect must exceed before it counts as wider or narrower than 16:9.
    /// </summary>
    float aspectThr = 0.01f;

    /// <summary>
    /// Created only by Load21Mask, and only on wide screens. It stays null otherwise, which makes
    /// Active21Mask do nothing.
    /// </summary>
    public GameObject Mask21;

    /// <summary>
    /// The UIRoot found by tag in Awake. Its fit mode is switched there to match the screen shape.
    /// </summary>
    public UIRoot Root;
    /// <summary>
    /// UI width in root units at the current aspect. For example, an activeHeight of 640 at aspect
    /// 2.0 gives 1280.
    /// </summary>
    public float ActiveWidth;

    // 每级颜色 同一级描边色和字体色
    private Color[][] QualityColor = new Color[9][]{
        new Color[]{new Color(0.45490196f, 0.35686275f, 0.2627451f), new Color(0.49411765f, 0.38039216f, 0.34901962f)},  // 1 土黄
        new Color[]{new Color(0.17254902f, 0.47058824f, 0),          new Color(0.44313726f, 0.6039216f, 0)},             // 2 绿
        new Color[]{new Color(0.078431375f, 0.3137255f, 0.7647059f), new Color(0.2f,        0.5529412f, 0.9647059f)},    // 3 蓝
		new Color[]{new Color(0.2784314f, 0.08627451f, 0.7647059f),  new Color(0.57254905f, 0.2f,       0.9647059f)},    // 4 紫
		new Color[]{new Color(0.8627451f, 0,          0.60784316f),  new Color(0.85490197f, 0.21176471f, 0.8352941f)},   // 5 粉
		new Color[]{new Color(0.39607844f, 0.07450981f, 0),          new Color(0.64705884f, 0.4392157f, 0.18039216f)},   // 6 橙
		new Color[]{new Color(0.47843137f, 0,          0),           new Color(0.80784315f, 0,          0)},             // 7 红
		new Color[]{new Color(0.5882353f, 0,          0),            new Color(0.9254902f, 0.59607846f, 0)},             // 8 红黄
		new Color[]{new Color(0,      0,      0),         new Color(1,      0,      1)}         // 9 紫红
		 };


    #region aspect 16:9相关
    /// <summary>
    /// Runs before the aspect-dependent helpers can be used. Objects tagged UICamera and UIRoot
    /// must already exist, because the results of FindGameObjectWithTag are dereferenced directly.
    /// </summary>
    public void Awake()
    {
        // Adds the UIExtension component to this proxy's own GameObject once, at startup.
        gameObject.AddComponent<UIExtension>();

        // Camera.aspect is width divided by height, e.g. 2.0 for a 2160x1080 view compared with
        // 16/9 = 1.7778.
        float aspect = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().aspect;

        // With aspect 2.0: 2.0 - 1.7778 = 0.222 > 0.01, so IsGreater is true, IsLess is false and
        // IsEqual is false.
        IsGreater_16_9 = aspect - 16.0f / 9.0f > aspectThr;
        IsLess_16_9 = 16.0f / 9.0f - aspect > aspectThr;
        IsEqual_16_9 = Mathf.Abs(aspect - 16.0f / 9.0f) < 0.001f;

        Root = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
        // Wider screens fit height, so the full UI height stays visible and the extra width shows
        // at the sides. All other screens fit width, so the full 16:9 width stays on screen.
        Root.fitHeight = IsGreater_16_9;
        Root.fitWidth = !IsGreater_16_9;

        // Computed after the fit mode is set, from the root's activeHeight and the same aspect
        // used above.
        ActiveWidth = Root.activeHeight * aspect;
    }

    /// <summary>
    /// Returns true for any iOS player whose screen is wider than 16:9 by more than aspectThr. It
    /// checks the aspect and the platform, not the device model.
    /// </summary>
    public bool IsIphoneX()
    {
        if (!IsGreater_16_9)
        {
            return false;
        }

        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 当aspect大于16/9时，调整FOV值
    /// </summary>
    public void SetMainCameraFOV_16_9()
    {
        if (IsGreater_16_9)
        {
            Camera cam = Camera.main;
            if (cam != null)
            {
                // Scales the vertical FOV by (16/9) / aspect. For example, 60 degrees at aspect
                // 2.0 becomes 60 * 1.7778 / 2 = 53.3 degrees. Each call multiplies the current
                // value, so calling it twice shrinks the FOV twice.
                cam.fieldOfView = cam.fieldOfView * 16f / 9f / cam.aspect;
            }
        }
    }

    /// <summary>
    /// Needs Awake to have set IsGreater_16_9. The mask is attached under the UI attach root and
    /// starts hidden until Active21Mask shows it.
    /// </summary>
    public void Load21Mask()
    {
        if (IsGreater_16_9)
        {
            Mask21 = AttachtUI("UI/21Mask");
            Mask21.SetActive(false);
        }
    }

    /// <summary>
    /// SetActive is called only when the requested state differs from the mask's current state. A
    /// missing mask makes the call a no-op.
    /// </summary>
    public void Active21Mask(bool enabled)
    {
        if (Mask21 != null && Mask21.activeSelf != enabled)
        {
            Mask21.SetActive(enabled);
        }
    }

    /// <summary>
    /// Only on wide screens is the hero given a fixed local offset of 0.2 on y; on all other
    /// screens its position is left alone.
    /// </summary>
    public void SetHeroPosition21(GameObject go)
    {
        if (IsGreater_16_9 && go != null)
        {
            go.transform.localPosition = new Vector3(0, 0.2f, 0);
        }
    }
    #endregion

    /// <summary>
    /// 检查层级下是否已经存在添加过的物体，如果已存在，返回该物体
    /// </summary>
    /// <param name="root"></param>
    /// <param name="path">加入的物体的路径</param>
    /// <returns></returns>
    public GameObject CheckCloneGoExist(GameObject root, string path)
    {
        // Only the last path segment is used, with the "(Clone)" suffix Unity gives instantiated
        // copies. For example, "UI/Widget/Hero_Head" is looked up as the direct child
        // "Hero_Head(Clone)" of root.
        string goName = System.IO.Path.GetFileName(path);
        goName += "(Clone)";
        return FindChild(root, goName);
    }

    /// <summary>
    /// 添加到根节点
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject AttachtUI(string name)
    {       
        // AddChild re-parents whatever object LoadUI returns under the client's UI attach node,
        // keeping its local transform values. A null load result comes back as null.
        return AddChild(Client.Instance.UIAttach, BRAVANIA.ResMgr.Instance.LoadUI(name));
    }

    /// <summary>
    /// Same as the single-argument overload, but uses the given parent instead of the UI attach
    /// node.
    /// </summary>
    public GameObject AttachtUI(string name, GameObject parent)
    {
        return AddChild(parent, BRAVANIA.ResMgr.Instance.LoadUI(name));        
    }

    /// <summary>
    /// 继续异步加载，放入根节点
    /// 当前仅在UISoundPlayer.cs中使用
    /// </summary>
    public void AttachtUIAsync(string name, System.Object luaFunc)
    {
        // The callback runs after the load completes, not during this call. luaFunc must be a
        // LuaFunction, because the as-cast result is called without a check; it receives the
        // attached object.
        BRAVANIA.ResMgr.Instance.LoadUIAsync(name, delegate(Object obj)
        {
            AddChild(Client.Instance.UIAttach, obj as GameObject);
            LuaFunction lf = luaFunc as LuaFunction;
            lf.Call(obj as GameObject);
        });
    }
    /// <summary>
    /// Unlike the parent overload below, this one tolerates a null loadFinished.
    /// </summary>
    public void AttachtUIAsync(string name, BRAVANIA.ResMgr.OnLoadFinished loadFinished)
    {
        BRAVANIA.ResMgr.Instance.LoadUIAsync(name, delegate(Object obj)
        {
            AddChild(Client.Instance.UIAttach, obj as GameObject);
            if (loadFinished != null)
                loadFinished(obj);
        });
    }
    /// <summary>
    /// Same as the first async overload, but the loaded object goes under parent, which must still
    /// exist when the load completes.
    /// </summary>
    public void AttachtUIAsync(string name, System.Object luaFunc, GameObject parent)
    {
        BRAVANIA.ResMgr.Instance.LoadUIAsync(name, delegate(Object obj)
        {
            AddChild(parent, obj as GameObject);
            LuaFunction lf = luaFunc as LuaFunction;
            lf.Call(obj as GameObject);
        });
    }

    /// <summary>
    /// loadFinished is invoked without a null check here, so callers must pass a delegate.
    /// </summary>
    public void AttachtUIAsync(string name, BRAVANIA.ResMgr.OnLoadFinished loadFinished, GameObject parent)
    {
        BRAVANIA.ResMgr.Instance.LoadUIAsync(name, delegate(Object obj)
        {
            AddChild(parent, obj as GameObject);
            loadFinished(obj);
        });
    }


    /// <summary>
    /// An existing UIFollowTarget on the widget is reused; otherwise one is added. target must not
    /// be null, because its transform is read at once.
    /// </summary>
    public GameObject AttachHUD(string name, GameObject target)
    {
        GameObject widget = AddChild(HUDRoot.GO, BRAVANIA.ResMgr.Instance.LoadUI(name));
        UIFollowTarget uift = widget.GetComponent<UIFollowTarget>();
        if (uift == null)
            uift = widget.AddComponent<UIFollowTarget>();
        uift.target = target.transform;
        return widget;
    }

    /// <summary>
    /// Unlike AttachHUD, this always adds a new UIFollowTarget, so calling it twice on the same
    /// object leaves two follow components.
    /// </summary>
    public void AttachAsHUD(GameObject obj, GameObject target)
    {
        GameObject widget = AddChild(HUDRoot.GO, obj);
        UIFollowTarget uift = widget.AddComponent<UIFollowTarget>();
        uift.target = target.transform;
    }

    /// <summary>
    /// Object.Destroy is deferred to the end of the current frame, so the HUD object is still
    /// present for the rest of this frame.
    /// </summary>
    public void DetachHUD(GameObject go)
    {
        Object.Destroy(go);
    }

    /// <summary>
    /// A missing BoxCollider is ignored rather than raising an error.
    /// </summary>
    public void SetUIColider(GameObject go, bool flag)
    {
        BoxCollider bc = go.GetComponent<BoxCollider>();
        if(bc!=null)
            bc.enabled = flag;
    }

    /// <summary>
    /// Reuses the object's UIFollowTargetRevert if it has one. Each call clears both camera
    /// references and replaces the target and update mode.
    /// </summary>
    public void SetFollowTarget(GameObject obj, GameObject target, bool doInUpdate)
    {
        UIFollowTargetRevert followTarget = obj.GetComponent<UIFollowTargetRevert>();
        if (followTarget == null)
        {
            followTarget = obj.AddComponent<UIFollowTargetRevert>();
        }
        followTarget.gameCamera = null;
        followTarget.uiCamera = null;
        followTarget.target = target.transform;
        followTarget.DoInUpdate = doInUpdate;
    }

    public void NGUISetActive(GameObject go, bool state)
    {
        // Delegates to NGUITools.SetActive, which also walks the object's children, unlike a plain
        // GameObject.SetActive.
        NGUITools.SetActive(go, state, true);
    }

    public Camera FindCameraForLayer(int layer)
    {
        return NGUITools.FindCameraForLayer(layer);
    }

    //修改声音（百分比）
    public void SetUISoundVolumn(float volumn)
    {
        NGUITools.soundVolume = volumn;
    }

    /// <summary>
    /// 改变父节点，保持该物体的位置进行移动，
    /// 更改位置
    /// </summary>
    /// <param name="go"></param>
    /// <param name="parent"></param>
    public void ChangeParentOnly(GameObject go, GameObject parent)
    {
        // AddChild keeps the local position, rotation and scale, not the world ones. The object
        // therefore lands at the same offset relative to the new parent and usually moves on
        // screen.
        AddChild(parent, go);
    }

    /// <summary>
    /// 设置物体在parent中的位置
    /// </summary>
    /// <param name="go">物体</param>
    /// <param name="x">x坐标</param>
    /// <param name="y">y坐标</param>
    /// <param name="z">z坐标</param>
    public void SetLocalPosition(GameObject go, float x, float y, float z)
    {
        // Unity's bool conversion also treats a destroyed object as false, so destroyed objects
        // are skipped as well as null ones.
        if (go)
        {
            go.transform.localPosition = new Vector3(x,y,z);
        }
    }

    /// <summary>
    /// 改变父节点并且设置物体在parent中的位置
    /// </summary>
    /// <param name="go">物体</param>
    /// <param name="parent">父节点</param>
    /// <param name="x">x坐标</param>
    /// <param name="y">y坐标</param>
    /// <param name="z">z坐标</param>
    public void ChangeParentAndSetLocalPosition(GameObject go, GameObject parent, float x, float y, float z)
    {
        // Setting transform.parent keeps the world transform and so rewrites the local values.
        // Rotation and scale are captured first and written back afterwards, so only the position
        // changes relative to the new parent. Nothing happens if either argument is null.
        if (go != null && parent != null)
        {
            Transform trans = go.transform;

            // j记y原状B以便改变父节cr l持原状B不
            Vector3 pos = new Vector3(x,y,z);
            Quaternion rotation = trans.localRotation;
            Vector3 scale = trans.localScale;

            // 修改父节帱ｄ@示更改
            trans.parent = parent.transform;

            // 设置新的原状B
            trans.localPosition = pos;
            trans.localRotation = rotation;
            trans.localScale = scale;
        }
    }

    /// <summary>
    /// The enum member's name, not its numeric value, is the key looked up in MultiLang.
    /// </summary>
    public void ShowErrorCodeTip(ECliRetCode code, float totalShowTime)
    {
        ShowTip(MultiLang.GetText(code.ToString()), totalShowTime);
    }

    /// <summary>
    /// Starts the coroutine below on this component, so it stops if this proxy's GameObject is
    /// deactivated or destroyed.
    /// </summary>
    public void PlayAnimationAutomatically(GameObject obj, string animName, System.Object luaFunc, float callbackDelayTime)
    {
        StartCoroutine(_PlayAnimationAutomatically(obj, animName, luaFunc, callbackDelayTime));
    }

    /// <summary>
    /// Searches for the first Animation in obj or its children. With none, the coroutine ends at
    /// once and the callback is never called.
    /// </summary>
    public IEnumerator _PlayAnimationAutomatically(GameObject obj, string animName, System.Object luaFunc, float callbackDelayTime)
    {
        Animation anim = obj.GetComponentInChildren<Animation>();
        if (anim == null)
        {
            yield break;
        }        

        anim.CrossFade(animName);
        anim.playAutomatically = true;

        if (luaFunc != null)
        {
            // The wait is the clip length plus callbackDelayTime, e.g. 1.2 s + 0.3 s gives the
            // callback after 1.5 s. animName must name an existing state, or indexing the
            // Animation throws here.
            yield return new WaitForSeconds(anim[animName].length + callbackDelayTime);

            LuaFunction lf = (LuaFunction)luaFunc;
            if (lf != null)
                lf.Call(obj);
        }
    }

    /// <summary>
    /// Returns silently if the object, its Animation or the named state is missing, so a bad name
    /// is a no-op instead of an exception.
    /// </summary>
    public void PlayAnimationEnd(GameObject obj, string animName)
    {
        if (obj == null)
        {
            return;
        }

        Animation anim = obj.GetComponentInChildren<Animation>();
        if (anim == null)
        {
            return;
        }

        if (anim[animName] == null)
        {
            return;
        }

        float animLength = anim[animName].length;
        // Sets the state time to the clip length before Play, so playback starts from the clip's
        // final time.
        anim[animName].time = animLength;

        anim.Play(animName);
    }

    /// <summary>
    /// An empty animName plays the default clip and returns; luaFunc is then never called. A null
    /// animName throws on Length.
    /// </summary>
    public void PlayAnimation(GameObject obj, string animName, System.Object luaFunc, float callbackDelayTime)
    {
        if (animName.Length == 0)
        {
            Animation anim = obj.GetComponentInChildren<Animation>();
            anim.Play();
            return;
        }

        StartCoroutine(_PlayAnimation(obj, animName, luaFunc, callbackDelayTime));
    }

    /// <summary>
    /// With no Animation found, the callback still fires, after 0.1 s plus callbackDelayTime.
    /// </summary>
    public IEnumerator _PlayAnimation(GameObject obj, string animName, System.Object luaFunc, float callbackDelayTime)
    {
        Animation anim = obj.GetComponentInChildren<Animation>();
        float animLength;
        if (anim != null)
        {
            animLength = anim[animName].length;

            // With a positive delay and a default clip, the default clip is queued after animName,
            // so the object returns to its default animation; otherwise only animName is
            // cross-faded.
            if (callbackDelayTime > 0.0f && anim.clip != null)
            {
                anim.CrossFade(animName);
                anim.CrossFadeQueued(anim.clip.name);
            }
            else
            {
                anim.CrossFade(animName);
            }
        }
        else
            animLength = 0.1f;       

        if (luaFunc != null)
        {
            // Example: a 2.0 s clip and a 0.5 s delay call luaFunc after 2.5 s, with obj as the
            // argument.
            yield return new WaitForSeconds(animLength + callbackDelayTime);

            LuaFunction lf = (LuaFunction)luaFunc;
            lf.Call(obj);
        }
    }

    /// <summary>
    /// As in PlayAnimation, an empty first name plays the default clip and skips the coroutine and
    /// its callback.
    /// </summary>
    public void PlayAnimationQueued(GameObject obj, string animName, string animName2, System.Object luaFunc, float callbackDelayTime)
    {
        if (animName.Length == 0)
        {
            Animation anim = obj.GetComponentInChildren<Animation>();
            anim.Play();
            return;
        }

        StartCoroutine(_PlayAnimationQueued(obj, animName, animName2, luaFunc, callbackDelayTime));
    }

    /// <summary>
    /// Unlike _PlayAnimation, the Animation is used without a null check, so obj or a child must
    /// have one.
    /// </summary>
    public IEnumerator _PlayAnimationQueued(GameObject obj, string animName, string animName2, System.Object luaFunc, float callbackDelayTime)
    {
        Animation anim = obj.GetComponentInChildren<Animation>();
        anim.CrossFade(animName);
        anim.CrossFadeQueued(animName2);

        if (luaFunc != null)
        {
            // Only the first clip's length is waited for, so the callback fires while animName2
            // may still be playing.
            yield return new WaitForSeconds(anim[animName].length + callbackDelayTime);

            LuaFunction lf = (LuaFunction)luaFunc;
            lf.Call(obj);
        }
    }

    /**
     * Find but cannot find Inactive GameObject.
     * Name are giveen as the path from this.transform
    */
    public GameObject FindWithInactive(string name)
    {
        // GameObject.Find returns only active objects. The fallback below reaches inactive
        // descendants through Transform.Find.
        GameObject go = GameObject.Find(name);
        if (go != null)
        {
            return go;
        }
        Transform t = null;
        // convert hierarchy name to relative path
        if (!string.IsNullOrEmpty(name))
        {
            // For "UIRoot/Panel/Btn", the root lookup uses "UIRoot" and the child lookup uses
            // "Panel/Btn". Without a '/', idx is -1 and only the root lookup is made. A leading
            // '/' (idx 0) leaves basePath as the whole name and searches "" below it.
            string basePath = name;
            int idx = name.IndexOf('/');
            if (idx > 0)
            {
                basePath = name.Substring(0, idx);
            }
            // The first path segment is still found with GameObject.Find, so the top-level object
            // itself must be active; only the rest of the path may be inactive.
            GameObject baseGo = GameObject.Find(basePath);
            if (baseGo != null)
            {
                t = baseGo.transform;
            }

            if (idx >= 0 && t != null)
            {
                string sonPath = name.Substring(idx + 1);
                // Transform.FindChild accepts a slash path relative to t and also returns inactive
                // children.
                t = t.FindChild(sonPath);
            }
        }

        return t != null ? t.gameObject : null;
    }

    /// <summary>
    /// 高性能飘字，只拿一个Component.
    /// component must get first.
    /// use (component as BRAVANIA.UI.ITooltipText).Add(...)
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public Component GetHudTextComponent(GameObject obj)
    {
        // Returns the first HUDText, so callers can look the component up once and add many
        // floating texts through AddHudTextFast without a GetComponent per call.
        if (obj != null)
        {
            HUDText hudText = obj.GetComponent<HUDText>();
            return hudText;
        }

        return null;
    }

    /// <summary>
    /// 高性能飘字，拿全部HUD Component.
    /// component array must get first.
    /// use (component as BRAVANIA.UI.ITooltipText).Add(...)
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public Component[] GetHudTextComponents(GameObject obj)
    {
        if (obj != null)
        {
            // Components come back in the order GetComponents lists them; AddHudText2 relies on
            // index 1 of this same order.
            HUDText[] hudText = obj.GetComponents<HUDText>();
            return hudText;
        }

        return null;
    }

    /// <summary>
    /// The as-cast turns a null component, or one that is not a HUDText, into null, and the text is
    /// then silently dropped.
    /// </summary>
    public void AddHudTextFast(Component component, System.Object value, Color c, float stayDuration)
    {
        HUDText ht = (component as HUDText);
        if (ht != null)
        {
            ht.Add(value, c, stayDuration);
        }
    }

    #region 调用UI的Label,Texture等的API放在这里
    // 弹出由下往上浮动的飘字
    public void AddHudText(GameObject obj, System.Object value, Color c, float stayDuration)
    {
        // obj may be null, but when it is not it must carry a HUDText.
        if (obj != null)
        {
            HUDText hudText = obj.GetComponent<HUDText>();
            hudText.Add(value, c, stayDuration);
        }
    }

    public void AddHudText(GameObject obj, System.Object value, float r, float g, float b, float a, float stayDuration)
    {
        AddHudText(obj, value, new Color(r, g, b, a), stayDuration);
    }

    // 弹出由下往上浮动的飘字
    public void AddHudText2(GameObject obj, System.Object value, Color c, float stayDuration)
    {
        // Uses the second HUDText on the object. With fewer than two, nothing is shown and no
        // error is raised. obj must not be null.
        HUDText[] hudText = obj.GetComponents<HUDText>();
        if (hudText.Length >= 2)
        {
            HUDText ht = hudText[1];
            ht.Add(value, c, stayDuration);
        }
    }

    /// <summary>
    /// Same as the RGBA overload of AddHudText; both build the colour from four 0-1 floats.
    /// </summary>
    public void AddHudTextRGBA(GameObject obj, System.Object value, float r, float g, float b, float a, float stayDuration)
    {
        AddHudText(obj, value, new Color(r, g, b, a), stayDuration);
    }


    public void SetLabelTextColor(GameObject obj, Color color)
    {
        if (obj != null)
        {
            UILabel label = obj.GetComponent<UILabel>();
            label.color = color;
        }
    }

    /// <summary>
    /// Wraps strText to the label's current height. A null obj is ignored, but a non-null one must
    /// carry a UILabel.
    /// </summary>
    public void SetLabelTextWrap(GameObject obj, string strText)
    {
        if (obj != null)
        {
            UILabel label = obj.GetComponent<UILabel>();
            string strWrap = string.Empty;
            // UILabel.Wrap returns false when the text does not fit in the given height and puts
            // the part that fits into strWrap.
            bool bWrapOK = label.Wrap(strText, out strWrap, label.height);
            // Text that does not fit loses the last two characters of the fitted part and gets
            // "..." appended, e.g. fitted "abcdefgh" becomes "abcdef...". Text that fits, or a
            // fitted part of two characters or fewer, is shown in full.
            if (!bWrapOK && strWrap.Length > 2)
            {
                strWrap = string.Format("{0}...", strWrap.Substring(0, strWrap.Length - 2));
                label.text = strWrap;
            }
            else
            {
                label.text = strText;
            }
        }
    }

    /// <summary>
    /// Quality picks a row of the QualityColor table through Quality2ColorIndex: the first colour
    /// becomes the gradient top and the second the bottom. applyGradient is not changed, so the
    /// gradient shows only on labels that already have it enabled.
    /// </summary>
    public void SetQualityColor(GameObject obj, int quality)
    {
        UILabel label = obj.GetComponent<UILabel>();
        // Example: quality 35 becomes 5 after the offset in Quality2ColorIndex and maps to index
        // 2, the third row.
        int colorIndex = Quality2ColorIndex(quality);
        Color[] colors = QualityColor[colorIndex];
        label.gradientTop = colors[0];
        label.gradientBottom = colors[1];
    }

    /// <summary>
    /// Same colour lookup as SetQualityColor, plus the text. A null obj logs a warning instead of
    /// throwing.
    /// </summary>
    public void SetLabelTextWithQuality(GameObject obj, string strText, int quality)
    {
        if (obj == null)
        {
            Debug.LogWarning("SetLabelTextWithQuality: obj is null");
            return;
        }

        UILabel label = obj.GetComponent<UILabel>();
        label.text = strText;
        int colorIndex = Quality2ColorIndex(quality);
        Color[] colors = QualityColor[colorIndex];
        label.gradientTop = colors[0];
        label.gradientBottom = colors[1];
    }

    public void SetLabelText(GameObject obj, string strText)
    {
        if (obj != null)
        {
            UILabel label = obj.GetComponent<UILabel>();
            label.text = strText;
        }
    }

    public void SetLabelText(GameObject obj, string strText, Color color)
    {
        UILabel label = obj.GetComponent<UILabel>();
        label.text = strText;
        label.color = color;
    }

    public void SetLabelColor(GameObject obj, Color color)
    {
        UILabel label = obj.GetComponent<UILabel>();
        label.color = color;
    }

    public void SetLabelEffectColor(GameObject obj, Color color)
    {
        UILabel label = obj.GetComponent<UILabel>();
        label.effectColor = color;
    }


    /// <summary>
    /// Unlike SetQualityColor, this also switches applyGradient on, so the colours show even if the
    /// label had the gradient off.
    /// </summary>
    public void SetLabelGradientColor(GameObject obj, string text, Color colorTop, Color colorBottom)
    {
        UILabel label = obj.GetComponent<UILabel>();
        label.text = text;
        label.gradientTop = colorTop;
        label.gradientBottom = colorBottom;
        label.applyGradient = true;
    }

    /// <summary>
    /// Assignment replaces any earlier deselect callback. func must be a LuaFunction, and it is
    /// called with the input's GameObject.
    /// </summary>
    public void SetInputBoxDeselectEvent(GameObject obj, System.Object func)
    {
        UIInput inputbox = obj.GetComponent<UIInput>();
        inputbox.onDeselectEventCallback = delegate()
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(obj);
        };
    }

    public string GetLabelText(GameObject obj)
    {
        UILabel label = obj.GetComponent<UILabel>();
        return label.text;
    }

    /// <summary>
    /// 设置 Validation 验证，
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="typeIndex">
    /// 0表示 无
    /// 1表示 账号 1
    /// 2表示 仅数字
    /// 3表示 首字母小写英文+数字 4
    /// 4表示 数字+英文 3
    /// 5表示 文件名验证
    /// </param>
    public void SetInputboxValidation(GameObject obj, int typeIndex)
    {
        // The integer is cast directly to UIInput.Validation, so its meaning follows that enum's
        // declaration order. An out-of-range value is not rejected by the cast.
        UIInput inputbox = obj.GetComponent<UIInput>();
        inputbox.validation = (UIInput.Validation)typeIndex;
    }

    /// <summary>
    /// 设置当前输入框的内容
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="strText"></param>
    public void SetInputboxText(GameObject obj, string strText)
    {
        UIInput inputbox = obj.GetComponent<UIInput>();
        inputbox.value = strText;
    }

    /// <summary>
    /// 获取当前输入框的内容
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public string GetInputboxText(GameObject obj)
    {
        UIInput inputbox = obj.GetComponent<UIInput>();
        return inputbox.value;
    }

    /// <summary>
    /// Only the sprite name changes, so the name must exist in the sprite's current atlas;
    /// ReplaceSpriteName switches the atlas too.
    /// </summary>
    public void SetSprite(GameObject obj, string name)
    {
        UISprite sprite = obj.GetComponent<UISprite>();
        sprite.spriteName = name;
    }

    public void SetSpriteColor(GameObject obj, Color color)
    {
        UISprite sprite = obj.GetComponent<UISprite>();
        sprite.color = color;
    }

    /// <summary>
    /// 设置UISprite小图片的颜色(二次封装interserver—lua使用，native—lua)
    /// </summary>
    /// <param name="go">传入的需要设置的UI预制</param>
    /// <param name="r">red值，范围是0—1</param>
    /// <param name="g">green值，范围是0—1</param>
    /// <param name="b">blue值，范围是0—1</param>
    /// <param name="a">alpha值，范围是0—1</param>
    public void SetSpriteColorWithRGBA(GameObject go, float r, float g, float b, float a)
    {
        UISprite sprite = go.GetComponent<UISprite>();
        sprite.color = new Color(r, g, b, a);
    }

    /// <summary>
    /// 更换sprite的atlas和sprite
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="strAtlas"></param>
    /// <param name="strIconName"></param>
    public void ReplaceSpriteName(GameObject obj, string strAtlas, string strIconName)
    {
        // Returns early when obj has no UISprite. The atlas asset must load as a GameObject,
        // because goAtlas is used without a null check.
        UISprite tempSprite = obj.GetComponent<UISprite>();
        if (null == tempSprite)
        {
            return;
        }

        GameObject goAtlas = BRAVANIA.ResMgr.Instance.Load(ResType.ResType_Atlas, strAtlas) as GameObject;
        UIAtlas tempAtlas = goAtlas.GetComponent<UIAtlas>();

        // The sprite is changed only if the loaded object carries a UIAtlas, and then atlas and
        // sprite name are set together.
        if (null != tempAtlas)
        {
            tempSprite.atlas = tempAtlas;
            tempSprite.spriteName = strIconName;
        }
    }

    /// <summary>
    /// Returns false instead of throwing when obj has no UITexture.
    /// </summary>
    public bool SetRenderTexture(GameObject obj, RenderTexture tex)
    {
        UITexture uiTexture = obj.GetComponent<UITexture>();
        if (uiTexture != null)
        {
            uiTexture.mainTexture = tex;
            return true;
        }
        return false;
    }

    public bool SetTexture2D(GameObject obj, Texture2D tex)
    {
        UITexture uiTexture = obj.GetComponent<UITexture>();
        if (uiTexture != null)
        {
            uiTexture.mainTexture = tex;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies to later SetTexture calls only; requests already made are not affected.
    /// </summary>
    public void EnableTextureAsync(bool enable)
    {
        enableTextureAsync = enable;
    }

    /// <summary>
    /// 同步加载贴图
    /// </summary>
    public bool SetTexture(GameObject obj, string texName)
    {
        // In async mode the method returns true before loading starts, so true only means the
        // request was accepted.
        if (enableTextureAsync)
        {
            SetTextureAsync(obj, texName);
            return true;
        }

        UITexture uiTexture = obj.GetComponent<UITexture>();
        Texture tex = BRAVANIA.ResMgr.Instance.LoadTexture(texName);
        // When the load returns null, the UITexture keeps its previous texture and false is
        // returned. obj must carry a UITexture in this sync path.
        if (tex != null)
        {
            uiTexture.mainTexture = tex;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 异步加载贴图
    /// </summary>
    public void SetTextureAsync(GameObject obj, string texName)
    {
        // The completion callback may run frames later. The Unity null check on obj also catches
        // an object destroyed during the load.
        BRAVANIA.ResMgr.Instance.LoadTextureAsync(texName, delegate(Object tex) {
            // 可能在加载过程中旧物体被销毁掉
            if (obj == null || tex == null)
            {
                return;
            }

            UITexture uiTexture = obj.GetComponent<UITexture>();
            uiTexture.mainTexture = tex as Texture;
        });
    }

    public void SetTextureColor(GameObject obj, Color color)
    {
        UITexture texture = obj.GetComponent<UITexture>();
        texture.color = color;
    }

    public void SetSliderValue(GameObject obj, float value)
    {
        UISlider slider = obj.GetComponent<UISlider>();
        slider.value = value;
    }

    public float GetSliderValue(GameObject obj)
    {
        UISlider slider = obj.GetComponent<UISlider>();
        return slider.value;
    }

    public void SetFillAmount(GameObject obj, float value)
    {
        UISprite slider = obj.GetComponent<UISprite>();
        slider.fillAmount = value;
    }

    /// <summary>
    /// Both branches use the three-argument Color constructor, whose alpha is 1, so any alpha set
    /// on the texture's colour is reset. White leaves the texture untinted.
    /// </summary>
    public void SetTextureGrey(GameObject obj, bool bFlag)
    {
        if (bFlag)
        {
            UITexture label = obj.GetComponent<UITexture>();
            label.color = new Color(0.0f, 1.0f, 1.0f);
        }
        else
        {
            UITexture label = obj.GetComponent<UITexture>();
            label.color = new Color(1.0f, 1.0f, 1.0f);
        }
    }

    public void FlipTextureHorizontal(GameObject obj) {
        UITexture texture = obj.GetComponent<UITexture>();
        texture.flip = UIBasicSprite.Flip.Horizontally;
    }
    /// <summary>
    /// path may be a slash path below root, because FindChild uses Transform.Find. A missing child
    /// throws at SetActive.
    /// </summary>
    public void ActiveChild(GameObject root, string path, bool state)
    {
        GameObject child = FindChild(root, path);
        child.SetActive(state);
    }

    // 激活子节点
    public void ActiveChildren(GameObject go, bool state)
    {
        // Only direct children are switched; grandchildren keep their own active flags.
        Transform tf = go.transform;
        for (int i = 0; i < tf.childCount; ++i)
        {
            tf.GetChild(i).gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// 设置uiSprite是否为灰色
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="bFlag"></param>
    public void SetSpriteGrey(GameObject obj, bool bFlag)
    {
        // Same two tints as SetTextureGrey, applied to a UISprite; alpha is reset to 1 here too.
        if (bFlag)
        {
            UISprite label = obj.GetComponent<UISprite>();
            label.color = new Color(0.0f, 1.0f, 1.0f);
        }
        else
        {
            UISprite label = obj.GetComponent<UISprite>();
            label.color = new Color(1.0f, 1.0f, 1.0f);
        }
    }

    public void SetSpriteAlpha(GameObject obj, float value)
    {
        UISprite sp = obj.GetComponent<UISprite>();
        sp.alpha = value;
    }

    public void SetTextureAlpha(GameObject obj, float value)
    {
        UITexture tex = obj.GetComponent<UITexture>();
        tex.alpha = value;
    }

    /// <summary>
    /// 设置生成的图片的透明度
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public void SetPanelAlpha(GameObject obj, float value)
    {
        UIPanel panel = obj.GetComponent<UIPanel>();
        panel.alpha = value;
    }

    /// <summary>
    /// Shifts every panel depth by offset, keeping their relative order. For example, depths 1 and
    /// 3 with offset 10 become 11 and 13.
    /// </summary>
    public void ModifyPanelDepth(GameObject obj, int offset)
    {
        // GetComponentsInChildren includes obj itself but skips panels on inactive children.
        UIPanel[] panel = obj.GetComponentsInChildren<UIPanel>();
        for(int i=0;i<panel.Length; i++)
        {
            panel[i].depth = panel[i].depth + offset;
        }
    }

    public void SetPanelDepth(GameObject obj, int value)
    {
        UIPanel panel = obj.GetComponent<UIPanel>();
        panel.depth = value;
    }

    public int GetPanelDepth(GameObject obj)
    {
        UIPanel panel = obj.GetComponent<UIPanel>();
        return panel.depth;
    }

    public void SetWidgetColor(GameObject obj, Color c)
    {
        UIWidget widgt = obj.GetComponent<UIWidget>();
        widgt.color = c;
    }

    public void SetHeroDragDropCloneEnable(GameObject obj, bool enable)
    {
        HeroDragDrop hdd = obj.GetComponent<HeroDragDrop>();
        hdd.cloneOnDrag = enable;
    }

    /// <summary>
    /// The tween is enabled before PlayForward so that a component that was turned off in the scene
    /// also runs.
    /// </summary>
    public void TweenAlphaPlayForward(GameObject obj)
    {
        TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
        tweenAlpha.enabled = true;
        tweenAlpha.PlayForward();
    }

    public void TweenPositionPlayForward(GameObject obj)
    {
        TweenPosition tweenPosition = obj.GetComponent<TweenPosition>();
        tweenPosition.enabled = true;
        tweenPosition.PlayForward();
    }

    public void TweenPositionPlayReverse(GameObject obj)
    {
        TweenPosition tweenPosition = obj.GetComponent<TweenPosition>();
        tweenPosition.enabled = true;
        tweenPosition.PlayReverse();
    }

    public float GetProgressValue(GameObject obj)
    {
        UIProgressBar pb = obj.GetComponent<UIProgressBar>();
        return pb.value;
    }

    public void SetProgressValue(GameObject obj, float value)
    {
        UIProgressBar pb = obj.GetComponent<UIProgressBar>();
        pb.value = value;
    }

    /// <summary>
    /// A null thumb detaches any thumb. ForceUpdate redraws the bar now instead of waiting for its
    /// next update.
    /// </summary>
    public void SetProgressThumb(GameObject progress, GameObject thumb)
    {
        UIProgressBar pb = progress.GetComponent<UIProgressBar>();

        pb.thumb = thumb != null ? thumb.transform : null;
        pb.ForceUpdate();
    }
   

    // 根据起始状态设置结束状态
    public void SetProgressValueByTween(GameObject progressBar, float value, float duration = 0.3f, int numLoop = 0)
    {
        // The progress bar gets a TweenProgressBar if it has none, and the same component is
        // reused on later calls.
        TweenProgressBar tween = progressBar.GetComponent<TweenProgressBar>();
        if (tween == null)
        {
            tween = progressBar.AddComponent<TweenProgressBar>();
        }

        // The tween starts from the bar's current value. For example, a bar at 0.3 with value 0.8
        // animates 0.3 to 0.8 over the default 0.3 s.
        tween.SetStartToCurrentValue();
        tween.to = value;
        tween.duration = duration;
        tween.numLoop = numLoop;
        tween.enabled = true;

        // The style is forced to Once on every call, even if the component was set to loop before.
        tween.style = UITweener.Style.Once;
        // Resetting first makes the tween restart from its new start even when an earlier run has
        // already finished.
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    public void SetTweenProgressBarLabel(GameObject progress, GameObject label)
    {
        TweenProgressBar tween = progress.GetComponent<TweenProgressBar>();
        if (tween == null)
        {
            tween = progress.AddComponent<TweenProgressBar>();
            tween.enabled = false;              // 暂时自动播放
        }

        // label must not be null and must carry a UILabel; the tween keeps the label reference.
        tween.label = label.GetComponent<UILabel>();
    }

    /// <summary>
    /// A new TweenAlpha is added on every call, so repeated calls stack several blinking tweens on
    /// the same object.
    /// </summary>
    public void AddTweenAlpha(GameObject go, int numBlinkPerSecond)
    {
        TweenAlpha tween = go.AddComponent<TweenAlpha>();
        tween.from = 0.0f;
        tween.to = 1.0f;
        // One direction of the ping-pong lasts 1 / numBlinkPerSecond seconds. For example, 2 gives
        // 0.5 s to fade in and 0.5 s to fade out. A value of 0 gives an infinite float duration
        // instead of an exception.
        tween.duration = 1.0f / numBlinkPerSecond;
        tween.style = UITweener.Style.PingPong;
        tween.enabled = true;
    }

    /// <summary>
    /// Only the first TweenAlpha is removed. A missing tween is a no-op.
    /// </summary>
    public void RemoveTweenAlpha(GameObject go, float alpha = 1)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween == null)
        {
            return;
        }

        // The alpha is written through the tween before it is destroyed, so the object is left at
        // the requested alpha and not at wherever the blink stopped.
        tween.value = alpha;
        Object.Destroy(tween);
    }

    /// <summary>
    /// 获取child的索引值（同一父节点）
    /// </summary>
    public int GetChildIndex(Transform child)
    {
        // Scans the parent's children in order, so the result equals the sibling index. child must
        // have a parent, or this line throws.
        Transform parentTransform = child.transform.parent.transform;
        for (int i = 0; i < parentTransform.childCount; i++)
        {
            if (parentTransform.GetChild(i) == child)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 居中并无缝连接的脚本
    /// </summary>
    /// <param name="child">当前显示的物体</param>
    /// <param name="numColumnPerRow">多少列</param>
    /// <param name="numRowPerPage">一页有多少行</param>
    /// <param name="d">回调函数</param>
    public void CenterChildWithoutGap(GameObject child, int numColumnPerRow, int numRowPerPage, BRAVANIA.UI.VoidDelegate d)
    {
        // With 2 columns, 4 rows per page and 10 children there are 5 rows. Children 1, 4, 6 and 9
        // all end up centring child 5: rows near the top or bottom are pulled to the nearest row
        // that fills a page, and a first-column index moves one step right.
        int index = GetChildIndex(child.transform);
        if (index < 0)
        {
            return;
        }

        Transform parentTransform = child.transform.parent;
        // Ceiling division, e.g. 10 children in 3 columns gives 3 + 1 = 4 rows.
        int numRowTotal = parentTransform.childCount / numColumnPerRow + (parentTransform.childCount % numColumnPerRow > 0 ? 1 : 0);
        // When every row fits on one page there is nothing to centre, so the callback gets the
        // original child at once.
        if (numRowTotal <= numRowPerPage)
        {
            if (d != null)
            {
                d(child);
            }
            return;
        }

        // 拖拽到第一页
        int halfRow = numRowPerPage / 2;
        // curRow comes from the original index and is not recomputed after the first adjustment,
        // so both row checks look at the row that was asked for.
        int curRow = index / numColumnPerRow;
        // A row above the half-page mark is moved to the first row that can sit in the page
        // centre, e.g. halfRow 2 with 2 columns gives index 4.
        if (curRow < halfRow)
        {
            index = halfRow * numColumnPerRow;
        }

        // 拖拽到最后一页,修改了res
        int halfRowAdd = numRowPerPage / 2;
        int lastRow = numRowTotal - 1;
        // Rows in the last half page are moved to the last row that can be centred. With 5 rows
        // and 4 per page that is row 2, index 4 for 2 columns.
        if (curRow > lastRow - halfRowAdd)
        {
            index = (lastRow - halfRowAdd) * numColumnPerRow;
        }

        // 拖拽回到中间时，修改到最后的\。
        if (index % numColumnPerRow == 0 && numColumnPerRow > 1)
        {
            // A first-column index moves one step right to the row's second child; single-column
            // lists are left alone.
            ++index;
        }

        // The clamp keeps the adjusted index inside the child list when the last row is only
        // partly filled.
        index = System.Math.Min(index, parentTransform.childCount - 1);
        
        CenterChild(parentTransform.GetChild(index).gameObject, d);
    }

    /// <summary>
    /// 使widget居中的脚本
    /// </summary>
    /// <param name="child">需要居第一中的物体。，我的里，直接使用具体的物体</param>
    /// <param name="d">回调函数</param>
   public void CenterChild(GameObject child, VoidDelegate d)
    {
        // A fresh UICenterOnChild goes on the child itself for each call. The onFinished handler
        // removes it, so every centring runs once.
        UICenterOnChild centerComponent = child.AddComponent<UICenterOnChild>();
        // With recentring off, the component does not snap again on later drags.
        centerComponent.enableRecenter = false;
        // The handler passes the child's GameObject to d and then destroys the helper component,
        // so the component never outlives its own finish event.
        centerComponent.onFinished += delegate()
        {
            if (d != null)
            {
                d(centerComponent.gameObject);
            }
            Destroy(centerComponent);
        };
    }

    /// <summary>
    /// Same one-shot pattern as CenterChild, but with caller-set spring strength and page
    /// threshold. luaFunc is called with no arguments.
    /// </summary>
    public void CenterChildWithArgs(GameObject child, float springStrength, float nextPageThreshold, System.Object luaFunc)
    {
        UICenterOnChild centerComponent = child.AddComponent<UICenterOnChild>();
        centerComponent.springStrength = springStrength;
        centerComponent.nextPageThreshold = nextPageThreshold;
        centerComponent.enableRecenter = false;

        centerComponent.onFinished += delegate()
        {
            if (luaFunc != null)
            {
                LuaFunction lf = (LuaFunction)luaFunc;
                lf.Call();
            }
            Destroy(centerComponent);
        };
    }

    /// <summary>
    /// 播放SpriteAnimation
    /// </summary>
    /// <param name="obj"></param>
    public void StartSpriteAnimation(GameObject obj)
    {
        // A missing UISpriteAnimation is ignored.
        UISpriteAnimation spriteAni = obj.GetComponent<UISpriteAnimation>();
        if (null == spriteAni)
        {
            return;
        }

        spriteAni.Play();
    }

    public void SetWidgetAlpha(GameObject obj, float alpha)
    {
        UIWidget uiW = obj.GetComponent<UIWidget>();
        uiW.alpha = alpha;
    }

    /// <summary>
    /// localSize gives the widget's width as a float, the same number that the int width setter
    /// below writes.
    /// </summary>
    public float GetWidgetWidth(GameObject obj)
    {
        UIWidget uiW = obj.GetComponent<UIWidget>();
        return uiW.localSize.x;
    }

    public void SetWidgetWidth(GameObject obj, int width)
    {
        UIWidget uiW = obj.GetComponent<UIWidget>();
        uiW.width = width;
    }

    public float GetGridCellHeight(GameObject obj)
    {
        UIGrid uiG = obj.GetComponent<UIGrid>();
        return uiG.cellHeight;
    }

    public float GetGridCellWidth(GameObject obj)
    {
        UIGrid uiG = obj.GetComponent<UIGrid>();
        return uiG.cellWidth;
    }

    public float GetWidgetHeight(GameObject obj)
    {
        UIWidget uiW = obj.GetComponent<UIWidget>();
        return uiW.localSize.y;
    }

    /// <summary>
    /// 设置该对象和所有子对象的层级
    /// </summary>
    /// <param name="obj"></param>
    public void SetParentAndAllChildrenToLayerID(GameObject obj, int layer)
    {
        // The layer goes to obj and to every descendant, inactive ones included, because the
        // recursion walks Transform children.
        obj.layer = layer;

        SetAllChildrenToLayer(obj.transform, layer);
    }
    
    public void SetParentAndAllChildrenToLayerName(GameObject obj, string layerName)
    {
        // An unknown layer name makes NameToLayer return -1, which is passed on unchanged.
        int layer = LayerMask.NameToLayer(layerName);
        SetParentAndAllChildrenToLayerID(obj, layer);
    }

    /// <summary>
    /// 设置parent节点和所有子节点的层级
    /// </summary>
    public void SetParentAndAllChildrenToLayer(Transform parent, string layerName)
    {
        SetParentAndAllChildrenToLayer(parent, LayerMask.NameToLayer(layerName));
    }

    /// <summary>
    /// 设置parent节点和所有子节点的层级
    /// </summary>
    public void SetParentAndAllChildrenToLayer(Transform parent, int layer)
    {
        parent.gameObject.layer = layer;
        SetAllChildrenToLayer(parent, layer);
    }

    /// <summary>
    /// 递归设置子节点的层级
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="layer"></param>
    public void SetAllChildrenToLayer(Transform parent, int layer)
    {
        // Depth-first recursion, so it handles any nesting depth; very deep hierarchies mean deep
        // recursion.
        for (int i = 0; i < parent.childCount; ++i)
        {
            GameObject childGo = parent.GetChild(i).gameObject;

            childGo.layer = layer;
            SetAllChildrenToLayer(childGo.transform, layer);
        }
    }

    /// <summary>
    /// Checks first, so repeated calls never add a second RendererOrderModify.
    /// </summary>
    public void AddRendererOrderComponent(GameObject obj)
    {
        RendererOrderModify rom = obj.GetComponent<RendererOrderModify>();
        if (rom == null)
        {
            obj.AddComponent<RendererOrderModify>();
        }
    }

    public void SetAllChildrenVisible(GameObject parent, bool bVisible)
    {
        SetAllChildrenVisible(parent.transform, bVisible);
    }

    /// <summary>
    /// 改变所有子节点的可视状态
    /// </summary>
    public void SetAllChildrenVisible(Transform parent, bool bVisible)
    {
        // Only direct children are switched; the parent's own active state is not changed.
        for (int i = 0; i < parent.childCount; ++i)
        {
            GameObject childGo = parent.GetChild(i).gameObject;
            childGo.SetActive(bVisible);
        }
    }

    /// <summary>
    /// index must not be negative, because GetChild rejects it. An index at or past the child count
    /// does nothing.
    /// </summary>
    public void SetChildrenVisibleFromIndex(GameObject parent, bool bVisible, int index)
    {
        Transform parentTransform = parent.transform;
        for (int i = index; i < parentTransform.childCount; ++i)
        {
            GameObject childGo = parentTransform.GetChild(i).gameObject;
            childGo.SetActive(bVisible);
        }
    }

    /// <summary>
    /// 将物体连接到父级节点
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="prefab">镜像物体</param>
    /// <returns></returns>
    public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // No copy is made: the passed object itself is moved under parent. If either argument is
        // null, the object is returned untouched.
        GameObject go = prefab;

        // 设置父节点，保持原状位置在父节点的位置  
        if (go != null && parent != null)
        {
            // Setting transform.parent keeps the world transform, which would change the local
            // values. The three local values are captured here and restored afterwards, so the
            // object keeps its local layout under the new parent.
            Transform t = go.transform;

            // j记y原状B以便改变父节cr l持原状B不
            Vector3 pos = t.localPosition;
            Quaternion rotation = t.localRotation;
            Vector3 scale = t.localScale;

            // 修改父节帱ｄ@示更改
            t.parent = parent.transform;

            // 设置新的原状B
            t.localPosition = pos;
            t.localRotation = rotation;
            t.localScale = scale;
        }

        // The same object that was passed in is returned, so calls can be chained with a load
        // result.
        return go;
    }

    /// <summary>
    /// 删除所有相关孩子
    /// </summary>
    public void DestroyAllChildren(GameObject go)
    {
        // Object.Destroy waits until the end of the frame. childCount therefore stays the same
        // during the loop, and every index visits a live child; the children remain visible until
        // then.
        if (go == null)
        {
            return;
        }

        // A null object is ignored.
        Transform tfSelf = go.transform;
        for (int i = 0; i < tfSelf.childCount; ++i)
        {
            GameObject target = tfSelf.GetChild(i).gameObject;
            Object.Destroy(target);
        }
    }

    public void DestroyAllChildrenImmediate(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        Transform tfSelf = go.transform;
        // DestroyImmediate removes the child at once and the next one shifts to index 0, so the
        // loop keeps taking index 0 until none remain.
        while (tfSelf.childCount > 0)
        {
            Object.DestroyImmediate(tfSelf.GetChild(0).gameObject);
        }
    }
    public void SetChildrenActive(GameObject go, bool active)
    {
        if (go == null)
        {
            return;
        }

        Transform tfSelf = go.transform;
        for (int i = 0; i < tfSelf.childCount; ++i)
        {
            GameObject target = tfSelf.GetChild(i).gameObject;
            target.SetActive(active);
        }
    }

    /// <summary>
    /// 强制设置为未选中状态（一般用于toggle进行强制唯一选中）
    /// </summary>
    public void ForSetToggleUnselected(GameObject go)
    {
        // A toggle in a group cannot normally be switched off. optionCanBeNone is raised just for
        // the write and then set to false, whatever it was before the call.
        UIToggle tog = go.GetComponent<UIToggle>();
        tog.optionCanBeNone = true;
        tog.value = false;
        tog.optionCanBeNone = false;
    }

    public void SetToggleSelected(GameObject go, bool bSelected)
    {
        go.GetComponent<UIToggle>().value = bSelected;
    }

    public void SetToggleOptionCanBeNone(GameObject go, bool optionCanBeNone)
    {
        go.GetComponent<UIToggle>().optionCanBeNone = optionCanBeNone;
    }

    public bool IsToggleSelected(GameObject go)
    {
        UIToggle tog = go.GetComponent<UIToggle>();
        return tog.value;
    }
    #endregion

    #region UI相关的调用，通过PROXY

    public void ShowTip(string strTip, float showTimeInSecond)
    {        
        // The tip object is reused, found by its clone name as a direct child of the UI attach
        // node; it is created only when missing. Only one tip is shown at a time.
        Transform node = Client.Instance.UIAttach.transform.Find("UI_TextTip(Clone)");
        if (node == null)
        {
            GameObject tipObj = AttachtUI("UI/UI_TextTip", Client.Instance.UIAttach);
            node = tipObj.transform;
        }

        // Turning the tip off and on fires OnDisable and OnEnable on its components, so anything
        // they start on enable restarts for each new tip.
        node.gameObject.SetActive(false);
        node.gameObject.SetActive(true);

        // The tip prefab must contain an "Info/Text" child with a UILabel, because the lookup
        // result is used without a check.
        GameObject textGo = node.transform.Find("Info/Text").gameObject;
        SetLabelText(textGo, strTip);
    }

    public string GetErrorCodeString(ECliRetCode code)
    {
        return MultiLang.GetText(code.ToString());
    }

    /// <summary>
    /// Gives Lua a List&lt;string&gt; it can fill and hand to ShowManyTips.
    /// </summary>
    public List<string> NewStringList()
    {
        return new List<string>();
    }

    public void ShowManyTips(List<string> strTips, float timeDelta)
    {
        if (strTips == null)
        {
            return;
        }

        // A null list is ignored. Tips run on a coroutine, so this returns before the first tip
        // has been shown.
        StartCoroutine(_ShowManyTips(strTips, timeDelta));
    }

    IEnumerator _ShowManyTips(List<string> strTips, float timeDelta)
    {
        for (int i = 0; i < strTips.Count; ++i)
        {
            // ShowTip reuses one tip object, so each tip replaces the previous one. With 3 tips
            // and timeDelta 1 they appear at 0 s, 1 s and 2 s.
            ShowTip(strTips[i], 2.0f);
            yield return new WaitForSeconds(timeDelta);
        }
    }

    //设置UITip（子函数方便协程使用）
    public void OnTipLoadFinish(GameObject obj,string desc)
    {
        // obj must contain an "Info/Text" label. The whole object is destroyed 3 seconds after the
        // text is set.
        GameObject text = obj.transform.Find("Info/Text").gameObject;
        SetLabelText(text,desc);
        // The destroy is scheduled with a delay and is not cancelled if obj is reused.
        GameObject.Destroy(obj, 3);
    }

    /// <summary>
    /// 设置UIWidget的Depth，返回原有Depth
    /// </summary>
    /// <param name="go"></param>
    /// <param name="depth"></param>
    public int SetWidgetDepth(GameObject go, int depth)
    {
        // Returns the old depth so callers can restore it later. A missing widget returns 0, which
        // looks the same as a real old depth of 0.
        UIWidget pWidget = go.GetComponent<UIWidget>();
        if (pWidget == null)
            return 0;
        // The old value is read before the write, so the return reflects the depth before this
        // call.
        int nOldDepth = pWidget.depth;
        pWidget.depth = depth;

        return nOldDepth;
    }
    #endregion

    #region 剧情
    /// <summary>
    /// Looks the name up with GameObject.Find, so an inactive cut-scene object counts as missing.
    /// </summary>
    CutScene GetCutSceneComponent(string currentCutSceneName)
    {
        GameObject go = GameObject.Find(currentCutSceneName);
        if (go == null)
        {
            return null;
        }

        return go.GetComponent<CutScene>();
    }

    public void OnEnterScene()
    {
        // Called on scene entry so the story search starts again at the first cut scene.
        currentCutSceneIndex = 0;
    }

    /// <summary>
    /// 根据下一个剧情名返回编号
    /// </summary>
    public string GetNextStoryNameInCurrentScene()
    {
        // Walks cut scenes from the current index. For example, if "CutScene" has no more chats
        // and "CutScene1" has one, the index stops at 1 and that chat name is returned. The first
        // missing cut scene ends the search with an empty string.
        string storyName = string.Empty;
        while (true)
        {
            string currentCutSceneName = cutSceneName;
            if (currentCutSceneIndex > 0)
                currentCutSceneName += currentCutSceneIndex.ToString();

            CutScene cut = GetCutSceneComponent(currentCutSceneName);

            if (cut == null)
                break;

            // A non-empty name ends the loop without moving the index, so the next call asks the
            // same cut scene again.
            storyName = cut.GetNextChatName();

            if (!string.IsNullOrEmpty(storyName))
                break;

            // This cut scene is exhausted, so the search moves on to the next numbered one.
            currentCutSceneIndex++;
        }
        return storyName;
    }

    /// <summary>
    /// 缓存下一个剧情
    /// </summary>
    /// <returns>当前节点下是否有剧情</returns>
    public bool CacheNextStory()
    {
        // Whatever the search returns, even an empty string, is passed to the story cache.
        StoryPlayer.Instance.Cache(GetNextStoryNameInCurrentScene());

        // Returns true in every case, whether or not a story was found.
        return true;
    }
    #endregion

    /// <summary>
    /// After the parent change, world position (not local position) is set to zero and the scale is
    /// reset to one; grid repositioning later sets the final local layout.
    /// </summary>
    public void AddItemToGrid(GameObject item, GameObject grid){
        item.transform.parent = grid.transform;
        item.transform.position = Vector3.zero;
        item.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// repositionNow only marks the grid, and the layout happens on the grid's own next update;
    /// GridReposition lays out immediately instead.
    /// </summary>
    public void GridRepositionNow(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        UIGrid grid = obj.GetComponent<UIGrid>();
        if (null != grid)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Reposition runs the layout right away, so child positions can be read in the same frame.
    /// </summary>
    public void GridReposition(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        UIGrid grid = obj.GetComponent<UIGrid>();
        if (null != grid)
        {
            grid.Reposition();
        }
    }

    /// <summary>
    /// Despite its name, this lays the table out immediately through Reposition rather than setting
    /// a flag.
    /// </summary>
    public void TableRepositionNow(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        UITable table = obj.GetComponent<UITable>();
        if (null != table)
        {
            table.Reposition();
        }
    }

    public void SetActivate(GameObject obj, int i)
    {
        UIActivate act = obj.GetComponent<UIActivate>();
        act.SetActive(i);
    }

    /// <summary>
    /// 设置disableDragIfFits属性，决定ScrollView的Item小于ScrollView本身大小时是否继续允许拖动，
    /// 设置该属性才能使得ScrollView的 SetColumns 紧缩效果显示出来。
    /// </summary>
    public void DisableScrollViewCancelDragIfFits(GameObject obj, bool disable)
    {
        if (obj != null)
        {
            UIScrollView scrollView = obj.GetComponent<UIScrollView>();
            if (scrollView != null)
            {
                scrollView.disableDragIfFits = disable;
            }
        }
    }

    /// <summary>
    /// A UIDragScrollView is added only when enabling. Disabling leaves an existing component in
    /// place but turned off, and does nothing if there is none.
    /// </summary>
    public void EnableDragScrollView(GameObject obj, bool enable)
    {
        UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView>();
        if(enable)
        {
            if(dragScrollView == null)
            {
                dragScrollView = obj.AddComponent<UIDragScrollView>();
            }
            dragScrollView.enabled = true;
        }
        else if(dragScrollView != null)
        {
            dragScrollView.enabled = false;
        }
    }

    public void ResetScrollViewPosition(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        UIScrollView scrollView = obj.GetComponent<UIScrollView>();
        if (null != scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    public void UpdateScrollViewRelatedScrollbarPosition(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        UIScrollView scrollView = obj.GetComponent<UIScrollView>();
        if (null != scrollView)
        {
            scrollView.UpdateScrollbars();
        }
    }

    public void StopScrollViewDragging(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        UIScrollView scrollView = obj.GetComponent<UIScrollView>();
        if (null != scrollView)
        {
            // Sets the drag amount to (0, 0) with the scroll bars updated, which puts the view at
            // that end of its range.
            scrollView.SetDragAmount(0.0f, 0.0f, true);
        }
    }

    public void SetAllowMutiTouches(bool bAllow)
    {
        // Requires a direct child named "Camera" under the client's UI root that carries a
        // UICamera; otherwise this throws.
        GameObject temp = Client.Instance.UIRoot.transform.Find("Camera").gameObject;
        temp.GetComponent<UICamera>().allowMultiTouch = bAllow;
    }

    /// <summary>
    /// 指定物体按指定量执行滚动
    /// </summary>
    /// <param name="obj">滚动对象</param>
    /// <param name="delta">滚动量</param>
    public void Scroll(GameObject obj, float delta)
    {
        if (null == obj)
        {
            return;
        }

        UIScrollView scrollView = obj.GetComponent<UIScrollView>();
        if (null != scrollView)
        {
            scrollView.Scroll(delta);
        }
    }
    /// <summary>
    /// 将UI组件对齐到附着物体，Wiget生效，两者大小一绕不要缩放否则计算边距异常。
    /// </summary>
    /// <param name="src">发生对齐的对象，一般为主动挪位置的那个对象，需要有UIWidget组件。</param>
    /// <param name="dest">目标对象，一般为不主动挪位置的那个对象，需要有UIWidget组件。</param>
    /// <param name="edge">挪动对象和目标对象的那条边对齐，Center为重叠居中</param>
    /// <param name="relative">挪动对象和目标对象的那条边对齐后可左右错位示意多少倍自身大小。edge是居中对齐，它生效。</param>
    /// <param name="spacing">挪动对象和目标对象的那条边对齐后可隔开多少象素。</param>
    /// <returns>返回成功执行对齐</returns>
    /// 
     public bool AlignWidget(GameObject src, GameObject dest, BRAVANIA.UI.Edge edge, float relative, int spacing)
    {
        // Both objects need a UIWidget, or the method returns false before changing anything.
        // Anchors in NGUI are measured from the target's edges: relative is a fraction of its size
        // (0 is left or bottom, 1 is right or top), and absolute adds pixels.
        UIWidget uiDest = dest.GetComponent<UIWidget>();
        if (uiDest == null)
        {
            return false;
        }

        UIWidget uiSrc = src.GetComponent<UIWidget>();
        if (uiSrc == null)
        {
            return false;
        }

        // 使用原始大小避免缩放影响
        int srcSrcWidth = uiSrc.width;
        // The unscaled size is captured before SetAnchor and written back right after it, so src
        // keeps the size it had before anchoring.
        int srcSrcHeight = uiSrc.height;
        uiSrc.SetAnchor(dest);
        uiSrc.width = srcSrcWidth;
        uiSrc.height = srcSrcHeight;

        // 调整为缩放后大小
        srcSrcWidth = (int)(srcSrcWidth * uiSrc.transform.localScale.x);
        // Sizes are then multiplied by localScale and truncated to int, e.g. width 101 at scale
        // 0.5 becomes 50.
        srcSrcHeight = (int)(srcSrcHeight * uiSrc.transform.localScale.y);
        
        int destWidth = (int)(uiDest.width * uiDest.transform.localScale.x);
        int destHeight = (int)(uiDest.height * uiDest.transform.localScale.y);

        // For Left, both horizontal anchors sit at -relative on dest's left side. With width 100,
        // spacing 10 and relative 0, src spans -110 to -10, so it ends 10 px left of dest.
        if (edge == BRAVANIA.UI.Edge.Left || edge == BRAVANIA.UI.Edge.Right)
        {
            // 左右
            if (edge == BRAVANIA.UI.Edge.Left)
            {
                uiSrc.leftAnchor.relative = -relative;
                uiSrc.leftAnchor.absolute = -srcSrcWidth - spacing;
                uiSrc.rightAnchor.relative = -relative;
                uiSrc.rightAnchor.absolute = -spacing;
            }
            else
            {
                // For Right, src starts spacing pixels beyond dest's right edge; relative shifts
                // it further by that fraction of dest's width.
                uiSrc.leftAnchor.relative = 1 + relative;
                uiSrc.leftAnchor.absolute = spacing;
                uiSrc.rightAnchor.relative = 1 + relative;
                uiSrc.rightAnchor.absolute = srcSrcWidth + spacing;
            }

            // 代o/2使上下居中
            int y = (destHeight - srcSrcHeight) / 2;
            // Vertical centring: with dest height 200 and src height 80, y = 60, so src spans 60
            // to 140 from dest's bottom.
            uiSrc.bottomAnchor.relative = 0;
            uiSrc.bottomAnchor.absolute = y;
            uiSrc.topAnchor.relative = 0;
            uiSrc.topAnchor.absolute = srcSrcHeight + y;
        }
        else if (edge == BRAVANIA.UI.Edge.Bottom || edge == BRAVANIA.UI.Edge.Top)
        {
            // 上下
            if (edge == BRAVANIA.UI.Edge.Bottom)
            {
                // For Bottom, src's top sits spacing pixels below dest's bottom edge, and its
                // bottom is one src height lower.
                uiSrc.topAnchor.relative = -relative;
                uiSrc.topAnchor.absolute = -spacing;
                uiSrc.bottomAnchor.relative = -relative;
                uiSrc.bottomAnchor.absolute = -srcSrcHeight - spacing;
            }
            else
            {
                // For Top, src's bottom sits spacing pixels above dest's top edge.
                uiSrc.bottomAnchor.relative = 1 + relative;
                uiSrc.bottomAnchor.absolute = spacing;
                uiSrc.topAnchor.relative = 1 + relative;
                uiSrc.topAnchor.absolute = srcSrcHeight + spacing;
            }

            // 这咽戏达ｊ诱
            int x = (destWidth - srcSrcWidth) / 2;
            // Horizontal centring uses the same formula as the vertical case, e.g. widths 300 and
            // 100 give x = 100.
            uiSrc.leftAnchor.relative = 0;
            uiSrc.leftAnchor.absolute = x;
            uiSrc.rightAnchor.relative = 0;
            uiSrc.rightAnchor.absolute = srcSrcWidth + x;
        }
        else if (edge == BRAVANIA.UI.Edge.Center)
        {
            // 水平居中
            int x = (destWidth - srcSrcWidth) / 2;
            // For Center, relative and spacing are not used; src is centred on both axes.
            uiSrc.leftAnchor.relative = 0;
            uiSrc.leftAnchor.absolute = x;
            uiSrc.rightAnchor.relative = 0;
            uiSrc.rightAnchor.absolute = srcSrcWidth + x;

            // 垂直居中
            int y = (destHeight - srcSrcHeight) / 2;
            uiSrc.bottomAnchor.relative = 0;
            uiSrc.bottomAnchor.absolute = y;
            uiSrc.topAnchor.relative = 0;
            uiSrc.topAnchor.absolute = srcSrcHeight + y;
        }
        // Any other edge value leaves the anchors as SetAnchor set them and still returns true.
        return true;
    }

    /// <summary>
    /// A missing UIPanel is ignored.
    /// </summary>
    public void SetPanelClipOffset(GameObject go, float x, float y)
    {
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = new Vector2(x, y);
        }
    }

    /// <summary>
    /// 缓存Lua函数
    /// </summary>
    public void BeginCacheLuaFunction()
    {
        // Raising the cancel flag and stopping the last started batch here stops any earlier
        // batch still running in _CallLuaFunctionsFramely, because every batch shares this list.
        cachedLuaFuncsCancelFlag = true;
        // Only the handle of the last batch is kept, so this stop reaches that batch; older ones
        // end through the flag.
        if (cachedLuaFuncsCoroutine != null)
        {
            StopCoroutine(cachedLuaFuncsCoroutine);
            cachedLuaFuncsCoroutine = null;
        }
        // Clearing also empties the list that any still-suspended batch reads, because all batches
        // share it.
        cachedLuaFuncs.Clear();
    }

    /// <summary>
    /// 缓存Lua函数
    /// </summary>
    public void CacheLuaFunction(System.Object luaFunc)
    {
        // Values that are not LuaFunction instances, null included, are dropped without notice.
        if (luaFunc is LuaFunction)
            cachedLuaFuncs.Add(luaFunc);
    }
    /// <summary>
    /// 调用Lua函数
    /// </summary>
    /// <param name="interval">两个函数调用之间间隔帧数</param>
    public void EndCacheLuaFunction(int interval)
    {
        // Lowering the flag here means a ClearCacheLuaFunction issued before this point does not
        // cancel the new batch.
        cachedLuaFuncsCancelFlag = false;
        // The field list itself is passed, not a copy. Functions cached while the batch runs are
        // picked up if they land beyond the current index, and the coroutine clears the list when
        // it completes.
        cachedLuaFuncsCoroutine = StartCoroutine(_CallLuaFunctionsFramely(cachedLuaFuncs, interval));
    }


    /// <summary>
    /// 清除所有缓存
    /// </summary>
    public void ClearCacheLuaFunction()
    {
        // The running coroutine is not stopped here; it exits at its next flag check, at most one
        // frame later.
        cachedLuaFuncsCancelFlag = true;
        cachedLuaFuncs.Clear();
    }

    /// <summary>
    /// luaFunc must be a LuaFunction whenever nNumberOfTimes is above 0, because each call casts
    /// and invokes it without a check.
    /// </summary>
    public void CallLuaFunctionTimely(System.Object luaFunc, float fWaitSecond, int nNumberOfTimes, 
        System.Object luaFuncWhenEnd = null)
    {
        StartCoroutine(_CallLuaFunctionTimely(luaFunc, fWaitSecond, nNumberOfTimes, luaFuncWhenEnd));
    }

    IEnumerator _CallLuaFunctionTimely(System.Object luaFunc, float fWaitSecond, int nNumberOfTimes, 
        System.Object luaFuncWhenEnd)
    {
        if (luaFunc != null)
        {
            // A non-null function waits one frame before its first call. A null one skips this
            // wait.
            yield return null;
        }

        for (int i = 0; i < nNumberOfTimes; ++i)
        {
            LuaFunction lf = (LuaFunction)luaFunc;
            lf.Call();
            // The wait also follows the last call. With 3 calls and 1 s, the calls come at about
            // +1 frame, 1 s and 2 s, and luaFuncWhenEnd at about 3 s.
            yield return new WaitForSeconds(fWaitSecond);
        }

        if (luaFuncWhenEnd != null)
        {
            LuaFunction lf = (LuaFunction)luaFuncWhenEnd;
            lf.Call();
        }
    }

    /// <summary>
    /// Shares the cache cancel flag, so a Begin or Clear of the cached batch also ends this run.
    /// The passed list is cleared when the run completes.
    /// </summary>
    public void CallLuaFunctionsFramely(List<object> luaFuncs, int interval)
    {
        StartCoroutine(_CallLuaFunctionsFramely(luaFuncs, interval));
    }

    /// <summary>
    /// Each function takes one frame plus interval extra frames. For example, interval 2 puts calls
    /// 3 frames apart. Null entries are skipped but still take their frames.
    /// </summary>
    IEnumerator _CallLuaFunctionsFramely(List<object> luaFuncs, int interval)
    {
        for (int i = 0; i < luaFuncs.Count; ++i)
        {
            if (cachedLuaFuncsCancelFlag)
                yield break;

            object luaFunc = luaFuncs[i];
            if (luaFunc != null)
            {
                LuaFunction lf = (LuaFunction)luaFunc;
                lf.Call();
            }

            // The frame yield comes before the second flag check, so a cancel raised by the
            // function just called takes effect before the next one.
            yield return null;

            if (cachedLuaFuncsCancelFlag)
                yield break;

            for (int j = 0; j < interval; ++j)
            {
                yield return null;
            }
        }

        // The list is emptied only when every entry has run; a cancelled run leaves it to whoever
        // raised the flag.
        luaFuncs.Clear();        
    }

    public void CallLuaFuncNextFrame(System.Object luaFunc)
    {
        StartCoroutine(_CallLuaFuncAfterFrames(luaFunc, 1));
    }

    public void CallLuaFuncAfterFrames(System.Object luaFunc, int afterNumFrame)
    {
        StartCoroutine(_CallLuaFuncAfterFrames(luaFunc, afterNumFrame));
    }

    /// <summary>
    /// With afterNumFrame 0 the function runs during StartCoroutine, before this method returns. A
    /// null luaFunc is ignored.
    /// </summary>
    IEnumerator _CallLuaFuncAfterFrames(System.Object luaFunc, int afterNumFrame)
    {
        for (int i = 0; i < afterNumFrame; ++i)
        {
            yield return null;
        }

        if (luaFunc != null)
        {
            LuaFunction lf = (LuaFunction)luaFunc;
            lf.Call();
        }
    }

    public void CallFunctionAfterFrames(BRAVANIA.UI.VoidDelegate func, int afterNumFrame)
    {
        StartCoroutine(_CallFunctionAfterFrames(func, afterNumFrame));
    }

    IEnumerator _CallFunctionAfterFrames(BRAVANIA.UI.VoidDelegate func, int afterNumFrame)
    {
        for (int i = 0; i < afterNumFrame; ++i)
        {
            yield return null;
        }

        if (func != null)
        {
            // The delegate is invoked with a null GameObject argument.
            func(null);
        }
    }

    /// <summary>
    /// Maps a caller-chosen key to its repeating coroutine. A key stays taken until
    /// CancelInvokeLuaFunc removes it.
    /// </summary>
    private Dictionary<string, Coroutine> invokeLuaFuncCoroutines = new Dictionary<string, Coroutine>();
    public void InvokeLuaFuncRepeating(System.Object self, System.Object luaFunc, string key, float time, float repeatRate)
    {
        // A key that is already running makes the call a no-op; it does not restart the timer with
        // new arguments.
        if (invokeLuaFuncCoroutines.ContainsKey(key))
            return;

        Coroutine co = StartCoroutine(_InvokeLuaFunc(self, luaFunc, time, repeatRate));
        invokeLuaFuncCoroutines.Add(key, co);
    }
    /// <summary>
    /// Example: time 2 and repeatRate 0.5 call at 2 s, 2.5 s, 3 s and so on. With time 0 the first
    /// call happens inside StartCoroutine. self is passed as the Lua call's first argument.
    /// </summary>
    private IEnumerator _InvokeLuaFunc(System.Object self, System.Object luaFunc, float time, float repeatRate)
    {
        if (time > 0.0f)
            yield return new WaitForSeconds(time);

        while(true)
        {
            if (luaFunc != null)
            {
                LuaFunction lf = (LuaFunction)luaFunc;
                lf.Call(self);
            }
            // The loop has no exit of its own; it ends only when the coroutine is stopped or this
            // component's object is deactivated or destroyed.
            yield return new WaitForSeconds(repeatRate);
        }
    }

    /// <summary>
    /// An unknown key is ignored. Stopping and removing together frees the key for a new
    /// InvokeLuaFuncRepeating.
    /// </summary>
    public void CancelInvokeLuaFunc(string key)
    {
        if (!invokeLuaFuncCoroutines.ContainsKey(key))
            return;

        StopCoroutine(invokeLuaFuncCoroutines[key]);
        invokeLuaFuncCoroutines.Remove(key);
    }

    public void RegisterSubmitEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onSubmit = d;
        // The proxy component keeps the delegate, and the NGUI listener gets the proxy's method.
        // Assignment replaces any earlier submit handler on the listener.
        UIEventListener.Get(obj).onSubmit = ep.SubmitProxy;
    }

    /// <summary>
    /// 像UIButton一样的能激发UIToggle动效的UIEventListener类型。UIEventListener，原NGUI的UIEventListener只对GameObject起作用。
    /// </summary>
    /// <returns></returns>
    public void RegisterClickEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        // Same pattern as submit: the proxy holds d, and the listener's onClick is replaced by the
        // proxy's ClickProxy.
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onClick = d;
        UIEventListener.Get(obj).onClick = ep.ClickProxy;
    }

    /// <summary>
    /// 为了x成UIB\^w+做的抽象接口，UIEventListener.VoidDelegate像UIButtonMessage一樱谔tRsetClickEventDelegate(obj, UIEvent.VoidDelegate)。方便提供SDM.UI.VoidDelegate,BRAVANIA.UI.VoidDelegate像UIButton一樱谔tRsetClickEventDelegate(obj, BRAVANIA.UI.VoidDelegate)
    /// </summary>
    public void SetClickEventDelegate(GameObject obj, System.Object d)
    {
        // An NGUI delegate goes straight onto the listener. A project delegate goes only onto the
        // proxy, so it fires only if an earlier RegisterClickEvent or AddClickEvent pointed the
        // listener at the proxy.
        if (d is UIEventListener.VoidDelegate)
        {

            UIEventListener.Get(obj).onClick = (UIEventListener.VoidDelegate)d;
        }
        else if (d is BRAVANIA.UI.VoidDelegate)
        {
            BRAVANIA.UI.UIEventListenerProxy.Get(obj).onClick = (BRAVANIA.UI.VoidDelegate)d;
        }
        else
        {
            // Any other value, null or a Lua function included, clears the listener's click
            // handler.
            UIEventListener.Get(obj).onClick = null;
        }
    }

    /// <summary>
    /// UIEventListener.Get adds a listener when obj has none, so this read can add a component.
    /// </summary>
    public System.Object GetClickEventDelegate(GameObject obj)
    {
        if (UIEventListener.Get(obj).onClick == null)
            return null;

        // When the handler was routed through the proxy, the project delegate held by the proxy is
        // returned instead of the proxy method. For a combined delegate, Target is that of its
        // last entry.
        if (UIEventListener.Get(obj).onClick.Target is BRAVANIA.UI.UIEventListenerProxy)
        {
            BRAVANIA.UI.UIEventListenerProxy ep = UIEventListener.Get(obj).onClick.Target as BRAVANIA.UI.UIEventListenerProxy;
            return ep.onClick;
        }
        else
        {
            return UIEventListener.Get(obj).onClick as UIEventListener.VoidDelegate;
        }
    }

    /// <summary>
    /// 激发一个ClickEvent, 可以使用和Button相同的XML格式，方便左手象右手一样~！
    /// 对UIButton还是有意义的。
    /// </summary>
    /// <param name="obj"></param>
    public void CallClickEventDelegate(GameObject obj)
    {
        // The handler runs synchronously with obj as the sender, without any collider or
        // enabled-state check.
        if (UIEventListener.Get(obj).onClick != null)
            UIEventListener.Get(obj).onClick(obj);
    }

    /// <summary>
    /// 激发一个ClickEvent, 可以使用和Button相同的XML格式，方便左手象右手一样~！
    /// 对UIButton还是有意义的。
    /// </summary>
    /// <param name="obj"></param>
    public void CallClickEventDelegateAfterNumFrame(GameObject obj, int waitNumFrame)
    {
        // With waitNumFrame 0 the click fires before this call returns.
        StartCoroutine(_CallClickEventDelegateAfterNumFrame(obj, waitNumFrame));
    }
    IEnumerator _CallClickEventDelegateAfterNumFrame(GameObject obj, int waitNumFrame)
    {
        for (int i = 0; i < waitNumFrame; ++i)
        {
            yield return null;
        }

        CallClickEventDelegate(obj);
    }

    /// <summary>
    /// 添加SDM.UI.VoidDelegate，适合于添加代理用，不是用于添加MonoBehaviour的。
    /// </summary>
    public void AddClickEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        // The proxy holds one onClick, so a later AddClickEvent replaces the earlier d on the
        // proxy, while ClickProxy is appended to the listener's list on each call.
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onClick = d;
        UIEventListener.Get(obj).onClick += ep.ClickProxy;
    }

    /// <summary>
    /// 删除SDM.UI.VoidDelegate，适合于添加代理用，不是用于添加MonoBehaviour的。
    /// </summary>
    public void RemoveClickEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        // Removal matches on ep.ClickProxy, so one occurrence is removed from the listener
        // whatever d is passed; the proxy's onClick is still overwritten with d.
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onClick = d;
        UIEventListener.Get(obj).onClick -= ep.ClickProxy;
    }

    public void RegisterDoubleClickEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        // Each Register method from here to the drop and key events stores d on the proxy and
        // replaces the listener's handler for that one event with the matching proxy method.
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDoubleClick = d;
        UIEventListener.Get(obj).onDoubleClick = ep.DoubleClickProxy;
    }

    public void RegisterHoverEvent(GameObject obj, BRAVANIA.UI.BoolDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onHover = d;
        UIEventListener.Get(obj).onHover = ep.HoverProxy;
    }

    public void RegistePressEvent(GameObject obj, BRAVANIA.UI.BoolDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onPress = d;
        UIEventListener.Get(obj).onPress = ep.PressProxy;
    }

    public void RegisteSelectEvent(GameObject obj, BRAVANIA.UI.BoolDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onSelect = d;
        UIEventListener.Get(obj).onSelect = ep.SelectProxy;
    }

    public void RegisterScrollEvent(GameObject obj, BRAVANIA.UI.FloatDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onScroll = d;
        UIEventListener.Get(obj).onScroll = ep.ScrollProxy;
    }

    public void RegisterDragStartEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDragStart = d;
        UIEventListener.Get(obj).onDragStart = ep.DragStartProxy;
    }

    public void RegisterDragEvent(GameObject obj, BRAVANIA.UI.VectorDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDrag = d;
        UIEventListener.Get(obj).onDrag = ep.DragProxy;
    }

    public void RegisterDragOverEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDragOver = d;
        UIEventListener.Get(obj).onDragOver = ep.DragOverProxy;
    }

    public void RegisterDragOutEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDragOut = d;
        UIEventListener.Get(obj).onDragOut = ep.DragOutProxy;
    }

    public void RegisterDragEndEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDragEnd = d;
        UIEventListener.Get(obj).onDragEnd = ep.DragEndProxy;
    }

    public void RegisterDropEvent(GameObject obj, BRAVANIA.UI.ObjectDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onDrop = d;
        UIEventListener.Get(obj).onDrop = ep.DropProxy;
    }

    public void RegisterKeyEvent(GameObject obj, BRAVANIA.UI.KeyCodeDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onKey = d;
        UIEventListener.Get(obj).onKey = ep.KeyProxy;
    }

    public void RegisterTooltipEvent(GameObject obj, BRAVANIA.UI.BoolDelegate d)
    {
        BRAVANIA.UI.UIEventListenerProxy ep = BRAVANIA.UI.UIEventListenerProxy.Get(obj);
        ep.onTooltip = d;
        UIEventListener.Get(obj).onTooltip = ep.TooltipProxy;
    }

    /// <summary>
    /// Uses the first UITweener of any kind on obj; a missing tweener makes this a no-op.
    /// AddOnFinished appends, so earlier finish handlers keep running.
    /// </summary>
    public void RegisterTweenOnFinishedEvent(GameObject obj, BRAVANIA.UI.VoidDelegate d)
    {
        UITweener tweener = obj.GetComponent<UITweener>();
        if (tweener == null)
        {
            return;
        }

        EventDelegate.Callback callback = delegate()
        {
            d(tweener.gameObject);
        };
        // d must not be null, because the callback invokes it without a check; it receives the
        // tweener's GameObject.
        tweener.AddOnFinished(callback);
    }

    /// <summary>
    /// Replaces any earlier submit handler, and the Lua function receives the sender.
    /// </summary>
    public void luaRegisterSubmitEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onSubmit = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisterModelClickEvent(GameObject obj, object validTest, object callback)
    {
        // The interaction component lives on obj's parent, so obj must have one.
        // luaSetUIModelInteractEnable reads the component from the object it is given, so pass
        // that parent there.
        GameObject go = obj.transform.parent.gameObject;
        UIModelInteract modelInteract = go.GetComponent<UIModelInteract>();
        if (modelInteract == null)
        {
            modelInteract = go.AddComponent<UIModelInteract>();
        }

        modelInteract.luaRegisterClickEvent(obj, validTest, callback);
        modelInteract.enabled = true;
    }

    /// <summary>
    /// A missing UIModelInteract is ignored.
    /// </summary>
    public void luaSetUIModelInteractEnable(GameObject obj, bool enable)
    {
        UIModelInteract modelInteract = obj.GetComponent<UIModelInteract>();
        if (modelInteract != null)
        {
            modelInteract.enabled = enable;
        }
    }

    // Lua 全局注册 Reason Maps Start
    public void luaRegisterUICameraOnClick(System.Object func)
    {
        // UICamera.onClick is a static hook that sees clicks on any UI object. Assignment replaces
        // whatever global handler was there.
        UICamera.onClick = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    /// <summary>
    /// Removes the global click hook, including one set outside this class.
    /// </summary>
    public void luaClearUICameraOnClick()
    {
        UICamera.onClick = null;
    }
    /// <summary>
    /// Global press hook; the Lua function gets the sender and whether it was pressed or released.
    /// </summary>
    public void luaRegisterUICameraOnPress(System.Object func)
    {
        UICamera.onPress = delegate(GameObject sender, bool pressed)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, pressed);
        };
    }

    public void luaClearUICameraOnPress()
    {
        UICamera.onPress = null;
    }
    // Lua 全局注册 Reason Maps End

    /// <summary>
    /// 所有的UI控件，除了inputbox，一律通过此接口 注册事件
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="func"></param>
    public void luaRegisterClickEvent(GameObject obj, System.Object func)
    {
        // A null func clears the click handler, so passing null is the way to unregister from Lua.
        if (func != null)
        {
            UIEventListener.Get(obj).onClick = delegate(GameObject sender)
            {
                LuaFunction lf = (LuaFunction)func;
                lf.Call(sender);
            };
        }
        else
        {
            UIEventListener.Get(obj).onClick = null;
        }
    }

    /// <summary>
    /// Writes the listener's interval setting and replaces its onLimitClick handler on each call.
    /// </summary>
    public void luaRegisterLimitClickEvent(GameObject obj, System.Object func, float intervalTime)
    {
        UIEventListener listener = UIEventListener.Get(obj);
        listener.clickInterval = intervalTime;

        listener.onLimitClick = delegate (GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    /// <summary>
    /// Get adds a UIEventListener when the object has none, so even this check can add a component.
    /// </summary>
    public bool isRegisterClickEvent(GameObject obj)
    {
        return (UIEventListener.Get(obj).onClick != null);
    }

    public void luaRegisterDoubleClickEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDoubleClick = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisterHoverEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onHover = delegate(GameObject sender, bool isOver)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, isOver);
        };
    }

    public void luaRegistePressEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onPress = delegate(GameObject sender, bool isPressed)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, isPressed);
        };
    }

    /// <summary>
    /// Both timing values are written on the listener before the handler, and each call replaces
    /// the previous long-press handler.
    /// </summary>
    public void luaRegisterLongPressEvent(GameObject obj, System.Object func, float reactTime, float intervalTime)
    {
        UIEventListener listener = UIEventListener.Get(obj);
        listener.longPressReactTime = reactTime;
        listener.longPressIntervalTime = intervalTime;

        listener.onLongPress = delegate (GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisteSelectEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onSelect = delegate(GameObject sender, bool selected)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, selected);
        };
    }

    public void luaRegisterScrollEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onScroll = delegate(GameObject sender, float delta)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, delta);
        };
    }

    public void luaRegisterDragStartEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDragStart = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisterDragEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDrag = delegate(GameObject sender, Vector2 delta)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, delta);
        };
    }

    public void luaRegisterDragOverEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDragOver = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisterDragOutEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDragOut = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisterDragEndEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDragEnd = delegate(GameObject sender)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender);
        };
    }

    public void luaRegisterDropEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onDrop = delegate (GameObject sender, GameObject go)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, go);
        };
    }

    public void luaRegisterKeyEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onKey = delegate(GameObject sender, KeyCode key)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, key);
        };
    }

    public void luaRegisterTooltipEvent(GameObject obj, System.Object func)
    {
        UIEventListener.Get(obj).onTooltip = delegate(GameObject sender, bool show)
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(sender, show);
        };
    }

    /// <summary>
    /// A missing HeroDragDrop is ignored. The Lua function must be a LuaFunction or null; null
    /// skips the call.
    /// </summary>
    public void luaRegisterHeroDragDropReleaseEvent(GameObject obj, System.Object func)
    {
        HeroDragDrop hddd = obj.GetComponent<HeroDragDrop>();
        if (hddd)
        {
            hddd.luaDragDropRelease = delegate(GameObject kObj)
            {
                LuaFunction lf = (LuaFunction)func;
                if (lf != null)
                    lf.Call(kObj);
            };
        }
    }

    /// <summary>
    /// The handler returns the first Lua return value cast to bool, so the function must return a
    /// boolean. A null function yields false.
    /// </summary>
    public bool luaRegisterHeroDragDropEnableEvent(GameObject obj, System.Object func)
    {
        HeroDragDrop hddd = obj.GetComponent<HeroDragDrop>();
        if (hddd)
        {
            hddd.luaDragDropEnable = delegate(GameObject kObj)
            {
                LuaFunction lf = (LuaFunction)func;
                if (lf != null)
                {
                    object[] objs = lf.Call(kObj);
                    return (bool)objs[0];
                }
                return false;
            };
        }
        // Returns false on every path, whether or not the handler was installed.
        return false;
    }

    /// <summary>
    /// Adds a TweenProgressBar if missing, so the check that follows is true for any object that
    /// can take the component.
    /// </summary>
    public bool luaRegisterTweenProgressBarLoopChangedEvent(GameObject progress, System.Object func)
    {
        TweenProgressBar tween = progress.GetComponent<TweenProgressBar>();
        if (tween == null)
        {
            tween = progress.AddComponent<TweenProgressBar>();
        }

        if (tween)
        {
            // Loop handlers are added and never replaced, so registering twice calls Lua twice per
            // loop.
            tween.AddOnLoopChanged(delegate(GameObject go)
            {
                LuaFunction lf = (LuaFunction)func;
                lf.Call(go);
            });
        }

        // Returns false on every path.
        return false;
    }

    public bool luaRegisterTweenProgressBarFinishedEvent(GameObject progress, System.Object func)
    {
        TweenProgressBar tween = progress.GetComponent<TweenProgressBar>();
        if (tween == null)
        {
            tween = progress.AddComponent<TweenProgressBar>();
        }
        if (tween)
        {
            // SetOnFinished replaces all earlier finish handlers, unlike the appending loop
            // registration above. The Lua function receives the progress object.
            tween.SetOnFinished(delegate()
            {
                LuaFunction lf = (LuaFunction)func;
                lf.Call(progress);
            });

        }
        return false;
    }

    /// <summary>
    /// Returns false on every path. The toggle must carry a UIToggle.
    /// </summary>
    public bool luaRegisterToggleOnChangeEvent(GameObject toggle, System.Object func)
    {
        EventDelegate.Callback delegateCallback = delegate()
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(toggle);
        };

        UIToggle uiToggle = toggle.GetComponent<UIToggle>();
        // EventDelegate.Add appends, so each registration adds another handler to the toggle's
        // change list.
        EventDelegate.Add(uiToggle.onChange, delegateCallback);

        return false;
    }

    /// <summary>
    /// kTweener must be a UITweener, or the cast throws. SetOnFinished replaces earlier finish
    /// handlers, and the Lua function gets the tweener itself.
    /// </summary>
    public bool luaRegisterTweenOnFinishedEvent(Object kTweener, System.Object func)
    {
        EventDelegate.Callback delegateCallback = delegate()
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(kTweener);
        };
        ((UITweener)kTweener).SetOnFinished(delegateCallback);

        return false;
    }

    /// <summary>
    /// A missing scroll bar or a null func does nothing.
    /// </summary>
    public void luaRegisterScrollBarEvent(GameObject obj, float threshold, System.Object func)
    {
        UIScrollBar scrollBar = obj.GetComponent<UIScrollBar>();
        if (scrollBar != null && func != null)
        {
            EventDelegate.Callback callBack = delegate()
            {
                // Fires on every change while the value is at or above the threshold. With
                // threshold 0.9, moving through 0.92, 0.97 and 1.0 calls Lua three times.
                if (scrollBar.value >= threshold)
                {
                    LuaFunction lf = (LuaFunction)func;
                    lf.Call();
                }
            };
            // Clearing first leaves this callback as the only change handler on the bar.
            scrollBar.onChange.Clear();
            EventDelegate.Add(scrollBar.onChange, callBack);
        }
    }

    /// <summary>
    /// Removes every change handler, including ones not added by luaRegisterScrollBarEvent.
    /// </summary>
    public void luaClearScrollBarEvent(GameObject obj)
    {
        UIScrollBar scrollBar = obj.GetComponent<UIScrollBar>();
        if (scrollBar != null)     
            scrollBar.onChange.Clear();
    }

    /// <summary>
    /// WaitForEndOfFrame delays the hide until rendering of the current frame is done. The null
    /// check also covers an object destroyed meanwhile.
    /// </summary>
    IEnumerator HideGameObject(GameObject kObj)
    {
        yield return new WaitForEndOfFrame();
        if (kObj != null)
        {
            kObj.SetActive(false);
        }
    }

    /// <summary>
    /// 防止Unity的BUG，DestroyGameObject的时候造成的白屏情况。刚延迟干就OK了。
    /// </summary>
    /// <param name="kObj"></param>
    public void DelayHide(GameObject kObj)
    {
        // Returns at once; the hide happens at the end of the current frame.
        StartCoroutine(HideGameObject(kObj));
    }

    /// <summary>
    /// Waits fTime seconds of scaled time, so a Time.timeScale of 0 holds the hide back.
    /// </summary>
    IEnumerator HideGameObject(GameObject kObj, float fTime)
    {
        yield return new WaitForSeconds(fTime);
        if (kObj != null)
        {
            kObj.SetActive(false);
        }
    }
    public void DelayHide(GameObject kObj, float fTime)
    {
        StartCoroutine(HideGameObject(kObj, fTime));
    }

    IEnumerator ShowGameObject(GameObject kObj, float fTime)
    {
        yield return new WaitForSeconds(fTime);
        if (kObj != null)
        {
            kObj.SetActive(true);
        }
    }
    public void DelayShow(GameObject kObj, float fTime)
    {
        StartCoroutine(ShowGameObject(kObj, fTime));
    }

    /// <summary>
    /// A null function is ignored here, so the coroutine can cast without a check.
    /// </summary>
    public void DelayCallLuaFunc(System.Object luaFunc, float fTime)
    {
        if (luaFunc == null)
        {
            return;
        }

        StartCoroutine(_DelayCallLuaFunc(luaFunc, fTime));
    }

    IEnumerator _DelayCallLuaFunc(System.Object luaFunc, float fTime)
    {
        yield return new WaitForSeconds(fTime);

        LuaFunction lf = (LuaFunction)luaFunc;
        lf.Call();
    }

    /// <summary>
    /// obj must carry a BoxCollider; unlike SetUIColider, a missing one throws.
    /// </summary>
    public void EnableBoxCollider(GameObject obj, bool enable)
    {
        BoxCollider bc = obj.GetComponent<BoxCollider>();
        bc.enabled = enable;
    }

    /// <summary>
    /// Tips are built in order: BeginGridTip, any number of AddGridTip or AddGridTipColor calls,
    /// then EndGridTip, all on the same GridTip.
    /// </summary>
    public void BeginGridTip(GameObject grid)
    {
        GridTip txt = grid.GetComponent<GridTip>();
        txt.BeginTip();
    }

    public void AddGridTip(GameObject grid, string tip)
    {
        GridTip txt = grid.GetComponent<GridTip>();
        // Wraps the tip in an NGUI colour tag that "[-]" closes. AddGridTipColor passes the text
        // unchanged, so the caller supplies any tags.
        txt.AddTip(string.Format("[96FF00]{0}[-]", tip));
    }

    public void AddGridTipColor(GameObject grid, string tip)
    {
        GridTip txt = grid.GetComponent<GridTip>();
        txt.AddTip(tip);
    }

    public void EndGridTip(GameObject grid)
    {
        GridTip txt = grid.GetComponent<GridTip>();
        txt.EndTip();
    }

    /// <summary>
    /// The object must carry a DelayShow component, which is asked to show the object after delay.
    /// </summary>
    public void DelayActive(GameObject obj, float delay)
    {
        DelayShow txt = obj.GetComponent<DelayShow>();
        txt.Show(delay);
    }

    /// <summary>
    /// Returns false when the current PVE state has no skill button, instead of throwing.
    /// </summary>
    public bool IsAutoPlay()
    {
        SkillButton pSkillBtn = PVEState.Instance.GetSkillButton();
        if (pSkillBtn == null)
            return false;
        return pSkillBtn.IsAutoPlay();
    }

    #region 聊天系统相关

    /// <summary>
    /// Resizes across frames so NGUI can recompute the label between steps. A label 798 wide and 60
    /// high gives a background of 892 by 110.
    /// </summary>
    IEnumerator DelayChangeSize(GameObject kBG, GameObject kText, GameObject kInTable)
    {
        yield return null;
        UILabel kLabel = kText.GetComponent<UILabel>();
        // Caps the label at 798 px and switches it to grow in height, so long text wraps into more
        // lines instead of widening.
        if (kLabel.width > 798)
        {
            kLabel.width = 798;
            kLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            kLabel.MarkAsChanged();
        }
        yield return null;
        // After the yield, the Unity null check catches a label destroyed in the meantime.
        if (null == kLabel){
            yield break;
        }
        kLabel.transform.localPosition = Vector3.zero;
        UISprite kSprite = kBG.GetComponent<UISprite>();
        kSprite.width = kLabel.width + 94;
        kSprite.height = kLabel.height + 50;

        // Several frames pass before the table is marked, which gives the resized label and
        // background time to settle.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        UITable kTable = kInTable.GetComponent<UITable>();
        kTable.repositionNow = true;
        yield return null;
    }
    /// <summary>
    /// Synchronous version of the coroutine above. A missing UILabel returns early, but kBG and
    /// kTable must carry their components.
    /// </summary>
    public void ChangeChatSpriteSize(GameObject kBG, GameObject kText, GameObject kTable)
    {
        UILabel kLabel = kText.GetComponent<UILabel>();
        if (kLabel == null)
        {
            return;
        }

        // 文本过长控制
        if (kLabel.width > 798)
        {
            kLabel.width = 798;
            kLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
        // ProcessText recomputes the label layout now, so the width and height read below reflect
        // the cap and the new text.
        kLabel.ProcessText();

        kLabel.transform.localPosition = Vector3.zero;
        UISprite kSprite = kBG.GetComponent<UISprite>();
        // The background is 94 px wider and 50 px taller than the label, e.g. 400x40 text gives
        // 494x90.
        kSprite.width = kLabel.width + 94;
        kSprite.height = kLabel.height + 50;
        kTable.GetComponent<UITable>().Reposition();
    }
    #endregion
    public void SetBoxColliderEnable(GameObject obj, bool enabled)
    {
        if (null != obj)
        {
            BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
            boxCollider.enabled = enabled;
        }
    }

    public void SetUIButtonState(GameObject obj, int state, bool immediate)
    {
        UIButton uiButton = obj.GetComponent<UIButton>();
        uiButton.SetState((UIButtonColor.State)state, immediate);
    }

    /// <summary>
    /// A null obj is ignored. Every BoxCollider on obj and its active children is switched, which
    /// blocks or allows clicks on the whole subtree.
    /// </summary>
    public void SetButtonEnable(GameObject obj, bool enabled)
    {
        if (null != obj)
        {
            // GetComponentsInChildren skips inactive children, so their colliders keep their
            // state.
            BoxCollider[] childrenBoxCollider = obj.GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < childrenBoxCollider.Length; i++)
                childrenBoxCollider[i].enabled = enabled;
        }
    }

    /// <summary>
    /// 高频输入时自动显示最后行
    /// </summary>
    /// <returns>Height of scrollView</returns>
    public int UpdateInputScrollBar(GameObject inputGo, GameObject scrollViewGo, GameObject scrollBarGo, int prevHeight)
    {
        // Returns 0 if any object is null. Otherwise the label height is returned for the caller
        // to pass back as prevHeight next time.
        if (null == inputGo || null == scrollViewGo || null == scrollBarGo)
        {
            return 0;
        }

        UILabel label = scrollViewGo.GetComponentInChildren<UILabel>();
        UIScrollView scrollview = scrollViewGo.GetComponentInChildren<UIScrollView>();
        UIPanel panel = scrollViewGo.GetComponentInChildren<UIPanel>();
        UIScrollBar scrollbar = scrollBarGo.GetComponentInChildren<UIScrollBar>();
        UIInput uiInput = inputGo.GetComponentInChildren<UIInput>();

        // 这剡要刷一下，否则设置scrollbar value和看到的不一样
        scrollview.UpdateScrollbars();

        // The bar snaps to the bottom only when text overflows the panel, the caret is at the end
        // and the height changed. For example, prev 120, label 140, panel 130 and the caret at the
        // end give value 1.
        if (label.height >= panel.height && uiInput.cursorPosition == uiInput.value.Length && (label.height != prevHeight))
        {
            scrollbar.value = 1.0f;
        }
        return label.height;
    }

    /// <summary>
    /// Does nothing when the component already exists, so initAnimationName is set only once.
    /// </summary>
    public void AddRealTimeAnimationPlayerComponent(GameObject go, string initAnimationName)
    {
        if (go.GetComponent<RealTimeAnimationPlayer>() == null)
        {
            RealTimeAnimationPlayer player = go.AddComponent<RealTimeAnimationPlayer>();
            player.initAnimationName = initAnimationName;
        }
    }

    public void SetScrollBarValue(GameObject scrollBar, float value)
    {
        UIScrollBar scrollbar = scrollBar.GetComponent<UIScrollBar>();
        scrollbar.value = value;
    }

    /// <summary>
    /// dataCount and the item callback are written on every call. initializeItemFunc must be a
    /// LuaFunction and receives the item, the wrap index and the real index.
    /// </summary>
    public void AddWrapContentMod(GameObject go, int dataCount, object initializeItemFunc)
    {
        UIWrapContentMod modItem = go.GetComponent<UIWrapContentMod>();

        bool newItemCreated = false;
        if (modItem == null)
        {
            modItem = go.AddComponent<UIWrapContentMod>();
            newItemCreated = true;
        }
        modItem.dataCount = dataCount;
                
        modItem.onInitializeItem = delegate(GameObject itemGo, int wrapIndex, int realIndex) {
            LuaFunction lf = (LuaFunction)initializeItemFunc;
            lf.Call(itemGo, wrapIndex, realIndex);
        };

        // 已经添加过则重新初始化一下列表
        if (!newItemCreated)
        {
            // A component that already existed is restarted so it picks up the new count; a new
            // one is left to start on its own.
            modItem.ReStart();
        }
    }
    /// <summary>
    /// 更据自已的战力得到几个随机范围的
    /// </summary>
    /// <param name="my_fighting">自已的战力</param>
    /// <returns></returns>
    public List<int> GetArenaFightingDifferenceList(int my_fighting)
    {
        // Reads configs by id 1, 2, 3 and so on until one is missing. The first range with min <=
        // fighting < max adds its two difference values; no match gives an empty list.
        List<int> result = new List<int>();

        CTableMgr TableMgr = GameCore.CSingletonCore.Instance().Core.TableMgr;
        for (int i = 1; ; ++i)
        {
            YaBiaoFightingConf pConf = TableMgr.YaBiaoFightingTable.GetYaBiaoFightingConf((uint)i);
            if (pConf == null)
                return result;

            // Lower bound inclusive and upper exclusive, so a fighting value equal to one range's
            // max falls into the next range.
            if (pConf.m_dwMinFightingGrade <= my_fighting&& pConf.m_dwMaxFightingGrade > my_fighting)
            {
                result.Add((int)pConf.m_dwDifference);
                result.Add((int)pConf.m_dwDifference2);
                return result;
            }
        }
    }

    /// <summary>
    /// All destroys happen before the first yield, so they run inside StartCoroutine. With 12
    /// children and a maximum of 10, children 1 and then 0, the oldest, are destroyed.
    /// </summary>
    IEnumerator DelayDeleteMessage(GameObject kInObj, int iMaxCnt)
    {
        int iChildCnt = kInObj.transform.childCount;
        while (iChildCnt > iMaxCnt)
        {
            // Destroy is deferred, so childCount is not re-read; the index goes down from count -
            // max - 1 to 0, covering exactly the first count - max children.
            GameObject kObj = kInObj.transform.GetChild(iChildCnt - iMaxCnt - 1).gameObject;
            if (null != kObj){
                UnityEngine.Object.Destroy(kObj);
            }
            iChildCnt--;            
        }
        yield return null;
    }
    /// <summary>
    /// 频道消息删除接口。频率太高时Destory会延缓，那么OnClickCallback会出错，需要先隐藏一下。
    /// </summary>
    /// <param name="kObj"></param>
    /// <param name="iMaxCnt"></param>
    public void DelayDeleteChatMessage(GameObject kObj, int iMaxCnt)
    {
        StartCoroutine(DelayDeleteMessage(kObj, iMaxCnt));
    }

    /// <summary>
    /// Waits until the frame has rendered, then sets the bar if the object and its UIScrollBar
    /// still exist.
    /// </summary>
    IEnumerator DelayChangeScrollBarValue(GameObject kObj, float fVal)
    {
        yield return new WaitForEndOfFrame();
        if (null == kObj){
            yield break;
        }
        UIScrollBar kScrollBar = kObj.GetComponent<UIScrollBar>();
        if (null == kScrollBar){
            yield break;
        }
        kScrollBar.value = fVal;
        yield return null;
    }

    /// <summary>
    /// 延迟一帧设置scrollBar值
    /// </summary>
    /// <param name="kObj">对象</param>
    /// <param name="fVal">值为0-1</param>
    public void DelaySetScrollBarValue(GameObject kObj, float fVal)
    {
        StartCoroutine(DelayChangeScrollBarValue(kObj, fVal));
    }

    /// <summary>
    /// 根据偏移将物体滚动，速度<=0时表示立即执行
    /// </summary>
    public void ScrollByBarValue(GameObject obj, float offset, float speed)
    {
        // A zero offset returns before the component lookup, so obj may then lack a scroll bar.
        if (offset == 0.0f)
        {
            return;
        }

        UIScrollBar scrollBar = obj.GetComponent<UIScrollBar>();
        // A speed of 0 or less applies the offset in one step, clamped to 0..1.
        if (speed <= 0.0f)
        {
            scrollBar.value = Mathf.Clamp(scrollBar.value + offset, 0.0f, 1.0f);
        }
        else
        {
            StartCoroutine(DoScrollByBarValue(scrollBar, scrollBar.value, offset, speed));
        }
    }

    /// <summary>
    /// 用速度播放动画
    /// </summary>
    private IEnumerator DoScrollByBarValue(UIScrollBar bar, float startPos, float offset, float speed)
    {
        // Example: start 0.8, offset -0.3, speed 0.5 moves the bar down 0.5 per second and ends
        // after about 0.6 s at 0.5. The last step can overshoot by up to speed * deltaTime.
        const float minOrMax = 0.0f;
        float cur = 0.0f;
        float sign = Mathf.Sign(offset);
        offset = Mathf.Abs(offset);

        // Progress is tracked as an unsigned distance; the sign of the offset only picks the
        // direction.
        while (cur < offset)
        {
            // 此时bar有可能不存在
            if (bar == null)
            {
                yield break;
            }
                    
            // Uses scaled frame time, so the scroll pauses when Time.timeScale is 0. Hitting
            // either end stops the coroutine early.
            cur += speed * Time.deltaTime;
            bar.value = Mathf.Clamp(startPos + cur * sign, 0.0f, 1.0f);
            
            // 到顶了
            if (bar.value <= minOrMax || bar.value >= 1.0f)
            {
                yield break;
            }            
            yield return null;
        }
    }

    #region  GameManager 相关

    /// <summary>
    /// Reads the game manager's exception-display setting.
    /// </summary>
    public bool IsShowExceptionLog()
    {
        return GameManager.Instance.ShowException;
    }

    #endregion


    /// <summary>
    /// One Lua handler is shared by the start-drag, stop-drag and stop-moving callbacks, so Lua
    /// cannot tell them apart from the call alone.
    /// </summary>
    public void luaRegisterUIExchangeDragDropStateChangeEvent(GameObject obj, object func)
    {
        UIExchangeDragDropItem uiDragItem = obj.GetComponent<UIExchangeDragDropItem>();
        if (uiDragItem)
        {
            uiDragItem.onStartDragingCallBack = uiDragItem.onStopDragingCallBack = uiDragItem.onStopMovingCallBack = delegate(GameObject sender)
            {
                LuaFunction lf = (LuaFunction)func;
                if (lf != null)
                    lf.Call(sender);
            };
        }
    }

    /// <summary>
    /// Only the start-drag callback is set; the other two have their own methods below.
    /// </summary>
    public void luaRegisterUIHeroDragDropItemonStartDragingEvent(GameObject obj, object func)
    {
        UIHeroDragDropItem uiDragItem = obj.GetComponent<UIHeroDragDropItem>();
        if (uiDragItem)
        {
            uiDragItem.onStartDragingCallBack = delegate(GameObject sender)
            {
                LuaFunction lf = (LuaFunction)func;
                if (lf != null)
                    lf.Call(sender);
            };
        }
    }

    public void luaRegisterUIHeroDragDropItemonStopDragingEvent(GameObject obj, object func)
    {
        UIHeroDragDropItem uiDragItem = obj.GetComponent<UIHeroDragDropItem>();
        if (uiDragItem)
        {
            uiDragItem.onStopDragingCallBack = delegate(GameObject sender)
            {
                LuaFunction lf = (LuaFunction)func;
                if (lf != null)
                    lf.Call(sender);
            };
        }
    }

    public void luaRegisterUIHeroDragDropItemonStopMovingEvent(GameObject obj, object func)
    {
        UIHeroDragDropItem uiDragItem = obj.GetComponent<UIHeroDragDropItem>();
        if (uiDragItem)
        {
            uiDragItem.onStopMovingCallBack = delegate(GameObject sender)
            {
                LuaFunction lf = (LuaFunction)func;
                if (lf != null)
                    lf.Call(sender);
            };
        }
    }

    #region CommandData Temp Method Begin

    /// <summary>
    /// beginTimeStr must have at least three colon-separated integers (year, month, day), or
    /// indexing or Convert throws.
    /// </summary>
    public string GetActivityTimeString(string beginTimeStr, int time)
    {
        string[] temp = beginTimeStr.Split(':');

        DateTime beginTime = new DateTime(Convert.ToInt32(temp[0]), Convert.ToInt32(temp[1]), Convert.ToInt32(temp[2]));
        beginTimeStr = beginTime.ToString("yyyy.MM.dd");

        // time is a day count, so 7 gives an end date seven days after the start. The result is
        // "yyyy.MM.dd-yyyy.MM.dd".
        DateTime endTime = beginTime.AddDays(time);
        string endTimeStr = endTime.ToString("yyyy.MM.dd");

        return beginTimeStr + "-" + endTimeStr;
    }

    /// <summary>
    /// Adds timeSceond seconds to the fixed start time of CSecTime and formats the result with the
    /// caller's format string.
    /// </summary>
    public string GetFormatTime(int timeSceond,string format)
    {
        return (OBBENOR.CSecTime.m_oStartDataTime.AddSeconds(timeSceond)).ToString(format);
    }

    /// <summary>
    /// Null-safe: a null object or a missing child both return null.
    /// </summary>
    public GameObject FindChild(GameObject go, string childName)
    {
        if (go == null)
        {
            return null;
        }

        // Transform.Find accepts slash paths relative to go and also finds inactive children.
        Transform child = go.transform.Find(childName);
        if (child == null)
        {
            return null;
        }

        return child.gameObject;
    }
    public GameObject FindChild(Transform transform, string childName)
    {
        if (transform == null)
        {
            return null;
        }

        Transform child = transform.Find(childName);
        if (child == null)
        {
            return null;
        }

        return child.gameObject;
    }

    /// <summary>
    /// Shows a hero head under uiAttached, reusing an existing "Hero_Head(Clone)" child or
    /// attaching a new one. The head must contain Star, Lv, bg, HH, HQ and HS children. A null
    /// heroInfo shows placeholder textures and hides the extras.
    /// </summary>
    public GameObject SetHeroInfo(GameObject uiAttached, HeroInfo heroInfo, bool isGrey, bool hideStar, bool hideLevel, bool hideType, bool hideKongfu)
    {
        if (uiAttached == null)
        {
            return null;
        }

        uiAttached.SetActive(true);
        GameObject headObj = FindChild(uiAttached, "Hero_Head(Clone)");
        if (headObj == null)
        {
            headObj = Client.UIProxy.AttachtUI("UI/Widget/Hero_Head", uiAttached);
        }

        GameObject star = FindChild(headObj, "Star");
        GameObject lv = FindChild(headObj, "Lv");
        GameObject bg = FindChild(headObj, "bg");
        GameObject icon = FindChild(headObj, "HH");
        GameObject weapon = FindChild(headObj, "HQ");
        GameObject heroType = FindChild(headObj, "HS");

        if (null == heroInfo)
        {
            SetTexture(icon, "Head000");
            SetTexture(weapon, "hq_01");
            star.SetActive(false);
            lv.SetActive(false);
            bg.SetActive(false);
            heroType.SetActive(false);
            return headObj;
        }

        // All star children are hidden first, and the first child is the template, so a star level
        // of 0 leaves every star hidden.
        if (false == hideStar)
        {
            Client.UIProxy.SetAllChildrenVisible(star, false);
            GameObject starSample = star.transform.GetChild(0).gameObject;

            string materialName = heroInfo.m_bIsAwake ? "UI_Loot_bg05" : "UI_Loot_bg03";
            SetSprite(starSample, materialName);
            // Existing children are reused and extra stars are cloned from the template. For
            // example, 5 stars with 3 children reuse 0-2 and clone 2 more.
            for (int i = 0; i < heroInfo.m_wStarLevel; ++i)
            {
                GameObject curStarGo = null;

                if (i >= star.transform.childCount)
                {
                    curStarGo = GameObject.Instantiate(starSample) as GameObject;
                    curStarGo.transform.parent = star.transform;
                    curStarGo.transform.localPosition = Vector3.zero;
                    curStarGo.transform.localRotation = starSample.transform.localRotation;
                    curStarGo.transform.localScale = starSample.transform.localScale;
                    curStarGo.name = starSample.name;
                }
                else
                {
                    curStarGo = star.transform.GetChild(i).gameObject;
                    SetSprite(curStarGo, materialName);
                }

                curStarGo.SetActive(true);
            }

            // Runs after the star sprites are set, so breakthrough sprites replace the first n
            // stars.
            SetBreakThroughCount2(heroInfo, star);
            star.GetComponent<UIGrid>().repositionNow = true;
        }

        // Hiding stars only hides the container; its children keep whatever state they had.
        star.SetActive(false == hideStar);

        if (heroInfo.m_wLevel > 0 && false == hideLevel)
        {
            lv.SetActive(true);
            GameObject levelNumber = FindChild(lv, "Number");
            Client.UIProxy.SetLabelText(levelNumber, heroInfo.m_wLevel.ToString());
        }
        else
        {
            lv.SetActive(false);
        }

        // The background stays visible unless both the level and the stars are hidden.
        bg.SetActive(false == hideLevel || false == hideStar);                // 如若等级和星级都隐藏则不显示背景，否则显示背景

        GameCore.RoleTable roleTableMgr = ChapterInfo.Instance.GetRoleTableMgr();
        RoleItem role = roleTableMgr.GetRole(heroInfo.m_dwTemplateID);

        if (null != role)
        {
            if (null != icon)
            {
                int iconID = 0;
                // A positive fashion id takes its icon from the fashion table instead of the
                // role's default icon.
                if (heroInfo.m_dwFashionID > 0){
                    iconID = (int)CSingletonCore.Instance().Core.TableMgr.FashionTable.GetFashionCfg(heroInfo.m_dwFashionID).m_dwIconID;
                }else{
                    iconID = (int)role.IconID;
                }

                BRAVANIA.Data.IconItem hero = BRAVANIA.Data.IconTable.Instance.GetIcon(iconID);
                if (null != hero)
                {
                    string texName = hero.Name;
                    SetTexture(icon, texName);
                    SetTextureGrey(icon, isGrey);
                }
            }

            if (null != weapon)
            {
                ActiveChild(headObj, "Fx", false);
                BRAVANIA.Data.IconItem kongfu = null;
                if (hideKongfu)
                {
                	// With hideKongfu the fixed icon id 2001 is used. Otherwise the id is 2000
                	// plus the level, e.g. level 5 reads icon 2005; Fx is shown above level 30.
                	kongfu = BRAVANIA.Data.IconTable.Instance.GetIcon(2001);
                }
                else
                {
                    kongfu = BRAVANIA.Data.IconTable.Instance.GetIcon(heroInfo.m_wKungfuLevel + 2000);
                    ActiveChild(headObj, "Fx", heroInfo.m_wKungfuLevel > 30);
                } 
                
                if (null != kongfu)
                {
                    SetTexture(weapon, kongfu.Name);
                }
            }
        }

        // The type icon appears only for the three known hero types; any other type, or a missing
        // role, hides it.
        if (false == hideType && null != role)
        {
            heroType.SetActive(true);
            if (role.nHeroType == EHeroType.EHERO_TYPE_PHYSICS)
                SetSprite(heroType, "HS_Icon01");
            else if (role.nHeroType == EHeroType.EHERO_TYPE_AGILITY)
                SetSprite(heroType, "HS_Icon02");
            else if (role.nHeroType == EHeroType.EHERO_TYPE_CONTROL)
                SetSprite(heroType, "HS_Icon03");
            else
                heroType.SetActive(false);
        }
        else
        {
            heroType.SetActive(false);
        }

        return headObj;
    }

    /// <summary>
    /// Replaces the sprite of the first n stars, where n is the breakthrough count. Extra counts
    /// beyond the child count are ignored, e.g. 7 with 5 stars changes all 5.
    /// </summary>
    public void SetBreakThroughCount(uint heroID, GameObject uiGrid)
    {
        int nBreakThroughCount = CSingletonCore.Instance().Core.Account.HeroDevelop.BreakThrough.GetBreakThroughCount(heroID);

        for (int i = 0; i < nBreakThroughCount; ++i)
        {
            GameObject curStarGo = null;
            if (i >= uiGrid.transform.childCount)
            {
                break;
            }
            else
            {
                curStarGo = uiGrid.transform.GetChild(i).gameObject;
                SetSprite(curStarGo, "UI_Loot_bg06");
            }
        }
    }

    /// <summary>
    /// Same as SetBreakThroughCount, but the count comes from the hero info instead of a hero id.
    /// </summary>
    public void SetBreakThroughCount2(HeroInfo heroInfo, GameObject uiGrid)
    {
        int nBreakThroughCount = CSingletonCore.Instance().Core.Account.HeroDevelop.BreakThrough.GetBreakThroughCount2(heroInfo);

        for (int i = 0; i < nBreakThroughCount; ++i)
        {
            GameObject curStarGo = null;
            if (i >= uiGrid.transform.childCount)
            {
                break;
            }
            else
            {
                curStarGo = uiGrid.transform.GetChild(i).gameObject;
                SetSprite(curStarGo, "UI_Loot_bg06");
            }
        }
    }

    /// <summary>
    /// Below 10000 the number is shown as is. Above it is shown in units of ten thousand with two
    /// decimals: 123456 gives w 12, q 34 and "12.34"; 120099 gives q 0 and plain "12".
    /// </summary>
    private string FormatNumber(int count)
    {
        if (count < 10000)
            return count.ToString();
        int w = count / 10000;
        // q is the remainder in hundreds, so anything below 100 is dropped, not rounded.
        int q = (count % 10000) / 100;
        if (q > 0)
            return MultiLang.GetTextF("{0}.{1:D2}万", w, q);
        return MultiLang.GetTextF("{0}万", w);
    }

    /// <summary>
    /// Index ranges are 0 for up to 1, then 2-3, 4-6, 7-10, 11-14, 15-18, 19-22, 23-26 and 27-30
    /// for indices 1 to 8. 30 is subtracted once, so 35 gives 2, while 61 becomes 31, matches no
    /// branch and gives 0.
    /// </summary>
    public int Quality2ColorIndex(int quality)
    {
        int colorIndex = 0;  // 等级色
        // 武器品质传进来的值要大于等于30，所以要减去30
        if (quality > 30)
        {
            quality -= 30;
        }
        if (quality <= 1)
        {
            colorIndex = 0;
        }
        else if (quality <= 3)
        {
            colorIndex = 1;
        }
        else if (quality <= 6)
        {
            colorIndex = 2;
        }
        else if (quality <= 10)
        {
            colorIndex = 3;
        }
        else if (quality <= 14)
        {
            colorIndex = 4;
        }
        else if (quality <= 18)
        {
            colorIndex = 5;
        }
        else if (quality <= 22)
        {
            colorIndex = 6;
        }
        else if (quality <= 26)
        {
            colorIndex = 7;
        }
        else if (quality <= 30)
        {
            colorIndex = 8;
        }

        return colorIndex;
    }

    /// <summary>
    /// Fills an item cell. The Att (with Text01-03), tag, Fragment_Icon, Number01 and Number02
    /// children are required; Icon, bg and Name are optional. A null cell or item returns early.
    /// </summary>
    public void SetItemInfoWithoutAttachPoint(GameObject uiItem, ItemConf itemInfo, int numItem_min, int numItem_max, bool isClickedShowTip, GameObject uiAttached, int numNeed)
    {
        if (uiItem == null)
        {
            return;
        }

        if (itemInfo == null)
        {
            return;
        }

        uiItem.SetActive(true);

        // The item id is stored as a string under "ItemID" in ExtraData, which is added if
        // missing, so later handlers can read which item the cell shows.
        ExtraData index = uiItem.GetComponent<ExtraData>();
        if (index == null)
        {
            index = uiItem.AddComponent<ExtraData>();
        }
        index.KeyValList["ItemID"] = itemInfo.m_dwItemID.ToString();

        BRAVANIA.Data.IconItem iconTableItem = BRAVANIA.Data.IconTable.Instance.GetIcon((int)itemInfo.m_dwIconID);

        // 物品图片
        GameObject icon = FindChild(uiItem, "Icon");
        if (null != iconTableItem && null != icon)
            SetTexture(icon, iconTableItem.Name);

        // 物品背景，如根据品质有不同的背景，当然也可以外部传进来。
        GameObject bg = FindChild(uiItem, "bg");
        BRAVANIA.Data.IconItem iconQualityTableItem = BRAVANIA.Data.IconTable.Instance.GetIcon((int)itemInfo.m_dwQualityIconID);
        if (bg != null && iconQualityTableItem != null)
            SetTexture(bg, iconQualityTableItem.Name);
        // Fx is shown only when the item's quality is above 30.
        ActiveChild(uiItem, "Fx", itemInfo.m_btQuality > 30);

        // 如果需要装备者属性种族满足确定则展示否则不展示。
        GameObject AttType = FindChild(uiItem, "Att");
        // Att is hidden when the item has no hero-type requirement; otherwise only the matching
        // Text child is shown.
        AttType.SetActive(EHeroType.EHERO_TYPE_INVALIDE != itemInfo.m_eHeroType);
        FindChild(AttType, "Text01").SetActive(EHeroType.EHERO_TYPE_PHYSICS == itemInfo.m_eHeroType);
        FindChild(AttType, "Text02").SetActive(EHeroType.EHERO_TYPE_AGILITY == itemInfo.m_eHeroType);
        FindChild(AttType, "Text03").SetActive(EHeroType.EHERO_TYPE_CONTROL == itemInfo.m_eHeroType);

        //显示物品名称
        GameObject tag = FindChild(uiItem, "tag");
        tag.SetActive(true);
        SetLabelText(tag, itemInfo.m_strTag);

        // 如果是碎片，显示碎片标志
        GameObject fragmentIcon = FindChild(uiItem, "Fragment_Icon");
        // The three fragment item types always show the icon. Martial-art items show it only for
        // kungfu types 2 and 3 found in the player's kungfu manager.
        if (itemInfo.m_eItemType == EItemType.ITEMTYPE_HERO_FRAGMENT
            || itemInfo.m_eItemType == EItemType.ITEMTYPE_AWAKE_FRAGMENT
            || itemInfo.m_eItemType == EItemType.ITEMTYPE_WEAPON_FRAGMENT)
        {
            fragmentIcon.SetActive(true);
        }
        else if (itemInfo.m_eItemType == EItemType.ITEMTYPE_WUXUE)
        {
            GameCore.KungfuItem kungfuItem = Player.Instance.GetKungfuMgr().FindHeroGrowItem(itemInfo.m_dwItemID);
            if (kungfuItem != null)
            {
                if (kungfuItem.nKungfuType == 2 || kungfuItem.nKungfuType == 3)
                {
                    fragmentIcon.SetActive(true);
                }
                else
                {
                    fragmentIcon.SetActive(false);
                }
            }
            else
            {
                fragmentIcon.SetActive(false);
            }
        }
        else
        {
            fragmentIcon.SetActive(false);
        }

        GameObject number01 = FindChild(uiItem, "Number01");
        GameObject number02 = FindChild(uiItem, "Number02");

        // A negative numNeed shows a count or range; otherwise owned/needed is shown. For example,
        // min 2 and max 5 give "2~5", min 15000 with max 0 gives "1.50" plus the unit, and 4 of 10
        // needed shows in red.
        if (numNeed < 0)
        {
            number02.SetActive(false);
            number01.SetActive(numItem_min > 0 || numItem_max > 0);
            if (numItem_min > 0 || numItem_max > 0)
            {
                // A range appears only when max is positive and differs from min; otherwise min
                // goes through FormatNumber.
                if (numItem_max > 0 && numItem_max != numItem_min)
                {
                    SetLabelText(number01, string.Format("{0}~{1}", numItem_min, numItem_max));
                }
                else
                {
                    SetLabelText(number01, FormatNumber(numItem_min));
                }
            }
        }
        else
        {
            number01.SetActive(false);
            number02.SetActive(true);

            if (numItem_min < numNeed)
            {
                SetLabelText(number02, MultiLang.GetTextF("[FF0000]{0}[-]/{1}", numItem_min, numNeed));
            }
            else
            {
                SetLabelText(number02, MultiLang.GetTextF("{0}/{1}", numItem_min, numNeed));
            }
        }


        //如果有描述域，则自动填充之
        GameObject obj = FindChild(uiItem, "Name");
        // The name label is coloured by item quality through the QualityColor table.
        if (obj != null)
        {
            SetLabelTextWithQuality(obj, itemInfo.m_strItemName, itemInfo.m_btQuality);


        }

        // 根据附着节点是否存在来更改描述。
        if (uiAttached != null)
        {
            // 如果附着者存在则外面要显示的名字也要显示出来 

            obj = FindChild(uiAttached, "Name");
            if (obj != null)
            {
                SetLabelTextWithQuality(obj, itemInfo.m_strItemName, itemInfo.m_btQuality);
            }
        }
    }

    /// <summary>
    /// GetItem's result is used without a check, so the id must exist. The tip stays for 3 seconds.
    /// </summary>
    public void ShowGetItemTip(uint dwItemID, uint numItem)
    {
        ItemConf itemInfo = Player.Instance.GetItem(dwItemID);

        string tip = GetItemString(itemInfo.m_strItemName, numItem);
        ShowTip(tip, 3);
    }

    public string GetItemString(string itemName, uint numItem)
    {
        return MultiLang.GetTextF("恭喜您获得 [FFFF00]{0}[-] x [00FF00]{1}[-]", itemName, numItem);
    }

    /// <summary>
    /// A null list is ignored. Each item's text is built first, then shown one per timeDelta
    /// seconds by ShowManyTips.
    /// </summary>
    public void ShowGetManyItemTips(List<ItemChangeInfo> items, int timeDelta)
    {
        if (items == null) return;

        List<string> tips = new List<string>();
        for (int i = 0; i < items.Count; ++i)
        {
            ItemChangeInfo item = items[i];
            ItemConf itemInfo = Player.Instance.GetItem(item.m_dwItemID);
            tips.Add(GetItemString(itemInfo.m_strItemName, item.m_wItemDelta));
        }
        ShowManyTips(tips, timeDelta);
    }

    #endregion

    #region 语音

    /// <summary>
    /// Called only for the effect of UISpeechButton.Get; the returned button is not kept.
    /// </summary>
    public void EnsureUISpeechButton(GameObject go)
    {
        UISpeechButton btn = UISpeechButton.Get(go);
    }

    public void SetUISpeechButtonChannel(GameObject go, uint channelID, uint targetID)
    {
        UISpeechButton btn = UISpeechButton.Get(go);
        btn.SetChannel((int)channelID, targetID);
    }

    /// <summary>
    /// The name combines source id and time, so SaveAudioFile and PlayAudio given the same message
    /// use the same file.
    /// </summary>
    public string GetAudioFilename(core.chat.ChatMessage msg)
    {
        return string.Format("{0}_{1}", msg.SourceID, msg.Time);
    }
    public void SaveAudioFile(core.chat.ChatMessage msg)
    {
        VoicePlugin.Instance.WriteFile(GetAudioFilename(msg), msg);
    }

    public void PlayAudio(core.chat.ChatMessage msg)
    {

        // Plays the file named after the message, with its voice length; the false flag is passed
        // through to VoicePlugin unchanged.
        VoicePlugin.Instance.PlayAudio(GetAudioFilename(msg), msg.VoiceLen, false);
    }
    #endregion

    /// <summary>
    /// 播放声音
    /// </summary>
    public void PlayUISound(GameObject obj)
    {
        // obj must carry a UIPlaySound.
        UIPlaySound uips = obj.GetComponent<UIPlaySound>();
        uips.Play();
    }

    /// <summary>
    /// Lets callers without a MonoBehaviour run coroutines on this component; they stop if its
    /// object is deactivated or destroyed.
    /// </summary>
    public Coroutine StartCoroutineEx(IEnumerator coroutine)
    {
        return StartCoroutine(coroutine);
    }
    /// <summary>
    /// Unity's string overload stops only coroutines started by name, so it does not stop ones
    /// started through StartCoroutineEx.
    /// </summary>
    public void StopCoroutineEx(string coroutineName)
    {
        StopCoroutine(coroutineName);
    }
    public void StopCoroutineEx(Coroutine coroutine)
    {
        StopCoroutine(coroutine);
    }

    public void SpringPanelToTargetPostion(GameObject goPanel,float x,float y)
    {
        // Springs the panel to (x, y, 0) with strength 10.
        SpringPanel.Begin(goPanel, new Vector3(x, y), 10);
    }

    /// <summary>
    /// Each call adds another subscription, so calling it twice makes OnSendMessage run twice per
    /// sent message.
    /// </summary>
    public void OnCoreInitialzed()
    {
        CSingletonCore.Instance().Core.ChatProcessor.onSendMessage += UISpeechRecognition.Instance.OnSendMessage;
    }

    public void luaRegisterUIInputSubmitEvent(GameObject obj, object func)
    {
        // The false argument keeps the handler after it fires. Each registration appends another
        // one.
        EventDelegate.Add(obj.GetComponent<UIInput>().onSubmit, new EventDelegate.Callback(() =>{
                LuaFunction lf = (LuaFunction)func;
                lf.Call(obj);
        }), false);
    }

    /// <summary>
    /// Same as the submit registration, but for value changes; the handler gets the input object.
    /// </summary>
    public void luaRegisterUIInputOnChangeEvent(GameObject obj, object func)
    {

        EventDelegate.Add(obj.GetComponent<UIInput>().onChange, new EventDelegate.Callback(() =>
        {
            LuaFunction lf = (LuaFunction)func;
            lf.Call(obj);
        }), false);

	}

	/// <summary>
	/// Same effect as SetInputboxText; obj must carry a UIInput.
	/// </summary>
	public void SetUIInputText(GameObject obj, string strText)
	{
		UIInput kInputBox = obj.GetComponent<UIInput>();
		kInputBox.value = strText;
	}

    /// <summary>
    /// An index beyond the last child clones child 0 once. With 2 children and index 5, the new
    /// clone becomes sibling 2, so callers should ask for indices in order.
    /// </summary>
    public GameObject GetTemplateChild(GameObject parent, int index)
    {
        int childCount = parent.transform.childCount;

        if (childCount == 0)
        {
            Debug.LogWarning("GetTemplateChild: childCount == 0");
            return null;
        }

        GameObject child;
        // Existing children are returned as they are; their transforms are not touched.
        if (index < childCount)
        {
            child = parent.transform.GetChild(index).gameObject;
        }
        else
        {
            // instantiate a new child from template
            GameObject template = parent.transform.GetChild(0).gameObject;
            // The clone copies the template's local transform and active state and is named with a
            // "(Clone)" suffix.
            child = GameObject.Instantiate(template) as GameObject;
            child.transform.parent = parent.transform;
            child.transform.localPosition = template.transform.localPosition;
            child.transform.localRotation = template.transform.localRotation;
            child.transform.localScale = template.transform.localScale;
        }

        return child;                  
    }

    /// <summary>
    /// Like GetTemplateChild, but every returned child is placed on a grid. With 4 columns, 100x120
    /// cells and index 6 this gives row 1, column 2, at (200, -120, 0).
    /// </summary>
    public GameObject GetGridChild(GameObject parent, int columnLimit, int width, int height, int index)
    {
        int childCount = parent.transform.childCount;

        if (childCount == 0)
        {
            Debug.LogWarning("GetGridChild: childCount == 0");
            return null;
        }

        // columnLimit must not be 0, because the integer division would throw.
        int row = index / columnLimit;
        int column = index % columnLimit;

        GameObject child;
        if (index < childCount)
        {
            child = parent.transform.GetChild(index).gameObject;
        }
        else
        {
            // instantiate a new child from template
            GameObject template = parent.transform.GetChild(0).gameObject;
            child = GameObject.Instantiate(template) as GameObject;
            child.transform.parent = parent.transform;           
            child.transform.localRotation = template.transform.localRotation;
            child.transform.localScale = template.transform.localScale;
        }

        // Existing children are positioned too, so the grid layout is always applied to the
        // returned child.
        child.transform.localPosition = new Vector3(column * width, -row * height, 0);       
        return child;
    }

    /// <summary>
    /// Copies the local transform and the widget size. Both objects must carry a UIWidget.
    /// </summary>
    public void SetTheSameAppearance(GameObject goDst, GameObject goSrc)
    {
        goDst.transform.localPosition = goSrc.transform.localPosition;
        goDst.transform.localRotation = goSrc.transform.localRotation;
        goDst.transform.localScale = goSrc.transform.localScale;

        UIWidget widgetDst = goDst.GetComponent<UIWidget>();
        UIWidget widgetSrc = goSrc.GetComponent<UIWidget>();
        widgetDst.height = widgetSrc.height;
        widgetDst.width = widgetSrc.width;
    }

    /// <summary>
    /// Calls once after delay and then every interval seconds, with no end of its own;
    /// StopRepeatCall ends it.
    /// </summary>
    public IEnumerator _repeatCall(float delay, float interval, System.Object luaFunc)
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            LuaFunction f = (LuaFunction)luaFunc;
            f.Call();
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Separate from invokeLuaFuncCoroutines, so the same key can be used in both without a clash.
    /// </summary>
    Dictionary<string, Coroutine> coroutineList = new Dictionary<string, Coroutine>();
    /// <summary>
    /// A running identifier makes this call a no-op, so new arguments do not replace the running
    /// timer.
    /// </summary>
    public void RepeatCall(float delay, float interval, System.Object luaFunc, string identifier)
    {
        // if it's running, skip this operation
        if (coroutineList.ContainsKey(identifier))
        {            
            return;
        }

        coroutineList.Add(identifier, StartCoroutine(_repeatCall(delay, interval, luaFunc)));
    }

    /// <summary>
    /// An unknown identifier is ignored; stopping frees it for a new RepeatCall.
    /// </summary>
    public void StopRepeatCall(string identifier)
    {
        if (!coroutineList.ContainsKey(identifier))
        {
            return;
        }

        StopCoroutine(coroutineList[identifier]);
        coroutineList.Remove(identifier);
    }

    /// <summary>
    /// Logs a warning instead of throwing when the object or its label is missing.
    /// </summary>
    public void ApplyUILabelGradient(GameObject obj, bool applyGradient)
    {
        if (obj)
        {
            UILabel lb = obj.GetComponent<UILabel>();
            if (lb)
            {
                lb.applyGradient = applyGradient;
            }
            else
            {
                Debug.LogWarning("ApplyUILabelGradient UILabel is nil");
            }
        }else
        {
            Debug.LogWarning("ApplyUILabelGradient obj is nil");
        }
    }

    public ulong GetNumber()
    {
        return 10;
    }

    public int GetNumber2()
    {
        return 10;
    }

    /// <summary>
    /// As in SetInputboxValidation, the integer is cast directly to the enum.
    /// </summary>
    public void SetUIInputValidation(GameObject obj, int validation)
    {
        UIInput kInputBox = obj.GetComponent<UIInput>();
        kInputBox.validation = (UIInput.Validation)validation;
    }

    /// <summary>
    /// 名称验证，首先确认logic文件有没有包含（屏蔽字过滤）
    /// 然后去除掉屏蔽词，检测 长度。
    /// </summary>
    public bool GameStringValid(string input, string description, int minLength, int maxLength, bool needFilter)
    {
        // 过滤屏蔽字
        if (needFilter)
        {
            // Any change made by the word filter counts as blocked text. This check runs before
            // the length checks, so such input reports only that tip.
            string result = BRAVANIA.Utility.TableWordFilter.Instance.FilterText(input);
            if (!result.Equals(input))
            {
                ShowTip(MultiLang.GetText("包含非法字符"), 3);
                return false;
            }
        }

        // Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
        // counts as two. With min 2 and max 12, a 1-character name fails here.
        if (input.Length < minLength)
        {
            ShowTip(MultiLang.GetTextF("{0}不得少于{1}个字", description, minLength), 3);
            return false;
        }

        if (input.Length > maxLength)
        {
            ShowTip(MultiLang.GetTextF("{0}不得超过{1}个字", description, maxLength), 3);
            return false;
        }

        return true;
    }

    /// <summary>
    /// A missing UIGrid is ignored. The int is cast directly to UIWidget.Pivot.
    /// </summary>
    public void SetGridPivot(GameObject obj, int pivot)
    {
        UIGrid grid = obj.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.pivot = (UIWidget.Pivot)pivot;
        }
    }

    /// <summary>
    /// Child 0 is kept as the template. Destroy is deferred, so the loop sees a stable child count.
    /// </summary>
    public void DestroyAllChildrenExceptTemplate(GameObject parent)
    {
        Transform parentTransform = parent.transform;
        for (int i = 1; i < parentTransform.childCount; ++i)
        {
            Destroy(parentTransform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 填充UIGrid，除了第一个子，都以第一个子为模板填充，
    /// 填充完成后调用GridReposition()使用计算位置
    /// </summary>
    /// <returns></returns>
    public void FillGrid(GameObject grid, int count)
    {
        // Shows all children, clones the first one up to count, then hides any extras. For
        // example, 3 children and count 5 add 2 clones, while count 2 hides child 2.
        Transform gridTransform = grid.transform;

        // 所有都设置为可视状态
        SetAllChildrenVisible(grid, true);

        // 子模板GameObject
        GameObject template = gridTransform.GetChild(0).gameObject;
        if(template == null)
        {
            return;
        }
        
        // 添加子,到count个
        int numAdd = count - gridTransform.childCount;
        // A count at or below the child count gives a negative or zero numAdd, so nothing is
        // cloned.
        for (int i = 0; i < numAdd; ++i)
        {
            GameObject item = GameObject.Instantiate(template) as GameObject;
            // SetParent with false keeps the clone's local values under the grid.
            item.transform.SetParent(gridTransform, false);
        }

        // 设置掉超出的部分p不v
        for (int i = count; i < gridTransform.childCount; ++i)
        {
            // Count 0 hides every child, the template too.
            gridTransform.GetChild(i).gameObject.SetActive(false);
        }

        // 刷新grid
        GridRepositionNow(grid);
    }



    #region  AnimationClip相关的新类和方法

    /// <summary>
    /// The Animation component is added if missing. path is relative to a Resources folder, without
    /// an extension; a missing clip is skipped.
    /// </summary>
    public void AddAnimationClip(GameObject obj, string name, string path, bool playAutomatically)
    {
        Animation comp = obj.GetComponent<Animation>();
        if (comp == null)
        {
            comp = obj.AddComponent<Animation>();
        }

        AnimationClip clip = Resources.Load<AnimationClip>(path);
        if (clip != null)
        {
            comp.AddClip(clip, name);
            if (playAutomatically)
            {
                // PlayQueued waits for what is already playing, so the new clip starts after it.
                comp.PlayQueued(name);
            }
        }
    }

    #endregion

    #region 解压功能

    /// <summary>
    /// Passes everything straight to the lzip plugin and returns its result; FileBuffer is
    /// optional.
    /// </summary>
    public int Decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer = null)
    {
        return lzip.decompress_File(zipArchive, outPath, progress, FileBuffer);
    }

    public int ZipTotalFiles(string zipArchive, byte[] FileBuffer = null)
    {
        return lzip.getTotalFiles(zipArchive, FileBuffer);
    }

    #endregion

    #region 圣剑特效（包括人物背景）
    /// <summary>
    /// Shows a weapon's effect under its "Dummy001/Dummy002" node. A godblessitemid of 0 means the
    /// weapon's own item, and an empty layer name means "NGUI". A missing object, weapon or config
    /// returns early.
    /// </summary>
    public void ShowGodWeaponEffect(GameObject weaponObj, uint weaponid, uint godblessitemid, string layername)
    {
        WeaponInfo weapon = core.item.WeaponMgr.GetWeaponInfo2(weaponid);
        if (weaponObj == null || weapon == null)
        {
            return;
        }

        if (godblessitemid == 0)
        {
            godblessitemid = weapon.m_oGodcastInfo.m_dwGodblessItemID;
        }

        if (layername == null || layername.Length == 0)
        {
            layername = "NGUI";
        }

        // 取得圣剑配置表
        CTableMgr TableMgr = GameCore.CSingletonCore.Instance().Core.TableMgr;
        GodcastBlessItemCfg godcastItem = TableMgr.GodcastBlessItemTable.GetGodcastBlessItemCfg(godblessitemid);
        if (godcastItem == null)
        {
            return;
        }

        // Weapons above 7 stars use the second effect string from the config.
        bool bTwoStageEffect = false;
        if (weapon.m_wStarCount > 7) // 超过7星显示两段特效
        {
            bTwoStageEffect = true;
        }

        // 取得武器圣剑特效配置
        string strEffectPath = string.Empty;
        // The config's effect table is indexed by weaponid, so the weapon must have an entry
        // there.
        if (bTwoStageEffect)
        {
            strEffectPath = godcastItem.m_oWeaponEffectTable[weaponid].m_strEffectStr1;
        }
        else
        {
            strEffectPath = godcastItem.m_oWeaponEffectTable[weaponid].m_strEffectStr;
        }

        // 使用NGUI冗余的方法得到节点缩放系数，设置特效缩放（特效播放系数=110/100，所以这里不考虑圣剑背景框）
        GameObject weaponEffect = FindChild(weaponObj, "Dummy001/Dummy002");
        // If the first child already has the effect's last path segment plus "(Clone)" as its
        // name, that effect is kept. For example, "Fx/Sword/fx_a" matches "fx_a(Clone)".
        if (weaponEffect != null && weaponEffect.transform.childCount > 0)
        {
            Transform effectTrans = weaponEffect.transform.GetChild(0);
            string[] splits = strEffectPath.Split(new char[] { '/' });
            string effectName = splits[splits.Length - 1];
            if (effectTrans.name == effectName + "(Clone)")
            {
                return;
            }
        }

        // Deferred destroy, so the old effect is still present until the end of this frame next to
        // the new one.
        DestroyAllChildren(weaponEffect);

        GameObject effect = AttachtUI(strEffectPath, weaponEffect);
        SetParentAndAllChildrenToLayerName(effect, layername);
        AddRendererOrderComponent(effect);

        // Particle sizes are scaled by the weapon's world x scale. At lossyScale.x 0.5 a start
        // size of 2 becomes 1.
        Vector3 scale = weaponObj.transform.lossyScale;
        ParticleSystem[] ps = effect.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem p in ps)
        {
            p.startSize *= scale.x;
        }
    }
    /// <summary>
    /// Same as the full overload, with the layer fixed to "NGUI".
    /// </summary>
    public void ShowGodWeaponEffect2(GameObject weaponObj, uint weaponid, uint godblessitemid)
    {
        ShowGodWeaponEffect(weaponObj, weaponid, godblessitemid, "NGUI");
    }

    public void ShowGodWeaponEffect(GameObject weaponObj, uint weaponid)
    {
        ShowGodWeaponEffect(weaponObj, weaponid, "NGUI");
    }

    /// <summary>
    /// The weapon is looked up without a null check, so the id must exist. Its own bless item id is
    /// then passed on.
    /// </summary>
    public void ShowGodWeaponEffect(GameObject weaponObj, uint weaponid, string layername)
    {
        WeaponInfo weapon = core.item.WeaponMgr.GetWeaponInfo2(weaponid);
        ShowGodWeaponEffect(weaponObj, weaponid, weapon.m_oGodcastInfo.m_dwGodblessItemID, layername);
    }

    #endregion
}
