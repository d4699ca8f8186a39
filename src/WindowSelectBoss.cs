/*
 * Shows the boss selection popup, with one row per ConfigBoss.Rounds entry. Each row has a monster
 * icon, clickable equipment and card drop icons that open ItemInfo, and a select button that
 * starts the boss fight through ApiFight.FightBoss. Monster icon paths are remembered as they are
 * loaded, so Dispose can unload them.
 */
using Hotfix.Dto;
using Model;
using System.Collections.Generic;
using System.Linq;

namespace Hotfix
{
    public class WindowSelectBoss : PopUpWindow
    {
        /// <summary>
        /// Resource paths of the monster icons loaded by HandleItem, one per row.
        /// </summary>
        private List<string> unitsIconKeys = new List<string>();
        public override void Dispose()
        {
            // The guard stops a second Dispose from unloading the icons again.
            if (IsDisposed)
            {
                return;
            }

            foreach (var key in unitsIconKeys)
            {
                App.Res.UnloadRes(key);
            }
            unitsIconKeys.Clear();

            base.Dispose();
        }

        public override void Awake()
        {
            LoadRes("UI/Main/FB/UIPop_SelectBoss.prefab");

            var container = GOHelper.Get<UnityEngine.GameObject>(gameObject, "Content");
            var itemBase = GOHelper.Get<UnityEngine.GameObject>(gameObject, "Item");

            var buttonInfo = UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonInfo");
            UIActionHelper.Add(buttonInfo.onClick, () =>
            {
                // Explains boss tickets and card drops to the player.
                InfoWindow.Show("BOSS说明", "挑战BOSS需要一张BOSS券，BOSS券通过看广告有概率获得。挑战失败不会消耗BOSS券，挑战成功后消耗一张BOSS券，获得装备并有概率掉落卡片。\n\n<color=#038CE6>卡片</color>：卡片可以镶嵌到装备上进行加成，卡片分为六个位置，分别对应不同位置的装备。<color=#038CE6>装饰位置的装备不限制卡片类型，可以随意镶嵌。</color>");
            });

            // The loop index, not the round id, is what the row later sends to the server.
            for (int i = 0; i < ConfigBoss.Rounds.Count; i++)
            {
                var boss = ConfigBoss.Rounds[i];
                var item = itemBase.InstantiateToGameObject();
                item.SetActive(true);
                item.transform.SetParent(container.transform, false);

                HandleItem(item, boss, i);
            }
        }

        private void HandleItem(UnityEngine.GameObject item, ConfigFBExp.Round boss, int index)
        {
            // Only the first eight rows, indexes 0 to 7, are playable. Later rows show a
            // coming-soon label and a disabled button with no click handler.
            if (index > 7)
            {
                UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "TextLabel").text = "即将开放";
                UIHelper.GetRefComponent<UnityEngine.UI.Button>(item, "ButtonSelect").interactable = false;
            }
            else
            {
                // Playable rows label the floor with the round's Id from config.
                UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "TextLabel").text = string.Format("第{0}层", boss.Id);

                var buttonItem = UIHelper.GetRefComponent<UnityEngine.UI.Button>(item, "ButtonSelect");
                UIActionHelper.Add(buttonItem.onClick, () =>
                {
                    FightBossAsync(index).Coroutine();
                });
            }

            // The row icon comes from the first unit's monster; First throws if a round has no
            // units.
            var firstUnit = boss.Units.First();
            var id = firstUnit.Monster.Id;
            var icon = string.Format("UI/Monster/M{0}/monster{1}_h.png", id, id);
            // The path is recorded so that Dispose can unload it later.
            unitsIconKeys.Add(icon);
            UIHelper.GetRefComponent<UnityEngine.UI.Image>(item, "Icon").sprite = App.Res.LoadResAtPath<UnityEngine.Sprite>(icon);

