/*
 * Reward menu bar. The awake system passes in the bar's GameObject, and Awake caches the Group
 * container and the Item template, then clones one button for each reward type. The mail entry is
 * handed to a child RewardMailComponent, which wires its own click and label. Any other type gets
 * its click handler and label here.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    [ObjectSystem]
    public class MainUIRewardsComponentAwakeSystem : AwakeSystem<MainUIRewardsComponent, GameObject>
    {
        public override void Awake(MainUIRewardsComponent self, GameObject go)
        {
            self.Awake(go);
        }
    }

    /// <summary>
    /// 奖励菜单栏
    /// </summary>
    public class MainUIRewardsComponent : UIEntity
    {
        private RectTransform container;
        private GameObject itemBase;
        /// <summary>
        /// Holds one cloned button for each reward type. Dictionary.Add throws if CreateItem is
        /// called twice with the same type.
        /// </summary>
        private Dictionary<RewardType, GameObject> items;

        public void Awake(GameObject go)
        {
            gameObject = go;
            container = UIHelper.GetRefComponent<RectTransform>(gameObject, "Group");
            itemBase = GOHelper.Get<GameObject>(gameObject, "Item");
            items = new Dictionary<RewardType, GameObject>();

            CreateItem("邮件", RewardType.Mail);
        }

        private void CreateItem(string name, RewardType type)
        {
            var item = UObjectHelper.InstantiateToGameObject(itemBase);
            item.SetActive(true);
            // Passing false keeps the clone's local layout values instead of preserving its world
            // position under the new parent.
            item.transform.SetParent(container, false);
            items.Add(type, item);

            if (type == RewardType.Mail)
            {
                // RewardMailComponent receives the clone and sets its own label and click handler,
                // so the else branch is skipped for mail.
                AddComponent<RewardMailComponent, GameObject>(item);
            }
            else
            {
                UIActionHelper.Add(item.GetComponent<Button>().onClick, () => OnRewardClick(type));
                UIHelper.GetRefComponent<Text>(item, "Text").text = name;
            }
        }

        private void OnRewardClick(RewardType type)
        {
        }
    }
}
