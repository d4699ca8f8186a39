/*
 * Wraps one instantiated UI GameObject as an entity. The awake system passes a key, an asset path
 * and the object to Awake, which registers the UI with UIComponent under that key. Dispose tears
 * down child UIs, destroys the object, unregisters the key and releases the asset through
 * ResourceComponent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Model;


namespace Hotfix
{
    public class UIAwakeSystem: AwakeSystem<UI, string, string, GameObject>
    {
        public override void Awake(UI self, string key, string asset, GameObject go)
        {
            self.Awake(key, asset, go);
        }
    }

    public class UI : Entity
    {
        public string Key { get; protected set; }

        private string AssetPath { get; set; }

        public GameObject GameObject { get; protected set; }

        //子物体UI管理器（那些以该UI为父类的UI）
        public Dictionary<string, UI> Children = new Dictionary<string, UI>();


        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }

            base.Dispose();

            //先将所有的子类UI摧毁
            foreach (UI ui in Children.Values)
            {
                // Each child is torn down through its own Dispose, so nested children are disposed
                // depth first.
                ui.Dispose();
            }

            //清除所有子UI节点
            Children.Clear();

            //销毁该UI
            if (this.GameObject)
            {
                UnityEngine.Object.Destroy(this.GameObject);
                this.GameObject = null;
            }

            //把该组件UI和父类脱离关联
            App.Scene.GetComponent<UIComponent>().Remove(Key);
            this.Key = null;

            //取消资源对AB的引用
            Model.App.Scene.GetComponent<ResourceComponent>().UnloadRes(AssetPath);
            this.AssetPath = null;
        }

        //把克隆好的UI挂载组件
        public void Awake(string key, string asset, GameObject go)
        {
            Key = key;
            AssetPath = asset;
            GameObject = go;
            // Add uses Dictionary.Add, so a key that is already registered throws
            // ArgumentException.
            App.Scene.GetComponent<UIComponent>().Add(this);

        }

        public T Get<T>(string rcName) where T : class
        {
            // Finds the named object under GameObject through GOHelper and returns its T
            // component, or null when that object has none.
            T result = GOHelper.Get<GameObject>(GameObject, rcName).GetComponent<T>();
            return result;
        }

        public GameObject GetGameObject(string rcName)
        {
            return GOHelper.Get<GameObject>(GameObject, rcName);
        }
    }
}
