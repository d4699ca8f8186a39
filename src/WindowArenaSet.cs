/*
 * Shows the arena lineup popup. Awake stores the received lineup and draws it. The on button asks
 * ApiArena.SetOn for a new lineup, after which the same drawing routine rebuilds every card from
 * the reply.
 */
using Hotfix.Dto;
using Model;
using System.Collections.Generic;

namespace Hotfix
{
    public class WindowArenaSet : PopUpWindow<Dto.ClientArenaSet>
    {
        /// <summary>
        /// The lineup currently drawn; replaced whenever SetOn returns a result.
        /// </summary>
        private Dto.ClientArenaSet set;
        /// <summary>
        /// Cards created by UpdateSets, tracked so a redraw can destroy them first.
        /// </summary>
        private List<UnityEngine.GameObject> cards = new List<UnityEngine.GameObject>();

        public override void Awake(Dto.ClientArenaSet arenaSet)
        {
            LoadRes("UI/Main/Fight/UIPop_ArenaSet.prefab");
            set = arenaSet;

            var buttonInfo = UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonInfo");
            UIActionHelper.Add(buttonInfo.onClick, () =>
            {
                // The explanation tells the player this lineup is used for both challenge and
                // defence, and that it does not follow later level, skill or equipment changes
                // until it is set again.
                InfoWindow.Show("布阵说明", "当前职业上场：选择后，当前职业的等级、技能及装备会更新到布阵中。此阵容同时是挑战与防守阵容，与实时的等级、技能及装备不相关。\r\n\r\n如果英雄有调整，请重新上场更新最新的数据。");
            });

            var buttonOn = UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonOn");
            UIActionHelper.Add(buttonOn.onClick, () => OnCrtOn().Coroutine());

            UpdateSets();
        }

        private async XVoid OnCrtOn()
        {
            var result = await ApiArena.SetOn();
            // On a null reply, the old lineup and cards stay as they are.
            if (result == null)
            {
                return;
            }

            set = result;
            UpdateSets();
        }

        private void UpdateSets()
        {
            // Old cards are destroyed first, so a redraw leaves exactly one card per hero in the
            // lineup.
            foreach (var card in cards)
            {
                UObjectHelper.Destroy(card);
            }
            cards.Clear();

            foreach (var hero in set.PosHeros)
            {
                // Every card uses the Silver quality prefab, whatever the hero.
                var cardPath = GetCardName(HeroQuality.Silver);
                // Each card is placed in the slot container named after the hero's position, so
                // Pos 2 goes under "P2".
                var card = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Model.App.Scene.GetComponent<ResourceComponent>().LoadResAtPath(cardPath), GetContainer(hero.Pos), false);
                cards.Add(card);

                var heroId = ConfigHero.GetHeroIdByType(hero.HeroType);
                // The avatar path repeats the hero id, so id 3 gives "UI/Hero/Hero3/icon3_h.png".
                var avatar = string.Format("UI/Hero/Hero{0}/icon{1}_h.png", heroId, heroId);
                UIHelper.GetRefComponent<UnityEngine.UI.Image>(card, "Avatar").sprite = App.Res.LoadResAtPath<UnityEngine.Sprite>(avatar);

                var typeIcon = UIHelper.GetRefComponent<UnityEngine.UI.Image>(card, "TypeIcon");
                typeIcon.sprite = IconsHelper.GetHeroTypeCardIcon(SkillsNumbericHelper.GetHeroTypeKey(hero.HeroType));
            }
        }

        private UnityEngine.RectTransform GetContainer(int pos)
        {
            return UIHelper.GetRefComponent<UnityEngine.RectTransform>(gameObject, string.Format("P{0}", pos));
        }

        /// <summary>
        /// Maps a quality to its card prefab path, so Blue gives "UI/Cards/Card3.prefab"; any
        /// quality not listed throws.
        /// </summary>
        private string GetCardName(HeroQuality quality)
        {
            string name;
            switch (quality)
            {
                case HeroQuality.Silver:
                    name = "Card1";
                    break;
                case HeroQuality.Green:
                    name = "Card2";
                    break;
                case HeroQuality.Blue:
                    name = "Card3";
                    break;
                case HeroQuality.Purple:
                    name = "Card4";
                    break;
                case HeroQuality.Boss:
                    name = "CardBoss";
                    break;
                case HeroQuality.WorldBoss:
                    name = "CardWBoss";
                    break;
                default:
                    throw new System.Exception(string.Format("不支持的Quality: {0}", quality));
            }

            return "UI/Cards/" + name + ".prefab";
        }
    }
}
