// Stand-in only (not a Unity API): the host-facing part of the engine stand-in, used by the console player and
// the tests: settings Unity's player would make, running frames, walking the hierarchy and pointer/typing input.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PlayerLoopHost
    {
        // Folder beside the player (AppContext.BaseDirectory) that holds the placeholder assets.
        public const string AssetsFolder = "assets";

        public const int FrameRate = 30;

        private static bool quitRequested;
        private static DateTime nextFrame = DateTime.UtcNow;

        public static bool IsEditor
        {
            get { return Application.editor; }
            set { Application.editor = value; }
        }

        public static string PersistentDataPath
        {
            get { return Application.persistentPath; }
            set { Application.persistentPath = value; }
        }

        // True once Application.Quit was called.
        public static bool QuitRequested
        {
            get { return quitRequested; }
        }

        // One frame: Start for behaviours not started yet, Update, LateUpdate, then the deferred Destroy calls.
        public static void RunFrame()
        {
            Time.frames++;
            Time.frameDelta = 1f / FrameRate;
            Time.frameTime = Time.frames * Time.frameDelta;
            Behaviour[] all = Lifecycle.Snapshot();
            foreach (Behaviour b in all)
            {
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Lifecycle.Call(b, "Start");
                }
            }
            foreach (Behaviour b in all)
            {
                if (b.started && IsLive(b))
                {
                    Lifecycle.Call(b, "Update");
                }
            }
            foreach (Behaviour b in all)
            {
                if (b.started && IsLive(b))
                {
                    Lifecycle.Call(b, "LateUpdate");
                }
            }
            Lifecycle.FlushDestroyQueue();
        }

        private static bool IsLive(Behaviour b)
        {
            return b.isActiveAndEnabled && b.owner.InScene;
        }

        // Waits until the next frame is due (real time, FrameRate per second), then runs it.
        public static void RunFrameInRealTime()
        {
            DateTime now = DateTime.UtcNow;
            if (nextFrame > now)
            {
                Thread.Sleep(nextFrame - now);
            }
            else
            {
                nextFrame = now;
            }
            nextFrame = nextFrame.AddSeconds(1.0 / FrameRate);
            RunFrame();
        }

        // Runs frames in real time for the given number of seconds.
        public static void RunFor(float seconds)
        {
            int count = Math.Max(1, (int)Math.Round(seconds * FrameRate));
            for (int i = 0; i < count && !quitRequested; i++)
            {
                RunFrameInRealTime();
            }
        }

        // OnApplicationQuit on every live MonoBehaviour.
        public static void Quit()
        {
            foreach (Behaviour b in Lifecycle.Snapshot())
            {
                if (b is MonoBehaviour && b.owner.InScene && !b.destroyed)
                {
                    Lifecycle.Call(b, "OnApplicationQuit");
                }
            }
        }

        // Every scene object, roots in order and each subtree depth first.
        public static List<GameObject> AllObjects()
        {
            return Scene.AllInHierarchyOrder();
        }

        // Names from the root joined by '/'.
        public static string PathOf(GameObject go)
        {
            return Scene.PathOf(go);
        }

        // The active object whose path ends with the given path (whole segments); the most recently created wins.
        public static GameObject FindByPath(string pathSuffix)
        {
            GameObject best = null;
            foreach (GameObject go in Scene.AllInHierarchyOrder())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                string path = Scene.PathOf(go);
                if ((path == pathSuffix || path.EndsWith("/" + pathSuffix)) && (best == null || go.Serial > best.Serial))
                {
                    best = go;
                }
            }
            return best;
        }

        // A pointer press on the object: down, then up, then the click, each reaching the nearest handler upwards
        // from the object as Unity's event system does. holdSeconds of frames run between down and up.
        public static void Click(GameObject go, float holdSeconds = 0)
        {
            PointerEventData data = new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                eligibleForClick = true,
                clickCount = 1,
                clickTime = Time.unscaledTime
            };
            GameObject pressed = Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            GameObject clickTarget = HandlerOf<IPointerClickHandler>(go);
            data.pointerPress = pressed ?? clickTarget;
            if (holdSeconds > 0)
            {
                RunFor(holdSeconds);
            }
            if (pressed != null)
            {
                Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            }
            if (data.eligibleForClick && clickTarget != null && go)
            {
                Send<IPointerClickHandler>(clickTarget, h => h.OnPointerClick(data));
            }
        }

        // Sets an InputField's text as the user would: onValueChanged, then onEndEdit when editing ends.
        public static bool Type(GameObject go, string text)
        {
            InputField field = FindComponent<InputField>(go);
            if (field == null)
            {
                return false;
            }
            field.text = text;
            field.onEndEdit.Invoke(field.text);
            return true;
        }

        private static T FindComponent<T>(GameObject go) where T : Component
        {
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return null;
        }

        private static GameObject HandlerOf<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parentTransform)
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        private static GameObject Send<T>(GameObject go, Action<T> call)
        {
            GameObject target = HandlerOf<T>(go);
            if (target == null)
            {
                return null;
            }
            foreach (Component c in target.components.ToArray())
            {
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try
                    {
                        call(handler);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            return target;
        }
    }
}
