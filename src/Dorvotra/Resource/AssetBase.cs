using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Dorvotra.Resource
{
    /// <summary>
    /// A downloadable asset (a row of the Assets table): downloaded from the asset server with WWW
    /// into persistentDataPath, with its progress.
    /// </summary>
    public class AssetBase
    {
        public string Name;
        public int Size;
        public int ProgressSize;
        public float Progress;
        public DownLoadManager.ErrorCode ErroCode = DownLoadManager.ErrorCode.None;

        public string LocalPath
        {
            get { return Path.Combine(Application.persistentDataPath, Name); }
        }

        /// <summary>
        /// Starts the download; onProgress runs each frame, onFinish once with ErroCode set. With
        /// isSave the asset is written to persistentDataPath.
        /// </summary>
        public void DownLoad(Action<AssetBase> onProgress, Action<AssetBase> onFinish, bool isSave)
        {
            SingletonDontDestoryUnity<DownLoadManager>.Instance.StartCoroutine(DownLoading(onProgress, onFinish, isSave));
        }

        private IEnumerator DownLoading(Action<AssetBase> onProgress, Action<AssetBase> onFinish, bool isSave)
        {
            ErroCode = DownLoadManager.ErrorCode.None;
            WWW www = new WWW(DownLoadManager.ServerUrl + Name);
            while (!www.isDone)
            {
                Progress = www.progress;
                ProgressSize = (int)(Size * Progress);
                if (onProgress != null)
                {
                    onProgress(this);
                }
                yield return null;
            }
            if (www.error != null)
            {
                Debug.Log("Download failed " + Name + ": " + www.error);
                ErroCode = DownLoadManager.ErrorCode.NetError;
            }
            else
            {
                Progress = 1f;
                ProgressSize = Size;
                if (isSave)
                {
                    File.WriteAllBytes(LocalPath, www.bytes);
                }
            }
            if (onFinish != null)
            {
                onFinish(this);
            }
        }
    }
}
