/*
 * Checks whether the coin, diamond or glory balance covers a cost. A balance equal to the cost
 * passes, for example 100 against 100. On failure a short tip is shown. None of these methods
 * changes a balance.
 */
using Model;

namespace Hotfix
{
    public static class CostHelper
    {
        public static bool TryUseCoin(int cost)
        {
            var hasNum = Hotfix.Data.Player.Coin;
            if (hasNum >= cost)
            {
                return true;
            }
            Tip.Show("金币不足");
            return false;
        }
        public static bool TryUseDiamond(int cost)
        {
            var hasNum = Hotfix.Data.Player.Diamond;
            if (hasNum >= cost)
            {
                return true;
            }
            Tip.Show("钻石不足");
            return false;
        }

        public static bool TryUseGlory(int cost)
        {
            var hasNum = Hotfix.Data.Player.GloryCoin;
            if (hasNum >= cost)
            {
                return true;
            }
            Tip.Show("荣耀币不足");
            return false;
        }

    }
}
