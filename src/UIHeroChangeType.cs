/*
 * Class-change tab that shows one of two sub-panels depending on the hero's current class. One is
 * a change panel that opens the class-change window. The other is a rebirth panel that describes
 * the current class and the rebirth rules and runs a rebirth request. The rebirth panel rebuilds
 * its texts and button listener on every activation. A rebirth is confirmed through an alert,
 * checked against level and coin, sent to the hero API, and on success a HeroReset event is
 * broadcast with the returned data.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// Forwards the GameObject given to AddComponent into the entity's own Awake.
    /// </summary>
    public class UIHeroChangeTypeAwakeSystem : AwakeSystem<UIHeroChangeType, GameObject>
    {
        public override void Awake(UIHeroChangeType self, GameObject a)
        {
            self.Awake(a);
        }
    }
    /// <summary>
    /// 职业转换与转生
    /// </summary>
    public class UIHeroChangeType:UIEntity
    {

        public void Awake(GameObject go)
        {
            gameObject = go;
            GameObject unReady = GOHelper.Get<GameObject>(gameObject, "UnReady");
            // Both sub-panels are created here before UpdateAll, which looks them up with
            // GetComponent and would find nothing otherwise.
            AddComponent<UIHeroChangeTypeChange, GameObject>(unReady);
            GameObject ready = GOHelper.Get<GameObject>(gameObject, "Ready");
            AddComponent<UIHeroChangeTypeReset, GameObject>(ready);
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonInfo").onClick, () => 
            {
                PopUpWindow.PopUp<WindowSkillInfo>();
            });
            Button btnVip = UIHelper.GetRefComponent<Button>(gameObject, "ButtonVip");
            // The VIP flag is read once at creation; when the player is not VIP, the button is
            // hidden and gets no listener.
            if (Data.Player.Vip)
            {
                btnVip.gameObject.SetActive(true);
                UIActionHelper.Add(btnVip.onClick, () =>
                {
                    PopUpWindow.PopUp<WindowVipChange>();
                });
            }else
            {
                btnVip.gameObject.SetActive(false);
            }
            UpdateAll();
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if(value)
            {
                UpdateAll();
            }
        }

        public void UpdateAll()
        {
            // Only the Sword class gets the change panel; every other class gets the rebirth
            // panel.
            if(Data.Hero.HeroType == HeroType.Sword)
            {
                GetComponent<UIHeroChangeTypeChange>().SetActive(true);
                GetComponent<UIHeroChangeTypeReset>().SetActive(false);

            }else
            {
                GetComponent<UIHeroChangeTypeChange>().SetActive(false);
                GetComponent<UIHeroChangeTypeReset>().SetActive(true);
            }

        }
    }



    public class UIHeroChangeTypeChangeAwakeSystem : AwakeSystem<UIHeroChangeTypeChange, GameObject>
    {
        public override void Awake(UIHeroChangeTypeChange self, GameObject a)
        {
            self.Awake(a);
        }
    }
    /// <summary>
    /// 转职
    /// </summary>
    public class UIHeroChangeTypeChange : UIEntity
    {
        public void Awake(GameObject go)
        {
            gameObject = go;
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange").onClick, () => PopUpWindow.PopUp<WindowChangeHero>());
        }
    }

    public class UIHeroChangeTypeResetAwakeSystem : AwakeSystem<UIHeroChangeTypeReset, GameObject>
    {
        public override void Awake(UIHeroChangeTypeReset self, GameObject a)
        {
            self.Awake(a);
        }
    }
    /// <summary>
    /// 重生
    /// </summary>
    public class UIHeroChangeTypeReset : UIEntity
    {
        public void Awake(GameObject go)
        {
            gameObject = go;
            // Fills the texts right away so the panel has content before its first activation.
            UpdateAll();
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if(value)
            {
                UpdateAll();
            }
        }
        public void UpdateAll()
        {
            var data = Data.Hero;
            Text desc = UIHelper.GetRefComponent<Text>(gameObject, "Desc");
            // The first line names the current class in color; the second is the fixed attribute
            // text from GetDesc.
            desc.text = $"当前职业：<color=#038CE6>{SkillsNumbericHelper.GetHeroNameByChange(data.HeroType)}</color>\n{GetDesc(data.HeroType)}";
            Text desc2 = UIHelper.GetRefComponent<Text>(gameObject, "Desc2");
            desc2.text = "英雄等级达到<color=#8C0000>99级</color>后，可以进行转生。转生后等级重置为<color=#8C0000>1级</color>，已学技能会为重置为1级。"
                + $"前7次转生每次额外获得<color=#038CE6>{NumbericHelper.HeroResetRewardPoints}点</color>属性点， 并且属性上限提高<color=#038CE6>5</color>点。转生7次后继续转生不再送属性点与属性上限。转生后可以转职其它职业。"
                + $"\n\n当前转生次数：<color=#038CE6>{data.ResetProgress}/{NumbericHelper.MaxResetHeroCount}</color>";
            Text title = UIHelper.GetRefComponent<Text>(gameObject, "Title");
            // showProgress is false only when ResetProgress equals MaxResetHeroCount exactly; it
            // switches the title and the confirmation message.
            bool showProgress = data.ResetProgress != NumbericHelper.MaxResetHeroCount;
            title.text = showProgress ? "可转生" : "已转生";
            Button btnOk = UIHelper.GetRefComponent<Button>(gameObject, "ButtonReset");
            Text btnOkCost = UIHelper.GetRefComponent<Text>(gameObject, "ResetCost");
            // The cost shown is for the next rebirth, so with ResetProgress 2 it is
            // GetHeroResetCostCoin(3); OnReset charges the same value.
            btnOkCost.text = NumbericHelper.GetHeroResetCostCoin(data.ResetProgress + 1).ToString();
            // UpdateAll runs on every activation, so old listeners are cleared first; without
            // this, one click would open several alerts.
            UIActionHelper.RemoveAll(btnOk.onClick);
            if (showProgress)
            {
                UIActionHelper.Add(btnOk.onClick, () =>
                {
                    // Both branches confirm through Alert with OnReset as the accept action and an
                    // empty cancel action; only the message differs.
                    Alert.Show($"转生后等级会重置为<color=#8C0000>1级</color>，并额外获得<color=#038CE6>{NumbericHelper.HeroResetRewardPoints}点</color>属性，确定转生？", OnReset, () => { });
                });

            }
            else
            {
                UIActionHelper.Add(btnOk.onClick, () =>
                {
                    Alert.Show($"本次转生不再额外获得属性点，确定转生？", OnReset, () => { });
                });
            }
        }

        private void OnReset()
        {
            var data = Data.Hero;
            // The level gate is checked only after confirmation, and before any coin is spent.
            if (data.Level < NumbericHelper.HeroMaxLevel)
            {
                Tip.Show("英雄等级不足");
                return;
            }
            int cost = NumbericHelper.GetHeroResetCostCoin(data.ResetProgress + 1);
            // When TryUseCoin returns false, nothing further happens here.
            if (!CostHelper.TryUseCoin(cost)) return;
            OnResetAsync().Coroutine();
        }

        private async XVoid OnResetAsync()
        {
            // A null result sends no event; on success other listeners react to HeroReset, and
            // this panel does not refresh itself here.
            var data = await ApiHero.ResetHero();
            if(data != null)
            {
                App.EventSystem.Dispatch(new AppEvent.Hero.HeroReset { Data = data });
            }
        }

        private string GetDesc(HeroType heroType)
        {
            switch (heroType)
            {
                case HeroType.Knight:
                    return "核心属性：S；灵活型：SAV、防御型：SVL";
                case HeroType.Crusader:
                    return "核心属性：V；灵活型：AVL、魔法型：SIV";
                case HeroType.Assassin:
                    return "核心属性：S；灵活型：SAD、暴击型：SALD";
                case HeroType.Rogue:
                    return "核心属性：S";
                case HeroType.Wizard:
                    return "核心属性：I；闪避型：IAV、防御型：IVL";
                case HeroType.Sage:
                    return "核心属性：I；灵活型：IAV";
                case HeroType.Priest:
                    return "核心属性：I；防御型：IVL";
                case HeroType.Monk:
                    return "核心属性：S；暴发型：SIV、平衡型：SIVL";
            }
            // Any class not listed, Sword included, gets the placeholder text.
            return "<无>";
        }
        
    }
}
