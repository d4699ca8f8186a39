/*
 * Registry of live UI entities by key. On Awake it also picks the UI camera and attaches
 * SafeAreaManager. UI.Awake adds itself here and becomes a child of this component, and Remove
 * drops the entry before disposing it.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using Log = Hotfix.Log;


namespace Hotfix
{
    public class UIComponentAwakeSystem : AwakeSystem<UIComponent>
    {
        public override void Awake(UIComponent self)
        {
            self.Awake();
        }
    }

    public class UIComponent : Entity
    {
        public Dictionary<string, UI> AllUI = new Dictionary<string, UI>();
        public Camera Camera;


        public void Awake()
        {
            //获取相机
            GameObject uiCameraGo = GameObject.Find("UICamera");
            if (uiCameraGo == null)
            {
                // When no object named UICamera exists, Camera.main is used instead.
                Log.Info("找不到UICamera，使用MainCamera");
                Camera = UnityEngine.Camera.main;
            }
            else
            {
                Camera = uiCameraGo.GetComponent<UnityEngine.Camera>();
            }
            // SafeAreaManager.Instance, which UIEntity relies on, is set by the Awake of the
            // component attached here.
            this.AddComponent<SafeAreaManager>();

        }

        public void Add(UI ui)
        {
            AllUI.Add(ui.Key, ui);
            ui.Parent = this;
        }

        public void Remove(string key)
        {
            UI ui;
            if (!AllUI.TryGetValue(key, out ui))
            {
                return;
            }
            // The entry is removed before Dispose so that UI.Dispose, which calls Remove with the
            // same key, finds nothing and returns.
            AllUI.Remove(key);
            ui.Dispose();
        }

        public UI Get(string key)
        {
            UI ui;
            // A missing key gives null.
            AllUI.TryGetValue(key, out ui);
            return ui;
        }


    }
}
