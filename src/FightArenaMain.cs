/*
 * Drives the arena panel. It caches the opponent list in Data.ArenaList, fetches it from ApiArena
 * when it is missing, and builds one row per player from it, with the caller's own entry drawn in
 * a separate fixed row. Button handlers start async requests that either open popup windows
 * (history, ranking, lineup) or update the shared daily counters in Data.Daily.Arena and then
 * redraw the challenge count. Awake must run first because it looks up every widget the other
 * methods use; after that, UpdateAll runs whenever the panel becomes visible.
 */
using Model;
using System.Collections.Generic;
using System.Linq;
using Hotfix.Dto;
using Hotfix.AppEvent.Main;

namespace Hotfix
{
    /// <summary>
    /// Forwards the awake event, with the panel's GameObject, to UIFightArena.Awake, so the widget
    /// lookups happen as soon as the entity is created.
    /// </summary>
    [ObjectSystem]
    public class UIFightArenaAwakeSystem : AwakeSystem<UIFightArena, UnityEngine.GameObject>
    {
        public override void Awake(UIFightArena self, UnityEngine.GameObject go)
        {
            self.Awake(go);
        }
    }

    public class UIFightArena : UIEntity
    {
        /// <summary>
        /// Hidden template row that is cloned once per listed player; itemSelf is a fixed row
        /// reused for the player's own entry.
        /// </summary>
        private UnityEngine.GameObject itemBase;
        private UnityEngine.GameObject itemSelf;
        private UnityEngine.RectTransform container;
        private UnityEngine.UI.ScrollRect scroll;
        private UnityEngine.UI.Text textCount;
        private UnityEngine.UI.Button buttonAdd;

        /// <summary>
        /// Clones made by RefreshAll, kept so the next rebuild can destroy them before creating new
        /// ones.
        /// </summary>
        private List<UnityEngine.GameObject> items = new List<UnityEngine.GameObject>();

