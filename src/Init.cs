/*
 * Entry point for the hotfix layer. Start registers this class's frame and lifecycle callbacks on
 * Model.App.Hotfix, initializes Hotfix.App, adds the UIComponent and dispatches GameStart. After
 * that, Update and LateUpdate forward to the event system, and quitting closes the app.
 */
using System;
using Hotfix.AppEvent;
using Model;
using UnityEngine;

namespace Hotfix
{
    public static class Init
    {
        public static void Start()
        {
            try
            {
                Model.App.Hotfix.Update = Update;
                Model.App.Hotfix.LateUpdate = LateUpdate;
                Model.App.Hotfix.OnApplicationQuit = OnApplicationQuit;
                Model.App.Hotfix.OnApplicationFocus = OnApplicationFocus;

                //初始化数据
                Hotfix.App.Init();

                Hotfix.App.Scene.AddComponent<UIComponent>();

                // GameStart is dispatched last, after the UI component exists.
                App.EventSystem.Dispatch(new GameStart());
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        static void Update()
        {
            // Each callback catches and logs its own exceptions, so an error does not escape into
            // the host and the next frame still runs.
            try
            {
                Hotfix.App.EventSystem.Update();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        static void LateUpdate()
        {
            try
            {
                Hotfix.App.EventSystem.LateUpdate();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        static void OnApplicationQuit()
        {
            try
            {
                Hotfix.App.Close();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        static void OnApplicationFocus(bool focus)
        {
        }
    }
}
