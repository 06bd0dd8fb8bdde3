using System.Collections;
using System.IO;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Checks the client's resource version (Client.ResVersion) against the patch server's. The
    /// server answers GET {PatchServer}version with the version text alone. The same version means
    /// nothing to patch. A different one is fetched as GET {PatchServer}patch/{version}.zip,
    /// unpacked into persistentDataPath/Res and kept as the new resource version, and the callback
    /// is told that data was updated. A server that cannot be reached, or a patch that cannot be
    /// fetched or unpacked, fails the patch with a message for the retry popup.
    /// </summary>
    public class AutoPatch : MonoBehaviour
    {
        public static AutoPatch Instance = null;

        /// <summary>
        /// The patch server's address. The runner may set it before the client starts.
        /// </summary>
        public static string PatchServer = "http://127.0.0.1:9080/";

        /// <summary>
        /// Set once a patch check has succeeded, and cleared while one is running or after one
        /// has failed.
        /// </summary>
        public bool AllowPatch = false;

        private bool m_isPatching = false;

        void Awake()
        {
            Instance = this;
            string resVersion = PlayerPrefs.GetString("ResVersion", string.Empty);
            if (!string.IsNullOrEmpty(resVersion))
            {
                Client.ResVersion = resVersion;
            }
        }

        void OnDestroy()
        {
            Instance = null;
        }

        /// <summary>
        /// A call made while a patch is running is dropped.
        /// </summary>
        public void Patch(CompleteCallback callback)
        {
            if (m_isPatching)
            {
                return;
            }
            m_isPatching = true;
            AllowPatch = false;
            StartCoroutine(DoPatch(callback));
        }

        private IEnumerator DoPatch(CompleteCallback callback)
        {
            bool done = false;
            bool ok = false;
            byte[] data = null;
            string error = string.Empty;
            HttpDownload.OnDownloadFinished onFinished = (result, bytes, err) =>
            {
                done = true;
                ok = result;
                data = bytes;
                error = err;
            };

            Logger.Log("AutoPatch: check version at {0}", PatchServer);
            if (!HttpDownload.Instance.Download(PatchServer + "version", onFinished))
            {
                Finish(callback, false, false, MultiLang.GetText("無法連接更新服務器"));
                yield break;
            }
            while (!done)
            {
                yield return null;
            }
            if (!ok || null == data)
            {
                Logger.LogError("AutoPatch: version check failed, {0}", error);
                Finish(callback, false, false, MultiLang.GetText("無法連接更新服務器"));
                yield break;
            }

            string serverVersion = System.Text.Encoding.UTF8.GetString(data).Trim();
            Logger.Log("AutoPatch: local version {0}, server version {1}", Client.ResVersion, serverVersion);
            if (serverVersion == Client.ResVersion)
            {
                Finish(callback, true, false, string.Empty);
                yield break;
            }

            done = false;
            HttpDownload.Instance.Download(PatchServer + "patch/" + serverVersion + ".zip", onFinished);
            while (!done)
            {
                yield return null;
            }
            if (!ok || null == data)
            {
                Logger.LogError("AutoPatch: patch download failed, {0}", error);
                Finish(callback, false, false, MultiLang.GetText("下載更新失敗"));
                yield break;
            }

            string resPath = Path.Combine(Application.persistentDataPath, "Res");
            Directory.CreateDirectory(resPath);
            string zipFile = Path.Combine(resPath, "patch_" + serverVersion + ".zip");
            File.WriteAllBytes(zipFile, data);

            ZipUtility.Instance.DecompressAsync(new string[] { zipFile }, data.Length, resPath, true);
            while (!ZipUtility.Instance.IsCompleted)
            {
                yield return null;
            }
            if (ZipUtility.Instance.ErrorMsg != string.Empty)
            {
                Logger.LogError("AutoPatch: unpack failed, {0}", ZipUtility.Instance.ErrorMsg);
                Finish(callback, false, false, MultiLang.GetText("解壓更新失敗"));
                yield break;
            }

            Client.ResVersion = serverVersion;
            PlayerPrefs.SetString("ResVersion", serverVersion);
            Finish(callback, true, true, string.Empty);
        }

        private void Finish(CompleteCallback callback, bool result, bool isUpdateData, string msg)
        {
            m_isPatching = false;
            AllowPatch = result;
            if (null != callback)
            {
                callback(result, isUpdateData, msg);
            }
        }
    }
}
