/*
 * Static entry point for the hotfix layer. Init creates the shared EventSystem once, Scene creates
 * its root Scene on first access, and Close disposes the scene, clears the event system and
 * disposes the object pool. Before Init runs, EventSystem returns null; after Close, Init must run
 * again.
 */
using Model;

namespace Hotfix
{
    /// <summary>
    /// Hotfix调用 Model 的入口类
    /// </summary>
    public class App
    {
        /// <summary>
        /// 所有事件管理
        /// </summary>
        private static EventSystem eventSystem;

        public static void Init()
        {
            if (null == eventSystem) eventSystem = new EventSystem();
        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        public static void Close()
        {
            scene?.Dispose();
            scene = null;
            eventSystem = null;
            ObjectPool.Instance.Dispose();
        }

        public static EventSystem EventSystem => eventSystem;

        /// <summary>
        /// 场景
        /// </summary>
        private static Scene scene;

        public static Scene Scene => scene ?? (scene = new Scene());

        /// <summary>
        /// 资源控制器
        /// </summary>
        public static ResourceComponent Res => Model.App.Scene.GetComponent<ResourceComponent>();
    }
}
