/*
 * Drives the fight detail panel. Awake caches the default and exp sub-panels and the title and
 * timer texts, so it must run before the other methods. Nav resets the panel for a round type and
 * binds its buttons to the floor-change and end methods. Those methods check floor bounds locally,
 * call ApiFight, then update Data.FightData, the title and FightManager. The end methods force-end
 * the fight and apply rewards to Data inside the Alert callback, dispatching change events.
 */
using System;
using DG.Tweening;
using Hotfix.AppEvent.Fight;
using Hotfix.AppEvent.Main;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UnitsUIDetail : UIEntity
    {
        private GameObject gDefault;
        private GameObject gExp;
        private Text textTitle;
        private Text textTime;

        /// <summary>
        /// The last value shown by the timer, used to skip redundant text updates; Nav resets it to
        /// 0, so a call with 0 right after Nav leaves the text empty.
        /// </summary>
        private int seconds;

        #region 

        public void Awake(GameObject go)
        {
            gameObject = go;
            gDefault = GOHelper.Get<GameObject>(gameObject, "FightDefault");
            gExp = GOHelper.Get<GameObject>(gameObject, "FightExp");
            textTitle = gameObject.GetRefComponent<Text>("TextTitle");
            textTime = gameObject.GetRefComponent<Text>("TextTime");
        }

        #endregion

        #region 

        /// <summary>
        /// Resets the timer and hides both sub-panels first, so only the panel for the given round
        /// type ends up visible.
        /// </summary>
        public void Nav(RoundType roundType)
        {
            seconds = 0;
            textTime.text = string.Empty;
            gDefault.SetActive(false);
            gExp.SetActive(false);
            switch (roundType)
            {
                case RoundType.Default:
                {
                    gDefault.SetActive(true);
                    var b = gDefault.GetRefComponent<Button>("ButtonRefresh");
                    // Clearing the listeners before adding stops handlers from piling up when Nav
                    // runs again, so one click dispatches once.
                    b.onClick.RemoveAll();
                    b.onClick.Add(() => { App.EventSystem.Dispatch<DefaultFight>(); });
                    UpdateTitle(string.Empty);
                    break;
                }
                case RoundType.Exp:
                {
                    gExp.SetActive(true);

                    var b = gExp.GetRefComponent<Button>("ButtonN");
                    b.onClick.RemoveAll();
                    b.onClick.Add(() => { ExpNextRound(1).Coroutine(); });
                    var b2 = gExp.GetRefComponent<Button>("ButtonP");
                    b2.onClick.RemoveAll();
                    b2.onClick.Add(() => { ExpNextRound(-1).Coroutine(); });
                    var b3 = gExp.GetRefComponent<Button>("ButtonE");
                    b3.onClick.RemoveAll();
                    b3.onClick.Add(() => { EndExpAsync().Coroutine(); });

                    break;
                }
                // Reuses the exp panel and its button names, but binds them to the equipment
                // methods.
                case RoundType.Equipment:
                {
                    gExp.SetActive(true);

                    var b = gExp.GetRefComponent<Button>("ButtonN");
                    b.onClick.RemoveAll();
                    b.onClick.Add(() => { EquipNextRound(1).Coroutine(); });
                    var b2 = gExp.GetRefComponent<Button>("ButtonP");
                    b2.onClick.RemoveAll();
                    b2.onClick.Add(() => { EquipNextRound(-1).Coroutine(); });
                    var b3 = gExp.GetRefComponent<Button>("ButtonE");
                    b3.onClick.RemoveAll();
                    b3.onClick.Add(() => { EndEquipAsync().Coroutine(); });

                    break;
                }
                case RoundType.Arena:
                {
                    UpdateTitle("竞技场");
                    break;
                }
                // Leaves both panels hidden and the title unchanged.
                case RoundType.Boss:
                {
                    break;
                }
                default:
                {
                    UpdateTitle(string.Empty);
                    break;
                }
            }
        }

        public void UpdateTitle(string s)
        {
            textTitle.text = s;
        }

        public void UpdateLeftTime(int s)
        {
            if (s == seconds) return;
            seconds = s;
            textTime.text = TimeHelper.FormatSecondsMMSS(seconds);
        }

        #endregion

        #region 

        /// <summary>
        /// 下一回合的层
        /// </summary>
        private async XVoid ExpNextRound(int offset)
        {
            // Valid floors are 0 to Count-1. With 10 rounds and ExpIndex 9, offset 1 gives 10, so
            // only a tip is shown and no request is sent.
            var nextIndex = Data.FightData.ExpIndex + offset;
            if (nextIndex >= ConfigFBExp.Rounds.Count)
            {
                Tip.Show("已达最高层");
                return;
            }

            if (nextIndex < 0)
            {
                Tip.Show("已达最低层");
                return;
            }

            var result = await ApiFight.GetExpIndex(nextIndex);
            if (result != null)
            {
                // Stores the CrtIndex the call returns rather than nextIndex; the title shows it
                // 1-based. A null result changes nothing.
                Data.FightData.ExpIndex = result.CrtIndex;
                UpdateTitle($"升级区 第{result.CrtIndex + 1}层");
                FightManager.LoadFight(result.Info, RoundType.Exp, false);
            }
        }

        /// <summary>
        /// 结束经验
        /// </summary>
        private async XVoid EndExpAsync()
        {
            // The fight is ended before the await, so it stops even if the reward request returns
            // null.
            FightManager.ForceEnd();
            var reward = await ApiFight.EndExp();
            if (reward != null)
            {
                // An experience or coin reward opens the popup. With neither, nothing is shown and
                // hero and coin data stay as they were.
                if (reward.ExpReward > 0 || reward.CoinReward > 0)
                {
                    // A zero part becomes an empty string: ExpReward 0 and CoinReward 50 give
                    // "在升级区获得 金币[50]".
                    var rwdExp = reward.ExpReward > 0 ? $"经验[{reward.ExpReward}]" : "";
                    var rwdCoin = reward.CoinReward > 0 ? $"金币[{reward.CoinReward}]" : "";
                    Alert.Show($"在升级区获得{rwdExp} {rwdCoin}", () =>
                    {
                        // Data is updated only when the Alert callback runs, not before.
                        Data.Hero.Exp = reward.Exp;

                        // The old level is read before it is overwritten, so the level-up effect
                        // plays only when the level actually rose.
                        var oldLv = Data.Hero.Level;
                        if (reward.Level > oldLv) FightEffectComponent.Instance.LevelUp();

                        Data.Hero.Level = reward.Level;
                        Data.Hero.Points = reward.StatusPoints;
                        App.EventSystem.Dispatch<HeroLevelChanged>();
                        Data.Player.Coin = reward.Coin;
                        App.EventSystem.Dispatch<CoinChanged>();
                    });
                }
            }
        }

        #endregion


        #region

        /// <summary>
        /// 下一回合的层
        /// </summary>
        private async XVoid EquipNextRound(int offset)
        {
            var nextIndex = Data.FightData.EquipIndex + offset;
            // Same bounds rule as ExpNextRound, checked against the equipment round count.
            if (nextIndex >= ConfigFBEquip.Rounds.Count)
            {
                Tip.Show("已达最高层");
                return;
            }

            if (nextIndex < 0)
            {
                Tip.Show("已达最低层");
                return;
            }

            var result = await ApiFight.GetEquipIndex(nextIndex);
            if (result != null)
            {
                Data.FightData.EquipIndex = result.CrtIndex;
                UpdateTitle($"装备区 第{result.CrtIndex + 1}层");
                FightManager.LoadFight(result.Info, RoundType.Equipment, false);
            }
        }

        /// <summary>
        /// 结束装备
        /// </summary>
        private async XVoid EndEquipAsync()
        {
            FightManager.ForceEnd();
            var reward = await ApiFight.EndEquip();
            if (reward != null)
            {
                // Reads Equipments.Count, so the reward's equipment list must not be null.
                if (reward.CoinReward > 0 || reward.Equipments.Count > 0)
                {
                    var rwdCoin = reward.CoinReward > 0 ? $"金币[{reward.CoinReward}](背包满后自动出售)" : "";
                    Alert.Show($"在装备区获得装备[{reward.Equipments.Count}]件 {rwdCoin}", () =>
                    {
                        Data.Player.Coin = reward.Coin;
                        App.EventSystem.Dispatch<CoinChanged>();
                        // New equipment is appended to the package, and then EquipmentChanged
                        // tells listeners.
                        Data.Package.Equipments.AddRange(reward.Equipments);
                        App.EventSystem.Dispatch<EquipmentChanged>();
                    });
                }
            }
        }

        #endregion
    }
}
