/*
 * Inlay payload: the card id and the card count.
 */
namespace Hotfix.Dto
{
    public class ClientEquipmentInlay
    {
        public int CardId { get; set; }
        
        public int CardCnt { get; set; }
    }
}
