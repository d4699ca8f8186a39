/*
 * Recomputes fight power, stores it on the player and dispatches the change. Going from 1200 to
 * 1350 sends an offset of 150, and a drop sends a negative offset.
 */
using Model;

namespace Hotfix
{
    public class OnFightPowerNeedUpdate : AEvent<AppEvent.Main.FightPowerNeedUpdate>
    {
        protected override void Run(AppEvent.Main.FightPowerNeedUpdate a)
        {
            var preFightPower = Data.Player.FightPower;
            var curFightPower = ClientFightPowerHelper.GetFightPower();
            Data.Player.FightPower = curFightPower; ;

            var offset = curFightPower - preFightPower;
            App.EventSystem.Dispatch(new AppEvent.Main.FightPowerCoinChanged() { Offset = offset });
        }
    }
}
