/*
 * Extension helpers that resolve equipment and item instances to their config entries, load an
 * item's icon, and name card items by their card part.
 */
using UnityEngine;

namespace Hotfix.Dto
{
    public static class ClientEquipmentItemExtension
    {
        /// <summary>
        /// Indexes the equipment config by EquipmentId; the instance Id plays no part in the
        /// lookup.
        /// </summary>
        public static Equipment GetConfig(this ClientEquipment self)
        {
            return ConfigEquipment.Equipments[self.EquipmentId];
        }

        public static Item GetConfig(this ClientItem self)
        {
            return ConfigItems.Items[self.ItemId];
        }
        
        #region icon

        public static Sprite LoadItemIcon(this Item self)
        {
            return IconsHelper.GetItemIcon2(self.IconKey);
        }
        
        #endregion

        #region item type

        public static string GetItemName(this Item self)
        {
            // For a card item, the name comes from the card config keyed by BaseId rather than
            // from the item's own Name.
            if (self.IsCard())
            {
                return ConfigCards.Cards[self.BaseId].GetPartName();
            }
            return self.Name;
        }

        public static bool IsCard(this Item self)
        {
            // Card items are those with a BaseId from 1000 through 1099; 1100 is already outside
            // the range.
            return self.BaseId >= 1000 && self.BaseId < 1100;
        }

        #endregion
    }
}