        public void Awake(UnityEngine.GameObject go)
        {
            gameObject = go;
            container = UIHelper.GetRefComponent<UnityEngine.RectTransform>(gameObject, "Content");
            itemBase = GOHelper.Get<UnityEngine.GameObject>(gameObject, "Item");
            scroll = UIHelper.GetRefComponent<UnityEngine.UI.ScrollRect>(gameObject, "Scroll");
            itemSelf = GOHelper.Get<UnityEngine.GameObject>(gameObject, "ItemSelf");
            textCount = UIHelper.GetRefComponent<UnityEngine.UI.Text>(gameObject, "TextTimes");
            buttonAdd = UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonAdd");

            // Handlers are attached once here. RefreshAsync, GetRankAsync and GetHistoryListAsync
            // are fire-and-forget, so a failed request with a null result leaves the panel
            // unchanged.
            UIActionHelper.Add(buttonAdd.onClick, OnBuyCount);
            UIActionHelper.Add(UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonRefresh").onClick, () => RefreshAsync().Coroutine());
            UIActionHelper.Add(UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonRank").onClick, () => GetRankAsync().Coroutine());
            UIActionHelper.Add(UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonInfo").onClick, ArenaInfo.Show);
            UIActionHelper.Add(UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonHistory").onClick, () => GetHistoryListAsync().Coroutine());

            // Starts loading the list if it is not cached yet, and shows the current challenge
            // count.
            UpdateAll();
        }

        private async XVoid GetHistoryListAsync()
        {
            var list = await ApiArena.GetHistoryList();
            if (list == null)
            {
                return;
            }

            PopUpWindow.PopUp<WindowArenaHistory, ClientArenaHistoryList>(list);
        }

        private void OnBuyCount()
        {
            // Purchases are capped at 20 per day. The current purchase count also selects the
            // price, so the first purchase uses GetBuyCountCost(0), the second uses
            // GetBuyCountCost(1), and so on.
            var count = Data.Daily.Arena.BuyCount;
            if (count >= 20)
            {
                Tip.Show("今日购买次数已满");
                return;
            }

            var cost = ConfigArena.GetBuyCountCost(count);
            // The purchase only happens after the player confirms; the cancel callback does
            // nothing.
            Alert.Show(string.Format("是否花费<color=#038CE6>{0}钻石</color>购买一次挑战次数", cost), () =>
            {
                OnBuyCountAsync(cost).Coroutine();
            }, () => { });
        }

        private async XVoid OnBuyCountAsync(int cost)
        {
            // Diamonds are checked and deducted locally before the request; if TryUseDiamond
            // fails, no request is sent.
            if (!CostHelper.TryUseDiamond(cost))
            {
                return;
            }

            var buy = await ApiArena.BuyCount();
            if (buy == null)
            {
                return;
            }

            // The server's reply overwrites the local counters and the diamond total, so the local
            // deduction above is replaced by the returned values before DiamondChanged tells other
            // views to redraw.
            Data.Daily.Arena.BuyCount = buy.DailyArena.BuyCount;
            Data.Daily.Arena.Count = buy.DailyArena.Count;
            Data.Player.Diamond = buy.Diamond;

            App.EventSystem.Dispatch(default(DiamondChanged));

            UpdateCount();
        }

        public async XVoid RefreshAsync()
        {
            var list = await ApiArena.Refresh();
            if (list == null)
            {
                return;
            }

            // Replaces the cached list and rebuilds every row from it.
            Data.ArenaList = list;
            RefreshAll();
        }

        private void UpdateCount()
        {
            // The maximum shown is fixed at 5, and the buy button appears only once no challenges
            // remain. For example, count 0 shows "0/5" with the button visible, while count 2
            // hides it.
            textCount.text = string.Format("挑战次数: {0}/{1}", Data.Daily.Arena.Count, 5);
            buttonAdd.gameObject.SetActive(Data.Daily.Arena.Count <= 0);
        }

        private async XVoid GetRankAsync()
        {
            var list = await ApiArena.GetAllRankList();
            if (list == null)
            {
                return;
            }

            PopUpWindow.PopUp<WindowArenaRank, ClientArenaRankList>(list);
        }

        public override void SetActive(bool value)
        {
            // Redraws only when the panel is shown; hiding just deactivates it.
            base.SetActive(value);

            if (value)
            {
                UpdateAll();
            }
        }

        public void UpdateAll()
        {
            // Only a missing list triggers a fetch. If a list is already cached, the rows built
            // earlier stay as they are and only the count is redrawn.
            if (Data.ArenaList == null)
            {
                GetListAsync().Coroutine();
            }

            UpdateCount();
        }

        public void RefreshAll()
        {
            // Destroys the previous rows first, so repeated refreshes do not pile up clones in the
            // container.
            foreach (var item in items)
            {
                UObjectHelper.Destroy(item);
            }
            items.Clear();

            var list = Data.ArenaList;
            var exists = new List<long>();

            // With no players there is nothing to draw. The old rows are already gone, so the list
            // ends empty and itemSelf keeps its earlier content.
            if (list.Players.Count <= 0)
            {
                return;
            }

            // 自己
            var self = list.Players.Last();
            // The last entry of Players is the caller's own record. Its AvailabePlayers are the
            // opponents listed below as challengeable.
            HandleSelf(itemSelf, self);

            foreach (var player in self.AvailabePlayers)
            {
                exists.Add(player.PlayerId);

                var item = itemBase.InstantiateToGameObject();
                item.SetActive(true);
                items.Add(item);

                // Every available opponent gets a fight button except the caller's own entry,
                // which is matched by player id.
                HandleItem(item, player, self.PlayerId != player.PlayerId);
            }

            // Walks the remaining players backwards from the one before self, inserting each at
            // the front, so they end up above the available opponents in their original order. For
            // example, Players [A, B, Self] with available [X, Y] first gives [X, Y], then
            // inserting B gives [B, X, Y], then inserting A gives [A, B, X, Y]. Players already
            // listed as available are skipped, so no one appears twice.
            for (int i = list.Players.Count - 2; i >= 0; i--)
            {
                var player = list.Players[i];
                if (exists.Contains(player.PlayerId))
                {
                    continue;
                }

                var item = itemBase.InstantiateToGameObject();
                item.SetActive(true);
                items.Insert(0, item);

                // These players are shown for reference only, without a fight button.
                HandleItem(item, player, false);
            }

            foreach (var item in items)
            {
                // Rows are parented only after the final order is known, so sibling order in the
                // container follows the items list.
                item.transform.SetParent(container, false);
            }

            // Players ranked below 5th start scrolled to the bottom (position 0), where the
            // available opponents were appended. Ranks up to 5 start at the top (position 1).
            scroll.verticalNormalizedPosition = self.Rank > 5 ? 0 : 1;
        }

        private void HandleItem(UnityEngine.GameObject item, ClientArenaAvailablePlayer player, bool canFight)
        {
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Name").text = player.Name;
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Rank").text = string.Format("排名 {0}", player.Rank);
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "FightPower").text = string.Format("战力 {0}", player.FightPower);
            UIHelper.GetRefComponent<UnityEngine.UI.Image>(item, "Icon").sprite = IconsHelper.GetHeroTypeIcon(player.HeroType);
            var button = UIHelper.GetRefComponent<UnityEngine.UI.Button>(item, "Button");
            // Listeners are cleared before the optional fight handler is added, so the button ends
            // up with at most this one handler.
            UIActionHelper.RemoveAll(button.onClick);
            button.gameObject.SetActive(canFight);
            if (canFight)
            {
                UIActionHelper.Add(button.onClick, () => FightAsync(player.PlayerId).Coroutine());
            }
        }

        /// <summary>
        /// Fills a row the same way as the overload above, for the ClientArenaPlayer entries taken
        /// from Players.
        /// </summary>
        private void HandleItem(UnityEngine.GameObject item, ClientArenaPlayer player, bool canFight, bool isSelf = false)
        {
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Name").text = player.Name;
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Rank").text = string.Format("排名 {0}", player.Rank);
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "FightPower").text = string.Format("战力 {0}", player.FightPower);
            UIHelper.GetRefComponent<UnityEngine.UI.Image>(item, "Icon").sprite = IconsHelper.GetHeroTypeIcon(player.HeroType);
            var button = UIHelper.GetRefComponent<UnityEngine.UI.Button>(item, "Button");
            UIActionHelper.RemoveAll(button.onClick);
            button.gameObject.SetActive(canFight);
            if (canFight)
            {
                UIActionHelper.Add(button.onClick, () => FightAsync(player.PlayerId).Coroutine());
            }
        }

        private void HandleSelf(UnityEngine.GameObject item, ClientArenaPlayer player)
        {
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Name").text = player.Name;
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Rank").text = string.Format("排名 {0}", player.Rank);
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "FightPower").text = string.Format("战力 {0}", player.FightPower);
            UIHelper.GetRefComponent<UnityEngine.UI.Image>(item, "Icon").sprite = IconsHelper.GetHeroTypeIcon(player.HeroType);
            var button = UIHelper.GetRefComponent<UnityEngine.UI.Button>(item, "Button");
            // itemSelf is not recreated on refresh, so clearing its listeners here stops each
            // RefreshAll from stacking another GetSet handler on the same button.
            UIActionHelper.RemoveAll(button.onClick);
            UIActionHelper.Add(button.onClick, () =>
            {
                // Opens the lineup window with the caller's current arena lineup.
                GetSet().Coroutine();
            });
        }

        private async XVoid FightAsync(long playerId)
        {
            // FightManager.TryFight is checked before the local challenge count, so its refusal
            // takes precedence over the challenge-count tip.
            if (!FightManager.TryFight())
            {
                return;
            }

            if (Data.Daily.Arena.Count <= 0)
            {
                Tip.Show("挑战次数不足");
                return;
            }

            // The server's reply supplies the fight to load and the new daily counters, which
            // replace the local ones.
            var result = await ApiArena.Challenge(playerId);
            if (result == null)
            {
                return;
            }

            FightManager.LoadFight(result.Info, RoundType.Arena);
            Data.Daily.Arena.Count = result.DailyArena.Count;
            Data.Daily.Arena.BuyCount = result.DailyArena.BuyCount;
            UpdateCount();
        }

        private async XVoid GetSet()
        {
            var set = await ApiArena.GetSet();
            if (set == null)
            {
                return;
            }

            PopUpWindow.PopUp<WindowArenaSet, ClientArenaSet>(set);
        }

        private async XVoid GetListAsync()
        {
            // Skips the request if the list has been cached since this call was scheduled.
            if (Data.ArenaList == null)
            {
                var list = await ApiArena.Refresh();
                if (list == null)
                {
                    return;
                }

                Data.ArenaList = list;
                RefreshAll();
            }
        }
    }
}
