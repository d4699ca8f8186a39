/*
 * Shows the player's name, the hero's level, and progress within the current level as text and a
 * slider, reading from Data.Player and Data.Hero. The awake system forwards the GameObject to
 * Awake, which binds the labels and fills them once.
 */
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIHeroStatusLevelAwakeSystem : AwakeSystem<UIHeroStatusLevel, GameObject>
    {
        public override void Awake(UIHeroStatusLevel self, GameObject a)
        {
            self.Awake(a);
        }
    }
    public class UIHeroStatusLevel : UIEntity
    {
        private Text textName;
        private Text textLv;
        private Text textExp;
        private Slider sliderExp;

        public void Awake(GameObject go)
        {
            gameObject = go;
            textName = UIHelper.GetRefComponent<Text>(gameObject, "Name");
            textLv = UIHelper.GetRefComponent<Text>(gameObject, "Level");
            textExp = UIHelper.GetRefComponent<Text>(gameObject, "Exp");
            sliderExp = UIHelper.GetRefComponent<Slider>(gameObject, "ExpSlider");

            UpdateName();
            UpdateExp();
        }
        public void UpdateName()
        {
            textName.text = Data.Player.Name;
        }
        public void UpdateExp()
        {
            textLv.text = Data.Hero.Level.ToString();
            NumbericHelper.GetLevel(Data.Hero.Exp, out int exp, out int expMax);
            // An expMax of 0 fills the slider instead of dividing by zero. Otherwise the slider
            // takes the ratio, e.g. 30 of 120 gives 0.25.
            sliderExp.value = expMax == 0 ? 1 : ((float) exp / (float) expMax);
            textExp.text = $"{exp}/{expMax}";
        }
    }
}
