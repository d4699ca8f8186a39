/*
 * Shows a popup listing past arena fights. Awake loads the prefab and clones one row per history
 * item. Each row's button replays that fight through ApiArena.WatchHistory and then closes the
 * window.
 */
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public class WindowArenaHistory : PopUpWindow<Dto.ClientArenaHistoryList>
    {
        private UnityEngine.GameObject itemBase;
        private UnityEngine.RectTransform container;

        public override void Awake(Dto.ClientArenaHistoryList list)
        {
            // The prefab is loaded before the lookups below, which search gameObject for named
            // children.
            LoadRes("UI/Main/Fight/UIPop_ArenaHistory.prefab");
            container = UIHelper.GetRefComponent<UnityEngine.RectTransform>(gameObject, "Content");
            itemBase = GOHelper.Get<UnityEngine.GameObject>(gameObject, "Item");

            foreach (var history in list.Items)
            {
                var h = itemBase.InstantiateToGameObject();
                h.SetActive(true);
                h.transform.SetParent(container, false);

                Handle(h, history);
            }
        }

        private void Handle(UnityEngine.GameObject item, Dto.ClientArenaHistoryListItem history)
        {
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Name").text = history.EnemyName;
            UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "FightPower").text = string.Format("战力 {0}", history.EnemyFightPower);

            var win = UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Win");
            // Wins and losses get different label text and colours.
            if (history.Win)
            {
                win.text = "胜";
                win.color = UObjectHelper.GetColor("#E1FF00");
            }
            else
            {
                win.text = "败";
                win.color = UObjectHelper.GetColor("#BCBCBC");
            }

            var offset = UIHelper.GetRefComponent<UnityEngine.UI.Text>(item, "Offset");
            // Positive offsets get an explicit plus sign, so 12 becomes "+12". Negative ones keep
            // their own minus sign, so -5 stays "-5", and zero shows "--". Only positive offsets
            // use the highlight colour; the others share the grey one.
            if (history.Offset > 0)
            {
                offset.text = string.Format("+{0}", history.Offset);
                offset.color = UObjectHelper.GetColor("#E1FF00");
            }
            else if (history.Offset < 0)
            {
                offset.text = history.Offset.ToString();
                offset.color = UObjectHelper.GetColor("#BCBCBC");
            }
            else
            {
                offset.text = "--";
                offset.color = UObjectHelper.GetColor("#BCBCBC");
            }

            UIHelper.GetRefComponent<UnityEngine.UI.Image>(item, "Icon").sprite = IconsHelper.GetHeroTypeIcon(history.HeroType);

            var button = UIHelper.GetRefComponent<UnityEngine.UI.Button>(item, "Button");
            UIActionHelper.Add(button.onClick, () =>
            {
                Watch(history.Id).Coroutine();
            });
        }

        private async XVoid Watch(long id)
        {
            // If a fight cannot start, or the request returns null, the window stays open.
            if (!FightManager.TryFight())
            {
                return;
            }

            var data = await ApiArena.WatchHistory(id);
            if (data == null)
            {
                return;
            }

            FightManager.LoadFight(data.RoundInfo, RoundType.Arena);
            // The window closes only after the replay has been handed to FightManager.
            Remove();
        }
    }
}
