/*
 * Result of removing an inlay; it holds one ClientItem.
 */
namespace Hotfix.Dto
{
    public class ClientEquipmentUnlay
    {
        public ClientItem I { get; set; }
    }
}
