namespace Hotfix.Dto
{
    public static class ClientPlayerExtension
    {
        /// <summary>
        /// The piece of that type the hero wears, or null.
        /// </summary>
        public static ClientEquipment GetEquipment(this ClientPlayer self, EquipmentType type)
        {
            return self.Equipments.Find(e => e.GetConfig().Type == type);
        }

        public static bool HasEquipment(this ClientPlayer self, EquipmentType type)
        {
            return GetEquipment(self, type) != null;
        }
    }
}
