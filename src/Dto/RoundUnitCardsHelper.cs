/*
 * Maps a card id to the battle statuses it grants, as a list of type and value pairs. Ids 1000
 * through 1047 each have a case, and any other id gets an empty list rather than an error. Most
 * cards grant one status and some grant two. A new list is built on each call, so callers can keep
 * or change it freely. Values are stored exactly as written, and their scale belongs to whatever
 * reads each RoundStatusType. The same table holds figures from 0 up to 10000, so values of
 * different types are not comparable.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public static class RoundUnitCardsHelper
    {
        /// <summary>
        /// One granted effect: the status type and the number that goes with it.
        /// </summary>
        public class CardStatus
        {
            /// <summary>
            /// Public fields rather than properties. Changing them on one entry affects no other
            /// list, because each entry is newly created.
            /// </summary>
            public RoundStatusType StatusType;
            public int Value;
        }
        
        /// <summary>
        /// Pure lookup: the result depends only on cardId and reads no shared state. For example,
        /// 1014 gives two entries in order, FinalMatkRateAdded 10 then FinalHpRateAdded 20.
        /// </summary>
        public static List<CardStatus> GetCardStatus(int cardId)
        {
            var status = new List<CardStatus>();
            // Each case adds its entries and breaks. There is no default, so an unmatched id
            // leaves the list empty and it is returned as is.
            switch (cardId)
            {
                // Ids 1000 through 1013 each grant a single status.
                case 1000:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalDmgReduce, 8));
                }
                    break;
                case 1001:
                {
                    // The critical damage rate here is 5000, a different scale from the 50-style
                    // rate values used by the final rate types.
                    status.Add(CreateStatus(RoundStatusType.Card_CriDmgRateAdded, 5000));
                }
                    break;
                case 1002:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_LukFlee, 10));
                }
                    break;
                case 1003:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_RecoverHpAfter5sByMatk, 10));
                }
                    break;
                case 1004:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 50));
                }
                    break;
                case 1005:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_RecoverHpAfter5sByAtk, 10));
                }
                    break;
                case 1006:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 50));
                }
                    break;
                case 1007:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalAtkRateAdded, 50));
                }
                    break;
                case 1008:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_Get1KLukAfter5s, 5));
                }
                    break;
                case 1009:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_CriAdded, 5000));
                }
                    break;
                case 1010:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_CriReduceDmgRate, 25));
                }
                    break;
                case 1011:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_DefRateMdefRateAdded, 500));
                }
                    break;
                case 1012:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 15));
                }
                    break;
                case 1013:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_HeroReduce, 15));
                }
                    break;
                case 1014:
                {
                    // Two-status cards add their entries in the order shown. The list is not
                    // merged by type, so when the caller combines cards, two cards with the same
                    // type give two separate entries.
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 10));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 20));
                }
                    break;
                case 1015:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_HitAdded, 5000));
                }
                    break;
                case 1016:
                {
                    // Flee-based rates appear only here and in 1018, each at 20.
                    status.Add(CreateStatus(RoundStatusType.Card_FleeFinalMatkRateAdded, 20));
                }
                    break;
                case 1017:
                {
                    // Ignore-magic-defense uses 70 here and 30 in 1047.
                    status.Add(CreateStatus(RoundStatusType.Card_IgnoreMdef, 70));
                }
                    break;
                case 1018:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FleeFinalAtkRateAdded, 20));
                }
                    break;
                case 1019:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 35));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 15));
                }
                    break;
                case 1020:
                {
                    // Card_FinalMatkRateAdded reaches 100 in 1021, and Card_FinalAtkRateAdded
                    // reaches 100 here; these are the highest values either type takes in this
                    // table.
                    status.Add(CreateStatus(RoundStatusType.Card_CriDmgRateAdded, 3000));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 15));
                }
                    break;
                case 1021:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 100));
                }
                    break;
                case 1022:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalAtkRateAdded, 100));
                }
                    break;
                case 1023:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_IgnoreDef, 70));
                }
                    break;
                case 1024:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalDmgReduce, 4));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 8));
                }
                    break;
                case 1025:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 8));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 10));
                }
                    break;
                case 1026:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalAtkRateAdded, 20));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 20));
                }
                    break;
                case 1027:
                {
                    // 1020 and 1027 grant the same pair with the same values.
                    status.Add(CreateStatus(RoundStatusType.Card_CriDmgRateAdded, 3000));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 15));
                }
                    break;
                case 1028:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 30));
                }
                    break;
                case 1029:
                {
                    // 10000 is the largest value in the table.
                    status.Add(CreateStatus(RoundStatusType.Card_CriDmgRateAdded, 10000));
                }
                    break;
                case 1030:
                {
                    // Ids 1030 through 1035 each grant a single status of its own type.
                    status.Add(CreateStatus(RoundStatusType.Card_Luk2S, 4));
                }
                    break;
                case 1031:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_Agi2I, 6));
                }
                    break;
                case 1032:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_Agi2V, 1));
                }
                    break;
                case 1033:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_Vit2S, 3));
                }
                    break;
                case 1034:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_Vit2I, 6));
                }
                    break;
                case 1035:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_Luk2V, 2));
                }
                    break;
                case 1036:
                {
                    // 1036, 1037 and 1039 each pair a rate of 70 with Card_HeroDamage 10.
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 70));
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 10));
                }
                    break;
                case 1037:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalAtkRateAdded, 70));
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 10));
                }
                    break;
                case 1038:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_CriDmgEffect, 200));
                }
                    break;
                case 1039:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 70));
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 10));
                }
                    break;
                case 1040:
                {
                    // 1040 repeats the Card_CriDmgRateAdded 5000 of 1001 and adds
                    // Card_FinalHpRateAdded 10.
                    status.Add(CreateStatus(RoundStatusType.Card_CriDmgRateAdded, 5000));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 10));
                }
                    break;
                case 1041:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_HeroReduce, 10));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 10));
                }
                    break;
                case 1042:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalAtkRateAdded, 40));
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 8));
                }
                    break;
                case 1043:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 40));
                    status.Add(CreateStatus(RoundStatusType.Card_HeroDamage, 8));
                }
                    break;
                case 1044:
                {
                    // The only entry with value 0; this card is marked by its own status type.
                    status.Add(CreateStatus(RoundStatusType.Card_1044, 0));
                }
                    break;
                case 1045:
                {
                    // 1045 grants both attack rates at 50, the same values 1007 and 1006 grant one
                    // apiece.
                    status.Add(CreateStatus(RoundStatusType.Card_FinalAtkRateAdded, 50));
                    status.Add(CreateStatus(RoundStatusType.Card_FinalMatkRateAdded, 50));
                }
                    break;
                case 1046:
                {
                    status.Add(CreateStatus(RoundStatusType.Card_FinalHpRateAdded, 100));
                }
                    break;
                case 1047:
                {
                    // Last case; any id after this gets the empty list.
                    status.Add(CreateStatus(RoundStatusType.Card_IgnoreMdef, 30));
                }
                    break;
            }
            // Empty for an unknown id, but not null.
            return status;
        }

        /// <summary>
        /// A new object for every entry, so lists from different calls do not share CardStatus
        /// instances.
        /// </summary>
        private static CardStatus CreateStatus(RoundStatusType type, int value)
        {
            return new CardStatus()
            {
                StatusType = type,
                Value = value
            };
        }
    }
}
