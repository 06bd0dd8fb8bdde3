/*
 * Loads character models and the role objects that carry them, and fades models in by driving
 * material alpha over time. Each load runs as a coroutine that either waits frame by frame on
 * asynchronous ResMgr requests or loads directly, depending on ResMgr.ASSETBUNDLE_ENABLE and a
 * force-immediate flag. DoLoad first gets the "Char/Role" template, then calls the
 * resource-loading path to build the model under it, then hands the finished role to a callback.
 * The synchronous overloads depend on the immediate path reaching its callback without yielding,
 * so the result is set before StartCoroutine returns.
 */
using UnityEngine;
using LuaInterface;
using System.Collections;
using System.Collections.Generic;

namespace BRAVANIA
{
    public class RoleLoader : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake, so the most recently awakened RoleLoader is the one reached through this
        /// field.
        /// </summary>
        public static RoleLoader Instance;
        void Awake()
        {
            Instance = this;
        }

        public RoleLoader()
        {

        }

        public void FadeIn(GameObject model, float duration)
        {
            // A null model or a zero or negative duration starts no fade, which also keeps
            // DoFadeIn from dividing by zero.
            if (model == null || duration <= 0)
            {
                return;
            }

            StartCoroutine(DoFadeIn(model, duration));
        }
        

        public GameObject LoadResource(string animationRes, string skinnedMesh)
        {
            // Forcing immediate loading means the coroutine runs to its callback inside
            // StartCoroutine with no yield, so ani is already assigned when it is returned.
            GameObject ani =null;
            StartCoroutine(DoLoadResource(animationRes, skinnedMesh, delegate(Object obj) {
                ani = obj as GameObject;
                }, true));
            return ani;
        }

        public void LoadResource(string animationRes, string skinnedMesh, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
            StartCoroutine(DoLoadResource(animationRes, skinnedMesh, onLoadFinished, forceImmediate));
        }

        /// <summary>
        /// The callback runs asynchronously whenever asset bundles are enabled; luaFunc must be a
        /// LuaFunction, and it receives the built model.
        /// </summary>
        public void LoadResource(string animationRes, string skinnedMesh, object luaFunc)
        {
            StartCoroutine(DoLoadResource(animationRes, skinnedMesh, delegate(Object obj) {
                LuaFunction func = (LuaFunction)luaFunc;

                func.Call((GameObject)obj);
            }, false));
        }

        public Role Load(GameCore.RoleItem item, Vector2 position, Quaternion rotation)
        {
            // Relies on the immediate path of DoLoad invoking its callback before StartCoroutine
            // returns, just as the parameterless LoadResource overload does.
            GameObject role =null;
            StartCoroutine(DoLoad(item, position, rotation, delegate(Object obj) {
                role = obj as GameObject;
            }, true));            
            return role.GetComponent<Role>();
        }
        public void Load(GameCore.RoleItem item, Vector2 position, Quaternion rotation, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
                        StartCoroutine(DoLoad(item, position, rotation, onLoadFinished, forceImmediate));
        }


        /// <summary>
        /// Only the object's direct children are visited, so neither the object's own renderer nor
        /// those of deeper descendants are changed.
        /// </summary>
        public void EnableLightProbe(GameObject obj, bool enable)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                Transform t = obj.transform.GetChild(i);
                
