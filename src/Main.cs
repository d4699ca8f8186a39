/*
 * Navigation root entity. Awake attaches the five tab panels, the main status bar and the
 * components that draw a fight, then opens the hero tab. Nav switches tabs by showing at most one
 * of UIHero, UIEquip, UIFB, UIFight and UISystem, and hiding the rest. It remembers the current
 * tab name, so calling it again with the same name changes nothing. LoadFight hands a round to
 * Fight and to UnitsUI, and UnitsUI starts the fight through a callback.
 */
using Model;
using Hotfix.Dto;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// 导航Ui
    /// </summary>
    public class Main : Entity
    {
        /// <summary>
        /// Name of the tab last passed to Nav. It starts null, so the first Nav call, made from
        /// Awake, always applies.
        /// </summary>
        private string crtNavName;

        public void Awake()
        {
            // Every panel must exist before the Nav call at the end of Awake, because Nav reaches
            // them with GetComponent.
            AddComponent<UIHero>();
            AddComponent<UIEquip>();
            AddComponent<UIFB>();
            AddComponent<UIFight>();
            AddComponent<UISystem>();
            AddComponent<MainUI>();

            // Components that load a round, draw its units and run the fight, as used by
            // LoadFight.
            AddComponent<MapUI>();
            AddComponent<UnitsUI>();
            AddComponent<EffectUI>();
            AddComponent<AbsUI>();
            AddComponent<Fight>();

            Nav("hero");
        }

        public void LoadFight(ClientRoundInfo info, bool ignoreAnim = false)
        {
            // Fight gets the round first. UnitsUI then loads the same round and receives
            // Fight.Start as its callback, so the fight starts only when UnitsUI invokes it.
            // ignoreAnim is passed only to UnitsUI.
            GetComponent<Fight>().LoadFight(info);
            GetComponent<UnitsUI>().LoadRound(info, () => GetComponent<Fight>().Start(), ignoreAnim);
        }

        public void Nav(string name)
        {
            // A repeated name returns without touching any panel. An unknown name is still stored,
            // but it matches no case, so the panels keep their current visibility.
            if (crtNavName != name)
            {
                crtNavName = name;
                switch (crtNavName)
                {
                    case "hero":
                        GetComponent<UIHero>().SetActive(true);
                        GetComponent<UIEquip>().SetActive(false);
                        GetComponent<UIFB>().SetActive(false);
                        GetComponent<UIFight>().SetActive(false);
                        GetComponent<UISystem>().SetActive(false);
                        break;
                    case "equip":
                        GetComponent<UIEquip>().SetActive(true);
                        GetComponent<UIHero>().SetActive(false);
                        GetComponent<UIFB>().SetActive(false);
                        GetComponent<UIFight>().SetActive(false);
                        GetComponent<UISystem>().SetActive(false);
                        break;
                    case "fb":
                        GetComponent<UIHero>().SetActive(false);
                        GetComponent<UIEquip>().SetActive(false);
                        GetComponent<UIFB>().SetActive(true);
                        GetComponent<UIFight>().SetActive(false);
                        GetComponent<UISystem>().SetActive(false);
                        break;
                    case "fight":
                        GetComponent<UIHero>().SetActive(false);
                        GetComponent<UIEquip>().SetActive(false);
                        GetComponent<UIFB>().SetActive(false);
                        GetComponent<UIFight>().SetActive(true);
                        GetComponent<UISystem>().SetActive(false);
                        break;
                    // lab and room have no panel among these five, so both hide all of them.
                    case "lab":
                        GetComponent<UIHero>().SetActive(false);
                        GetComponent<UIEquip>().SetActive(false);
                        GetComponent<UIFB>().SetActive(false);
                        GetComponent<UIFight>().SetActive(false);
                        GetComponent<UISystem>().SetActive(false);
                        break;
                    case "room":
                        GetComponent<UIHero>().SetActive(false);
                        GetComponent<UIEquip>().SetActive(false);
                        GetComponent<UIFB>().SetActive(false);
                        GetComponent<UIFight>().SetActive(false);
                        GetComponent<UISystem>().SetActive(false);
                        break;
                    case "sys":
                        GetComponent<UIHero>().SetActive(false);
                        GetComponent<UIEquip>().SetActive(false);
                        GetComponent<UIFB>().SetActive(false);
                        GetComponent<UIFight>().SetActive(false);
                        GetComponent<UISystem>().SetActive(true);
                        break;
                }
            }
        }
    }
}
