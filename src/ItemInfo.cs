/*
 * Shows a popup listing one title-and-description row per entry passed to Show. Awake loads the
 * popup prefab, then clones the hidden-by-template "Item" row into the "ItemInfo" container once
 * per entry, and HandleItem fills each clone's two texts.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class ItemInfo : PopUpWindow<ItemInfo.ItemInfoSingle[]>
    {
        public class ItemInfoSingle
        {
            public string Title;
            public string Content;
        }

        /// <summary>
        /// The params array is passed whole as the popup's argument; calling with no entries opens
        /// the popup with no rows.
        /// </summary>
        public static void Show(params ItemInfoSingle[] singles)
        {
            PopUpWindow.PopUp<ItemInfo, ItemInfoSingle[]>(singles);
        }

        public override void Awake(ItemInfoSingle[] a)
        {
            LoadRes("UI/Main/UIPop_ItemInfo.prefab");

            var itemPrefab = GOHelper.Get<GameObject>(gameObject, "Item");
            var itemInfo = UIHelper.GetRefComponent<RectTransform>(gameObject, "ItemInfo");

            for (int index = 0; index < a.Length; index++)
            {
                var data = a[index];
                var item = itemPrefab.InstantiateToGameObject();
                item.SetActive(true);

                // Passing false keeps the clone's local layout values instead of preserving its
                // world position under the new parent.
                item.transform.SetParent(itemInfo, false);
                HandleItem(item, data);
            }
        }

        private void HandleItem(GameObject item, ItemInfoSingle itemData)
        {
            UIHelper.GetRefComponent<Text>(item, "Name").text = itemData.Title;
            UIHelper.GetRefComponent<Text>(item, "Desc").text = itemData.Content;
        }
    }
}
