/*
 * Unity component that builds the app's scene in Awake, then in Start loads the hotfix assembly
 * and calls its static Hotfix.Init.Start. From then on it forwards Update, LateUpdate, quit and
 * focus events to the callbacks the hotfix set on App.Hotfix. Timers are ticked before the
 * hotfix's Update.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Model
{
    /// <summary>
    /// The start scene's component: sets up the app, starts the hotfix and drives it from the
    /// player loop.
    /// </summary>
    public class Init : MonoBehaviour
    {
        private const string HotfixAssembly = "Hotfix";

        private void Awake()
        {
            // Kept across scene loads so the loop callbacks keep running.
            DontDestroyOnLoad(gameObject);

            // A fresh callback set and scene replace any earlier ones, and the components exist
            // before Start runs the hotfix, which can look them up through App.Scene.
            App.Hotfix = new HotfixCallbacks();
            App.Scene = new Scene();
            App.Scene.AddComponent(new TimerComponent());
            App.Scene.AddComponent(new HttpComponent());
            App.Scene.AddComponent(new ResourceComponent());
            App.Scene.AddComponent(new ADComponent());
        }

        private void Start()
        {
            try
            {
                Assembly assembly = LoadHotfix();
                // Found by name through reflection. A missing type or method ends in an exception
                // that the handlers below catch and log.
                MethodInfo start = assembly.GetType("Hotfix.Init").GetMethod("Start", BindingFlags.Public | BindingFlags.Static);
                start.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps the hotfix's own exception, so the inner one is logged for the real
                // cause.
                Log.Error(e.InnerException?.ToString() ?? e.ToString());
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// The hotfix assembly beside the game's; Model has no compile-time reference to it.
        /// </summary>
        private static Assembly LoadHotfix()
        {
            // A Hotfix assembly that is already loaded is reused, so it is never loaded twice.
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => a.GetName().Name == HotfixAssembly);
            if (loaded != null)
            {
                return loaded;
            }

            return Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, HotfixAssembly + ".dll"));
        }

        private void Update()
        {
            // Timers fire first, so waits that resume this frame run before the hotfix's Update.
            TimerComponent.Instance.Update();
            App.Hotfix.Update?.Invoke();
        }

        private void LateUpdate()
        {
            App.Hotfix.LateUpdate?.Invoke();
        }

        private void OnApplicationQuit()
        {
            App.Hotfix.OnApplicationQuit?.Invoke();
        }

        private void OnApplicationFocus(bool focus)
        {
            App.Hotfix.OnApplicationFocus?.Invoke(focus);
        }
    }
}
