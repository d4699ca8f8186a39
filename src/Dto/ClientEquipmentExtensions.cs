/*
 * Tells whether an equipment instance is worn by the hero or kept in storage by searching the
 * shared Data lists. A match is by Id, so a different object with the same Id counts as present.
 */
namespace Hotfix.Dto
{
    public static class ClientEquipmentExtensions
    {
        public static bool IsOnHero(this ClientEquipment self)
        {
            return Data.Player.Equipments.Find(e => e.Id == self.Id) != null;
        }

        public static bool IsInStore(this ClientEquipment self)
        {
            return Data.Storage.Equipments.Find(e => e.Id == self.Id) != null;
        }
    }
}
