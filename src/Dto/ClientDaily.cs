/*
 * Shapes of the daily counters the client receives: arena counts with a separate buy count, and ad
 * counts with their ceiling.
 */
namespace Hotfix.Dto
{
    public class ClientDaily
    {
        public ClientDailyArena Arena { get; set; }
        
        public ClientDailyAd Ad { get; set; }
    }

    public class ClientDailyArena
    {
        public int Count { get; set; }
        
        public int BuyCount { get; set; }
    }
    
    public class ClientDailyAd
    {
        public int Count { get; set; }
        
        public int Max { get; set; }
    }
}
