/*
 * Handles the challenge group of the dungeon page. The awake system passes the group object to
 * Awake, and its two buttons open the boss-selection window and the world-boss window.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIFBChallengeAwakeSystem : AwakeSystem<UIFBChallenge, GameObject>
    {
        public override void Awake(UIFBChallenge self, GameObject a)
        {
            self.Awake(a);
        }
    }


    public class UIFBChallenge : UIEntity
    {
        public void Awake(GameObject go)
        {
            // gameObject must be assigned before the lookups below, since they search under it.
            gameObject = go;
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonBoss").onClick, FightBoss);
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonWBoss").onClick, FightWBoss);
        }

        private void FightBoss()
        {
            PopUpWindow.PopUp<WindowSelectBoss>();
        }

        private void FightWBoss()
        {
            PopUpWindow.PopUp<WindowWorldBoss>();
        }
    }
}
