/*
 * Caches sprites from six atlases into name-keyed maps and hands them out by name, throwing when a
 * name is missing. Init must run before any cached getter: the maps stay null until then, and a
 * lookup on a null map fails. Hero type icons are the exception, since they are loaded by path on
 * every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix
{
    public static class IconsHelper
    {
        private static Dictionary<string, Sprite> skillIconMap;
        private static Dictionary<string, Sprite> heroTypeIconMap;
        private static Dictionary<string, Sprite> globalIconMap;
        private static Dictionary<string, Sprite> equipmentIconMap;
        private static Dictionary<string, Sprite> itemsMap;
        private static Dictionary<string, Sprite> itemsIconMap;

        /// <summary>
        /// Each atlas fills its own map by sprite name. A repeated name within one atlas keeps the
        /// last sprite, because the indexer overwrites. Calling Init again replaces every map.
        /// </summary>
        public static void Init()
        {
            //初始化技能Icon
            var spriteArr = App.Res.LoadResAtlas("UI/Effects/Icons/icons.png");
            skillIconMap = new Dictionary<string, Sprite>();
            foreach (Sprite sprite in spriteArr)
            {
                skillIconMap[sprite.name] = sprite;
            }

            //初始化英雄卡图像
            heroTypeIconMap = new Dictionary<string, Sprite>();
            spriteArr = App.Res.LoadResAtlas("UI/Cards/CardsIcon/cards.png");
            foreach (Sprite sprite in spriteArr)
            {
                heroTypeIconMap[sprite.name] = sprite;
            }

            //初始化通用图标
            globalIconMap = new Dictionary<string, Sprite>();
            spriteArr = App.Res.LoadResAtlas("UI/Icons/Global/global_icons.png");
            foreach (Sprite sprite in spriteArr)
            {
                globalIconMap[sprite.name] = sprite;
            }

            //初始化装备图标
            equipmentIconMap = new Dictionary<string, Sprite>();
            spriteArr = App.Res.LoadResAtlas("UI/Icons/Equipment/icons_equip.png");
            foreach (Sprite sprite in spriteArr)
            {
                equipmentIconMap[sprite.name] = sprite;
            }
            //初始化道具1
            itemsMap = new Dictionary<string, Sprite>();
            spriteArr = App.Res.LoadResAtlas("UI/Cards/Items/items.png");
            foreach (Sprite sprite in spriteArr)
            {
                itemsMap[sprite.name] = sprite;
            }
            //初始化道具2
            itemsIconMap = new Dictionary<string, Sprite>();
            spriteArr = App.Res.LoadResAtlas("UI/Items/items.png");
            foreach (Sprite sprite in spriteArr)
            {
                itemsIconMap[sprite.name] = sprite;
            }
        }

        public static Sprite GetSkillIcon(string key)
        {
            if (skillIconMap.TryGetValue(key, out var v))
            {
                return v;
            }

            // A missing key throws instead of returning null, and the message carries the key.
            throw new Exception("icon key null: " + key);
        }

        public static Sprite GetHeroTypeCardIcon(string key)
        {
            if (heroTypeIconMap.TryGetValue(key, out var v))
            {
                return v;
            }

            throw new Exception("icon key null: " + key);
        }
        public static Sprite GetHeroTypeIcon(HeroType type)
        {
            // The path comes from the hero id that ConfigHero gives for the type. For example, id
            // 7 yields UI/Hero/Hero7/icon7_s.png.
            var cardId = ConfigHero.GetHeroIdByType(type);
            var path = $"UI/Hero/Hero{cardId}/icon{cardId}_s.png";
            return App.Res.LoadResAtPath<Sprite>(path);

        }
        public static Sprite GetGlobalIcon(string key)
        {
            if (globalIconMap.TryGetValue(key, out var v))
            {
                return v;
            }
            throw new Exception("icon key null: " + key);
        }
        /// <summary>
        /// Declared as an extension, so a string can call key.GetEquipIcon() directly.
        /// </summary>
        public static Sprite GetEquipIcon(this string key)
        {
            if (equipmentIconMap.TryGetValue(key, out var v))
            {
                return v;
            }

            throw new Exception("icon key null: " + key);
        }
        /// <summary>
        /// Reads the map filled from the Cards/Items atlas, while GetItemIcon reads the one from
        /// the Items atlas. The two maps can hold different sprites under the same name.
        /// </summary>
        public static Sprite GetItemIcon2(string key)
        {
            if (itemsMap.TryGetValue(key, out var v))
            {
                return v;
            }

            throw new Exception("icon key null: " + key);
        }
        public static Sprite GetItemIcon(string key)
        {
            if (itemsIconMap.TryGetValue(key, out var v))
            {
                return v;
            }

            throw new Exception("icon key null: " + key);
        }
        
    }
}
