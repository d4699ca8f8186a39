/*
 * Builds and runs the on-screen card for one round unit. Awake instantiates the card prefab under
 * the given slot, loads the hero or monster avatar, and caches the HP slider, the texts and the
 * type icon. It then draws the type icon and HP once. The update system calls Update every frame,
 * and Update throttles the status refresh that swaps the type icon for a status number. Owners
 * call HpChanged after HP changes and Dead to fade the card out. Dispose kills that fade and
 * unloads both loaded resources.
 */
using System;
using DG.Tweening;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class FightUnitCardComponentAwakeSystem : AwakeSystem<FightUnitCardComponent, Dto.RoundUnit,RectTransform>
	{
        public override void Awake(FightUnitCardComponent self,Dto.RoundUnit unit,RectTransform c)
            => self.Awake(unit, c);
    }

    public class FightUnitCardComponentUpdateSystem:UpdateSystem<FightUnitCardComponent>
    {
        public override void Update(FightUnitCardComponent self)
            => self.Update();
    }
    public class FightUnitCardComponent: UIEntity
	{
        /// <summary>
        /// Round data assigned in Awake and read by every refresh.
        /// </summary>
        private Dto.RoundUnit unit;
        /// <summary>
        /// Resource path of the avatar sprite, kept so Dispose can unload it.
        /// </summary>
        private string iconName;
        /// <summary>
        /// Resource path of the card prefab, also unloaded in Dispose.
        /// </summary>
        private string objName;

        private Image typeIcon;
        private Slider sliderHp;
        private Text text;
        private Text typeText;
        /// <summary>
        /// Fade started by Dead, held so Dispose can kill it.
        /// </summary>
        private Tweener tweener;

        /// <summary>
        /// Frame counter for the throttle in Update.
        /// </summary>
        private int interval;

        public override void Dispose()
        {
            if (IsDisposed)
                return;

            // A fade still running at disposal is killed so it stops animating the card being torn
            // down.
            if (tweener != null)
            {
                tweener.Kill();
                tweener = null;
            }

            App.Res.UnloadRes(iconName);
            iconName = null;
            App.Res.UnloadRes(objName);
            base.Dispose();
        }

        public void Awake(Dto.RoundUnit u,RectTransform c)
        {
            unit = u;
            // Quality is fixed to Silver here, so every card uses UI/Cards/Card1.prefab.
            objName =GetCardName(HeroQuality.Silver);
            // Parenting to the slot with worldPositionStays false keeps the prefab's local layout
            // relative to the slot.
            gameObject = UnityEngine.Object.Instantiate(App.Res.LoadResAtPath(objName), c, false) as GameObject;

            // Monsters and heroes keep their avatars in different folders; for example, a hero
            // with TypeId 3 loads UI/Hero/Hero3/icon3_h.png.
            if(unit.IsMonster)
            {
                iconName =$"UI/Monster/M{unit.TypeId}/monster{unit.TypeId}_h.png";
            }
            else
            {
                iconName=$"UI/Hero/Hero{unit.TypeId}/icon{unit.TypeId}_h.png";
            }

            UIHelper.GetRefComponent<Image>(gameObject, "Avatar").sprite = App.Res.LoadResAtPath<Sprite>(iconName);

            // These references are cached before UpdateHeroType and HpChanged run, because both of
            // them use the references.
            sliderHp = UIHelper.GetRefComponent<Slider>(gameObject, "Hp");
            text = UIHelper.GetRefComponent<Text>(gameObject, "Text");
            typeIcon = UIHelper.GetRefComponent<Image>(gameObject, "TypeIcon");
            typeText = UIHelper.GetRefComponent<Text>(gameObject, "TypeText");

            UpdateHeroType();
            
          
            HpChanged();
        }

        public void Update()
        {
            // The pre-increment makes calls 1 to 10 return early, and the 11th call resets the
            // counter and refreshes. Statuses therefore update once every 11 Update calls.
            if (++interval <= 10)
                return;

            interval = 0;
            UpdateHeroStatus();
        }

        private void UpdateHeroStatus()
        {
            // Only Rogue, Wizard and Crusader have a class status. While that status is present,
            // the type icon is hidden and the status number is shown; once it is gone, the icon is
            // restored. Other hero types leave both untouched.
            if (unit.HeroType == HeroType.Rogue)
            {
                if (unit.HasRoundStatus(Dto.RoundStatusType.RoguePoison))
                {
                    var status = unit.GetRoundStatus(Dto.RoundStatusType.RoguePoison);
                    // The activeSelf checks skip SetActive when the state already matches.
                    if (typeIcon.gameObject.activeSelf)
                    {
                        typeIcon.gameObject.SetActive(false);
                    }

                    if (!typeText.gameObject.activeSelf)
                    {
                        typeText.gameObject.SetActive(true);
                    }

                    typeText.text = status.Value.ToString();
                }
                else
                {
                    if (!typeIcon.gameObject.activeSelf)
                    {
                        typeIcon.gameObject.SetActive(true);
                    }

                    if (typeText.gameObject.activeSelf)
                    {
                        typeText.gameObject.SetActive(false);
                    }
                }
            }
            else if (unit.HeroType == HeroType.Wizard)
            {
                if (unit.HasRoundStatus(Dto.RoundStatusType.WizardShield))
                {
                    var status = unit.GetRoundStatus(Dto.RoundStatusType.WizardShield);
                    if (typeIcon.gameObject.activeSelf)
                    {
                        typeIcon.gameObject.SetActive(false);
                    }

                    if (!typeText.gameObject.activeSelf)
                    {
                        typeText.gameObject.SetActive(true);
                    }

                    typeText.text = status.Value.ToString();
                }
                else
                {
                    if (!typeIcon.gameObject.activeSelf)
                    {
                        typeIcon.gameObject.SetActive(true);
                    }

                    if (typeText.gameObject.activeSelf)
                    {
                        typeText.gameObject.SetActive(false);
                    }
                }
            }
            else if (unit.HeroType == HeroType.Crusader)
            {
                if (unit.HasRoundStatus(Dto.RoundStatusType.CrusaderHpBurn))
                {
                    var status = unit.GetRoundStatus(Dto.RoundStatusType.CrusaderHpBurn);
                    if (typeIcon.gameObject.activeSelf)
                    {
                        typeIcon.gameObject.SetActive(false);
                    }

                    if (!typeText.gameObject.activeSelf)
                    {
                        typeText.gameObject.SetActive(true);
                    }

                    // Crusader burn shows IntValue, while the other two classes show Value.
                    typeText.text = status.IntValue.ToString();
                }
                else
                {
                    if (!typeIcon.gameObject.activeSelf)
                    {
                        typeIcon.gameObject.SetActive(true);
                    }

                    if (typeText.gameObject.activeSelf)
                    {
                        typeText.gameObject.SetActive(false);
                    }
                }
            }
        }

        public void Dead()
        {
            // Fades the card's CanvasGroup alpha to 0 over one second, so the prefab root must
            // carry a CanvasGroup.
            tweener = gameObject.GetComponent<CanvasGroup>().DOFade(0, 1);
        }

        public void HpChanged()
        {
            // Guards against a call made before Awake has cached the slider.
            if (sliderHp != null)
            {
                // The float cast avoids integer division: CrtHp 30 and FullHp 120 give 0.25 and
                // the text 30/120. With FullHp 0 the division yields Infinity or NaN rather than
                // throwing.
                sliderHp.value = unit.CrtHp / (float)unit.FullHp;
                UpdateHpText();
            }
        }

        private void UpdateHpText()
        {
            text.text = $"{unit.CrtHp}/{unit.FullHp}";
        }

        private void UpdateHeroType()
        {
            // The icon is looked up from the hero type's key via IconsHelper.
            typeIcon.sprite = IconsHelper.GetHeroTypeCardIcon(unit.HeroType.GetHeroTypeKey());
        }

        /// <summary>
        /// Maps a quality to a card prefab path; for example, Blue gives UI/Cards/Card3.prefab. Any
        /// quality not listed throws.
        /// </summary>
        private string GetCardName(HeroQuality quality)
        {
            string path;
            switch (quality)
            {
                case HeroQuality.Silver:
                    path = "Card1";
                    break;
                case HeroQuality.Green:
                    path = "Card2";
                    break;
                case HeroQuality.Blue:
                    path = "Card3";
                    break;
                case HeroQuality.Purple:
                    path = "Card4";
                    break;
                case HeroQuality.Boss:
                    path = "CardBoss";
                    break;
                case HeroQuality.WorldBoss:
                    path = "CardWBoss";
                    break;
                default:
                    throw new Exception($"不支持的Quality: {quality}");
            }

            return $"UI/Cards/{path}.prefab";
        }
    }
}
