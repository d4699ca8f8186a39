/*
 * Main screen header and bottom navigation. Awake loads the prefab, caches the currency and
 * fight-power labels, and wires each bottom button to NavBottom with a tab name. It then attaches
 * the reward group component and fills every label from the player data. The old fields hold the
 * value last shown for each figure. The Changed methods use them so that increases count up with a
 * short tween, while any other change jumps straight to the new value.
 */
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class MainUI:UIEntity
	{
		private Text textCoin;
		private Text textDiamond;
		private Text textGlory;
		private Text textFightPower;

		/// <summary>
		/// Glory marker, hidden at start and shown only while the fight tab is selected.
		/// </summary>
		private GameObject iconGlory;

        #region Actions

		#endregion

		#region Const Values

		#endregion

		#region Inner Data

        /// <summary>
        /// Last value written to each label, used as the starting point of the next count-up tween.
        /// </summary>
        private long oldCoin;
        private long oldDiamond;
        private long oldGlory;
        private long oldFightPower;

        #endregion

        public void Awake()
		{ 
			LoadRes("UI/Main/UIMain.prefab");

			textCoin = UIHelper.GetRefComponent<Text>(gameObject, "TextC");	
			textDiamond = UIHelper.GetRefComponent<Text>(gameObject, "TextD");	
			textGlory = UIHelper.GetRefComponent<Text>(gameObject, "TextG");
            iconGlory= GOHelper.Get<GameObject>(gameObject, "Glory");
            textFightPower = UIHelper.GetRefComponent<Text>(gameObject, "TextFightPower");

            iconGlory.SetActive(false);

            // Each button passes a fixed tab name that Main.Nav receives.
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonHero").onClick.Add(() => NavBottom("hero"));
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonEquip").onClick.Add(() => NavBottom("equip"));
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonFB").onClick.Add(() => NavBottom("fb"));
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonFight").onClick.Add(() => NavBottom("fight"));
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonLab").onClick.Add(() => NavBottom("lab"));
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonRoom").onClick.Add(() => NavBottom("room"));
            UIHelper.GetRefComponent<Button>(gameObject, "ButtonSys").onClick.Add(() => NavBottom("sys"));

            var rewards = GOHelper.Get<GameObject>(gameObject, "RewardGroup");
			AddComponent<MainUIRewardsComponent, GameObject>(rewards);

			UpdateCoin();
			UpdateDiamond();
			UpdateGlory();
            UpdateFightPower();
        }

        private void NavBottom(string name)
        {
            // Navigation is delegated to the parent Main, so this entity must sit under Main.
            GetParent<Main>().Nav(name);
            // Only the fight tab shows the glory marker; any other name hides it.
            iconGlory.SetActive(name == "fight");
        }

        /// <summary>
        /// The Update methods resync the cache and the label at once, without animation.
        /// </summary>
        public void UpdateCoin()
        {
            oldCoin = Data.Player.Coin;
            textCoin.text = NumberHelper.NumToShortString(oldCoin);
        }

        public void UpdateDiamond()
        {
            oldDiamond = Data.Player.Diamond;
            textDiamond.text = NumberHelper.NumToShortString(oldDiamond);
        }

        public void UpdateGlory()
        {
            oldGlory = Data.Player.GloryCoin;
            textGlory.text = NumberHelper.NumToShortString(oldGlory);
        }

        public void UpdateFightPower()
        {
            oldFightPower = Data.Player.FightPower;
            textFightPower.text = $"战力 {oldFightPower}";
        }

        #region Res Update

        public void CoinChanged(long offset)
        {
            // For a positive offset, say coin shown as 100 and now 250, a local copy starts at 100
            // and tweens to 250 over 0.3 seconds, redrawing the label each step. The cache takes
            // 250 right away, so a later call starts from there. An offset of zero or below sets
            // the label directly.
            if (offset > 0)
            {
                var target = oldCoin;
                oldCoin = Data.Player.Coin; 
                // The closures capture the local target, so each tween animates its own copy
                // rather than the cache.
                DOTween.To(() => target, value => target = value, oldCoin, 0.3f).OnUpdate(() =>
                {
                    textCoin.text = NumberHelper.NumToShortString(target);
                });
            }
            else
            {
                oldCoin = Data.Player.Coin;
                textCoin.text = NumberHelper.NumToShortString(oldCoin);
            }
		} 

		/// <summary>
		/// Same count-up rule as CoinChanged, applied to diamonds.
		/// </summary>
		public void DiamondChanged(long offset)
        {
            if (offset > 0)
            {
                var target = oldDiamond;
                oldDiamond=Data.Player.Diamond;
                DOTween.To(() => target, value => target = value, oldDiamond, 0.3f).OnUpdate(() =>
                {
                    textDiamond.text = NumberHelper.NumToShortString(target);
                });
            }
            else
            {
                oldDiamond = Data.Player.Diamond;
                textDiamond.text = NumberHelper.NumToShortString(oldDiamond);
            }
        }

        /// <summary>
        /// Same count-up rule, applied to glory coins.
        /// </summary>
        public void GloryChanged(long offset)
        {
            if (offset > 0)
            {
                var target = oldGlory;
                oldGlory = Data.Player.GloryCoin;
                DOTween.To(() => target, value => target = value, oldGlory, 0.3f).OnUpdate(() =>
                {
                    textGlory.text = NumberHelper.NumToShortString(target);
                });
            }
            else
            {
                oldGlory = Data.Player.GloryCoin;
                textGlory.text = NumberHelper.NumToShortString(oldGlory);
            }
        }

        /// <summary>
        /// Same rule for fight power, which keeps its label prefix and prints the full number
        /// instead of the short form.
        /// </summary>
        public void FightPowerChanged(long offset)
        {
            if (offset > 0)
            {
                var target = oldFightPower;
                oldFightPower = Data.Player.FightPower;
                DOTween.To(() => target, value => target = value, oldFightPower, 0.3f).OnUpdate(() =>
                {
                    textFightPower.text = $"战力 {target}";
                });
            }
            else
            {
                oldFightPower = Data.Player.FightPower;
                textFightPower.text = $"战力 {oldFightPower}";
            }
        }

        #endregion
    }
}
