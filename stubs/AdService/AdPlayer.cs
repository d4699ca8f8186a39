// Stands in for the ad network's SDK: "plays" a rewarded ad (a short real-time wait on the main
// loop) and then reports it watched.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdService
{
    public static class AdPlayer
    {
        /// <summary>
        /// How long an ad "plays", in seconds of real time.
        /// </summary>
        public static float Duration = 1f;

        private static AdPlayerUpdater updater;

        public static void Play(string slotId, Action onWatched)
        {
            if (updater == null)
            {
                var go = new GameObject("AdService Player");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<AdPlayerUpdater>();
            }

            Debug.Log($"[Ad] playing ad for slot {slotId}");
            updater.Add(Time.realtimeSinceStartup + Duration, slotId, onWatched);
        }

        private sealed class Playing
        {
            public float EndTime;
            public string SlotId;
            public Action OnWatched;
        }

        /// <summary>
        /// The hidden MonoBehaviour that ends the ads on the main loop.
        /// </summary>
        public sealed class AdPlayerUpdater : MonoBehaviour
        {
            private readonly List<Playing> playing = new List<Playing>();

            internal void Add(float endTime, string slotId, Action onWatched)
            {
                playing.Add(new Playing { EndTime = endTime, SlotId = slotId, OnWatched = onWatched });
            }

            private void Update()
            {
                float now = Time.realtimeSinceStartup;
                for (int i = 0; i < playing.Count; i++)
                {
                    var ad = playing[i];
                    if (ad.EndTime > now)
                    {
                        continue;
                    }

                    playing.RemoveAt(i);
                    i--;
                    Debug.Log($"[Ad] ad for slot {ad.SlotId} watched");
                    try
                    {
                        ad.OnWatched?.Invoke();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            private void OnDestroy()
            {
                if (updater == this)
                {
                    updater = null;
                }
            }
        }
    }
}
