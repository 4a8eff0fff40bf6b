/*
 * Loads a scene's walkability grid from the ColMap asset and passes it, with Density and the
 * ground origin, to both the game core and SceneUtility. In play mode this happens once in Start,
 * and the asset is unloaded afterwards; without a running Client, Start also adds FxManager,
 * AudioManager and a GameCamera so the scene can run on its own. In edit mode ExecuteInEditMode
 * lets Update rebuild the grid every frame while ShowCrossable is set, so it can be drawn.
 */
using UnityEngine;
using System;
using System.Collections;

[ExecuteInEditMode]
public class SceneSetting : MonoBehaviour
{
	public Vector3 PlayerBornPosition = new Vector3(0f, 0f, 0f);
	public TextAsset ColMap;
	public int Density = 8;	
    public float GroundLevelY;
    public float GroundStartX;
    public float GroundStartZ;
    public bool ShowCrossable;

    /// <summary>
    /// Set in Awake only while playing; false means edit mode.
    /// </summary>
    private bool m_bGameMode;

    void Awake()
    {
        if (Application.isPlaying)
        {
            m_bGameMode = true;
        }
    }

    void Start()
    {
        if (m_bGameMode)
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
			// With no core, nothing is loaded and ColMap stays in memory.
			if(core == null)
				return;
			
            bool[,] was = GetCrossMap();
            core.Scene.SetMapData(was, Density, GroundStartX, GroundLevelY, GroundStartZ);
            BRAVANIA.SceneUtility.Instance.SetMapData(was, Density, GroundStartX, GroundLevelY, GroundStartZ);
            // The play-mode Update never reads ColMap, so the asset can be released here.
            Resources.UnloadAsset(ColMap);
            ColMap = null;
	        if(BRAVANIA.Client.Instance == null)
	        {
					/*切换场景，EffectHandlerProxy的持续特效会被删除，而FxManger是标记为DontDestroyOnLoad的
				持续的特效得不到相应的处理，会出现更换场景持续特效闪烁或者特效坐标不对的问题；
				目前解决方法是在客户端没有启动的情况下（单机模式）由SceneSetting添加FxManger
					 */
            	gameObject.AddComponent<BRAVANIA.FxManager>();
			    gameObject.AddComponent<BRAVANIA.AudioManager>();
				
				//游戏启动后,如果没有游戏相机主要是Editor模式下会报错,可以挂一个脚本能做小调整
				GameObject camera = Camera.main.gameObject;
				if(null == camera.GetComponent("GameCamera"))
				{
					camera.AddComponent<BRAVANIA.GameCamera>();
				}
	        }
        }
    }

    void Update()
    {
        if (m_bGameMode)
        {
            if (ShowCrossable)
            {
                BRAVANIA.SceneUtility.Instance.DebugShow();
            }
        }
        else
        {
            if (ShowCrossable)
            {
                bool[,] was = GetCrossMap();
                BRAVANIA.SceneUtility.Instance.SetMapData(was, Density, GroundStartX, GroundLevelY, GroundStartZ);
                BRAVANIA.SceneUtility.Instance.DebugShow();
            }
        }
    }

    private bool[,] GetCrossMap()
    {
        byte[] bytes = ColMap.bytes;

        // The grid size sits in the last 8 bytes: the final 4 hold the X count and the 4 before
        // them hold the Z count, read in the machine's byte order.
        int structXNum = BitConverter.ToInt32(bytes, bytes.Length - 4);
        int structZNum = BitConverter.ToInt32(bytes, bytes.Length - 8);

        // Bits are read from the start of the array, lowest bit of each byte first, with X varying
        // fastest; for example, with 3 columns bit 4 is cell x = 1, z = 1.
        BitArray bitArray = new BitArray(bytes);

        int structIndex = 0;
        bool[,] was = new bool[structXNum, structZNum];
        for (int z = 0; z < structZNum; ++z)
        {
            for (int x = 0; x < structXNum; ++x)
            {
                was[x,z] = bitArray[structIndex++];
            }
        }

        return was;
    }
}
