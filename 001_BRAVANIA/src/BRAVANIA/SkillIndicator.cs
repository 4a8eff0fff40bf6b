/*
 * Loads skill area indicator templates on demand and hands out clones of them. SkillIndicator
 * holds one indicator's settings: colour variant, scales, duration and area type.
 * SkillIndicatorPool is one shared instance that maps area type keys to resource paths. The first
 * time a key is requested, it starts an asynchronous load and later keeps the loaded template,
 * hidden, under that key. Red variants use the same key and path with an _R suffix.
 */
using UnityEngine;
using System.Collections.Generic;

//技能指示器
namespace BRAVANIA
{
    //指示器对象
    public class SkillIndicator
    {
        //使用的材质类型
        public bool IsRed      = false;
        //原比例
        public float ScaleL    = 0f;
        //与父对象乘算后的比例
        public float ScaleP    = 0f;
        //持续时间，为0代表始终显示
        public float Duration  = 0f;
        //指示器
        public GameObject Indicator = null;
        //区域类型
        public string AreaType = string.Empty;
        
        //基础缩放值
        public static float ScaleBase = 3f;
    }

    //指示器对象池
    public class SkillIndicatorPool
    {
        /// <summary>
        /// The only instance; its constructor fills the default key-to-path table, so paths exist
        /// before any request.
        /// </summary>
        public static readonly SkillIndicatorPool Instance = new SkillIndicatorPool();

        //预制件池
        private Dictionary<string, GameObject> m_pool = new Dictionary<string, GameObject>();
        //预制件资源路径
        private Dictionary<string, string> m_resPath = new Dictionary<string, string>();

        //构造
        private SkillIndicatorPool()
        {
            InitPath();
        }

        //初始化路径
        private void InitPath()
        {
            m_resPath.Clear();
            m_resPath.Add("Rectangle", "Fx/Common/system/sign_area/FX_Sign_area_fangxing");
            m_resPath.Add("Arrow",     "Fx/Common/system/sign_area/FX_Sign_area_jiantou");
            m_resPath.Add("Triangle",  "Fx/Common/system/sign_area/FX_Sign_area_sanjiao");
            m_resPath.Add("Pie90",     "Fx/Common/system/sign_area/FX_Sign_area_shanxing_90");
            m_resPath.Add("Pie120",    "Fx/Common/system/sign_area/FX_Sign_area_shanxing_120");
            m_resPath.Add("Pie180",    "Fx/Common/system/sign_area/FX_Sign_area_shanxing_180");
            m_resPath.Add("Pie240",    "Fx/Common/system/sign_area/FX_Sign_area_shanxing_240");
            m_resPath.Add("Circle",    "Fx/Common/system/sign_area/FX_Sign_area_yuanxing");
        }

        //增加指示器到池
        private void AddIndicator(string key, UnityEngine.Object obj)
        {
            // Only GameObject results are kept; anything else leaves the placeholder null.
            GameObject go = obj as GameObject;
            if(go == null)
            {
                return;
            }

            // Stored inactive so the template is never shown and clones of it start inactive.
            go.SetActive(false);

            // The key exists only if GetIndicator added its placeholder and Clear has not run
            // since; otherwise the late result is destroyed rather than kept.
            if(m_pool.ContainsKey(key))
            {
                m_pool[key] = go;
            }
            else
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        //清除类型路径
        public void ClearPath()
        {
            m_resPath.Clear();
        }

        //增加类型路径
        public void AddPath(string key, string path)
        {
            // Dictionary.Add throws if the key is already present.
            m_resPath.Add(key, path);
        }

        //移除类型路径
        public void RemovePath(string key)
        {
            m_resPath.Remove(key);
        }

        //获取类型路径
        public string GetPath(string key, bool isRed)
        {
            string path = string.Empty;
            if(m_resPath.TryGetValue(key, out path))
            {
                if(isRed)
                {
                    // For example, Circle with isRed becomes the Circle path followed by _R.
                    path = string.Format("{0}_R", path);
                }

                return path;
            }
            
            Logger.LogError("GetPath failed, no this key \"{0}\"", key);
            return string.Empty;
        }

        //清理池
        public void Clear()
        {
            foreach(GameObject go in m_pool.Values)
            {
                if(go != null)
                {
                    UnityEngine.Object.Destroy(go);
                }
            }

            m_pool.Clear();
        }

        //获取指示器
        public GameObject GetIndicator(string key, bool isRed)
        {
            GameObject go = null;
            // Red and normal variants are cached under separate keys, such as Pie90 and Pie90_R.
            string objKey = isRed ? string.Format("{0}_R", key) : key;
            if(!m_pool.TryGetValue(objKey, out go))
            {
                // A null placeholder marks the load as started, so repeat calls before it finishes
                // return null without loading again.
                m_pool.Add(objKey, null);
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, GetPath(key, isRed), (UnityEngine.Object obj)=>
                {
                    Instance.AddIndicator(objKey, obj);
                });
            }
            
            // Returns null while the template is still loading; otherwise a new clone the caller
            // owns.
            return go != null ? GameObject.Instantiate(go) as GameObject : go;
        }
    }
}
