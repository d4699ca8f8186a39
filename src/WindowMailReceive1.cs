/*
 * Detail pop-up for a system mail. Awake stores the mail, loads the shared receive-mail prefab and
 * fills it. Each reward becomes a clone of the Icon template showing the item icon and a short
 * count; with no rewards, the Attach area is hidden. The confirm button calls ReceiveMail, applies
 * the rewards the server returns, broadcasts ReceiveMail so open mail lists drop this entry, and
 * then closes the window.
 */
using System;
using System.Linq;
using Model;
using Hotfix.Dto;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class WindowMailReceive1 : PopUpWindow<ClientSysMail>
    {
        private ClientSysMail data;
        
        public override void Awake(ClientSysMail a)
        {
            data = a;
            LoadRes("UI/Main/Rewards/UIPop_ReceiveMail.prefab");
            // Handle reads data and the loaded prefab, so it must run after both lines above.
            Handle();
        }

        private void Handle()
        {
            UIHelper.GetRefComponent<Text>(gameObject, "Title").text = data.Title;
            UIHelper.GetRefComponent<Text>(gameObject, "Content").text = data.Content;
            UIHelper.GetRefComponent<Text>(gameObject, "BtnText").text = "确认";

            if (data.Rewards != null && data.Rewards.Count > 0)
            {
                var attach = UIHelper.GetRefComponent<RectTransform>(gameObject, "Attach");

                var iconBase = GOHelper.Get<GameObject>(gameObject, "Icon");

                foreach (var reward in data.Rewards)
                {
                    var item = UObjectHelper.InstantiateToGameObject(iconBase);
                    item.SetActive(true);
                    item.transform.SetParent(attach, false);
                    item.GetComponent<Image>().sprite = IconsHelper.GetItemIcon(reward.Id.ToString());
                    item.GetComponentInChildren<Text>().text = NumberHelper.NumToShortString((long)reward.Count);
                }
            }
            else
            {
                GOHelper.Get<GameObject>(gameObject, "Attach").SetActive(false);
            }

            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "Button").onClick, () =>
            {
                ReceiveAsync().Coroutine();
            });
        }

        private async XVoid ReceiveAsync()
        {
            var reward = await ApiMail.ReceiveMail(data.MailId);
            // A null reply grants nothing and keeps the window open. The rewards granted come from
            // the server reply, not from the list shown in the window.
            if (reward != null)
            {
                if (reward.Rewards != null)
                {
                    foreach (var r in reward.Rewards)
                    {
                        RewardHelper.Reward(r.Id, r.Count, r.Value);
                    }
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
