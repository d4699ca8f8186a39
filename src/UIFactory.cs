/*
 * Creates and destroys UI entities. Both create paths load the asset through ResourceComponent,
 * instantiate it, and pass key, path and object to EntityFactory, whose awake system registers the
 * UI with UIComponent. Any exception is logged and null is returned. Destroy removes the key from
 * UIComponent, which disposes the UI.
 */
using UnityEngine;
using Model;

namespace Hotfix
{
    /// <summary>
    /// UI工厂类
    /// </summary>
    public static class UIFactory
    {
        public static UI Create(string key, string assetPath, bool fromPool = false)
        {
            try
            {
                GameObject go = Model.App.Scene.GetComponent<ResourceComponent>().LoadResAtPath(assetPath).InstantiateToGameObject();

                UI ui = EntityFactory.Create<UI, string, string, GameObject>(key, assetPath, go, fromPool);
                return ui;
            }
            catch (System.Exception e)
            {
                Log.Error($"UIFactory.Create failed. {e}");
                return null;
            }
        }

        public static async XTask<UI> CreateAsync(string key, string assetPath)
        {
            try
            {

                GameObject go = (await Model.App.Scene.GetComponent<ResourceComponent>().LoadResAtPathAsync(assetPath)).InstantiateToGameObject();
                
                // The async path always passes fromPool as false.
                UI ui = EntityFactory.Create<UI, string, string, GameObject>(key, assetPath, go, false);

                return ui;
            }
            catch (System.Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        public static void Destroy(string key)
        {
            App.Scene.GetComponent<UIComponent>().Remove(key);
        }
    }
}
