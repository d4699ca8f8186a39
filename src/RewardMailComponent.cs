/*
 * Mail entry of the reward bar. Awake takes over the cloned button, labels it, caches the
 * unread-count badge and its text, and draws the badge once. The MailCountChanged handler redraws
 * the badge later. Its null-conditional chain ignores the event whenever any link from Main down
 * is absent. Clicking the entry opens the mail list window.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    [ObjectSystem]
    public class RewardMailComponentAwakeSystem : AwakeSystem<RewardMailComponent, GameObject>
    {
        public override void Awake(RewardMailComponent self, GameObject go)
        {
            self.Awake(go);
        }
    }

    [Event]
    public class OnMailCountChanged : AEvent<AppEvent.Main.MailCountChanged>
    {
        protected override void Run(AppEvent.Main.MailCountChanged a)
        {
            App.Scene.GetComponent<Hotfix.Main>()?.GetComponent<Hotfix.MainUI>()?.GetComponent<Hotfix.MainUIRewardsComponent>()?.GetComponent<Hotfix.RewardMailComponent>()?.Update();
        }
    }

    /// <summary>
    /// 奖励邮件组件
    /// </summary>
    public class RewardMailComponent : UIEntity
    {
        private int mailCount;
        private GameObject cntObj;
        private Text cntText;

        public void Awake(GameObject go)
        {
            gameObject = go;

            UIActionHelper.Add(gameObject.GetComponent<Button>().onClick, OnClick);

            UIHelper.GetRefComponent<Text>(gameObject, "Text").text = "邮件";

            cntObj = GOHelper.Get<GameObject>(gameObject, "Cnt");
            cntText = UIHelper.GetRefComponent<Text>(gameObject, "TextCnt");

            // First draw of the badge. It needs cntObj and cntText assigned just above.
            Update();
        }

        public void Update()
        {
            var cnt = Data.UnreadMailCount;
            if (cnt > 0)
            {
                // Counts above 99 are capped so the badge shows at most two digits; for example,
                // 150 shows as 99. A count of zero or less hides the badge.
                var val = cnt < 100 ? cnt : 99;
                cntText.text = val.ToString();
                cntObj.SetActive(true);
            }
            else
            {
                cntObj.SetActive(false);
            }
        }

        private void OnClick()
        {
            PopUpWindow.PopUp<WindowMails>();
        }
    }
}
