/*
 * Holds the state of the current fight in static fields. LoadFight turns server round data into a
 * ClientRoundInfo, marks a fight as running and dispatches CustomFight. EndFight routes by
 * RoundType: arena, boss and other endings clear the state and dispatch DefaultFight. Exp and
 * Equipment endings replay the stored prevInfo as a continued fight, so those repeat until
 * ForceEnd clears it. The end handlers read result, so LoadFight must run first.
 */
using Hotfix.Dto;
using System.Collections.Generic;

namespace Hotfix
{
    public static class FightManager
    {
        /// <summary>
        /// Only checks the flag and shows a tip when a fight is running. LoadFight is what sets the
        /// flag.
        /// </summary>
        public static bool TryFight()
        {
            if (isOnFight)
            {
                Tip.Show("正在战斗中");
                return false;
            }
            return true;
        }

        public static void EndFight(RoundType roundType)
        {
            if (roundType == RoundType.Arena)
            {
                ArenaEnd();
            }
            else if (roundType == RoundType.Boss)
            {
                BossEnd();
            }
            else if (roundType == RoundType.Exp)
            {
                ExpRewardEnd();
            }
            else if (roundType == RoundType.Equipment)
            {
                EquipRewardEnd();
            }
            else
            {
                DefaultEnd();
            }
        }
        /// <summary>
        /// Clearing prevInfo here also stops Exp and Equipment replays, since their end handlers do
        /// nothing without it.
        /// </summary>
        public static void ForceEnd()
        {
            prevInfo = null;
            isOnFight = false;
            App.EventSystem.Dispatch(new AppEvent.Fight.DefaultFight());
        }

        static ClientFightRoundResult result;
        static ClientFightRoundInfo prevInfo;
        static bool isOnFight { get; set; }

        /// <summary>
        /// Each hero becomes a RoundUnit. UnitIds and sides are filled in later by Fight.LoadFight.
        /// A replay passes the same info again, so result also stays the same.
        /// </summary>
        public static void LoadFight(ClientFightRoundInfo info, RoundType roundType, bool continued = false)
        {
            prevInfo = info;
            result = info.Result;
            var round = new ClientRoundInfo()
            {
                RoundId = info.RoundId,
                MaxSeconds = info.MaxSeconds,
                Seed = info.Seed,
                RoundType = roundType,
                LeftUnits = new List<RoundUnit>(),
                RightUnits = new List<RoundUnit>(),
            };
            foreach (var item in info.Left.Heroes)
            {
                round.LeftUnits.Add(item.GetRoundUnit());
            }
            foreach (var item in info.Right.Heroes)
            {
                round.RightUnits.Add(item.GetRoundUnit());
            }
            // The flag is set before the dispatch, so handlers of CustomFight already see a
            // running fight.
            isOnFight = true;
            App.EventSystem.Dispatch(new AppEvent.Fight.CustomFight()
            {
                RoundInfo = round,
                Continued = continued,
            });
        }

        public static void ArenaEnd()
        {
            // Only WinSide 1 counts as a win; any other value shows the lose effect.
            if (result.WinSide == 1)
            {
                FightEffectComponent.Instance.Win();
                App.Scene.GetComponent<Main>().GetComponent<UIFight>().GetComponent<UIFightArena>().RefreshAsync().Coroutine();
            }
            else
            {
                FightEffectComponent.Instance.Lose();
            }
            prevInfo = null;
            isOnFight = false;
            App.EventSystem.Dispatch(new AppEvent.Fight.DefaultFight());
        }

        public static void BossEnd()
        {
            if (result.WinSide == 1)
            {
                FightEffectComponent.Instance.Win();
                if (FightBossVariables.Info != null)
                {
                    var bossInfo = FightBossVariables.Info;
                    // Clearing the shared info before applying it means one boss result is applied
                    // once.
                    FightBossVariables.Info = null;
                    // 金币
                    long addCoin = 0;
                    // The offset only reports gains. Server coin 1500 against local 1200 gives
                    // +300. A lower server value gives 0, but the coin is still set to the server
                    // value.
                    if (bossInfo.Coin > Data.Player.Coin)
                    {
                        addCoin = bossInfo.Coin - Data.Player.Coin;
                    }
                    Data.Player.Coin = bossInfo.Coin;
                    App.EventSystem.Dispatch(new AppEvent.Main.CoinChanged() { Offset = addCoin });
                    Data.Package.ItemUpdate(10, bossInfo.Cnt);
                    App.EventSystem.Dispatch(new AppEvent.Main.UpdateItems());
                    // Each drop dispatches its own update event, and all names are collected for a
                    // single tip, which is called even when the list is empty.
                    List<string> drops = new List<string>();
                    if (bossInfo.Equipments.Count > 0)
                    {
                        foreach (var eq in bossInfo.Equipments)
                        {
                            drops.Add(eq.GetConfig().Name);
                            Data.Package.Equipments.Add(eq);
                            App.EventSystem.Dispatch(new AppEvent.Main.UpdatePackage());
                        }
                    }
                    if (bossInfo.Items.Count > 0)
                    {
                        foreach (var item in bossInfo.Items)
                        {
                            drops.Add(item.GetConfig().GetItemName());
                            Data.Package.ItemUpdate(item);
                            App.EventSystem.Dispatch(new AppEvent.Main.UpdateItems());
                        }
                    }
                    DropHelper.DropItemsTip(drops);
                }
            }
            else
            {
                FightEffectComponent.Instance.Lose();
            }
            prevInfo = null;
            isOnFight = false;
            App.EventSystem.Dispatch(new AppEvent.Fight.DefaultFight());
        }

        /// <summary>
        /// Replays the stored fight as continued. isOnFight stays true, and nothing happens once
        /// prevInfo has been cleared.
        /// </summary>
        public static void ExpRewardEnd()
        {
            if (prevInfo != null)
            {
                LoadFight(prevInfo, RoundType.Exp, true);
            }
        }

        public static void EquipRewardEnd()
        {
            if (prevInfo != null)
            {
                LoadFight(prevInfo, RoundType.Equipment, true);
            }
        }

        public static void DefaultEnd()
        {
            prevInfo = null;
            isOnFight = false;
            App.EventSystem.Dispatch(new AppEvent.Fight.DefaultFight());
        }
    }
}
