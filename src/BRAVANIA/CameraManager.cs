/*
 * Drives temporary camera effects (shake, push, spiral, hiding the Monster layer and the HUD, and
 * darkening the scene) by writing offsets into a GameCamera found on the main camera. Every effect
 * coroutine first calls Prepare, which looks up and caches that component. Reset stops all
 * effects, restores a hidden Monster layer and HUD, zeroes the offsets and drops the cache, so the
 * next effect looks the camera up again. Shake and Spiral keep their offsets in shared fields, and
 * each frame they write all three offsets back, so a running shake and a running spiral combine
 * instead of overwriting each other.
 */
using System.Collections;
using UnityEngine;

namespace BRAVANIA
{
    public class CameraManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so callers see null once the component is gone.
        /// </summary>
        public static CameraManager Instance = null;

        /// <summary>
        /// Cached by Prepare; null means it has not been looked up yet or Reset has cleared it.
        /// </summary>
        private GameCamera m_camera = null;
        private Vector2 m_cameraRotation = Vector2.zero;
        /// <summary>
        /// Base distance, captured at the start of Push and Spiral; their distance offsets are
        /// computed relative to it.
        /// </summary>
        private float m_cameraDistance = 13.0f;
        /// <summary>
        /// Spiral's current offsets; DoShake passes them through each frame, so a running spiral
        /// survives shake updates.
        /// </summary>
        private float m_distanceOffset = 0.0f;
        private Vector2 m_rotationOffset = Vector2.zero;
        /// <summary>
        /// Shake's current offset; DoSpiral passes it through each frame in the same way.
        /// </summary>
        private Vector3 m_positionOffset = Vector3.zero;

        /// <summary>
        /// True while DoShake runs, so a new Shake first stops the old one by name and zeroes this
        /// offset.
        /// </summary>
        private bool m_isShake = false;
        private bool m_isSpiral = false;
        private bool m_isDarkScene = false;
        private bool m_isHideMonster = false;

        /// <summary>
        /// Delay of a queued DelayShake; above zero means an Invoke is still waiting.
        /// </summary>
        private float m_delayShake = 0.0f;
        private ShakeParam m_delayShakeParam = new ShakeParam();

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Reset()
        {
            // Invokes and coroutines stop before the fields are cleared, so no running effect
            // writes an offset back after the reset.
            CancelInvoke();
            StopAllCoroutines();

            m_distanceOffset = 0.0f;
            m_rotationOffset = Vector2.zero;
            m_positionOffset = Vector3.zero;
            m_isShake = false;
            m_isSpiral = false;

            // Undoes the layer and HUD hiding only when DoHideMonster had applied it and was
            // interrupted.
            if (m_isHideMonster)
            {
                m_isHideMonster = false;
                if (Camera.main != null)
                {
                    SetCullingMask("Monster", true);
                }
                Client.Instance.UIHUD.SetActive(true);
            }

            if (m_camera != null)
            {
                // Sends zero offsets to the cached camera before forgetting it, so the camera is
                // not left displaced.
                SetCameraTransform(0.0f, Vector2.zero, Vector3.zero);
                m_camera = null;
            }
        }

        public void Shake(float duration, Vector3 range, Vector3 frequency)
        {
            // StopCoroutine with a string only stops coroutines started with the same string,
            // which is why DoShake is started by name below.
            if (m_isShake)
            {
                StopCoroutine("DoShake");
                m_positionOffset = Vector3.zero;
                m_isShake = false;
            }
            ShakeParam param = new ShakeParam();
            param.Duration = duration;
            param.Range = range;
            param.Frequency = frequency;
            StartCoroutine("DoShake", param);
        }

        /// <summary>
        /// Only one delayed shake can be pending: a second call within the delay cancels the first
        /// and replaces its parameters. A delay of zero or less shakes at once.
        /// </summary>
        public void DelayShake(float duration, Vector3 range, Vector3 frequency, float delay)
        {
            if (delay <= 0.0f)
            {
                this.Shake(duration, range, frequency);
                return;
            }
            if (m_delayShake > 0.0f)
            {
                CancelInvoke("DoDelayShake");
            }
            m_delayShake = delay;
            m_delayShakeParam.Duration = duration;
            m_delayShakeParam.Range = range;
            m_delayShakeParam.Frequency = frequency;
            Invoke("DoDelayShake", m_delayShake);
        }

