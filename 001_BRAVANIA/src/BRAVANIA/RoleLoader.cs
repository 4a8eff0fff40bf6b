/*
 * Assembles a character GameObject by loading a shared "Char/Role" container, a model built from a
 * skinned mesh plus an animation resource, and an optional weapon, then parenting them and adding
 * a Role component. Each public entry point starts a coroutine. With asset bundles enabled and no
 * forced immediate load, each request goes through ResMgr.LoadAsync and the coroutine polls a flag
 * once per frame. Otherwise everything loads synchronously with no yield, so the coroutine
 * finishes inside StartCoroutine. The returning overloads rely on that to read their result right
 * after the call.
 */
using UnityEngine;
using GameCore;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BRAVANIA
{
    public class RoleLoader : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null until some instance wakes, and the most recently woken
        /// instance replaces any earlier one.
        /// </summary>
        static public RoleLoader Instance;

        void Awake()
        {
            Instance = this;
        }

        public void FadeIn(GameObject model, float duration)
        {
            if (model == null || duration <= 0)
            {
                return;
            }
            StartCoroutine(DoFadeIn(model, duration));
        }

        //资源预加载
        public GameObject LoadResource(string animationRes, string skinnedMesh)
        {
            // Captured by the callback below; forceImmediate is true, so DoLoadResource completes
            // before StartCoroutine returns and ani is already filled or still null.
            GameObject ani = null;
            StartCoroutine(DoLoadResource(animationRes,skinnedMesh, (UnityEngine.Object obj) =>
            {
                ani = obj as GameObject;
            } , true));

            return ani;
        }
        public void LoadResource(string animationRes, string skinnedMesh, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
            StartCoroutine(DoLoadResource(animationRes,skinnedMesh,onLoadFinished,forceImmediate)); 
        }

        /// <summary>
        /// The callback casts luaFunc to LuaFunction and calls it with the GameObject, which is
        /// null when the skinned mesh was not found.
        /// </summary>
        public void LoadResource(string animationRes, string skinnedMesh, object luaFunc)
        {
            StartCoroutine(DoLoadResource(animationRes, skinnedMesh, (UnityEngine.Object obj) =>
            {
                LuaInterface.LuaFunction func = (LuaInterface.LuaFunction)luaFunc;
                func.Call((GameObject)obj);
            }, false));
        }

        //请将玩家对象隐藏
        public Role Load(RoleItem item, Vector2 position, Quaternion rotation)
        {
            // As in the synchronous LoadResource, forceImmediate makes DoLoad run to completion
            // here. On failure DoLoad exits without calling back, so role stays null and null is
            // returned.
            GameObject role = null;
            StartCoroutine(DoLoad(item, position, rotation, (UnityEngine.Object obj) =>
            {
                role = obj as GameObject;
            } , true, null));

            return role != null ? role.GetComponent<Role>() : null;
        }

        //请将玩家对象隐藏
        public void Load(RoleItem item, Vector2 position, Quaternion rotation, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
            StartCoroutine(DoLoad(item, position, rotation, onLoadFinished, forceImmediate,null));
        }

        //请将玩家对象隐藏
        public void LoadUnit(CUnit unit, Vector2 position, Quaternion rotation, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
            // Passing the unit's HeroInfo is what enables the weapon and fashion overrides inside
            // DoLoad; the item-based Load overloads pass null and get neither.
            StartCoroutine(DoLoad(unit.UnitTemplate, position, rotation, onLoadFinished, forceImmediate, unit.HeroInfo));
        }

        public void EnableLightProbe(GameObject obj, bool enable)
        {
            // Only direct children are visited; renderers deeper in the hierarchy keep their light
            // probe setting.
            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                Transform t = obj.transform.GetChild(i);
                if (t.gameObject.renderer != null)
                {
                    t.gameObject.renderer.useLightProbes = enable;
                }     
            }
        }
        IEnumerator DoLoad(RoleItem item, Vector2 position, Quaternion rotation, ResMgr.OnLoadFinished onLoadFinished,bool forceImmediate, HeroInfo heroInfo)
        {
            GameObject role = null;
            GameObject model = null;
            GameObject weapon = null;
            // One flag serves every sequential async request: set before a request, cleared by its
            // callback, polled each frame until cleared.
            bool isLoading = true;

            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            string weaponName = null;
            // A weapon is loaded only for a hero whose weapon is not hidden and whose weapon ID
            // has a model entry.
            if (heroInfo != null && !heroInfo.m_bHideWeapon)
            {
                WeaponModelCfg weaponModelCfg = core.TableMgr.WeaponModelTable.GetWeaponModelCfg(heroInfo.m_dwWeaponID);
                if (weaponModelCfg != null)
                {
                    // A star count above 7, for example 8, selects the awakened model path; 7 or
                    // less uses the normal path.
                    weaponName = heroInfo.m_oWeapon.m_wStarCount > 7 ? weaponModelCfg.m_strAwakeModelPath : weaponModelCfg.m_strModelPath;
                }
            }
            string animationName = item.Animation;
            string skinName = item.SkinnedMesh;
            // A nonzero fashion ID replaces both the animation and skinned mesh names taken from
            // the RoleItem.
            if (heroInfo != null && heroInfo.m_dwFashionID > 0)
            {
                FashionCfg fashionCfg = core.TableMgr.FashionTable.GetFashionCfg(heroInfo.m_dwFashionID);
                animationName = fashionCfg.m_strAnimation;
                skinName = fashionCfg.m_strSkinnedMesh;
            }
            
            // Async order is fixed: container, then model, then weapon, each awaited before the
            // next starts.
            if (ResMgr.ASSETBUNDLE_ENABLE && forceImmediate == false)
            {
                isLoading = true;
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, "Char/Role", (UnityEngine.Object obj) =>
                {
                    role = obj as GameObject;
                    isLoading = false;
                });
                while (isLoading == true) yield return null;
                isLoading = true;
                LoadResource(animationName,skinName,(UnityEngine.Object obj) =>
                {
                    model = obj as GameObject;
                    isLoading = false;
                }, forceImmediate);
                while (isLoading == true) yield return null;
                if (!string.IsNullOrEmpty(weaponName))
                {
                    isLoading = true;
                    ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, weaponName, (UnityEngine.Object obj) =>
                    {
                        weapon = obj as GameObject;
                        isLoading = false;
                    });
                    while (isLoading == true) yield return null;
                }
            }
            else
            {
                role = ResMgr.Instance.Load("Char/Role") as GameObject;
                model = LoadResource(animationName, skinName);
                if (!string.IsNullOrEmpty(weaponName))
                {
                    weapon = ResMgr.Instance.Load(weaponName) as GameObject;
                }
            }
            // If either the container or the model is missing, the coroutine ends without invoking
            // onLoadFinished.
            if (role == null)
            {
                UnityEngine.Object.Destroy(model);
                yield break;
            }
            if (model == null)
            {
                UnityEngine.Object.Destroy(role);
                if (weapon != null) UnityEngine.Object.Destroy(weapon);
                yield break;
            }
            // For item ID 12 the object is named "role12".
            role.name = "role" + item.ID;

            // The 2D position is treated as ground-plane x and y, and SceneUtility supplies the
            // world position on the ground.
            role.transform.position = SceneUtility.Instance.GetGroundPosition(position.x,position.y);
            role.transform.rotation = rotation;

            //挂上模型
            model.transform.parent = role.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;

            if (weapon != null)
            {
                // The weapon is attached only if this bone path exists in the model.
                Transform node = model.transform.Find("Reference/Hips/Spine/Spine1");
                if (node != null)
                {
                    // Placement comes from a per-weapon, per-role table, so the same weapon can
                    // sit differently on different roles.
                    TransformInfo tsfInfo = global::core.item.WeaponMgr.GetWeaponTransformInfo(heroInfo.m_dwWeaponID, item.ID);
                    // Passing false keeps local values, so the position, rotation and scale set
                    // next are relative to the spine bone.
                    weapon.transform.SetParent(node.transform, false);
                    weapon.transform.SetAsFirstSibling();
                    weapon.transform.localPosition = new Vector3(tsfInfo.m_oPosition.m_fX, tsfInfo.m_oPosition.m_fY, tsfInfo.m_oPosition.m_fZ);
                    weapon.transform.localEulerAngles = new Vector3(tsfInfo.m_oRotation.m_fX, tsfInfo.m_oRotation.m_fY, tsfInfo.m_oRotation.m_fZ);
                    weapon.transform.localScale = new Vector3(tsfInfo.m_oScale.m_fX, tsfInfo.m_oScale.m_fY, tsfInfo.m_oScale.m_fZ);
                    Client.UIProxy.ShowGodWeaponEffect(weapon, heroInfo.m_dwWeaponID, "Default");
                }
            }

            //挂上角色组件
            Role r = role.AddComponent<Role>();
            r.Model = model;
            r.roleID = (int)item.ID;
            r.roleAniamtion = (int)item.RoleAnimation;
            // The role is hidden before the callback, so callers must show it themselves.
            r.Hide();


            // Zero or negative scale leaves the container prefab's own scale.
            if(item.Scale > 0)
            {
                role.transform.localScale = new Vector3(item.Scale, item.Scale, item.Scale);
            }
            onLoadFinished.Invoke(role);
        }

        //预加载资源，控制对象生命周期
        IEnumerator DoLoadResource(string animationRes, string skinnedMesh, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate)
        {
            // Loads the skinned mesh and animation object, moves the mesh's child transforms onto
            // the animation object, and hands that object to onLoadFinished. Null is passed when
            // the mesh is missing or the animation object is null.
            GameObject ani = null;
            GameObject skin = null;
            bool isLoading = true;
            if (ResMgr.ASSETBUNDLE_ENABLE && forceImmediate == false)
            {
                //skinned mesh
                isLoading = true;
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, skinnedMesh, (UnityEngine.Object obj) =>
                {
                    skin = obj as GameObject;
					// The skin is kept inactive while the animation loads and reactivated once it
					// is done.
					if (skin != null) skin.SetActive(false);
                    isLoading = false;
                });
                while (isLoading == true) yield return null;

                // Only the exact empty string takes this branch; a null name is sent to the
                // loader.
                if (animationRes == string.Empty)
                {
                    ani = new GameObject("EmptyAnimation");
                }
                else
                {
                    isLoading = true;
                    ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, animationRes, (UnityEngine.Object obj) =>
                    {
                        ani = obj as GameObject;
                        isLoading = false;
                    });
                    while (isLoading == true) yield return null;
                }
                
                if (skin != null)
                {
                    skin.SetActive(true);
                }
            }
            else
            {
                skin = ResMgr.Instance.Load(skinnedMesh) as GameObject;
                if (animationRes == string.Empty)
                {
                    ani = new GameObject("EmptyAnimation");
                }
                else
                {
                    ani = ResMgr.Instance.Load(animationRes) as GameObject;
                }
            }
            
            if (skin == null)
            {
                // The mesh is required; onLoadFinished still runs with null, unlike the failure
                // paths in DoLoad.
                Logger.LogError(string.Format("skin mesh({0}) can't be found", skinnedMesh));
                onLoadFinished.Invoke(null);
                yield break;
            }

            //重定向
            if (animationRes == string.Empty)
            {
                // With no animation resource, the placeholder gets an Animation component and the
                // whole skin object becomes its child.
                ani.AddComponent<Animation>();
                skin.transform.parent = ani.transform;
            }
            else
            {
                if (ani != null)
                {
                    // Children are copied first because reparenting while iterating over
                    // skin.transform would change the set being iterated.
                    List<Transform> childen = new List<Transform>();
                    foreach (Transform child in skin.transform)
                    {
                        childen.Add(child);
                    }
                    foreach (Transform child in childen)
                    {
                        child.parent = ani.transform;
                    }
                }
                // Only the emptied root is destroyed after its children move. If ani was null, the
                // whole skin is destroyed and null reaches the callback.
                UnityEngine.Object.Destroy(skin);
            }

            onLoadFinished.Invoke(ani);
        }

        IEnumerator DoFadeIn(GameObject model, float duration)
        {
            // Each pair keeps a material with its original shader so the shader can be restored
            // after the fade.
            List<KeyValuePair<Material, Shader>> materials = new List<KeyValuePair<Material, Shader>>();

            // Like EnableLightProbe, only direct children's renderers are faded.
            for (int i = 0; i < model.transform.childCount; ++i)
            {
                Transform t = model.transform.GetChild(i);
                if (t.gameObject.renderer != null)
                {
                    // Renderer.material yields that renderer's own material instance, so the fade
                    // does not touch shared materials.
                    Material mat = t.gameObject.renderer.material;
                    materials.Add(new KeyValuePair<Material, Shader>(mat, mat.shader));
                }
            }

            if (materials.Count > 0)
            {
                Shader transparentShader = Shader.Find("Transparent/Diffuse");
                float cur = 0;
                Vector4 color = new Vector4(1, 1, 1, 0);

                foreach (KeyValuePair<Material, Shader> mat in materials)
                {
                    // All materials switch to a transparent shader so the alpha in _Color takes
                    // effect.
                    mat.Key.shader = transparentShader;
                }
                // Alpha is elapsed time over duration. For duration 0.5 and frames of 0.1 it runs
                // 0.2, 0.4 … 1.0, then 1.2 on the last pass, because the loop checks before adding
                // the frame time.
                while (cur <= duration)
                {
                    cur += Time.deltaTime;
                    color.w = cur / duration;

                    foreach (KeyValuePair<Material, Shader> mat in materials)
                    {
                        if (mat.Key.HasProperty("_Color"))
                        {
                            mat.Key.SetVector("_Color", color);
                        }
                    }
                    yield return null;
                }

                foreach (KeyValuePair<Material, Shader> mat in materials)
                {
                    // Original shaders come back, but the _Color value from the last frame stays
                    // on each material.
                    mat.Key.shader = mat.Value;
                }
            }
        }
    }
}
