/*
 * Shop group inside the system panel, built on a GameObject handed over by the awake system. Its
 * ButtonGet requests an ad bonus unless today's ad count has reached the maximum. The limit label
 * is refreshed when the AdBonusCntChanged event runs and whenever the group is shown.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UISysShopAwakeSystem : AwakeSystem<UISysShop,GameObject>
    {
        public override void Awake(UISysShop self, GameObject a)
            => self.Awake(a);
    }

    public class OnAdBonusCntChanged : AEvent<AppEvent.Store.AdBonusCntChanged>
    {
        protected override void Run(AppEvent.Store.AdBonusCntChanged a)
        {
            // Reaches the shop through the scene, Main and UISystem, so each of those links must
            // exist when the event is dispatched.
            App.Scene.GetComponent<Main>().GetComponent<UISystem>().GetComponent<UISysShop>().AdBonsCntChanged();
        }
    }

    public class UISysShop : UIEntity
    {
        #region Actions
        #endregion

        #region Const Values
        #endregion

        #region Inner Data

        private Text textAdLimit;

        #endregion

        public void Awake(GameObject go)
        {
            gameObject = go;
            var getReward = GOHelper.Get<GameObject>(go, "ButtonGet");
            InitGetReward(getReward);
        }

        private void InitGetReward(GameObject go)
        {
            textAdLimit = UIHelper.GetRefComponent<Text>(go, "TextLimit");
            go.GetComponent<Button>().onClick.Add(() =>
            {
                // A count at or above Max blocks the request with a tip, so a Max of 0 blocks
                // every request.
                if(Data.Daily.Ad.Count>=Data.Daily.Ad.Max)
                {
                    Tip.Show("次数已满");
                    return;
                }

                ADHelper.AdBonus(WatchSuccess);
            });
        }

        public void AdBonsCntChanged()
        {
            textAdLimit.text = $"每日上限：{Data.Daily.Ad.Count}/{Data.Daily.Ad.Max}";
        }

        private void WatchSuccess()
        {

        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if (value)
            {
                // Showing the group redraws the limit so it is current even if events arrived
                // while hidden.
                AdBonsCntChanged();
            }
        }
    }
}