        /// <summary>
        /// Push starts from an IEnumerator, not by name, so it cannot be stopped by name; only
        /// Reset's StopAllCoroutines ends it early.
        /// </summary>
        public void Push(float angleX, float distance, float duration)
        {
            if (m_isSpiral)
            {
                StopCoroutine("DoSpiral");
                m_distanceOffset = 0.0f;
                m_rotationOffset = Vector2.zero;
                m_isSpiral = false;
            }
            StartCoroutine(DoPush(angleX, distance, duration));
        }

        public void Spiral(float angleY, float distance, float nearDuration, float holdDuration, float farDuration)
        {
            if (m_isSpiral)
            {
                StopCoroutine("DoSpiral");
                m_distanceOffset = 0.0f;
                m_rotationOffset = Vector2.zero;
                m_isSpiral = false;
            }
            SpiralParam param = new SpiralParam();
            param.AngleY = angleY;
            param.Distance = distance;
            param.NearDuration = nearDuration;
            param.HoldDuration = holdDuration;
            param.FarDuration = farDuration;
            StartCoroutine("DoSpiral", param);
        }

        public void HideMonster(float duration)
        {
            if (duration <= 0.0f)
            {
                return;
            }
            StartCoroutine(DoHideMonster(duration));
        }

        /// <summary>
        /// The flag changes before Prepare, so with no camera available the request is recorded but
        /// nothing changes on screen, and a later call with the same value is ignored. Enabling
        /// hides the Scene, Terrain and TransparentFX layers and clears to bgColor; disabling shows
        /// them and restores the skybox.
        /// </summary>
        public void DarkScene(bool enable, Color bgColor)
        {
            if (m_isDarkScene != enable)
            {
                m_isDarkScene = enable;
                if (!Prepare())
                {
                    return;
                }
                SetCullingMask("Scene", !enable);
                SetCullingMask("Terrain", !enable);
                SetCullingMask("TransparentFX", !enable);
                EnableSkyBox(!enable, bgColor);
            }
        }

        void DoDelayShake()
        {
            m_delayShake = 0.0f;
            Shake(m_delayShakeParam.Duration, m_delayShakeParam.Range, m_delayShakeParam.Frequency);
        }

        void SetCameraTransform(float distanceOffset, Vector2 rotationOffset, Vector3 positionOffset)
        {
            m_camera.DistanceOffset = distanceOffset;
            m_camera.RotationOffset = rotationOffset;
            m_camera.PositionOffset = positionOffset;
        }

        /// <summary>
        /// Once a GameCamera is cached, it is returned without checking the main camera again.
        /// </summary>
        bool Prepare()
        {
            if (m_camera == null)
            {
                if (Camera.main == null)
                {
                    return false;
                }

                m_camera = Camera.main.GetComponent<GameCamera>();
                if (m_camera == null)
                {
                    return false;
                }
            }
            return true;
        }

        IEnumerator DoShake(ShakeParam param)
        {
            if (!this.Prepare())
            {
                yield break;
            }

            this.m_isShake = true;

            float duration = param.Duration;
            Vector3 range = param.Range;
            Vector3 frequency = param.Frequency;

            float time = 0.0f;
            // A duration of zero or less skips the loop and goes straight to clearing the offset.
            while (time < duration)
            {
                time += Time.deltaTime;
                // Envelope: sin(scale·π) rises from 0 to 1 at mid-duration and falls back to 0.
                // With duration 1 and frequency.x 3, at time 0.5 the envelope is 1 and x is
                // sin(1.5π)·range.x, that is -range.x.
                float scale = Mathf.Min(1.0f, time / duration);
                Vector3 shakeRange = Mathf.Sin(scale * Mathf.PI) * range;
                m_positionOffset.x = Mathf.Sin(time * frequency.x * Mathf.PI) * shakeRange.x;
                m_positionOffset.y = Mathf.Sin(time * frequency.y * Mathf.PI) * shakeRange.y;
                m_positionOffset.z = Mathf.Sin(time * frequency.z * Mathf.PI) * shakeRange.z;
                SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
                yield return null;
            }

            // Zeroes the offset explicitly so the camera comes to rest where it would be without
            // the shake.
            SetCameraTransform(m_distanceOffset, m_rotationOffset, Vector3.zero);
            m_positionOffset = Vector3.zero;

            this.m_isShake = false;
        }

