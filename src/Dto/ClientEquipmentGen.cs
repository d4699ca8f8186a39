/*
 * Result of generating equipment: the new piece together with its RID and Coin values.
 */
namespace Hotfix.Dto
{
    public class ClientEquipmentGen
    {
        public ClientEquipment Equipment { get; set; }
        public long RID { get; set; }
        public long Coin { get; set; }
    }
}
