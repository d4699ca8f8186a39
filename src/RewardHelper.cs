/*
 * Handles rewards with item id 1, 2 or 4 by setting coin, diamond or glory to value, which is the
 * new total. It then dispatches the matching change event with count as the offset. Any other id
 * does nothing.
 */
using Model;

namespace Hotfix
{
    public static class RewardHelper
    {
        public static void Reward(int itemId, int count, long value)
        {
            if (itemId == 1)
            {
                Hotfix.Data.Player.Coin = value;
                App.EventSystem.Dispatch(new AppEvent.Main.CoinChanged { Offset = count });
            }
            else if (itemId == 2)
            {
                Hotfix.Data.Player.Diamond = value;
                App.EventSystem.Dispatch(new AppEvent.Main.DiamondChanged { Offset = count });
            }
            else if (itemId == 4)
            {
                Hotfix.Data.Player.GloryCoin = value;
                App.EventSystem.Dispatch(new AppEvent.Main.GloryCoinChanged { Offset = count });
            }
        }
    }
}