                if (t.gameObject.renderer != null)
                {
                    t.gameObject.renderer.useLightProbes = enable ? true : false;
                }
                
            }
            
           
        }
        
        IEnumerator DoLoad(GameCore.RoleItem item, Vector2 position, Quaternion rotation, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate)
        {
            GameObject role = null;
            GameObject model = null;
            // Each asynchronous request clears this flag in its callback, and the loops below
            // yield one frame at a time until it is cleared.
            bool isLoading = true;

            if (ResMgr.ASSETBUNDLE_ENABLE && !forceImmediate)
            {
                isLoading = true;
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, "Char/Role", delegate(Object obj)
                {
                    role = obj as GameObject;
                    isLoading = false;
                });

                while (isLoading)
                {
                    yield return null;
                }

                isLoading = true;
                LoadResource(item.Animation, item.SkinnedMesh, delegate(Object obj)
                {
                    model = obj as GameObject;
                    isLoading = false;
                }, false);

                while (isLoading)
                {
                    yield return null;
                }
            }
            else
            {
                 role = ResMgr.Instance.Load("Char/Role") as GameObject;
                 model = LoadResource(item.Animation, item.SkinnedMesh);
            }


            // When no role template is available, the model is destroyed and the coroutine stops
            // without invoking onLoadFinished.
            if (role == null)
            {
                Destroy(model);
                yield break;
            }

            role.name = "role" + item.ID;
            // The 2D position supplies the ground x and y, and SceneUtility turns them into a
            // world position on the ground.
            role.transform.position = SceneUtility.Instance.GetGroundPosition(position.x, position.y);
            role.transform.rotation = rotation;

            // The model is parented with a zero local offset and identity local rotation, so it
            // sits exactly at the role's pivot and faces the same way.
            model.transform.parent = role.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            Role r = role.AddComponent<Role>();
            r.Model = model;

            r.roleID = (int)item.ID;
            r.roleAniamtion = (int)item.RoleAnimation;
            // The role is hidden before the callback runs, so the caller decides when it becomes
            // visible.
            r.Hide();


            // A scale of zero or below keeps the template's own scale and applies no uniform
            // scaling.
            if (item.Scale > 0)
            {
                role.transform.localScale = new Vector3(item.Scale, item.Scale, item.Scale);
            }

            onLoadFinished(role);

        }

        IEnumerator DoLoadResource(string animationRes, string skinnedMesh, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate)
        {
            GameObject ani = null;
            GameObject skin = null;
            bool isLoading = true;

            if (ResMgr.ASSETBUNDLE_ENABLE && !forceImmediate)
            {

                isLoading = true;
                // The skin stays inactive while the animation object loads on later frames, and is
                // reactivated once both are available.
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, skinnedMesh, delegate(Object obj)
                {
                    skin = obj as GameObject;
                    skin.SetActive(false);
                    isLoading = false;
                });
                while (isLoading)
                {
                    yield return null;
                }


                // An empty animation path loads nothing, and a bare GameObject named
                // "EmptyAnimation" stands in as the animation root.
                if (animationRes == string.Empty)
                {
                    ani = new GameObject("EmptyAnimation");
                }
                else
                {
                    isLoading = true;
                    ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, animationRes, delegate(Object obj)
                    {
                        ani = obj as GameObject;
                        isLoading = false;
                    });
                    while (isLoading)
                    {
                        yield return null;
                    }
                }
                skin.SetActive(true);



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
                // Only an error naming the missing path is logged here, and execution continues to
                // the reparenting below.
                Logger.LogError(string.Format("skin mesh({0}) can't be found", skinnedMesh));
            }
            if (animationRes == string.Empty)
            {
                // With no animation asset, the root gets a fresh Animation component and the whole
                // skin object is placed under it.
                Animation an =  ani.AddComponent<Animation>();
                skin.transform.parent = ani.transform;
            }
            else
            {
                // The children are copied into a list first because reparenting them while
                // enumerating skin.transform would alter the sequence being iterated.
                List<Transform> childen = new List<Transform>();
                foreach (Transform child in skin.transform)
                {
                    childen.Add(child);
                }

                foreach (Transform child in childen)
                {
                    child.parent = ani.transform;
                }
                // Once its children have moved under the animation object, the emptied skin
                // container is no longer needed and is destroyed.
                Destroy(skin);

            }
            onLoadFinished.Invoke(ani);

        }
        IEnumerator DoFadeIn(GameObject model, float duration)
        {
            // Each renderer's material is stored with its original shader so that the shader can
            // be restored when the fade finishes.
            List<KeyValuePair<Material, Shader>> materials = new List<KeyValuePair<Material, Shader>>();
            Dictionary<Material, Color> originalColors = new Dictionary<Material, Color>();

            for (int i = 0; i < model.transform.childCount; i++)
            {
                Transform t = model.transform.GetChild(i);
                if (t.gameObject.renderer != null)
                {
                    // Reading renderer.material gives each renderer its own material instance, so
                    // fading it leaves the shared material untouched.
                    Material mat = t.gameObject.renderer.material;
                    materials.Add(new KeyValuePair<Material, Shader>(mat, mat.shader));
                    if (mat.HasProperty("_Color"))
                    {
                        originalColors[mat] = mat.GetColor("_Color");
                    }
                }
            }

            if (materials.Count > 0)
            {
                Shader transparentShader = Shader.Find("Transparent/Diffuse");
                float cur = 0;
                Vector4 color = new Vector4(1f, 1f, 1f, 0f);

                foreach (var mat in materials)
                {
                    mat.Key.shader = transparentShader;
                }

                // Alpha is elapsed time divided by duration. For example, with duration 2 and
                // frames of 0.5, alpha goes 0.25, 0.5, 0.75 and 1.0, and the loop ends once cur
                // exceeds duration.
                while(cur <= duration)
                {
                    cur += Time.deltaTime;
                    color.w = cur / duration;

                    foreach (var mat in materials)
                    {
                        if (mat.Key.HasProperty("_Color"))
                        {
                            Color original;
                            // Materials that had a recorded _Color keep their original RGB and
                            // fade only in alpha, while the others fade from transparent white.
                            if (originalColors.TryGetValue(mat.Key, out original))
                            {
                                mat.Key.SetVector("_Color", new Vector4(original.r, original.g, original.b, color.w));
                            }
                            else
                            {
                                mat.Key.SetVector("_Color", color);
                            }
                        }
                    }

                    yield return null;
                }

                // After the fade completes, every material gets its original shader back, and any
                // recorded _Color is restored, including its original alpha.
                foreach (var mat in materials)
                {
                    mat.Key.shader = mat.Value;
                    Color original;
                    if (originalColors.TryGetValue(mat.Key, out original))
                    {
                        mat.Key.SetColor("_Color", original);
                    }
                }
            }
        }


    }
}
