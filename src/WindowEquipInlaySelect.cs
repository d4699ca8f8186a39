/*
 * Popup that lists the player's cards matching the equipment's config type, with their counts. It
 * socket the chosen card through the server. On success it replaces the local card list with that
 * card, refreshes hero data when the item is equipped, stores the server's remaining count and
 * raises the update events before closing.
 */
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class WindowEquipInlaySelect : PopUpWindow<ClientEquipment>
    {
        private ClientEquipment equipment;

        public override void Awake(ClientEquipment a)
        {
            equipment = a;
            LoadRes("UI/Main/Equip/UIPop_EquipInlaySelect.prefab");
            var content = UIHelper.GetRefComponent<RectTransform>(gameObject, "Content");

            var itemPrefab = GOHelper.Get<GameObject>(gameObject, "Item");
            // Each entry is a (card, count) pair. If there are none, the list stays empty.
            var cards = Data.Package.GetCards(equipment.GetConfig().Type);
            foreach (var (card, count) in cards)
            {
                var item = itemPrefab.InstantiateToGameObject();
                item.SetActive(true);
                item.transform.SetParent(content, false);
                HandleItem(item, card, count);
            }
        }

        private void HandleItem(GameObject item, ConfigCards.Card card, int count)
        {
            var icon = UIHelper.GetRefComponent<Image>(item, "Icon");
            icon.sprite = card.LoadCardIcon();
            icon.gameObject.SetActive(true);

            var text = UIHelper.GetRefComponent<Text>(item, "Text");
            text.text = count.ToString();

            var border = UIHelper.GetRefComponent<Button>(item, "Border");
            // Each row's click captures its own card id.
            UIActionHelper.Add(border.onClick, () => { Inlay(card.Id).Coroutine(); });
        }

        private async XVoid Inlay(int cardId)
        {
            var inlay = await ApiItem.EquipInlay(equipment.Id, cardId);

            if (inlay != null)
            {
                // Clearing before adding keeps at most one card in the slot, even if one was
                // already there.
                equipment.InlayCards.Clear();
                equipment.InlayCards.Add(inlay.CardId);
                if (equipment.IsOnHero())
                {
                    Data.Package.RefreshCard(equipment);
                    App.EventSystem.Dispatch<AppEvent.Main.PlayerEquipChanged>();
                }
                
                // The count comes from the server rather than from subtracting locally, so the
                // package matches server state.
                Data.Package.ItemUpdate(inlay.CardId, inlay.CardCnt);
                
                App.EventSystem.Dispatch(new AppEvent.Main.UpdateItems());
                App.EventSystem.Dispatch(new AppEvent.Main.WindowEquipInlayUpdate());
                Remove();
            }
        }
    }
}
