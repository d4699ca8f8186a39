/*
 * Runs the rewarded-ad bonus flow. AdBonus sets a static pending flag, shows a loading indicator
 * keyed "AD:" + adType, and starts ADBonusBeginAsync without waiting for it. That method asks the
 * server for a slot id. A "vip" id goes straight to ADBonusEndAsync. Any other non-empty id plays
 * an ad through ADComponent, and its completion callback then runs ADBonusEndAsync.
 * ADBonusEndAsync fetches the bonus, applies it to Data and dispatches change events through
 * ShowBonus, then calls success. On every finishing path the indicator is hidden and the flag is
 * cleared.
 */
using System;
using Hotfix.AppEvent.Main;
using Hotfix.AppEvent.Store;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class ADHelper
    {
        /// <summary>
        /// Guards the whole ad flow so that a second request is ignored while one is in progress.
        /// It is set by AdBonus and cleared only on the failure paths of ADBonusBeginAsync or in
        /// the finally block of ADBonusEndAsync.
        /// </summary>
        static bool isWatchPending;

        public static void AdBonus(Action success)
        {
            if (isWatchPending) return;
            isWatchPending = true;

            var adType = "AdBonus";

            Log.Debug("看广告：" + adType);

            // The key "AD:" + adType must match the one passed to ServiceLoader.Hide on each exit
            // path, or the loading indicator stays up.
            ServiceLoader.Show("AD:" + adType);

            // Coroutine() starts the async chain and AdBonus returns at once. So success runs
            // later, after the bonus has been applied.
            ADBonusBeginAsync(adType, success).Coroutine();
        }

        private static async XVoid ADBonusBeginAsync(string adType, Action success)
        {
            try
            {
                //根据类型 打开广告提示框
                string slotId = await ApiStore.AdBonusBegin();

                if (!string.IsNullOrEmpty(slotId))
                {
                    // A "vip" slot id skips the ad and claims the bonus directly.
                    if (slotId == "vip")
                    {
                        ADBonusEndAsync(adType, success).Coroutine();
                    }
                    else
                    {
                        // The pending flag stays set while the ad is shown. It is cleared only
                        // when ADBonusEndAsync finishes from this callback.
                        adComponent.LoadAndShow(slotId, () => { ADBonusEndAsync(adType, success).Coroutine(); });
                    }
                }
                else
                {
                    Tip.Show("打开广告失败:" + adType);
                    ServiceLoader.Hide("AD:" + adType);
                    isWatchPending = false;
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                Alert.Show("打开广告失败:" + adType);
                ServiceLoader.Hide("AD:" + adType);
                isWatchPending = false;
            }
        }

        private static async XVoid ADBonusEndAsync(string adType, Action success)
        {
            try
            {
                ClientADBonus bonus = await ApiStore.AdBonusEnd();

                ShowBonus(bonus);

                // success runs only after ShowBonus has applied the bonus. An exception in either
                // call skips it and shows the failure alert instead.
                success();
            }
            catch (Exception e)
            {
                Log.Error(e);
                Alert.Show("打开广告失败:" + adType);
            }
            finally
            {
                ServiceLoader.Hide("AD:" + adType);
                isWatchPending = false;
            }
        }

        static void ShowBonus(ClientADBonus bonus)
        {
            // The bonus fields are used as follows. C replaces the daily ad count and T selects
            // the item type. V is the amount shown to the player and sent as the event Offset. TV
            // is the new total and is assigned directly rather than added.
            Data.Daily.Ad.Count = bonus.C;

            App.EventSystem.Dispatch<AdBonusCntChanged>(new AdBonusCntChanged());

            var id = (ItemBaseId) bonus.T;

            string txt = string.Empty;
            switch (id)
            {
                case ItemBaseId.Coin:
                {
                    txt = $"获得金币: {bonus.V}";

                    Data.Player.Coin = bonus.TV;

                    App.EventSystem.Dispatch<CoinChanged>(new CoinChanged()
                    {
                        Offset = bonus.V
                    });
                    break;
                }
                case ItemBaseId.GloryCoin:
                {
                    txt = $"获得荣耀币: {bonus.V}";

                    Data.Player.GloryCoin = bonus.TV;

                    App.EventSystem.Dispatch<GloryCoinChanged>(new GloryCoinChanged()
                    {
                        Offset = bonus.V
                    });
                    break;
                }
                case ItemBaseId.Diamond:
                {
                    txt = $"获得钻石: {bonus.V}";

                    Data.Player.Diamond = bonus.TV;

                    App.EventSystem.Dispatch<DiamondChanged>(new DiamondChanged()
                    {
                        Offset = bonus.V
                    });
                    break;
                }
                case ItemBaseId.BossEntryCard:
                {
                    txt = $"获得BOSS入场券: x{bonus.V}";

                    Data.Package.ItemUpdate(bonus.I);

                    App.EventSystem.Dispatch<UpdateItems>(new UpdateItems());
                    break;
                }
                case ItemBaseId.Crystal:
                {
                    break;
                }
            }

            // Crystal and unlisted types set no text and change no totals, yet this alert is still
            // shown.
            Alert.Show(txt, "获得奖励");
        }

        /// <summary>
        /// Looked up from the scene on every access rather than cached.
        /// </summary>
        static ADComponent adComponent => Model.App.Scene.GetComponent<ADComponent>();
    }
}
