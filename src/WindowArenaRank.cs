/*
 * Shows the arena ranking popup. The last entry of the received list is the caller's own ranking,
 * drawn in a fixed row together with the reward for that rank. Every other entry becomes a cloned
 * row under the Content container.
 */
using Model;

namespace Hotfix
{
    public class WindowArenaRank : PopUpWindow<Dto.ClientArenaRankList>
    {
        private UnityEngine.GameObject itemBase;
        private UnityEngine.GameObject itemSelf;
        private UnityEngine.RectTransform container;

        public override void Awake(Dto.ClientArenaRankList list)
        {
            LoadRes("UI/Main/Fight/UIPop_ArenaRank.prefab");

            var buttonInfo = UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonInfo");
            UIActionHelper.Add(buttonInfo.onClick, ArenaInfo.Show);

            // The own entry is removed from the passed list itself, so the loop below does not
            // draw it a second time. This also changes the list object the caller handed in.
            var self = list.Players[list.Players.Count - 1];
            list.Players.RemoveAt(list.Players.Count - 1);
            HandleSelf(GOHelper.Get<UnityEngine.GameObject>(gameObject, "ItemSelf"), self);

            container = UIHelper.GetRefComponent<UnityEngine.RectTransform>(gameObject, "Content");
            itemBase = GOHelper.Get<UnityEngine.GameObject>(gameObject, "Item");

            foreach (var player in list.Players)
            {
                var item = itemBase.InstantiateToGameObject();
                item.SetActive(true);
                item.transform.SetParent(container, false);

                HandleItem(item, player);
            }
        }

        private void HandleItem(UnityEngine.GameObject item, Dto.ClientArenaRankListPlayer player)
        {
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Rank").text = player.Rank.ToString();
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Name").text = player.Name;
            // Players without a union show a placeholder text instead of an empty field; null and
            // empty strings are treated alike.
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Union").text = string.IsNullOrEmpty(player.Union) ? "尚未加入" : player.Union;
            UIHelper.GetRefComponent<UnityEngine.UI.Image>(item, "Icon").sprite = IconsHelper.GetHeroTypeIcon(player.HeroType);
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "FightPower").text = player.FightPower.ToString();

        }

        private void HandleSelf(UnityEngine.GameObject item, Dto.ClientArenaRankListPlayer player)
        {
            // The reward looked up for the current rank supplies the diamond, coin and glory
            // amounts shown in the fixed row.
            var reward = ConfigArena.GetReward(player.Rank);
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Rank").text = string.Format("我的排名：{0}", player.Rank);

            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "TextD").text = reward.Diamond.ToString();
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "TextC").text = reward.Coin.ToString();
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "TextG").text = reward.Glory.ToString();
        }
    }
}
