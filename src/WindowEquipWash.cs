/*
 * Popup that rerolls ("washes") the bonus stats on an equipment item for a coin price. Awake shows
 * the item icon and quality border, lists the current stats with their caps, and computes the
 * price. The wash button stays disabled when the item has no bonus values. OnWash checks the lock
 * and the coin, then WashAsync syncs coins, copies the server's new stats into the item and lists
 * them. If the item is equipped, it also updates the package.
 */
using System.Text;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class WindowEquipWash : PopUpWindow<ClientEquipment>
    {
        public bool NeedAlert;
        public Image BorderTarget;
        public Image IconTarget;
        public Text TextStatus;
        public Text TextCost;
        public Text TextStatusNew;
        public Text TextReward;
        private ClientEquipment data;

        public override void Awake(ClientEquipment a)
        {
            LoadRes("UI/Main/Equip/UIPop_EquipWash.prefab");
            data = a;

            BorderTarget = UIHelper.GetRefComponent<Image>(gameObject, "BorderTarget");
            IconTarget = UIHelper.GetRefComponent<Image>(gameObject, "IconTarget");
            TextStatus = UIHelper.GetRefComponent<Text>(gameObject, "TextStatus");
            TextStatusNew = UIHelper.GetRefComponent<Text>(gameObject, "TextStatusNew");
            TextReward = UIHelper.GetRefComponent<Text>(gameObject, "TextReward");

            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonInfo").onClick,
                () => { InfoWindow.Show("洗炼说明", "洗炼可以对装备的合成属性进行上限培养，越高品质的装备上限越高，洗炼属性条数量不会变化。"); });
            var config = data.GetConfig();
            IconTarget.sprite = config.LoadEquipIcon();
            IconTarget.gameObject.SetActive(true);
            // The border sprite is chosen by quality in ChangeQuality.
            ChangeQuality(config.Quality, BorderTarget);

            ListCrtStatus();
            var washBtn = UIHelper.GetRefComponent<Button>(gameObject, "ButtonGen");
            // With no bonus values, the click handler is never attached, so the wash can't be
            // started.
            if(data.BonusValues.Count==0)
                washBtn.interactable = false;
            else
            {
                washBtn.interactable = true;
                UIActionHelper.Add(washBtn.onClick, OnWash);                
            }


            // The price depends only on the config, so it is computed once per popup.
            cost = EquipmentEx.GetWashPrice(config);
            TextReward.text = cost.ToString();
        }

        private int cost = 0;

        private void OnWash()
        {
            if (data.Locked)
            {
                Tip.Show("锁定的装备不能洗炼");
                return;
            }

            // Refreshing here, before the request, makes TextStatus show the result of the
            // previous wash while TextStatusNew is cleared for the next one.
            ListCrtStatus();
            TextStatusNew.text = string.Empty;

            // The request is sent only if TryUseCoin accepts the cost.
            if (CostHelper.TryUseCoin(cost))
                WashAsync().Coroutine();
        }

        private async XVoid WashAsync()
        {
            var info = await ApiItem.EquipWash(data.Id);

            if (info != null)
            {
                // The server's coin total is taken as final, and CoinChanged fires only when it
                // differs from the local value.
                if (!Data.Player.Coin.Equals(info.Coin))
                {
                    Data.Player.Coin = info.Coin;
                    App.EventSystem.Dispatch<AppEvent.Main.CoinChanged>();
                }

                // Stats are copied in place into the existing list rather than by swapping the
                // list.
                data.BonusValues.Clear();
                foreach (var item in info.Equipment.BonusValues)
                {
                    data.BonusValues.Add(item);
                }

                ListGenStatus();

                if (data.IsOnHero())
                {
                    Data.Package.ReplaceEquipment(data);
                    App.EventSystem.Dispatch<AppEvent.Main.PlayerEquipChanged>();
                }
            }
        }


        private void ListCrtStatus()
        {
            if (data.BonusValues.Count == 0)
            {
                TextStatus.text = "未合成任何属性";
                return;
            }

            var cfg = data.GetConfig();
            var sb = new StringBuilder();
            for (var index = 0; index < data.BonusValues.Count; index++)
            {
                var iteml = data.BonusValues[index];
                // ToReadableString supplies a format string that Value fills. Append, not
                // AppendLine, keeps the cap on the same line.
                sb.Append(string.Format(iteml.ValueType.ToReadableString(), iteml.Value));

                var addBase = ConfigEquipment.GetAddBase(cfg.Quality, iteml.ValueType);
                // The cap is Min plus RareType steps of MinAddStep: Min 10, RareType 2 and
                // MinAddStep 5 give 20.
                var val = addBase.Min + iteml.RareType * addBase.MinAddStep;
                sb.AppendLine(string.Format(" （满级：{0}）", val));
            }

            TextStatus.text = sb.ToString();
        }

        private void ListGenStatus()
        {
            var sb = new StringBuilder();

            for (var index = 0; index < data.BonusValues.Count; index++)
            {
                var iteml = data.BonusValues[index];
                sb.AppendLine(string.Format(iteml.ValueType.ToReadableString(), iteml.Value));
            }

            TextStatusNew.text = sb.ToString();
        }


        public void ChangeQuality(EquipmentQuality quality, Image target)
        {
            string icon;
            // L1 through L4 map to borders 1 through 4, and L10 maps to border 5. Any other
            // quality falls back to border 1.
            switch (quality)
            {
                case EquipmentQuality.L1:
                    icon = "card_border_small1";
                    break;
                case EquipmentQuality.L2:
                    icon = "card_border_small2";
                    break;
                case EquipmentQuality.L3:
                    icon = "card_border_small3";
                    break;
                case EquipmentQuality.L4:
                    icon = "card_border_small4";
                    break;
                case EquipmentQuality.L10:
                    icon = "card_border_small5";
                    break;
                default:
                    icon = "card_border_small1";
                    break;
            }
            target.sprite = icon.GetEquipIcon();
        }
    }
}
