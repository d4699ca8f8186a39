/*
 * Handles the common group of the dungeon page. Its two buttons start an experience fight or an
 * equipment fight. Each fight first passes the FightManager.TryFight gate, then asks the server
 * for the stage at the stored index. It saves the index the server returns, updates the detail
 * title and loads the fight.
 */
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIFBCommonAwakeSystem : AwakeSystem<UIFBCommon, GameObject>
    {
        public override void Awake(UIFBCommon self, GameObject go)
        {
            self.Awake(go);
        }
    }

    public class UIFBCommon : UIEntity
    {
        public void Awake(GameObject go)
        {
            gameObject = go;
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonExp").onClick, () => {
                FightExpAsync().Coroutine();
            });
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonEquip").onClick, () => {
                FightEquipAsync().Coroutine();
            });
        }

        private async XVoid FightExpAsync()
        {
            // If TryFight refuses, no request is sent and the stored index is unchanged.
            if (FightManager.TryFight())
            {
                var info = await ApiFight.GetExpIndex(Data.FightData.ExpIndex);
                if (info != null)
                {
                    // The server's CrtIndex replaces the local one, so the next request starts
                    // from the stage actually served.
                    Data.FightData.ExpIndex = info.CrtIndex;
                    // CrtIndex is zero-based, so the title shows it plus one: a CrtIndex of 4
                    // displays floor 5.
                    App.Scene.GetComponent<Main>().GetComponent<UnitsUI>().GetComponent<UnitsUIDetail>().UpdateTitle($"升级区 第{info.CrtIndex + 1}层");
                    FightManager.LoadFight(info.Info, RoundType.Exp, false);
                }
            }
        }

        private async XVoid FightEquipAsync()
        {
            if (FightManager.TryFight())
            {
                var info = await ApiFight.GetEquipIndex(Data.FightData.EquipIndex);
                if (info != null)
                {
                    // Same flow as the experience fight, but it uses EquipIndex and the equipment
                    // round type.
                    Data.FightData.EquipIndex = info.CrtIndex;
                    App.Scene.GetComponent<Main>().GetComponent<UnitsUI>().GetComponent<UnitsUIDetail>().UpdateTitle($"装备区 第{info.CrtIndex + 1}层");
                    FightManager.LoadFight(info.Info, RoundType.Equipment, false);
                }
            }
        }
    }
}
