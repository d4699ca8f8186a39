/*
 * Mail list pop-up. Awake caches the list container, the row template and the empty-state label.
 * It fetches mail details only when the unread count is above zero. Each system mail and common
 * mail gets a row keyed by MailId, and clicking a row opens the matching detail window. When a
 * detail window dispatches ReceiveMail, OnMainReceiveMail forwards the id to every open
 * WindowMails. That window destroys the row and shows the empty label once no rows remain.
 */
using System.Collections.Generic;
using Model;
using Hotfix.Dto;
using UnityEngine;
using UnityEngine.UI;
using PopUpWindow = Hotfix.PopUpWindow;

namespace Hotfix
{
    /// <summary>
    /// WindowMails
    /// </summary>
    [Event]
    public class OnMainReceiveMail : AEvent<AppEvent.Main.ReceiveMail>
    {
        protected override void Run(AppEvent.Main.ReceiveMail a)
        {
            var wins = PopUpWindow.GetPopUp<WindowMails>();
            foreach (var win in wins)
            {
                win.ReceiveMail(a.MailId);
            }
        }
    }

    public class WindowMails : PopUpWindow
    {
        private RectTransform container;
        private GameObject itemBase;
        /// <summary>
        /// Rows by MailId. Dictionary.Add throws if the same id appears twice across the two mail
        /// lists.
        /// </summary>
        private Dictionary<long, GameObject> itemMap;
        private GameObject textNo;

        public override void Awake()
        {
            LoadRes("UI/Main/Rewards/UIPop_RewardMail.prefab");

            itemMap = new Dictionary<long, GameObject>();
            container = UIHelper.GetRefComponent<RectTransform>(gameObject, "Content");
            itemBase = GOHelper.Get<GameObject>(gameObject, "Item");
            textNo = GOHelper.Get<GameObject>(gameObject, "TextNo");
            // With no unread mail, no request is made, and textNo keeps the state it has in the
            // prefab.
            if (Data.UnreadMailCount > 0)
            {
                GetMailsAsync().Coroutine();
            }
        }

        public void ReceiveMail(long mailId)
        {
            // An unknown id removes nothing, but the empty label is still updated.
            if (itemMap.TryGetValue(mailId, out var item))
            {
                itemMap.Remove(mailId);
                UObjectHelper.Destroy(item);
            }
            textNo.SetActive(itemMap.Count == 0);
        }

        private async XVoid GetMailsAsync()
        {
            var hasMail = false;
            var mails = await ApiMail.GetMailDetails();
            if (mails != null)
            {
                foreach (var sysMail in mails.SysMails)
                {
                    var item = UObjectHelper.InstantiateToGameObject(itemBase);
                    item.SetActive(true);
                    item.transform.SetParent(container, false);
                    HandleItem(item, sysMail);
                    itemMap.Add(sysMail.MailId, item);
                    hasMail = true;
                }

                foreach (var commonMail in mails.CommonMails)
                {
                    var item = UObjectHelper.InstantiateToGameObject(itemBase);
                    item.SetActive(true);
                    item.transform.SetParent(container, false);
                    HandleItem(item, commonMail);
                    itemMap.Add(commonMail.MailId, item);
                    hasMail = true;
                }
            }

            // A null reply, or two empty lists, shows the empty label.
            textNo.SetActive(!hasMail);
        }

        private void HandleItem(GameObject item, ClientSysMail data)
        {
            UIHelper.GetRefComponent<Text>(item, "Type").text = "系统邮件";
            UIHelper.GetRefComponent<Text>(item, "Title").text = data.Title;
            UIHelper.GetRefComponent<Text>(item, "Content").text = data.Content;

            // Each row's lambda captures its own mail, so a click opens that mail's detail window.
            UIActionHelper.Add(item.GetComponent<Button>().onClick, () => PopUpWindow.PopUp<WindowMailReceive1, ClientSysMail>(data));
        }

        private void HandleItem(GameObject item, ClientCommonMail data)
        {
            UIHelper.GetRefComponent<Text>(item, "Type").text = "通用邮件";
            UIHelper.GetRefComponent<Text>(item, "Title").text = data.Title;
            UIHelper.GetRefComponent<Text>(item, "Content").text = data.Content;

            UIActionHelper.Add(item.GetComponent<Button>().onClick, () => PopUpWindow.PopUp<WindowMailReceive2, ClientCommonMail>(data));
        }
    }
}
