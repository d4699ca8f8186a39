/*
 * Opens the world boss popup and wires only its info button, which shows the rules: the first
 * daily attempt is free, later ones cost 200 diamonds, there are five per day, and rewards are
 * mailed.
 */
using Model;

namespace Hotfix
{
    public class WindowWorldBoss : PopUpWindow
    {
        public override void Awake()
        {
            LoadRes("UI/Main/FB/UIPop_WorldBoss.prefab");

            var buttonInfo = UIHelper.GetRefComponent<UnityEngine.UI.Button>(gameObject, "ButtonInfo");
            UIActionHelper.Add(buttonInfo.onClick, () => {
                InfoWindow.Show("挑战说明", "每日首次挑战世界BOSS免费，后续次数每次挑战需要花费200钻，一天一共可以挑战5次。\r\n\r\n战斗中不能调整装备技能，不能退出，直到自己死亡。在进入战斗前把要使用的技能组配好，保存后再挑战。\r\n世界BOSS每隔一秒，增强自己的强壮S，智慧I，体力V各20点，不会受到异常状态影响。\r\n\r\n每日21:00结算奖励，奖励通过邮件发放。");
            });
        }
    }
}
