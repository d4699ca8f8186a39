/*
 * Sorts storage equipment with the same ordering as the bag sort: worn pieces first, then higher
 * quality, lower part type, lower config Id and finally the higher rarity score. Worn status comes
 * from searching the hero's list by Id. List.Sort is not stable, so pieces that compare equal may
 * swap places.
 */
using System;

namespace Hotfix.Dto
{
    public static class ClientPlayerStorageExtension
    {
        public static void SortStorage(this ClientPlayerStorage self)
        {
            self.Equipments.Sort((d1, d2) =>
            {
                if (!d1.IsOnHero() && d2.IsOnHero())
                    return 1;

                if (d1.IsOnHero() && !d2.IsOnHero())
                    return -1;

                // When both or neither piece is worn, ordering falls through to the config
                // comparisons.
                var eq1 = d1.GetConfig();
                var eq2 = d2.GetConfig();

                var quality1 = (int) eq1.Quality;
                var quality2 = (int) eq2.Quality;

                if (quality1 < quality2)
                    return 1;

                if (quality1 > quality2)
                    return -1;

                var type1 = (int) eq1.Type;
                var type2 = (int) eq2.Type;

                if (type1 > type2)
                    return 1;

                if (type1 < type2)
                    return -1;

                if (eq1.Id > eq2.Id)
                    return 1;

                if (eq1.Id < eq2.Id)
                    return -1;

                // Quality already matched here, so only the base rarity sum inside GetRareQuality
                // decides, and equal sums return 0.
                if (d1.GetRareQuality() < d2.GetRareQuality())
                {
                    return 1;
                }

                if (d1.GetRareQuality() > d2.GetRareQuality())
                {
                    return -1;
                }

                return 0;
            });
        }
    }
}
