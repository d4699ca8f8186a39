// Stands in for BestHTTP's HTTPUpdateDelegator: a hidden GameObject whose Update hands finished
// requests to their callbacks on the main loop.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
    public sealed class HTTPUpdateDelegator : MonoBehaviour
    {
        internal static readonly ConcurrentQueue<HTTPRequest> Finished = new ConcurrentQueue<HTTPRequest>();

        private static HTTPUpdateDelegator instance;

        internal static void CheckInstance()
        {
            if (instance != null)
            {
                return;
            }

            var go = new GameObject("HTTP Update Delegator");
            UnityEngine.Object.DontDestroyOnLoad(go);
            instance = go.AddComponent<HTTPUpdateDelegator>();
        }

        private void Update()
        {
            while (Finished.TryDequeue(out var request))
            {
                try
                {
                    request.Callback?.Invoke(request, request.Response);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