        IEnumerator DoPush(float angleX, float distance, float duration)
        {
            if (!this.Prepare())
            {
                yield break;
            }

            m_cameraDistance = this.m_camera.Distance;
            m_cameraRotation = this.m_camera.OriginRotation;

            // time counts down, so scale goes linearly from 0 to 1. With base distance 13, target
            // 8 and duration 0.5, when 0.25 remains scale is 0.5 and the distance offset is -2.5.
            // The loop runs one more frame after time goes negative, where scale clamps to 1; a
            // duration of zero reaches 1 on the first frame.
            float time = duration;
            float distanceOffset = 0.0f;
            Vector2 rotateOffset = Vector2.zero;
            while (time >= 0.0f)
            {
                time -= Time.deltaTime;
                float scale = Mathf.Max(0.0f, time / duration);
                scale = 1.0f - scale;
                distanceOffset = (distance - m_cameraDistance) * scale;
                rotateOffset.x = (angleX - m_cameraRotation.x) * scale;
                rotateOffset.y = (0.0f - m_cameraRotation.y) * scale;
                // These offsets are locals, not the shared fields, and they stay after the loop;
                // the next Shake or Spiral frame writes the field values in their place.
                SetCameraTransform(distanceOffset, rotateOffset, Vector3.zero);

                yield return null;
            }
        }

        IEnumerator DoSpiral(SpiralParam param)
        {
            if (!this.Prepare())
            {
                yield break;
            }

            m_isSpiral = true;
            m_cameraDistance = this.m_camera.Distance;
            m_cameraRotation = this.m_camera.OriginRotation;

            float angleY = param.AngleY;
            float distance = param.Distance;
            float nearDuration = param.NearDuration;
            float holdDuration = param.HoldDuration;
            float farDuration = param.FarDuration;

            float time = nearDuration;
            while (time >= 0.0f)
            {
                time -= Time.deltaTime;
                float scale = Mathf.Max(0.0f, time / nearDuration);
                // Squared falloff eases out: with nearDuration 1 and 0.5 remaining, scale is 1 -
                // 0.25 = 0.75. Pitch moves toward zero and yaw toward angleY.
                scale = 1.0f - scale * scale;
                m_distanceOffset = (distance - m_cameraDistance) * scale;
                m_rotationOffset.x = (0.0f - m_cameraRotation.x) * scale;
                m_rotationOffset.y = (angleY - m_cameraRotation.y) * scale;
                SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
                yield return null;
            }

            // A holdDuration of zero or less moves straight on to the return phase.
            if (holdDuration > 0.0f)
            {
                yield return new WaitForSeconds(holdDuration);
            }

            time = 0.0f;
            while (time < farDuration)
            {
                time += Time.deltaTime;
                // Return phase: scale runs from 1 to 0 as 1 - s², slow at first and fastest at the
                // end; a farDuration of zero or less skips it.
                float scale = Mathf.Min(1.0f, time / farDuration);
                scale = 1.0f - scale * scale;
                m_distanceOffset = (distance - m_cameraDistance) * scale;
                m_rotationOffset.x = (0.0f - m_cameraRotation.x) * scale;
                m_rotationOffset.y = (angleY - m_cameraRotation.y) * scale;
                SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
                yield return null;
            }

            // The spiral offsets are cleared, but the current shake offset is still passed
            // through.
            m_distanceOffset = 0.0f;
            m_rotationOffset = Vector2.zero;
            SetCameraTransform(m_distanceOffset, m_rotationOffset, m_positionOffset);
            m_isSpiral = false;
        }

        /// <summary>
        /// Hides the Monster layer and the HUD for the duration. Reset stops this coroutine and
        /// shows both again.
        /// </summary>
        IEnumerator DoHideMonster(float duration)
        {
            if (!this.Prepare())
            {
                yield break;
            }
            this.SetCullingMask("Monster", false);
            Client.Instance.UIHUD.SetActive(false);
            m_isHideMonster = true;
            yield return new WaitForSeconds(duration);
            this.SetCullingMask("Monster", true);
            Client.Instance.UIHUD.SetActive(true);
            m_isHideMonster = false;
        }

        void SetCullingMask(string layerName, bool enable)
        {
            // For a name with no layer, NameToLayer returns -1 and C# masks the shift count to 31,
            // so bit 31 is changed.
            int mask = 1 << LayerMask.NameToLayer(layerName);
            if (enable)
            {
                Camera.main.cullingMask |= mask;    // 相机显示掩码
            }
            else
            {
                Camera.main.cullingMask &= ~mask;   // 相机不显示
            }
        }

        void EnableSkyBox(bool enable, Color bgColor)
        {
            // bgColor is assigned in both cases; it is only visible when the camera clears to a
            // solid color.
            Camera.main.clearFlags = enable ? CameraClearFlags.Skybox : CameraClearFlags.Color;
            Camera.main.backgroundColor = bgColor;
        }
    }
}
