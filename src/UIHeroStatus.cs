/*
 * Hero status tab made of three child panels (level, detail, points) that are shown and hidden
 * together. An event handler refreshes the detail panel whenever the player's equipment changes.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIHeroStatusAwakeSystem : AwakeSystem<UIHeroStatus, GameObject>
    {
        public override void Awake(UIHeroStatus self, GameObject a)
        {
            self.Awake(a);
        }
    }

    public class OnPlayerEquipChanged : AEvent<AppEvent.Main.PlayerEquipChanged>
    {
        /// <summary>
        /// Requests a fight power update first, then reaches this tab's status entity through the
        /// scene's Main and UIHero components, so all three must exist when the event fires.
        /// </summary>
        protected override void Run(AppEvent.Main.PlayerEquipChanged a)
        {
            App.EventSystem.Dispatch(new AppEvent.Main.FightPowerNeedUpdate());
            App.Scene.GetComponent<Main>().GetComponent<UIHero>().GetComponent<UIHeroStatus>().EquipmentUpdate();
        }
    }
    /// <summary>
    /// 英雄装备面板
    /// </summary>
    public class UIHeroStatus :UIEntity
    {
        public void Awake(GameObject go)
        {
            gameObject = go;

            GameObject heroAvatar = GOHelper.Get<GameObject>(gameObject, "Level");
            AddComponent<UIHeroStatusLevel, GameObject>(heroAvatar);
            GameObject heroDetail = GOHelper.Get<GameObject>(gameObject, "Detail");
            AddComponent<UIHeroStatusDetail, GameObject>(heroDetail);
            GameObject equipments = GOHelper.Get<GameObject>(gameObject, "Items");
            AddComponent<UIHeroStatusPoints, GameObject>(equipments);
            EquipmentUpdate();
        }

        /// <summary>
        /// Visibility is passed to all three children along with this entity's own.
        /// </summary>
        public override void SetActive(bool value)
        {
            base.SetActive(value);
            GetComponent<UIHeroStatusLevel>().SetActive(value);
            GetComponent<UIHeroStatusDetail>().SetActive(value);
            GetComponent<UIHeroStatusPoints>().SetActive(value);
        }

        /// <summary>
        /// Only the detail panel is refreshed on an equipment change.
        /// </summary>
        public void EquipmentUpdate()
        {
            GetComponent<UIHeroStatusDetail>().UpdateAll();
        }
    }

    public class UIHeroStatusDetailAwakeSystem : AwakeSystem<UIHeroStatusDetail, GameObject>
    {
        public override void Awake(UIHeroStatusDetail self, GameObject go)
        {
            self.Awake(go);
        }
    }
}
