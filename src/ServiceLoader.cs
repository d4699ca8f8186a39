/*
 * Shows a shared loading overlay while requests are pending and tracks them as a list of keys. The
 * first Show starts InnerShow. InnerShow turns the overlay on without its background, waits
 * WaitMSeconds, then reveals the background. It then waits MaxWaitMSeconds before running
 * TimeoutCallback and hiding. Hide removes one key and turns the overlay off once the list is
 * empty. A null or empty key clears all keys at once.
 */
using System.Collections.Generic;
using Model;

namespace Hotfix
{
    public class ServiceLoader
    {
        private static UI ui;
        public static int WaitMSeconds = 1000;
        public static int MaxWaitMSeconds = 300000;
        public static System.Action TimeoutCallback;
        /// <summary>
        /// Keys of pending requests. Duplicates are allowed, and each Hide removes one occurrence.
        /// </summary>
        private static List<string> keys = new List<string> { };

        private static bool enabled;
        private static XCancellationToken cancellationToken;

        public static void Show(string key = null)
        {
            if (UObjectHelper.IsNullOrEmpty(key))
            {
                InnerShow().Coroutine();
            }
            else
            {
                // Only the first key starts the overlay; a later Show just adds its key.
                if (keys.Count==0)
                {
                    InnerShow().Coroutine();
                }
                keys.Add(key);
            }
        }

        public static void Hide(string key=null)
        {
            if (enabled)
            {
                // Any Hide while the overlay is on cancels the current wait, even when other keys
                // remain.
                if (cancellationToken != null)
                {
                    cancellationToken.Cancel();
                    cancellationToken = null;
                }
            
                if (UObjectHelper.IsNullOrEmpty(key))
                {
                    keys.Clear();
                    GetUI().GameObject.SetActive(false);
                    enabled = false;
                }
                else
                {
                    if (keys.Contains(key))
                    {
                        keys.Remove(key);
                        if (keys.Count==0)
                        {
                            GetUI().GameObject.SetActive(false);
                            enabled = false;
                        }
                    }
                }
            }
          
        }

        private static async XVoid InnerShow()
        {
            if (!enabled)
            {
                enabled = true;
                GetUI().GameObject.SetActive(true);
                GetUI().GetGameObject("Bg").SetActive(false);
                cancellationToken = new XCancellationToken();
                // With the default 1000 ms, a request that ends within one second never shows the
                // background. The check after the wait turns the overlay off if Hide ran in the
                // meantime.
                await TimerComponent.Instance.WaitAsync(WaitMSeconds, cancellationToken);
                if (!enabled)
                {
                    GetUI().GameObject.SetActive(false);
                    return;
                }

                GetUI().GetGameObject("Bg").SetActive(true);
                // With the default 300000 ms, the timeout callback runs five minutes after the
                // background appears. Hide() without a key then clears every pending key.
                await TimerComponent.Instance.WaitAsync(MaxWaitMSeconds, cancellationToken);
                cancellationToken = null;
                TimeoutCallback?.Invoke();
                Hide();
            }
        }

        private static UI GetUI()
        {
            if (ui == null)
            {
                ui = UIFactory.Create("ServiceLoader", "UI/Global/UI_ServiceLoader.prefab", false);
            }
            return ui;
        }
    }
}