            #region 给奖励道具赋图标
            // 装备掉落
            if (boss.DropItems != null && boss.DropItems.Count > 0)
            {
                // A null or empty drop list skips this section, leaving the drop group without
                // clones.
                var dropBase = GOHelper.Get<UnityEngine.GameObject>(item, "IconDropBase");
                var dropContainer = UIHelper.GetRefComponent<UnityEngine.RectTransform>(item, "GroupDrop");
                foreach (var dropId in boss.DropItems)
                {
                    var drop = dropBase.InstantiateToGameObject();
                    drop.SetActive(true);
                    drop.transform.SetParent(dropContainer, false);

                    // Each drop id is looked up in ConfigEquipment.Equipments here for the icon,
                    // and passed on so the click handler looks the item up again when it runs.
                    var equipConfig = ConfigEquipment.Equipments[dropId];
                    drop.GetComponent<UnityEngine.UI.Image>().sprite = equipConfig.LoadEquipIcon();

                    HandleDropItem(drop, dropId);
                }
            }

            // 卡片掉落
            if (boss.DropCards != null && boss.DropCards.Count > 0)
            {
                var dropCardBase = GOHelper.Get<UnityEngine.GameObject>(item, "IconCardBase");
                var dropCardContainer = UIHelper.GetRefComponent<UnityEngine.RectTransform>(item, "CardGroup");
                // Card drops follow the same pattern as equipment drops, using the card template,
                // the card group and ConfigCards.
                foreach (int dropCardId in boss.DropCards)
                {
                    var drop = dropCardBase.InstantiateToGameObject();
                    drop.SetActive(true);
                    drop.transform.SetParent(dropCardContainer, false);

                    var cardConfig = ConfigCards.Cards[dropCardId];
                    drop.GetComponent<UnityEngine.UI.Image>().sprite = cardConfig.LoadCardIcon();

                    HandleCardItem(drop, dropCardId);
                }
            }
            #endregion
        }

        private void HandleDropItem(UnityEngine.GameObject drop, int itemId)
        {
            // The config lookup runs at click time, inside the handler.
            UIActionHelper.Add(drop.GetComponent<UnityEngine.UI.Button>().onClick, () =>
            {
                var item = ConfigEquipment.Equipments[itemId];
                var infos = new List<ItemInfo.ItemInfoSingle>()
                {
                    new ItemInfo.ItemInfoSingle()
                    {
                        // The title is coloured by the item type and ends with its type name in
                        // full-width parentheses.
                        Title = "<color=#" + ItemHelper.GetItemTypeColor(item) + ">" + item.Name + "（" + ItemHelper.GetTypeName(item) + "）</color>",
                        Content = ItemHelper.GetEquipmentShortDesc(item)
                    }
                };

                // Set pieces get a second section. The Related strings are concatenated with no
                // separator, so "A" and "B" give "AB".
                if (item.Related != null && item.Related.Length != 0)
                {
                    string relateds = "";
                    for (int j = 0; j < item.Related.Length; j++)
                    {
                        relateds += item.Related[j];
                    }

                    infos.Add(new ItemInfo.ItemInfoSingle()
                    {
                        Title = "<color=#038CE6>套装属性</color>",
                        Content = relateds
                    });
                }

                ItemInfo.Show(infos.ToArray());
            });
        }

        private void HandleCardItem(UnityEngine.GameObject card, int cardId)
        {
            UIActionHelper.Add(card.GetComponent<UnityEngine.UI.Button>().onClick, () =>
            {
                var cardConfig = ConfigCards.Cards[cardId];

                var infos = new List<ItemInfo.ItemInfoSingle>()
                {
                    new ItemInfo.ItemInfoSingle()
                    {
                        // Cards show their part name as the title and the config description as
                        // the body.
                        Title = "<color=#ff1016>" + cardConfig.GetPartName() + "</color>",
                        Content = cardConfig.Desc
                    }
                };

                ItemInfo.Show(infos.ToArray());
            });
        }

        private async Model.XVoid FightBossAsync(int index)
        {
            // index is zero-based, so the request for the first row sends 0.
            Hotfix.Dto.ClientFightBossRoundInfo result = await ApiFight.FightBoss(index);
            if (result == null)
            {
                return;
            }

            // The title shows the floor as index + 1, so index 2 gives "BOSS 第3层".
            App.Scene.GetComponent<Main>().GetComponent<UnitsUI>().GetComponent<UnitsUIDetail>().UpdateTitle(string.Format("BOSS 第{0}层", index + 1));
            // The round info is stored in FightBossVariables before the fight is loaded, and the
            // popup closes only after both steps.
            FightBossVariables.Info = result;
            FightManager.LoadFight(result.Info, RoundType.Boss);
            Remove();
        }
    }
}
