/*
 * Builds a card's display data: its icon sprite and its name with the equipment type name
 * appended.
 */
using UnityEngine;

namespace Hotfix
{
    public static class ConfigCardsExtension
    {
        public static Sprite LoadCardIcon(this ConfigCards.Card self)
        {
            // Ids below 1000 load a monster portrait by path, e.g. CardKey 5 gives
            // UI/Monster/M5/monster5_h.png.
            if (self.Id < 1000)
            {
                string path = $"UI/Monster/M{self.CardKey}/monster{self.CardKey}_h.png";
                return App.Res.LoadResAtPath<Sprite>(path);
            }
            return IconsHelper.GetItemIcon2(self.CardKey);
        }

        public static string GetPartName(this ConfigCards.Card self)
        {
            return self.Name + "（" + ItemHelper.GetTypeName(self.EquipmentType) + "）";
        }

    }
};
