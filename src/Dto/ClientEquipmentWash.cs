/*
 * Result of washing equipment: the updated equipment and a coin value.
 */
namespace Hotfix.Dto
{
    public class ClientEquipmentWash
    {
        public ClientEquipment Equipment { get; set; }
        public long Coin { get; set; }
    }
}
