/*
 * Spawns named visual effects, either attached to a transform with local placement or placed in
 * world space. The three shorter Play overloads fill in defaults and forward to the full one. The
 * full overload loads the object asynchronously when asset bundles are enabled; otherwise DoPlay
 * loads it synchronously. After loading, the effect is placed, and its lifetime depends on the
 * duration and on whether a callback was given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BRAVANIA
{
    public class FxManager : MonoBehaviour
    {
        public static FxManager Instance = null;

        /// <summary>
        /// When false, every Play returns at once and onLoadFinished is never called.
        /// </summary>
        public bool Enable = true;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Play(string name, Vector3 position, Quaternion rotation, Vector3 localScale, float duration = 0.0f, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) 
            {
                return; 
            }
            // A null attach point makes position and rotation world-space values.
            Play(name, null, position, rotation, localScale, duration, onLoadFinished);
        }

        public void Play(string name, Transform attachPoint, Vector3 localPosition, float duration = 0.0f, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) 
            {
                return; 
            }
            Play(name, attachPoint, localPosition, Quaternion.identity, Vector3.one, duration, onLoadFinished);
        }

        public void Play(string name, Transform attachPoint, Vector3 localPosition, Vector3 localScale, float duration = 0.0f, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) 
            {
                return; 
            }
            Play(name, attachPoint, localPosition, Quaternion.identity, localScale, duration, onLoadFinished);
        }

        /// <summary>
        /// Lifetime: a positive duration destroys the effect after that many seconds; with no
        /// duration and no callback it is destroyed at once; with a callback and no duration it
        /// stays alive for the caller. The callback still runs when the load yields no GameObject,
        /// and then receives null.
        /// </summary>
        public void Play(string name, Transform attachPoint, Vector3 position, Quaternion rotation, Vector3 scale, float duration = 0.0f, ResMgr.OnLoadFinished onLoadFinished = null)
        {
            if (!Enable) 
            {
                return; 
            }

            if (ResMgr.ASSETBUNDLE_ENABLE)
            {
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, name, (Object obj) =>
                {
                    GameObject fx = obj as GameObject;
                    if (fx != null)
                    {
                        if (attachPoint != null)
                        {
                            // The parent is set before the local values, so they are taken
                            // relative to the attach point.
                            fx.transform.parent = attachPoint;
                            fx.transform.localPosition = position;
                            fx.transform.localRotation = rotation;
                            fx.transform.localScale = scale;
                        }
                        else
                        {
                            fx.transform.position = position;
                            fx.transform.rotation = rotation;
                            fx.transform.localScale = scale;
                        }

                        if (duration > 0.0f)
                        {
                            Destroy(fx, duration);
                        }
                        else if (onLoadFinished == null)
                        {
                            Destroy(fx);
                        }
                    }
                    if (onLoadFinished != null)
                    {
                        onLoadFinished(fx);
                    }
                });
            }
            else
            {
                // This branch runs only with asset bundles disabled, so DoPlay takes its
                // synchronous Load path.
                StartCoroutine(DoPlay(name, attachPoint, position, rotation, scale, duration, onLoadFinished, false));
            }
        }

        IEnumerator DoPlay(string name, Transform attachPoint, Vector3 position, Quaternion rotation, Vector3 scale, float duration, ResMgr.OnLoadFinished onLoadFinished, bool forceImmediate = false)
        {
            GameObject fx = null;

            if (ResMgr.ASSETBUNDLE_ENABLE && !forceImmediate)
            {
                // The load callback clears this flag; the loop below waits one frame at a time
                // until it does.
                bool isLoading = true;
                ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, name, (Object obj) =>
                {
                    fx = obj as GameObject;
                    isLoading = false;
                });
                while (isLoading)
                {
                    yield return null;
                }
            }
            else
            {
                fx = ResMgr.Instance.Load(name) as GameObject;
            }

            if (fx != null)
            {
                if (attachPoint != null)
                {
                    fx.transform.parent = attachPoint;
                    fx.transform.localPosition = position;
                    fx.transform.localRotation = rotation;
                    fx.transform.localScale = scale;
                }
                else
                {
                    fx.transform.position = position;
                    fx.transform.rotation = rotation;
                    fx.transform.localScale = scale;
                }

                // Same lifetime rules as the asset-bundle branch of Play.
                if (duration > 0.0f)
                {
                    Destroy(fx, duration);
                }
                else if (onLoadFinished == null)
                {
                    Destroy(fx);
                }
            }

            if (onLoadFinished != null)
            {
                onLoadFinished(fx);
            }
        }
    }
}
