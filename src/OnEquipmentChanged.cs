/*
 * When equipment changes, reloads the package list shown by UIEquipPkg inside the equipment tab of
 * the scene's Main entity.
 */
namespace Hotfix
{
    /// <summary>
    /// 装备改变处理者
    /// </summary>
    public class OnEquipmentChanged : AEvent<AppEvent.Main.EquipmentChanged>
    {
        protected override void Run(AppEvent.Main.EquipmentChanged a)
        {
            App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().RefreshPackages();
        }
    }
}
