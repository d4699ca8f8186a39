/*
 * Carries a diamond amount together with a ClientDailyArena value as two settable properties.
 */
namespace Hotfix.Dto
{
    public class ClientArenaBuy
    {
        public long Diamond { get; set; }
        public ClientDailyArena DailyArena { get; set; }
    }
}
