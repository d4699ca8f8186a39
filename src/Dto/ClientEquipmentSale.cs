/*
 * Sale results: a bundle sale lists the sold Ids with one Coin value, and a single sale carries
 * its Id, Coin and CoinReward.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientPkgEquipSale
    {
        public List<long> Solds { get; set; }
        
        public long Coin { get; set; }
    }
    
    public class ClientEquipSale
    {
        public long Id { get; set; }
        
        public long Coin { get; set; }
        
        public long CoinReward { get; set; }
    }
}
