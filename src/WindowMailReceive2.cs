/*
 * Detail pop-up for a common mail. It uses the same prefab as the system-mail window but adds a
 * claim label and an expiry line. Rewards with a positive Id show as item icons at once. The other
 * rewards contribute their equipment, which is collected and shown after all items, with the
 * equipment icon and no count. Claiming calls ReceiveMail and grants the item rewards. It reloads
 * the package when equipment was included, then broadcasts ReceiveMail and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Hotfix.Dto;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class WindowMailReceive2 : PopUpWindow<ClientCommonMail>
    {
        private ClientCommonMail data;
        
        public override void Awake(ClientCommonMail a)
        {
            data = a;
            LoadRes("UI/Main/Rewards/UIPop_ReceiveMail.prefab");
            Handle();
        }

        private void Handle()
        {
            UIHelper.GetRefComponent<Text>(gameObject, "Title").text = data.Title;
            UIHelper.GetRefComponent<Text>(gameObject, "Content").text = data.Content;
            UIHelper.GetRefComponent<Text>(gameObject, "BtnText").text = "领取";

            // The button handler captures this list, so its count decides whether the package is
            // reloaded after claiming.
            var rewardEquips = new List<ClientEquipment>();

            if (data.Rewards != null && data.Rewards.Count > 0)
            {
                var attach = UIHelper.GetRefComponent<RectTransform>(gameObject, "Attach");

                var iconBase = GOHelper.Get<GameObject>(gameObject, "Icon");

                foreach (var reward in data.Rewards)
                {
                    // An Id above zero marks an item reward. Otherwise the entry is read as an
                    // equipment bundle, and an entry with neither is skipped.
                    if (reward.Id > 0)
                    {
                        var item = UObjectHelper.InstantiateToGameObject(iconBase);
                        item.SetActive(true);
                        item.transform.SetParent(attach, false);
                        item.GetComponent<Image>().sprite = IconsHelper.GetItemIcon(reward.Id.ToString());
                        item.GetComponentInChildren<Text>().text = NumberHelper.NumToShortString((long)reward.Count);
                    }
                    else if (reward.Equips != null && reward.Equips.Count > 0)
                    {
                        foreach (var e in reward.Equips)
                        {
                            rewardEquips.Add(e);
                        }
                    }
                }

                // Equipment icons follow all item icons, in the order the rewards list them.
                foreach (var equip in rewardEquips)
                {
                    var item = UObjectHelper.InstantiateToGameObject(iconBase);
                    item.SetActive(true);
                    item.transform.SetParent(attach, false);
                    var config = equip.GetConfig();
                    item.GetComponent<Image>().sprite = config.LoadEquipIcon();
                    item.GetComponentInChildren<Text>().text = string.Empty;
                }
            }
            else
            {
                GOHelper.Get<GameObject>(gameObject, "Attach").SetActive(false);
            }

            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "Button").onClick, () =>
            {
                ReceiveAsync(rewardEquips.Count > 0).Coroutine();
            });

            UIHelper.GetRefComponent<Text>(gameObject, "Expired").text = $"保存期限：{data.ExpireTime:yyyy-MM-dd HH:mm:ss}";
        }

        private async XVoid ReceiveAsync(bool hasEquip)
        {
            var reward = await ApiMail.ReceiveMail(data.MailId);
            if (reward != null)
            {
                if (reward.Rewards != null)
                {
                    foreach (var r in reward.Rewards)
                    {
                        // Only item rewards go through RewardHelper; equipment reaches the client
                        // through the package reload below.
                        if (r.Id > 0)
                        {
                            RewardHelper.Reward(r.Id, r.Count, r.Value);
                        }
                    }
                }

                if (hasEquip)
                {
                    // The package is replaced with a fresh copy from the server before
                    // UpdatePackage is dispatched, so listeners read the new data.
                    Data.Package = await ApiItem.GetPackageInfo();
                    App.EventSystem.Dispatch(new AppEvent.Main.UpdatePackage());
                }

                App.EventSystem.Dispatch(new AppEvent.Main.ReceiveMail()
                {
                    MailId = reward.MailId
                });

                Remove();
            }
        }
    }
}
