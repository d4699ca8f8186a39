/*
 * Popup for the single card slot on an equipment item. UpdateStatus fills the one "Item" slot: it
 * shows the socketed card with info and unload buttons, or an add button that opens
 * WindowEquipInlaySelect. Unloading calls the server, clears the local card list, refreshes hero
 * data and item counts, raises update events and closes the popup. The static Instance points to
 * the open window so other code can reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class WindowEquipInlay : PopUpWindow<ClientEquipment>
    {
        public static WindowEquipInlay Instance;
        
        private readonly List<GameObject> items = new List<GameObject>();
        private ClientEquipment equipment;

        public override void Dispose()
        {
            // The early return stops a repeated Dispose from clearing Instance, which may already
            // refer to a newer window.
            if (this.IsDisposed) return;
            Instance = null;
            base.Dispose();
        }

        public override void Awake(ClientEquipment a)
        {
            Instance = this;
            equipment = a;
            LoadRes("UI/Main/Equip/UIPop_EquipInlay.prefab");

            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonInfo").onClick,
                () =>
                {
                    InfoWindow.Show("镶嵌说明",
                        "对应装备位置的卡片，即可镶嵌。镶嵌与取下没有任何花费，取下后放回道具内，镶嵌后从道具内数量减一放入装备上。<color=#038CE6>装饰位置可以镶嵌任何位置的卡片。</color>");
                });
            var item = GOHelper.Get<GameObject>(gameObject, "Item");
            // Only the one template slot is stored, and UpdateStatus reads just the first entry.
            items.Add(item);

            UpdateStatus();
        }

        public void UpdateStatus()
        {
            // FirstOrDefault yields 0 when no card is socketed, and 0 selects the empty-slot
            // branch below.
            int card = equipment.InlayCards.FirstOrDefault();
            GameObject item = items.FirstOrDefault();
            var btnUnload = UIHelper.GetRefComponent<Button>(item, "ButtonUnload");
            if (card != 0)
            {
                // The same card id indexes both the card table and the item table.
                ConfigCards.Card cardConfig = ConfigCards.Cards[card];
                Item cardItem = ConfigItems.Items[card];
                UIHelper.GetRefComponent<Button>(item, "AddBtn").gameObject.SetActive(false);
                btnUnload.gameObject.SetActive(true);


                var icon = UIHelper.GetRefComponent<Image>(item, "Icon");
                icon.gameObject.SetActive(true);
                icon.sprite = cardConfig.LoadCardIcon();

                var border = UIHelper.GetRefComponent<Button>(item, "Border");
                // Handlers are cleared before being added, so repeated UpdateStatus calls leave
                // one listener instead of stacking them.
                UIActionHelper.RemoveAll(border.onClick);
                UIActionHelper.Add(border.onClick, () =>
                {
                    ItemInfo.Show(new[]
                    {
                        new ItemInfo.ItemInfoSingle()
                        {
                            Title = $"<color=#ff1016>{cardItem.GetItemName()}</color>",
                            Content = cardItem.Desc
                        }
                    });
                });

                UIActionHelper.RemoveAll(btnUnload.onClick);
                // card is captured at the time of this update, so the unload button targets the
                // card shown now.
                UIActionHelper.Add(btnUnload.onClick, () => { UnlayCardAsync(card).Coroutine(); });
            }
            else
            {
                var icon = UIHelper.GetRefComponent<Image>(item, "Icon");
                icon.gameObject.SetActive(false);
                var btnAdd = UIHelper.GetRefComponent<Button>(item, "AddBtn");
                btnAdd.gameObject.SetActive(true);
                UIActionHelper.RemoveAll(btnAdd.onClick);
                UIActionHelper.Add(btnAdd.onClick, () => { PopUp<WindowEquipInlaySelect, ClientEquipment>(equipment); });

                btnUnload.gameObject.SetActive(false);
            }
        }

        private async XVoid UnlayCardAsync(int cardId)
        {
            var unlay = await ApiItem.EquipUnlay(equipment.Id, cardId);
            if (unlay != null)
            {
                // The slot holds at most one card, so clearing the whole list empties it.
                equipment.InlayCards.Clear();
                if (equipment.IsOnHero())
                {
                    Data.Package.RefreshCard(equipment);
                    App.EventSystem.Dispatch<AppEvent.Main.PlayerEquipChanged>();
                }

                // The server's returned item data updates the package count for the card that was
                // put back.
                Data.Package.ItemUpdate(unlay.I);

                App.EventSystem.Dispatch(new AppEvent.Main.UpdateItems());
                App.EventSystem.Dispatch(new AppEvent.Main.WindowEquipInlayUpdate());
                Remove();
            }
        }
    }
}
