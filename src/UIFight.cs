/*
 * Main-navigation fight page. It loads its prefab, registers a single arena toggle as index 0 and
 * attaches UIFightArena to the GroupArena object. Showing the page, or UpdateAll while it is
 * active, re-applies the current toggle and so reactivates the arena panel.
 */
using UnityEngine.UI;
using Model;

namespace Hotfix
{
    public class UIFightAwakeSystem : AwakeSystem<UIFight>
    {
        public override void Awake(UIFight self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// 竞技场
    /// </summary>
    public class UIFight : UIMainNavEntiry
    {
        public void Awake()
        {
            LoadRes("UI/Main/Fight/UIFight.prefab");
            var tgArena = gameObject.GetRefComponent<Toggle>("ToggleArena");
            SetToggles(new Toggle[] { tgArena });
            var groupArena = gameObject.Get<UnityEngine.GameObject>("GroupArena");
            AddComponent<UIFightArena, UnityEngine.GameObject>(groupArena);
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if (value)
            {
                ToggleChanged(tgIndex);
            }
        }

        public void UpdateAll()
        {
            if (isActive)
            {
                ToggleChanged(tgIndex);
            }
        }

        /// <summary>
        /// Only index 0 is handled; any other index does nothing.
        /// </summary>
        protected override void ToggleChanged(int index)
        {
            switch (index)
            {
                case 0:
                    GetComponent<UIFightArena>().SetActive(true);
                    break;
            }
        }
    }
}
