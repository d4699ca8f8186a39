/*
 * Sorts cards into two rarity tiers by looking up the card Id in two fixed lists. The lists share
 * no Id and together cover every Id from 1000 to 1047, so any other Id answers false from both
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hotfix
{
    public static class CardEx
    {
        public static List<int> CardMapRare2 = new List<int>() {
            1008 , 1017 , 1021 , 1022 , 1023 , 1028 , 
1029 , 1036 , 1037 , 1038 , 1039 , 1044 , 
1045 , 1046
        };
        public static bool IsRare2(this ConfigCards.Card self)
        {
            // Contains scans the list linearly; the lists are public and mutable, so any edit
            // changes every caller's result.
            return CardMapRare2.Contains(self.Id);
        }
        public static List<int> CardMapRare1 = new List<int>() {
            1000 , 
1001 , 1002 , 1003 , 1004 , 1005 , 1006 , 1007 , 
             1009 , 1010 , 1011 , 1012 , 1013 , 1014 , 
1015 , 1016 , 1018 , 1019 , 1020 , 1024 , 1025 , 1026 , 
1027 , 1030 , 1031 , 1032 , 1033 , 1034 , 1035 , 
1040 , 1041 , 1042 , 1043 , 1047

        };
        public static bool IsRare1(this ConfigCards.Card self)
        {
            return CardMapRare1.Contains(self.Id);
        }
    }
};
