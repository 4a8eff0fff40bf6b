/*
 * Plays scripted cutscene stories held by a StorySystem, stepping them each frame from Unity's
 * Update over a dedicated story UI. Init binds this player's handler methods onto the shared
 * Element prototype of each event type and loads the story table. Play then attaches the story UI
 * asynchronously, and OnLoadUIFinish makes the story current, after which Update walks the current
 * group's traces and moves each trace's current event through delay, begin, update, end and done.
 * Clicks on the UI are routed to events in their update phase. Stop, or the story's own end, leads
 * to OnStoryEnd, which notifies callbacks, unloads the UI and restores ambient light, input and
 * audio; separately, Cache and Update keep requesting dialogue glyphs from a font.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GameCore;
using BRAVANIA.UI;

namespace BRAVANIA
{
    public class StoryPlayer : MonoBehaviour
    {
        /// <summary>
        /// Z distance MoveRole adds or subtracts to push a role behind or bring it in front. For
        /// example, a role at z = -500 moved back lands at 1500, and moving it forward again
        /// returns it to -500.
        /// </summary>
        private const int deltaToMoveBack = 2000;
        /// <summary>
        /// Set in Awake, so it holds the most recently awakened component.
        /// </summary>
        public static StoryPlayer Instance;

        public delegate void StoryEndCallback( Story story );

        /// 外部注册的每个播放完的剧情的callback
        public StoryEndCallback storyEndCallback = null;
        /// <summary>
        /// Signature for end callbacks registered with AddCommonStoryEndCallback. The second
        /// argument is the string given at registration, passed back unchanged on every invocation.
        /// </summary>
        public delegate void CommonStoryEndCallback( Story e, string userString );

        /// <summary>
        /// callbackList and userStringList are parallel: entry i of one pairs with entry i of the
        /// other, so every add and remove touches both at the same index.
        /// </summary>
        private MyList<CommonStoryEndCallback> callbackList = new MyList<CommonStoryEndCallback>();
        private MyList<string> userStringList = new MyList<string>();

        private string storyLayerName = "Story";
        ///用于2D 场景中的时候， 加载角色的layer
        private string story2Layername = "Story2";

        #region region for font cache
        /// <summary>
        /// Concatenated dialogue text from Cache, which Update feeds to cacheFont a few characters
        /// per frame. Null or empty turns that work off.
        /// </summary>
        private string cacheString = null;
        /// <summary>
        /// Next position in cacheString to request. It advances by numCharPerFrame each frame and
        /// resets to 0 once it passes the end while isCacheLoop is set.
        /// </summary>
        private int currentCharIndex = 0;
        private UnityEngine.FontStyle fontStyle = FontStyle.Normal;
        private int numCharPerFrame = 1;
        private bool isCacheLoop = true;
        private Font cacheFont = new Font( "HYSH" );
        private int fontSize = 55;
        #endregion


        #region GameObject

        /// <summary>
        /// Remembers the bStopOthers flag given to Play, so OnStoryEnd knows whether to call
        /// ResumeOthers.
        /// </summary>
        private bool isStopOthers = false;

        /// <summary>
        /// True from the moment Play starts the asynchronous UI load until OnLoadUIFinish runs. It
        /// blocks a second Play during that gap, because currentStory is still null then.
        /// </summary>
        private bool isLoadingUI = false;

        /// <summary>
        /// Ambient light captured by SaveSetting at story begin and written back by RestoreSetting
        /// at story end.
        /// </summary>
        private UnityEngine.Color previousAmbient;

        //执行剧情逻辑
        private StorySystem storySystem = null;
        /// <summary>
        /// Story being played, non-null from OnLoadUIFinish until OnStoryEnd. Update, OnClick and
        /// IsPlaying all key off it.
        /// </summary>
        private Story currentStory = null;

        //该段剧情所需要用到的ui对象
        private GameObject defaultNGUICamera = null;
        private GameObject storyUI = null;
        private GameObject clickableArea = null;
        private GameObject background = null;
        private GameObject skipStory = null;
        private GameObject descriptionFrame = null;
        private GameObject description = null;
        private GameObject descriptionClickablePromt = null;
        /// <summary>
        /// Per-side UI slots: index 0 is the left speaker and 1 the right. InitUI fills them and
        /// UnloadUI clears them.
        /// </summary>
        private GameObject[] dialogFrames = new GameObject[2];
        private GameObject[] names = new GameObject[2];
        private GameObject[] lines = new GameObject[2];
        private GameObject[] lineClickablePromts = new GameObject[2];
        /// <summary>
        /// Parent objects under which loaded role models are placed. The parent, not the model,
        /// receives the configured position, rotation and scale.
        /// </summary>
        private GameObject[] roles = new GameObject[2];
        /// <summary>
        /// Original shader per side, saved by OnRoleColorEffectEventBegin while a color effect is
        /// shown and cleared when it is hidden.
        /// </summary>
        private Shader[] shaders = new Shader[2];

        #endregion

        /// <summary>
        /// Handler that OnBackClick runs once. InitUI sets it to the skip handler; Stop and
        /// UnloadUI clear it.
        /// </summary>
        private VoidDelegate	m_backHandler;

        /// <summary>
        /// Converts the story system's Vector to a Unity Vector3 component by component; GetVector
        /// does the reverse.
        /// </summary>
        public static Vector3 GetVector3( Vector v )
        {
            return new Vector3( v.x, v.y, v.z );
        }

        public static Vector GetVector( Vector3 v )
        {
            return new Vector( v.x, v.y, v.z );
        }

        private void Awake()
        {
            Instance = this;
        }

        private void Destroy()
        {
            Instance = null;
        }

        private void Start()
        {
        }

        /// <summary>
        /// Consumes the registered back handler. It calls the handler with a null object and clears
        /// it, so a second back press does nothing, and returns true only when a handler was
        /// present.
        /// </summary>
        public bool OnBackClick()
        {
            if ( m_backHandler != null )
            {
                m_backHandler( null );
                m_backHandler = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Slot returned by AudioManager.PlayInSlot for the current voice clip, or -1 after
        /// StopAudio.
        /// </summary>
        private int audioSlot = -1;

        /// <summary>
        /// Collects the line text and speaker name of every LineEvent in the named story, across
        /// all groups and traces, into cacheString so Update can request those glyphs. An unknown
        /// story name leaves the previous cache untouched. Requires Init to have created
        /// storySystem.
        /// </summary>
        public void Cache( string _storyName )
        {
            Story story = storySystem.GetStory( _storyName );

            if ( story == null )
            {
                return ;
            }
            List<string> cacheList = new List<string>();

            for ( int groupIndex = 0;
                groupIndex < story.groupList.Count;
                ++groupIndex )
            {
                Group group = story.groupList[groupIndex];

                for ( int traceIndex = 0;
                    traceIndex < group.traceList.Count;
                    ++traceIndex )
                {
                    Trace trace = group.traceList[traceIndex];

                    for ( int eventIndex = 0;
                        eventIndex < trace.eventList.Count;
                        ++eventIndex )
                    {
                        Event e = trace.eventList[eventIndex];
                        // Only LineEvent contributes text. The raw line and speaker name are
                        // cached, not the parsed forms with the account name substituted.
                        if ( e as LineEvent != null )
                        {
                            LineEvent le = e as LineEvent;
                            cacheList.Add( le.line );
                            cacheList.Add( le.speakerName );
                            continue;
                        }
                    }
                }
            }

            // Joined with no separator: a line "Hi" spoken by "Ann" contributes "HiAnn".
            cacheString = System.String.Join( System.String.Empty, cacheList.ToArray() );

            // Restarts the per-frame glyph requests from the beginning of the new text.
            currentCharIndex = 0;
        }

        public void CacheOnFirstLogin()
        {
        }


        /// <summary>
        /// Attaches and initializes the story UI, waits 0.2 seconds of scaled game time, then
        /// unloads it again through UnloadUI, which re-enables the default camera's UICamera
        /// component.
        /// </summary>
        private IEnumerator _CacheOnFirstLogin()
        {
            InitUI( Client.UIProxy.AttachtUI( "UI/UI_Story", Client.Instance.UIRoot ) );
            yield return new WaitForSeconds( 0.2f );
            UnloadUI();
        }
        #region Update

        /// <summary>
        /// Runs every frame: first the glyph cache step, then one step of the current story. Story
        /// timing uses Time.unscaledDeltaTime, so cutscenes keep their pace when the time scale
        /// changes.
        /// </summary>
        private void Update()
        {
            if ( !string.IsNullOrEmpty( cacheString ) )
            {
                if ( currentCharIndex < cacheString.Length )
                {
                    // count trims the last request to the characters left. For example, with 5
                    // left and numCharPerFrame at 8, it requests 5; the index then passes the end
                    // and the loop restarts at 0.
                    int count = Math.Min( numCharPerFrame, cacheString.Length - currentCharIndex );
                    cacheFont.RequestCharactersInTexture( cacheString.Substring( currentCharIndex, count ), fontSize, fontStyle );
                    currentCharIndex += numCharPerFrame;
                }

                if ( isCacheLoop && currentCharIndex >= cacheString.Length )
                {
                    currentCharIndex = 0;
                }
            }

            if ( currentStory == null )
            {
                return ;
            }

            // Layers are reapplied every frame so that children added after InitUI, such as
            // asynchronously loaded models, also render on the story layer. The whole UI,
            // including the right role, goes to the Story layer first, so the right role has to be
            // moved to Story2 afterwards.
            Client.UIProxy.SetParentAndAllChildrenToLayer( storyUI.transform, storyLayerName );
            if ( roles[1] )
            {
                Client.UIProxy.SetParentAndAllChildrenToLayer( roles[1].transform, story2Layername );
            }

            currentStory.OnUpdate();
            // A group index past the end means the story has already finished, and nothing more is
            // stepped.
            if ( currentStory.currentGroupIndex >= currentStory.groupList.Count )
            {
                return ;
            }
            Group group = currentStory.groupList[currentStory.currentGroupIndex];
            // A new group is detected by reference comparison against currentGroup. Its OnBegin
            // therefore runs on the first frame the index points at a different group object.
            if ( group != currentStory.currentGroup )
            {
                currentStory.currentGroup = group;
                group.OnBegin();
            }

            group.OnUpdate();
            // Every trace in the group advances in parallel, one state transition per trace per
            // frame, so each phase of an event takes at least one frame.
            foreach ( Trace trace in group.traceList )
            {
                if ( trace.currentEventIndex >= trace.eventList.Count )
                {
                    continue;
                }
                Event e = trace.eventList[trace.currentEventIndex];

                switch ( e.state )
                {
                    case Event.EState.DELAY_TIME:
                        // Once the delay has passed, currentTime is reset. From BEGIN onward it
                        // therefore measures time since the event began, which the handlers
                        // compare against their durations.
                        if ( e.currentTime >= e.delayTime )
                        {
                            e.state = Event.EState.BEGIN;
                            e.currentTime = 0f;
                        }
                        else
                        {
                            e.currentTime += Time.unscaledDeltaTime;
                        }

                        break;

                    case Event.EState.BEGIN:
                        // The begin handler's bool result is not read here.
                        if ( e.onBegin != null )
                        {
                            e.onBegin( e );
                        }
                        // A begin handler may already have moved the event to another state. Only
                        // an event still in BEGIN is advanced to UPDATE, so that change is not
                        // overwritten.
                        if ( e.state == Event.EState.BEGIN )
                        {
                            e.state = Event.EState.UPDATE;
                        }
                        e.currentTime += Time.unscaledDeltaTime;
                        break;

                    case Event.EState.UPDATE:
                        // An event without an update handler ends on the next frame. Otherwise the
                        // handler returning false ends it, and true keeps it in UPDATE.
                        if ( e.onUpdate == null )
                        {
                            e.state = Event.EState.END;
                        }
                        else
                        {
                            if ( !e.onUpdate( e ) )
                            {
                                e.state = Event.EState.END;
                            }
                        }
                        e.currentTime += Time.unscaledDeltaTime;
                        break;

                    case Event.EState.END:
                        if ( e.onEnd != null )
                        {
                            e.onEnd( e );
                        }
                        e.state = Event.EState.DONE;
                        // Only the last event of the trace named endTraceName closes the group.
                        // Other traces may still be mid-event; they are left where they are when
                        // the next group starts.
                        if ( ( trace.currentEventIndex == trace.eventList.Count - 1 ) && ( trace.name == group.endTraceName ) )
                        {
                            group.OnEnd();
                            group.End();
                            // Advancing the index lets the next frame's group check call OnBegin
                            // for the following group.
                            ++currentStory.currentGroupIndex;
                            if ( currentStory.currentGroupIndex >= currentStory.groupList.Count )
                            {
                                // After the final group the story's OnEnd runs and Update returns
                                // at once, skipping the remaining traces and the story time
                                // increment.
                                currentStory.OnEnd();
                                return ;
                            }
                        }
                        // Moves to the trace's next event, which is processed from the next frame
                        // on.
                        ++trace.currentEventIndex;

                        break;

                    case Event.EState.DONE:
                        continue;
                }
            }
            // Total story time, advanced only on frames where the story did not finish.
            currentStory.currentTime += Time.unscaledDeltaTime;
        }

        #endregion

        /// <summary>
        /// Routes a click on the clickable area to each trace's current event in the current group,
        /// but only to events in the UPDATE phase. Events in other phases, and traces already past
        /// their last event, are skipped.
        /// </summary>
        private void OnClick( GameObject go )
        {
            if ( currentStory == null )
            {
                return ;
            }
            if ( currentStory.currentGroupIndex >= currentStory.groupList.Count )
            {
                return ;
            }

            MyList<Trace> _traceList = currentStory.groupList[currentStory.currentGroupIndex].traceList;
            foreach ( Trace trace in _traceList )
            {
                if ( trace.currentEventIndex >= trace.eventList.Count )
                {
                    continue;
                }
                Event e = trace.eventList[trace.currentEventIndex];
                if ( e.state == Event.EState.UPDATE )
                {
                    if ( e.onClick != null )
                    {
                        e.onClick( e );
                    }
                }
            }
        }



        /// <summary>
        /// The skip button and the back key both end the story at once through Stop.
        /// </summary>
        private void OnSkipStoryButtonClicked( GameObject go )
        {
            Stop();
        }

        #region API
        /// <summary>
        /// Installs GetParsedString as the text parser and binds handler methods to the shared
        /// Element prototype of each event type, looked up by type name in Element's dictionary,
        /// then loads the story table. Each listed type must already be in that dictionary, because
        /// the lookup result is used without a check. It also caches the UI root's Camera child,
        /// whose blur and UICamera components are toggled later.
        /// </summary>
        public bool Init()
        {
            Element.parser = GetParsedString;

            defaultNGUICamera = Client.Instance.UIRoot.transform.Find( "Camera" ).gameObject;

            Element tmp = null;
            Element.GetElementDict().TryGetValue( typeof( Story ).Name, out tmp );
            tmp.onBegin = OnStoryBegin;
            tmp.onEnd = OnStoryEnd;

            Element.GetElementDict().TryGetValue( typeof( XAnimationEvent ).Name, out tmp );
            tmp.onBegin = OnXAnimationEventBegin;
            tmp.onUpdate = OnXAnimationEventUpdate;
            tmp.onEnd = OnXAnimationEventEnd;

            Element.GetElementDict().TryGetValue( typeof( LineEvent ).Name, out tmp );
            tmp.onBegin = OnLineEventBegin;
            tmp.onUpdate = OnLineEventUpdate;
            tmp.onClick = OnLineEventClick;
            tmp.onEnd = OnLineEventEnd;


            Element.GetElementDict().TryGetValue( typeof( DescriptionEvent ).Name, out tmp );
            tmp.onBegin = OnDescriptionEventBegin;
            tmp.onUpdate = OnDescriptionEventUpdate;
            tmp.onClick = OnDescriptionEventClick;
            tmp.onEnd = OnDescriptionEventEnd;

            Element.GetElementDict().TryGetValue( typeof( BlurEffectEvent ).Name, out tmp );
            tmp.onBegin = OnBlurEffectEventBegin;

            Element.GetElementDict().TryGetValue( typeof( BackgroundEffect ).Name, out tmp );
            tmp.onBegin = OnBackgroundEffectEventBegin;

            Element.GetElementDict().TryGetValue( typeof( RoleColorEffect ).Name, out tmp );
            tmp.onBegin = OnRoleColorEffectEventBegin;

            Element.GetElementDict().TryGetValue( typeof( RoleCreateEvent ).Name, out tmp );
            tmp.onBegin = OnRoleCreateEventBegin;
            tmp.onUpdate = OnRoleCreateEventUpdate;

            Element.GetElementDict().TryGetValue( typeof( RoleDestroyEvent ).Name, out tmp );
            tmp.onBegin = OnRoleDestroyEventBegin;

            Element.GetElementDict().TryGetValue( typeof( RoleAnimationEvent ).Name, out tmp );
            tmp.onBegin = OnRoleAnimationEventBegin;
            tmp.onUpdate = OnRoleAnimationEventUpdate;
            tmp.onEnd = OnRoleAnimationEventEnd;

            return ReloadStoryFile();
        }

        public bool ReloadStoryFile()
        {
            // Replaces storySystem with a fresh one, discarding any loaded stories. It loads from
            // filePath either partially, with Play then loading each story on demand, or in full,
            // depending on partialLoad.
            storySystem = new StorySystem();
			bool bRet = false;
			if( partialLoad )
			{
	        	bRet = storySystem.PartialLoadFromFile( filePath );
			}
			else
			{
				bRet = storySystem.LoadFromFile( filePath );
			
			}
            return true;
        }
		
		
		/// <summary>
		/// Story table path and loading mode, read by ReloadStoryFile and Play. Change them before
		/// Init or ReloadStoryFile so they take effect.
		/// </summary>
		public static string filePath = "Tables/Stories";
		
		public static bool partialLoad = true;
	

        /// <summary>
        /// True while a story is playing; false during the asynchronous UI load that Play starts.
        /// </summary>
        public bool IsPlaying()
        {
            return ! ( currentStory == null );
        }

        //bStopOthers is to stop net and user input
        public bool Play( string _name, bool bStopOthers )
        {
            // Play refuses while a story is playing or its UI is still loading, and when the story
            // cannot be partially loaded or found. A true result only means the request was
            // accepted: the story starts later, in OnLoadUIFinish, once the UI prefab arrives.
            if ( currentStory != null )
            {
                return false;
            }
            if ( isLoadingUI )
            {
                return false;
            }

            // In partial mode each story is loaded on demand before the lookup.
            if ( partialLoad && !storySystem.PartialLoadStory( _name ) )
            {
                return false;
            }

            Story destStory = storySystem.GetStory( _name );
            if ( destStory == null )
            {
                return false;
            }

            // Stopping other systems starts immediately in a coroutine, running alongside the UI
            // load.
            isStopOthers = bStopOthers;
            if ( isStopOthers )
            {
                StartCoroutine( StopOthers() );
            }

            // Set before the asynchronous call, so a second Play made before the callback is
            // refused.
            isLoadingUI = true;
            // destStory is captured by the closure, so the story found now is the one started when
            // the load finishes.
            Client.UIProxy.AttachtUIAsync( "UI/UI_Story", delegate( UnityEngine.Object obj )
            {
                OnLoadUIFinish( obj, destStory );
            }, Client.Instance.UIRoot );
            return true;
        }

        /// <summary>
        /// Signals the cutscene start to CoreProxy, disables user input, and stops the current
        /// hero's path movement when core, path manager and account all exist. One frame later it
        /// also sets DisableCore. ResumeOthers undoes all three settings.
        /// </summary>
        private IEnumerator StopOthers()
        {
			CoreProxy.OnCutSceneChange(true);
            UserControl.Instance.Enable = false;

            CCore core = CSingletonCore.Instance().Core;
            if ( core != null && core.PathMgr != null && core.Account != null )
            {
                core.PathMgr.StopMove( core.Account.CurHero, true );
            }

            yield return null;
            Client.Instance.DisableCore = true;
        }

        private void ResumeOthers()
        {
            Client.Instance.DisableCore = false;
			CoreProxy.OnCutSceneChange(false);
            UserControl.Instance.Enable = true;
        }

        //强制让Story播放完
        public bool Stop()
        {
            // Clears the back handler, then ends the current story through the same OnStoryEnd
            // used for normal completion, so callbacks fire as usual. With no story playing it
            // does nothing else. A Stop during the UI load does not cancel that load; the story
            // still starts when the load completes.
            m_backHandler = null;

            if ( currentStory == null )
            {
                return true;
            }
            OnStoryEnd( currentStory );
            return true;
        }
        #endregion



        #region Utility

        /// <summary>
        /// Completes Play. It clears the loading flag, wires up the new UI, makes the story current
        /// and shows the background, then calls the story's onBegin handler.
        /// </summary>
        private void OnLoadUIFinish( UnityEngine.Object obj, Story destStory )
        {
            isLoadingUI = false;
            InitUI( obj as GameObject );

            currentStory = destStory;
            background.SetActive( true );

            if ( currentStory.onBegin != null )
            {
                currentStory.onBegin( currentStory );
            }
        }

        /// <summary>
        /// Caches every UI object the player drives, for both dialog sides, by fixed hierarchy
        /// paths under the attached prefab, which must contain each of them. Frames, prompts and
        /// background stay hidden until events show them. It also disables the default camera's
        /// UICamera component, which UnloadUI re-enables, and registers the click and skip
        /// handlers.
        /// </summary>
        private void InitUI( GameObject ui )
        {
            SetDefaultUICameraEnabled( false );

            storyUI = ui;
            Client.UIProxy.SetParentAndAllChildrenToLayer( storyUI.transform, storyLayerName );

            clickableArea = storyUI.transform.Find( "ClickableArea" ).gameObject;
            Client.UIProxy.RegisterClickEvent( clickableArea, OnClick );

            background = storyUI.transform.Find( "Background" ).gameObject;
            background.SetActive( false );

            for ( int index = 0;index < 2;++index )
            {
                // Index 0 maps to NPC_01 and index 1 to NPC_02; the left side, for example, uses
                // Foreground/Dialog/NPC_01/Textwidget.
                string dialogShortName = string.Format( "Foreground/Dialog/NPC_0{0}/Textwidget", index + 1 );
                this.dialogFrames[index] = storyUI.transform.Find( dialogShortName ).gameObject;
                dialogFrames[index].SetActive( false );

                names[index] = dialogFrames[index].transform.Find( "title/text" ).gameObject;

                lines[index] = dialogFrames[index].transform.Find( "Text" ).gameObject;

                lineClickablePromts[index] = dialogFrames[index].transform.Find( "Skip" ).gameObject;
                lineClickablePromts[index].SetActive( false );

                string roleShortName = string.Format( "Foreground/Dialog/NPC_0{0}/Hero_model/Role", index + 1 );
                roles[index] = storyUI.transform.Find( roleShortName ).gameObject;
                // Leftover children under the role parent are removed, so each playback starts
                // with empty role slots.
                Client.UIProxy.DestroyAllChildren( roles[index] );

                dialogFrames[index].transform.parent.animation.enabled = false;
            }


            descriptionFrame = storyUI.transform.Find( "Foreground/Story" ).gameObject;
            descriptionFrame.SetActive( false );

            description = descriptionFrame.transform.Find( "Text" ).gameObject;

            descriptionClickablePromt = descriptionFrame.transform.Find( "Skip" ).gameObject;
            descriptionClickablePromt.SetActive( false );

            skipStory = storyUI.transform.Find( "Foreground/Skip_bn" ).gameObject;
            Client.UIProxy.RegisterClickEvent( skipStory, OnSkipStoryButtonClicked );

            m_backHandler = OnSkipStoryButtonClicked;
        }



        /// <summary>
        /// Darkens ambient light to a fixed grey for the story, keeping the old value in
        /// previousAmbient for RestoreSetting.
        /// </summary>
        private void SaveSetting()
        {
            previousAmbient = RenderSettings.ambientLight;
            RenderSettings.ambientLight = new UnityEngine.Color( 0.2f, 0.2f, 0.2f, 1.0f );
        }

        private void RestoreSetting()
        {
            RenderSettings.ambientLight = previousAmbient;
        }

        /// <summary>
        /// Toggles a MonoBehaviour on the cached default UI camera, found by component type name.
        /// The component must exist there.
        /// </summary>
        private void SetDefaultNGUICameraComponentEnabled( string componentName, bool _enabled )
        {
            MonoBehaviour mb = defaultNGUICamera.GetComponent( componentName ) as MonoBehaviour;
            mb.enabled = _enabled;
        }
        private void SetBlurEffectEnabled( bool _enabled )
        {
            SetDefaultNGUICameraComponentEnabled( "BlurEffect", _enabled );
        }

        private void SetDefaultUICameraEnabled( bool _enabled )
        {
            SetDefaultNGUICameraComponentEnabled( "UICamera", _enabled );
        }

        /// <summary>
        /// Turns blur off and returns input to the default UI camera, then destroys the story UI
        /// and drops every cached reference. Role loads that finish afterwards see a null role
        /// parent and discard their model.
        /// </summary>
        private void UnloadUI()
        {
            SetBlurEffectEnabled( false );
            SetDefaultUICameraEnabled( true );

            UnityEngine.Object.Destroy( storyUI );

            m_backHandler = null;
            storyUI = null;
            clickableArea = null;
            background = null;


            descriptionFrame = null;
            description = null;
            descriptionClickablePromt = null;

            for ( int index = 0;index < 2;++index )
            {
                dialogFrames[index] = null;
                names[index] = null;
                lines[index] = null;
                lineClickablePromts[index] = null;
                roles[index] = null;
            }
        }

        //工程中尽量使用该api去执行，而不是resMgr
        private GameObject LoadRole( int _roleID, bool _isLeftRole, Vector _positionDelta = null, ResMgr.OnLoadFinished onFinish = null )
        {
            // Replaces the role on one side: the old model is destroyed, then the model for
            // _roleID from the role table is loaded. With onFinish the load is asynchronous: null
            // is returned, and placement plus onFinish happen in the callback. Without onFinish,
            // loading and placement are immediate and the role parent is returned. An item ID of 0
            // logs an error and returns null without calling onFinish.
            DestroyRole( _isLeftRole );

            int index = _isLeftRole ? 0 : 1;
            GameObject fatherOfRole = roles[index];

            // A new StoryAnimationPlayer is added on each load; DestroyRole removes the previous
            // one.
            fatherOfRole.AddComponent<StoryAnimationPlayer>();

            RoleItem item = CoreProxy.GetGameCore().GetRoleItem( ( uint )_roleID );
            if ( item.ID == 0 )
            {
                Logger.LogError( string.Format( "LoadRole(id:{0}) failed!", _roleID ) );
                return null;
            }

            GameObject go = null;

            if ( onFinish != null )
            {
                // Placement runs before onFinish, so the caller's callback sees the model already
                // under the role parent. If the UI was unloaded meanwhile, the model is destroyed
                // but onFinish is still called.
                RoleLoader.Instance.LoadResource( item.Animation, item.SkinnedMesh, delegate( UnityEngine.Object o )
                {
                    OnRoleLoadFinished( o as GameObject, _roleID, _isLeftRole, _positionDelta );
                    onFinish( o );
                }, false );
                //indicating async load
                return null;
            }
            else
            {
                go = RoleLoader.Instance.LoadResource( item.Animation, item.SkinnedMesh );
                OnRoleLoadFinished( go, _roleID, _isLeftRole, _positionDelta );
            }

            return fatherOfRole;
        }


        /// <summary>
        /// Places a loaded model at the origin of its side's role parent. It then applies the
        /// position, rotation and scale from the story's RoleConfig for that side to the parent, or
        /// zero position and rotation with unit scale when no config exists, plus the optional
        /// offset. For example, a left position of (-100,0,50) with delta (0,0,20) puts the parent
        /// at (-100,0,70).
        /// </summary>
        private void OnRoleLoadFinished( GameObject go, int _roleID, bool _isLeftRole, Vector _positionDelta = null )
        {
            GameObject newRole = go;
            RimConfig.ModifyRim( newRole, RimConfig.Present );

            int index = _isLeftRole ? 0 : 1;
            GameObject fatherOfRole = roles[index];
            // Null when UnloadUI ran while an asynchronous load was pending; the late model is
            // destroyed instead of being kept.
            if ( fatherOfRole == null )
            {
                //the FSM has change.
                UnityEngine.Object.Destroy( go );
                return ;
            }
            newRole.transform.parent = fatherOfRole.transform;
            newRole.transform.localPosition = new Vector3( 0f, 0f, 0f );
            newRole.transform.localRotation = Quaternion.identity;
            newRole.transform.localScale = new Vector3( 1f, 1f, 1f );

            // The left role goes to the Story layer and the right to Story2, matching what Update
            // reapplies each frame.
            if ( _isLeftRole )
            {
                Client.UIProxy.SetParentAndAllChildrenToLayer( fatherOfRole.transform, storyLayerName );
            }
            else
            {
                Client.UIProxy.SetParentAndAllChildrenToLayer( fatherOfRole.transform, story2Layername );
            }

            // Only direct children of the model are checked; their skinned meshes stop using light
            // probes.
            for ( int childIndex = 0;childIndex < newRole.transform.childCount;++childIndex )
            {
                GameObject part = newRole.transform.GetChild( childIndex ).gameObject;
                SkinnedMeshRenderer smr = part.GetComponent<SkinnedMeshRenderer>();
                if ( smr )
                    smr.useLightProbes = false;
            }


            RoleConfig rc = storySystem.GetRoleConfig( _roleID );


            Vector localPosition = null;
            Vector localRotation = null;
            Vector localScale = null;
            if ( rc == null )
            {
                localPosition = Vector.zero;
                localRotation = Vector.zero;
                localScale = new Vector( 1f, 1f, 1f );
            }
            else
            {
                localPosition = new Vector( _isLeftRole ? rc.leftRolePosition : rc.rightRolePosition );
                localRotation = new Vector( _isLeftRole ? rc.leftRoleRotation : rc.rightRoleRotation );
                localScale = new Vector( _isLeftRole ? rc.leftRoleScale : rc.rightRoleScale );
            }
            // Explicit cast operators on Vector convert to Unity's Vector3.
            fatherOfRole.transform.localPosition = ( Vector3 )localPosition;
            fatherOfRole.transform.localEulerAngles = ( Vector3 )localRotation;
            fatherOfRole.transform.localScale = ( Vector3 )localScale;


            if ( _positionDelta != null )
            {
                fatherOfRole.transform.localPosition += ( Vector3 )_positionDelta;
            }
        }

        /// <summary>
        /// Clears one side: it removes the StoryAnimationPlayer, disables the Animation component
        /// and destroys all loaded models, but keeps the role parent itself. Does nothing once
        /// UnloadUI has nulled the slot.
        /// </summary>
        private void DestroyRole( bool _bLeftRole )
        {
            int index = _bLeftRole ? 0 : 1;

            if ( roles[index] )
            {
                UnityEngine.Object.Destroy( roles[index].GetComponent<StoryAnimationPlayer>() );

                Animation roleAnimation = roles[index].GetComponent<Animation>();
                roleAnimation.enabled = false;

                Client.UIProxy.DestroyAllChildren( roles[index] );
            }
        }

        /// <summary>
        /// Shifts a role's z only when it is on the other side of zero. Moving back adds
        /// deltaToMoveBack to a negative z, moving forward subtracts it from a positive z, and z =
        /// 0 never changes. For example, z = -300 moved back gives 1700, and moving forward from
        /// 1700 gives -300.
        /// </summary>
        private void MoveRole( bool isLeftRole, bool toBack )
        {
            GameObject role = roles[isLeftRole ? 0 : 1];

            ///姿态是在z平面中斜向下
            Vector3 pos = role.transform.localPosition;
            if ( toBack )
            {
                pos.z += pos.z < 0 ? deltaToMoveBack : 0;
            }
            else
            {
                pos.z += pos.z > 0 ? -deltaToMoveBack : 0;
            }
            role.transform.localPosition = pos;
        }

        /// <summary>
        /// Brings the given side forward and pushes the opposite side back.
        /// </summary>
        private void MoveRoleForwardAndBack( bool isLeftRole )
        {
            MoveRole( isLeftRole, false );
            MoveRole( !isLeftRole, true );
        }

        /// <summary>
        /// Installed as Element.parser in Init. Replaces every case-sensitive occurrence of
        /// "player" with the account's name, including inside longer words such as "players". With
        /// no account the text is returned unchanged.
        /// </summary>
        private string GetParsedString( string str )
        {
            if ( Player.Instance.GetAccount() == null )
            {
                return str;
            }
            return str.Replace( "player", Player.Instance.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName );
        }

        /// <summary>
        /// Splits text into visible characters, each carrying any bracketed tags that precede it,
        /// so tags are never counted or split. For example, "[ff0000]ab" gives "[ff0000]a" and "b".
        /// Tags at the very end attach to nothing and are dropped, so "ab[-]" gives "a" and "b"; a
        /// '[' with no closing ']' counts as an ordinary character.
        /// </summary>
        private List<string> GetAlphaChars( string strOrigin )
        {
            List<string> rlt = new List<string>();
            int i = 0;
            while ( i < strOrigin.Length )
            {
                string newChar = string.Empty;
                while ( i < strOrigin.Length && strOrigin[i] == '[' )
                {
                    int j = i + 1;
                    for ( ;j < strOrigin.Length;++j )
                    {
                        if ( strOrigin[j] == ']' )
                        {
                            break;
                        }
                    }
                    // j reaching the end means no ']' follows. The loop is left so the '[' is
                    // taken below as a plain character.
                    if ( j != strOrigin.Length )
                    {
                        newChar += strOrigin.Substring( i, j - i + 1 );
                        i = j + 1;

                        if ( i == strOrigin.Length )
                        {
                            return rlt;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                newChar += strOrigin.Substring( i, 1 );
                ++i;

                rlt.Add( newChar );
            }
            return rlt;
        }

        /// <summary>
        /// Any single '[' or ']' counts, even one that does not form a complete tag.
        /// </summary>
        private bool ContainNGUITextTag( string strOrigin )
        {
            return ( strOrigin.IndexOfAny( new char[] { '[',']' } ) >= 0 );
        }

        /// <summary>
        /// Builds the typewriter reveal of the text after time seconds at numWordPerSecond
        /// characters per second. Text containing brackets takes the tag-aware path.
        /// </summary>
        private string ComputeAlphaString( string strOrigin, float numWordPerSecond, float time )
        {
            if ( ContainNGUITextTag( strOrigin ) )
            {
                return ComputeAlphaStringWithNGUITag( strOrigin, numWordPerSecond, time );
            }
            return ComputeAlphaStringWithoutNGUITag( strOrigin, numWordPerSecond, time );
        }

        /// <summary>
        /// Applies the same fade as the tag-free version, but over GetAlphaChars units so embedded
        /// tags stay intact. Units before the reveal point are copied, the next numOtherChars units
        /// each get a hex tag, and the rest follows with no extra tag in front.
        /// </summary>
        private string ComputeAlphaStringWithNGUITag( string strOrigin, float numWordPerSecond, float time )
        {
            if ( numWordPerSecond == 0f )
            {
                return strOrigin;
            }

            // Example: 10 characters per second at 0.55 s gives 5.5, so five units are fully
            // shown. numOtherChars = max(1, (int)3) = 3 and dAlpha = 85, giving tags [AA], [55]
            // and [00] on units 5, 6 and 7.
            float passedNumWord = numWordPerSecond * time;
            int index = Mathf.FloorToInt( passedNumWord );
            List<string> chars = GetAlphaChars( strOrigin );
            if ( index >= chars.Count )
            {
                return strOrigin;
            }

            float offset = passedNumWord - index;
            // The fade width grows with speed and is at least one character. A zero speed already
            // returned the text whole above.
            int numOtherChars = Math.Max( 1, ( int )( numWordPerSecond * 0.3f ) );
            int dAlpha = ( int )255 / numOtherChars;

            StringBuilder ret = new StringBuilder();
            for ( int i = 0;i < index;++i )
            {
                ret.Append( chars[i] );
            }

            int alpha = 255;
            for ( int j = 0;j < numOtherChars;++j )
            {
                int k = j + index;
                if ( k >= chars.Count )
                {
                    break;
                }

                ret.AppendFormat( "[{0:X2}]", alpha - dAlpha );
                ret.Append( chars[k] );
                alpha -= dAlpha;
            }

            for ( int l = index + numOtherChars;l < chars.Count;++l )
            {
                ret.Append( chars[l] );
            }

            return ret.ToString();
        }

        /// <summary>
        /// Tag-free reveal: copies the first index characters and tags each of the next
        /// numOtherChars characters with a stepped hex value. If any text remains it adds [00]
        /// before the rest. At 4 characters per second, numOtherChars = max(1, 1) = 1 and dAlpha =
        /// 255, so the single fading character gets [00].
        /// </summary>
        private string ComputeAlphaStringWithoutNGUITag( string strOrigin, float numWordPerSecond, float time )
        {
            if ( numWordPerSecond == 0f )
            {
                return strOrigin;
            }


            float passedNumWord = numWordPerSecond * time;
            int index = Mathf.FloorToInt( passedNumWord );
            // Once index reaches the length the whole text is returned, which is the finished
            // state for callers.
            if ( index >= strOrigin.Length )
            {
                return strOrigin;
            }
            float offset = passedNumWord - index;
            int numOtherChars = Math.Max( 1, ( int )( numWordPerSecond * 0.3f ) );
            int dAlpha = ( int )255 / numOtherChars;

            StringBuilder ret = new StringBuilder();
            ret.Append( strOrigin.Substring( 0, index ) );


            int alpha = 255;
            for ( int j = 0;j < numOtherChars;++j )
            {
                int k = j + index;
                if ( k >= strOrigin.Length )
                {
                    break;
                }

                // X2 formats the value as two uppercase hex digits; 170, for example, becomes AA.
                ret.AppendFormat( "[{0:X2}]", alpha - dAlpha );
                ret.Append( strOrigin[k] );
                alpha -= dAlpha;
            }
            if ( ( index + numOtherChars ) < strOrigin.Length )
            {
                ret.AppendFormat( "[00]" );
                ret.Append( strOrigin.Substring( index + numOtherChars ) );
            }

            return ret.ToString();
        }

        #endregion

        #region XAnimationEvent

        /// <summary>
        /// Starts an animation clip on one of three targets, chosen by comparing targetType with
        /// the entries of XAnimationEvent.targetTypes: entry 1 the dialog frame, entry 0 the role,
        /// entry 2 the description frame. Clicks are disabled while it runs. Frame and description
        /// targets are shown with empty text and start at once. A role target with roleID &gt; 0 is
        /// loaded asynchronously, and its clip starts in the load callback. An unmatched targetType
        /// logs an error.
        /// </summary>
        private bool OnXAnimationEventBegin( Element _element )
        {
            XAnimationEvent _xAnimationEvent = _element as XAnimationEvent;

            clickableArea.SetActive( false );

            int _index = _xAnimationEvent.isLeftOne ? 0 : 1;
            Animation _animation = null;
            if ( _xAnimationEvent.targetType == XAnimationEvent.targetTypes[1] ) //frame
            {
                _animation = dialogFrames[_index].GetComponent<Animation>();

                dialogFrames[_index].SetActive( true );
                Client.UIProxy.SetLabelText( lines[_index], string.Empty );
                InitXAnimationEvent( _xAnimationEvent, _animation );
            }
            else if ( _xAnimationEvent.targetType == XAnimationEvent.targetTypes[0] ) //role
            {
                if ( _xAnimationEvent.roleID > 0 )
                {

                    LoadRole( _xAnimationEvent.roleID, _xAnimationEvent.isLeftOne, null, delegate( UnityEngine.Object o )
                    {
                        _animation = roles[_index].GetComponent<Animation>();
                        InitXAnimationEvent( _xAnimationEvent, _animation );
                    } );
                }
            }
            else if ( _xAnimationEvent.targetType == XAnimationEvent.targetTypes[2] ) //description
            {
                _animation = descriptionFrame.GetComponent<Animation>();

                descriptionFrame.SetActive( true );
                Client.UIProxy.SetLabelText( description, string.Empty );
                InitXAnimationEvent( _xAnimationEvent, _animation );
            }
            else
            {
                Logger.LogError( string.Format( "story({0})'s {1}({2}) doesn't in standard value set!", currentStory.name, _xAnimationEvent.GetTagName(), _xAnimationEvent.name ) );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enables the named clip on layer 1 with full weight and Blend mode. It starts at time 0
        /// for speed &gt;= 0, or at the clip's length for negative speed so it plays backwards. The
        /// Animation and its state are stored on the event for the update and end handlers. A
        /// missing clip logs an error and leaves animationState null, so the next update ends the
        /// event.
        /// </summary>
        private void InitXAnimationEvent( XAnimationEvent _xAnimationEvent, Animation _animation )
        {
            AnimationState animationState = null;

            _animation.enabled = true;
            _xAnimationEvent.animation = _animation;
            animationState = _animation[_xAnimationEvent.animationClip];


            if ( animationState == null )
            {
                Logger.LogError( string.Format( "story({0})'s {1}({2})'s animation clip({3}) doesn't exits!", currentStory.name, _xAnimationEvent.GetTagName(),
                    _xAnimationEvent.name, _xAnimationEvent.animationClip ) );
                return ;
            }
            animationState.layer = 1;
            animationState.weight = 1.0f;
            animationState.enabled = true;
            //speed >= 0.0f --> normal
            //else --> reverse
            animationState.time = ( _xAnimationEvent.speed >= 0.0f ) ? 0.0f : animationState.length;
            animationState.speed = _xAnimationEvent.speed;
            animationState.blendMode = AnimationBlendMode.Blend;

            _xAnimationEvent.animationState = animationState;
        }

        /// <summary>
        /// Keeps the event running until its clip stops. While a role is still loading, animation
        /// is null and the event waits. With no clip state, because the clip is missing or a role
        /// target has roleID 0 or less, it ends at once.
        /// </summary>
        private bool OnXAnimationEventUpdate( Element _element )
        {
            XAnimationEvent xAnimationEvent = _element as XAnimationEvent;

            if ( xAnimationEvent.targetType == XAnimationEvent.targetTypes[0] && xAnimationEvent.roleID > 0 && xAnimationEvent.animation == null )
            {
                return true;
            }
            //for createXXX
            if ( xAnimationEvent.animationState == null )
            {
                return false;
            }


            if ( xAnimationEvent.animation.IsPlaying( xAnimationEvent.animationClip ) == false )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns the Animation component off, if one was assigned, so the finished clip stops
        /// affecting the target.
        /// </summary>
        private bool OnXAnimationEventEnd( Element _element )
        {
            XAnimationEvent xAnimationEvent = _element as XAnimationEvent;
            if ( xAnimationEvent.animation != null )
            {
                xAnimationEvent.animation.enabled = false;
            }
            return true;
        }

        #endregion

        #region LineEvent
        /// <summary>
        /// Shows one side's dialog frame with the speaker's parsed name and an empty line, turning
        /// off the frame's Animation component. The click area and prompt stay hidden until the
        /// unclickable time has passed, and the voice clip starts if the line has one. Lines
        /// containing brackets get a white base color; others get a fixed brown.
        /// </summary>
        private bool OnLineEventBegin( Element _element )
        {
            LineEvent le = _element as LineEvent;
            int index = le.isLeftRole ? 0 : 1;

            GameObject dialogFrame = this.dialogFrames[index];
            GameObject name = this.names[index];
            GameObject line = this.lines[index];

            if ( ContainNGUITextTag( le.lineParsed ) )
            {
                Client.UIProxy.SetWidgetColor( line, Color.white );
            }
            else
            {
                Client.UIProxy.SetWidgetColor( line, new UnityEngine.Color( 90f / 255, 61f / 255, 34f / 255 ) );
            }
            dialogFrame.SetActive( true );

            Animation _animation = dialogFrame.GetComponent<Animation>();
            _animation.enabled = false;

            clickableArea.SetActive( false );
            lineClickablePromts[index].SetActive( false );

            Client.UIProxy.SetLabelText( name, le.speakerNameParsed );
            Client.UIProxy.SetLabelText( line, string.Empty );

            PlayAudio( le.audioPath );

            return true;
        }

        /// <summary>
        /// Moves a line through three stages by the event's currentTime, counted from the event's
        /// begin: typing, then a period where clicks do nothing, then a clickable period. Returning
        /// false ends the event.
        /// </summary>
        private bool OnLineEventUpdate( Element _element )
        {
            LineEvent le = _element as LineEvent;
            int index = le.isLeftRole ? 0 : 1;

            GameObject lineObj = lines[index];
            switch ( le.stage )
            {
                case LineEvent.EStage.LINE_ANIMATION:
                    {
                        // The stage check uses the raw string length, which includes tag
                        // characters. For example, a 10-character line at 20 characters per second
                        // moves on once numWord exceeds 10, at 0.55 s. Tagged lines are already
                        // fully shown earlier, because ComputeAlphaString counts only visible
                        // units.
                        float passedNumWord = le.currentTime * storySystem.numWordPerSecond;
                        int numWord = ( int )passedNumWord;
                        if ( numWord > le.lineParsed.Length )
                        {
                            numWord = le.lineParsed.Length;
                            le.stage = LineEvent.EStage.UNCLICKABLE_TIME;
                        }

                        string lineText = ComputeAlphaString( le.lineParsed, storySystem.numWordPerSecond, le.currentTime );
                        Client.UIProxy.SetLabelText( lineObj, lineText );
                    }

                    break;

                case LineEvent.EStage.UNCLICKABLE_TIME:
                    // Once the unclickable end time has passed, the click area and this side's
                    // prompt appear.
                    if ( le.currentTime > le.GetUnclickableEndTime( storySystem.numWordPerSecond ) )
                    {
                        le.stage = LineEvent.EStage.CLICKABLE_TIME;


                        clickableArea.SetActive( true );
                        lineClickablePromts[index].SetActive( true );
                    }
                    break;

                case LineEvent.EStage.CLICKABLE_TIME:
                    // Auto-play ends the line after whichever is longer: reading time at the
                    // auto-play speed, or the voice clip length. When a clip path exists but no
                    // positive length is reported, 10 seconds is assumed. For example, 30
                    // characters at 10 per second gives 3 s; with a 4.5 s clip the line lasts
                    // until currentTime passes 4.5 s.
                    if ( Client.UIProxy.IsAutoPlay() )
                    {
                        float delayedAudioLength = 0;
                        if ( !string.IsNullOrEmpty( le.audioPath ) )
                        {
                            delayedAudioLength = AudioManager.Instance.GetSlotAudioLength( audioSlot );
                            if ( delayedAudioLength <= 0 )
                            {
                                delayedAudioLength = 10;
                            }
                        }

                        float needPlayTime = Mathf.Max( ( float )le.lineParsed.Length / ( float )storySystem.numWordPerSecondWhenAutoPlay,
                            delayedAudioLength );

                        if ( le.currentTime > needPlayTime )
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Manual play ends the line once GetClickableEndTime has passed, unless
                        // isInfiniteClickableTime keeps it up until a click.
                        if ( !le.isInfiniteClickableTime && le.currentTime > le.GetClickableEndTime( storySystem.numWordPerSecond ) )
                        {
                            return false;
                        }
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// A click finishes the line only in the clickable stage. Clicks while typing or during the
        /// unclickable time are ignored and do not skip the animation.
        /// </summary>
        private bool OnLineEventClick( Element _element )
        {
            LineEvent le = _element as LineEvent;
            if ( le.stage != LineEvent.EStage.CLICKABLE_TIME )
            {
                return true;
            }


            le.End();
            return true;
        }

        /// <summary>
        /// Hides the frame unless the line asked to stay visible, always hides the click area and
        /// prompt, and stops the voice clip.
        /// </summary>
        private bool OnLineEventEnd( Element _element )
        {
            LineEvent le = _element as LineEvent;
            int index = le.isLeftRole ? 0 : 1;

            if ( !le.isStillShowAfterEnd )
            {
                dialogFrames[index].SetActive( false );
            }

            clickableArea.SetActive( false );
            lineClickablePromts[index].SetActive( false );

            StopAudio();

            return true;
        }
        #endregion

        #region DescriptionEvent
        /// <summary>
        /// Shows the description frame with empty text in white or brown, depending on brackets,
        /// and starts its voice clip. Unlike a line, a description accepts clicks from the start,
        /// so a click can complete the current paragraph's typing at once.
        /// </summary>
        private bool OnDescriptionEventBegin( Element _element )
        {
            DescriptionEvent de = _element as DescriptionEvent;

            if ( ContainNGUITextTag( de.descriptionParsed ) )
            {
                Client.UIProxy.SetWidgetColor( description, Color.white );
            }
            else
            {
                Client.UIProxy.SetWidgetColor( description, new UnityEngine.Color( 90f / 255, 61f / 255, 34f / 255 ) ); ;
            }
            descriptionFrame.SetActive( true );
            description.SetActive( true );
            Client.UIProxy.SetLabelText( description, string.Empty );

            clickableArea.SetActive( true );
            descriptionClickablePromt.SetActive( true );

            PlayAudio( de.audioPath );

            return true;
        }

        /// <summary>
        /// Shows paragraphs one at a time, each typed out and then held. It uses its own
        /// currentStageTime, advanced at the end of every call, rather than the event's
        /// currentTime. When the paragraph index passes the last paragraph, the event is ended and
        /// false is returned.
        /// </summary>
        private bool OnDescriptionEventUpdate( Element _element )
        {
            DescriptionEvent de = _element as DescriptionEvent;

            if ( de.currentParagraphIndex >= de.paragraphs.Length )
            {
                de.End();
                return false;
            }

            switch ( de.stage )
            {
                case DescriptionEvent.Stage.WORD_ANIMATION:
                    {
                        // numWord caps the reveal count at the paragraph length. Reaching it hands
                        // over to the wait stage through OnParagraphAnimationEnd.
                        int numWord = System.Math.Min( de.GetCurrentParagraph().Length, ( int )( de.currentStageTime * storySystem.numWordPerSecond ) );
                        string descriptionText = ComputeAlphaString( de.GetCurrentParagraph(), storySystem.numWordPerSecond, de.currentStageTime );
                        Client.UIProxy.SetLabelText( description, descriptionText );

                        if ( numWord >= de.GetCurrentParagraph().Length )
                        {
                            de.OnParagraphAnimationEnd();
                        }
                        break;
                    }

                case DescriptionEvent.Stage.WAIT_TIME:
                    // Auto-play holds a paragraph for its length divided by the auto-play speed;
                    // 40 characters at 8 per second, for example, holds it 5 s. Manual play holds
                    // it for waitTimeBetweenParagraph, unless the wait is infinite and only a
                    // click moves on.
                    if ( Client.UIProxy.IsAutoPlay() )
                    {
                        if ( de.currentStageTime > ( float )de.GetCurrentParagraph().Length / ( float )storySystem.numWordPerSecondWhenAutoPlay )
                        {
                            de.OnParagraphWaitTimeEnd();
                        }
                    }
                    else
                    {
                        if ( !de.isInfiniteClickableTime && de.currentStageTime >= de.waitTimeBetweenParagraph )
                        {
                            de.OnParagraphWaitTimeEnd();
                        }
                    }
                    break;
            }

            de.currentStageTime += Time.unscaledDeltaTime;

            return true;
        }

        /// <summary>
        /// During typing, a click displays the earlier paragraphs followed by the whole current
        /// paragraph and ends its animation. During the wait it moves straight to the next
        /// paragraph. The typed text in the update handler, by contrast, is built from the current
        /// paragraph alone.
        /// </summary>
        private bool OnDescriptionEventClick( Element _element )
        {
            DescriptionEvent de = _element as DescriptionEvent;

            switch ( de.stage )
            {
                case DescriptionEvent.Stage.WORD_ANIMATION:
                    {
                        string text = de.GetPreviousParagraphs() + de.GetCurrentParagraph();
                        Client.UIProxy.SetLabelText( description, text );

                        de.OnParagraphAnimationEnd();
                    }
                    break;

                case DescriptionEvent.Stage.WAIT_TIME:
                    de.OnParagraphWaitTimeEnd();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Hides the description frame, text, click area and prompt, and stops any voice clip.
        /// </summary>
        private bool OnDescriptionEventEnd( Element _element )
        {
            LineEvent le = _element as LineEvent;

            descriptionFrame.SetActive( false );
            description.SetActive( false );
            clickableArea.SetActive( false );
            descriptionClickablePromt.SetActive( false );

            StopAudio();

            return true;
        }
        #endregion

        /// <summary>
        /// Turns the blur component on the default UI camera on or off; UnloadUI always turns it
        /// off.
        /// </summary>
        private bool OnBlurEffectEventBegin( Element _element )
        {
            BlurEffectEvent be = _element as BlurEffectEvent;
            SetBlurEffectEnabled( be.isShow );
            return true;
        }

        /// <summary>
        /// Shows or hides the story background, which OnLoadUIFinish shows at the start.
        /// </summary>
        private bool OnBackgroundEffectEventBegin( Element _element )
        {
            BackgroundEffect de = _element as BackgroundEffect;
            background.SetActive( de.isShow );
            return true;
        }

        /// <summary>
        /// Tints the renderers directly under the loaded model with roleColor. When showing, the
        /// first material shader seen is saved for this side and every renderer switches to the
        /// built-in Diffuse shader. When hiding, the saved shader is put back and the slot cleared.
        /// Returns false when the role parent is gone after UnloadUI.
        /// </summary>
        private bool OnRoleColorEffectEventBegin( Element _element )
        {
            RoleColorEffect _roleColorEffect = _element as RoleColorEffect;

            int _index = _roleColorEffect.isLeftRole ? 0 : 1;

            GameObject _role = this.roles[_index];
            if ( _role == null )
            {
                return false;
            }

            // When hiding, shader holds the one saved during the matching show, read before the
            // loop changes anything.
            Shader shader = shaders[_index];
            if ( _roleColorEffect.isShow )
            {
                shader = Shader.Find( "Diffuse" );
            }

            // Child 0 of the role parent is taken as the loaded model, so a model must be loaded
            // on that side.
            Transform _trans = _role.transform.GetChild( 0 );
            for ( int _childIndex = 0;_childIndex < _trans.childCount;++_childIndex )
            {
                Transform _transChild = _trans.GetChild( _childIndex );
                if ( _transChild.renderer == null )
                {
                    continue;
                }
                if ( _roleColorEffect.isShow && shaders[_index] == null )
                {
                    shaders[_index] = _transChild.renderer.material.shader;
                }
                _transChild.renderer.material.shader = shader;
                _transChild.renderer.material.color = _roleColorEffect.roleColor;
            }
            if ( _roleColorEffect.isShow == false )
            {
                shaders[_index] = null;
            }

            return true;
        }

        //create a cloned model
        private bool OnRoleCreateEventBegin( Element _element )
        {
            // Loads the model asynchronously and ends the event from the load callback. A negative
            // roleID skips the load.
            RoleCreateEvent _roleCreateEvent = _element as RoleCreateEvent;
            if ( _roleCreateEvent.roleID < 0 )
            {
                return false;
            }

            LoadRole( _roleCreateEvent.roleID, _roleCreateEvent.isLeftRole,
                _roleCreateEvent.deltaPosition, delegate( UnityEngine.Object o )
            {
                _roleCreateEvent.End();
            } );

            return true;
        }

        /// <summary>
        /// Always true, so the event stays in UPDATE until the load callback calls End().
        /// </summary>
        private bool OnRoleCreateEventUpdate( Element _element )
        {
            return true;
        }

        //destory model
        private bool OnRoleDestroyEventBegin( Element _element )
        {
            RoleDestroyEvent _roleDestroyEvent = _element as RoleDestroyEvent;
            DestroyRole( _roleDestroyEvent.isLeftRole );
            return true;
        }

        //play animation
        private bool OnRoleAnimationEventBegin( Element _element )
        {
            // When animationEffectID is positive, starts an animation effect through the side's
            // StoryAnimationPlayer and stores its length for the wait check. It then records the
            // role parent's current position and rotation as the base for the update handler's
            // interpolation.
            RoleAnimationEvent ra = _element as RoleAnimationEvent;
            GameObject role = roles[ra.isLeftRole ? 0 : 1];

            if ( ra.animationEffectID > 0 )
            {
                StoryAnimationPlayer sap = role.GetComponent<StoryAnimationPlayer>();
                ra.animationLength = sap.GetAnimationLength( ra.animationEffectID );
                sap.Play( ra.animationEffectID, ra.isAnimationLoop );
            }

            ra.previousRolePosition = GetVector( role.transform.localPosition );
            ra.previousRoleRotation = GetVector( role.transform.localEulerAngles );

            return true;
        }

        private bool OnRoleAnimationEventUpdate( Element _element )
        {
            RoleAnimationEvent ra = _element as RoleAnimationEvent;
            GameObject role = roles[ra.isLeftRole ? 0 : 1];

            // Rotation and movement interpolate linearly from the recorded base, each rate clamped
            // at 1; a zero duration jumps straight to the end. For example, rotateAngle (0,90,0)
            // over 2 s at currentTime 0.5 gives rate 0.25 and a 22.5 degree turn.
            float rotateRate = ( ra.rotateTime == 0 ) ? 1 : ra.currentTime / ra.rotateTime;
            if ( rotateRate > 1 )
            {
                rotateRate = 1;
            }
            Vector deltaRotation = ra.rotateAngle * rotateRate;
            role.transform.localEulerAngles = GetVector3( ra.previousRoleRotation + deltaRotation );


            float moveRate = ( ra.moveTime == 0 ) ? 1 : ra.currentTime / ra.moveTime;
            if ( moveRate > 1 )
            {
                moveRate = 1;
            }
            Vector deltaPosition = ra.moveDelta * moveRate;
            role.transform.localPosition = GetVector3( ra.previousRolePosition + deltaPosition );


            // Once both are complete the event ends, unless a non-looping animation is to be
            // waited for and currentTime has not reached its length.
            if ( rotateRate == 1 && moveRate == 1 )
            {
                if ( !ra.isAnimationLoop && ra.isWaitAnimationOver && ( ra.currentTime < ra.animationLength ) )
                {
                    return true;
                }
                ra.End();
            }

            return true;
        }

        /// <summary>
        /// Commits the full rotation and movement to the base and applies it, so the role lands
        /// exactly at its target pose even if currentTime stopped short of the durations.
        /// </summary>
        private bool OnRoleAnimationEventEnd( Element _element )
        {
            RoleAnimationEvent ra = _element as RoleAnimationEvent;
            GameObject role = roles[ra.isLeftRole ? 0 : 1];

            ra.previousRoleRotation += ra.rotateAngle;
            ra.previousRolePosition += ra.moveDelta;

            role.transform.localEulerAngles = GetVector3( ra.previousRoleRotation );
            role.transform.localPosition = GetVector3( ra.previousRolePosition );

            return true;
        }

        /// <summary>
        /// Runs when the story starts: resets its progress, darkens the ambient light and halves
        /// the background music volume.
        /// </summary>
        private bool OnStoryBegin( Element _element )
        {
            currentStory.Reset();

            SaveSetting();

            AudioManager.Instance.ModifyBackgroundVolume( 0.5f );

            return true;
        }

        /// <summary>
        /// Teardown shared by normal completion and Stop. The per-story callback and the registered
        /// callbacks run while currentStory is still set, so a Play called from a callback returns
        /// false. A story log is sent when a net processor exists and ZoneID is not 65535. Then the
        /// UI is unloaded, ambient light restored, the story cleared, other systems resumed if Play
        /// stopped them, and voice and music volume restored.
        /// </summary>
        private bool OnStoryEnd( Element _element )
        {
            Story story = _element as Story;

            if ( storyEndCallback != null )
            {
                storyEndCallback( story );
            }

            if ( CSingletonCore.Instance().Core.NetServerProcessor!=null && CSingletonCore.Instance().Core.ZoneID != 65535 )
            {
                CSingletonCore.Instance().Core.Account.SendStoryLogInfo( story.name );
            }

            InvokeCommonStoryEndCallbacks( story );

            UnloadUI();

            RestoreSetting();

            currentStory = null;

            if ( isStopOthers )
            {
                ResumeOthers();
            }

            StopAudio();

            AudioManager.Instance.RestoreBackgroundVolume();

            return true;
        }

        #region 外部注册回调
        /// <summary>
        /// Registers a callback that runs at the end of every story, together with its string; the
        /// same callback can be added more than once.
        /// </summary>
        public void AddCommonStoryEndCallback( CommonStoryEndCallback c, string userString )
        {
            callbackList.Add( c );
            userStringList.Add( userString );
        }

        /// <summary>
        /// Removes only the first registration of c, together with its string; an unregistered
        /// callback is ignored.
        /// </summary>
        public void DeleteCommonStoryEndCallback( CommonStoryEndCallback c )
        {
            for ( int i = 0;i < callbackList.Count;i++ )
            {
                if ( callbackList[i] == c )
                {
                    callbackList.RemoveAt( i );
                    userStringList.RemoveAt( i );
                    break;;
                }
            }
        }

        /// <summary>
        /// Calls the registered callbacks in registration order, each with its own string.
        /// </summary>
        private void InvokeCommonStoryEndCallbacks( Story s )
        {
            for ( int i = 0;i < callbackList.Count;i++ )
            {
                callbackList[i]( s, userStringList[i] );
            }
        }
        #endregion

        /// <summary>
        /// An empty path starts nothing and leaves audioSlot as it was.
        /// </summary>
        private void PlayAudio( string audioPath )
        {
            if ( !string.IsNullOrEmpty( audioPath ) )
            {
                audioSlot = AudioManager.Instance.PlayInSlot( audioPath, false, 1.0f );
            }
        }

        /// <summary>
        /// Stops whatever is in audioSlot and marks it empty with -1. Called at the end of every
        /// line, every description and every story.
        /// </summary>
        private void StopAudio()
        {
            AudioManager.Instance.StopBySlot( audioSlot );
            audioSlot = -1;
        }

        #region hack
        /// <summary>
        /// Discards the stories held by storySystem.
        /// </summary>
        public void ClearAllStories()
        {
            storySystem.ClearAllStories();
        }


        #endregion
    }
}
