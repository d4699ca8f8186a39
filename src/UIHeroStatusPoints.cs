/*
 * Lets the player spend status points on six stats as a local draft before saving. The plus and
 * minus buttons change a six-element draft array and a remaining-points counter. Each change is
 * pushed to the sibling UIHeroStatusDetail as a preview, and confirm and cancel appear only while
 * the draft's remaining points differ from the saved ones. Saving or resetting goes through
 * ApiHero, and on success UpdateAll rebuilds everything from Data.Hero. That rebuild also
 * refreshes the detail panel, which calls back into UpdateStatusAdded.
 */
using System;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// Forwards the entity's GameObject to Awake when the entity is created.
    /// </summary>
    public class UIHeroStatusPointsAwakeSystem : AwakeSystem<UIHeroStatusPoints, GameObject>
    {
        public override void Awake(UIHeroStatusPoints self, GameObject a)
        {
            self.Awake(a);
        }
    }

    public class UIHeroStatusPoints : UIEntity
    {
        // 临时点数
        private readonly int[] statusTemp = new int[6];
        /// <summary>
        /// statusTemp holds each stat's draft value at index type-1 (0 Str through 5 Luk). This
        /// field holds the points left after the draft's spending. UpdateAll resets both from
        /// Data.Hero.
        /// </summary>
        private int statusPointTemp;
        
        private Button btnRevert;
        private Button btnOk;
        private Button btnCancel;

        private Text textPoints;
        /// <summary>
        /// One row per stat. Each row has TextBase, TextReq, TextAdded and TextOther labels and
        /// ButtonRed/ButtonAdd long-press buttons, all found by name.
        /// </summary>
        private GameObject gStr;
        private GameObject gAgi;
        private GameObject gVit;
        private GameObject gInt;
        private GameObject gDex;
        private GameObject gLuk;
        
        

        /// <summary>
        /// Revert asks to reset the saved points on the server. Cancel drops the local draft.
        /// Confirm saves the draft asynchronously.
        /// </summary>
        public void Awake(GameObject go)
        {
            gameObject = go;

            btnRevert = UIHelper.GetRefComponent<Button>(gameObject, "ButtonRevert");
            btnOk = UIHelper.GetRefComponent<Button>(gameObject, "ButtonYes");
            btnCancel = UIHelper.GetRefComponent<Button>(gameObject, "ButtonNo");
            
            textPoints = UIHelper.GetRefComponent<Text>(gameObject, "TextPointNum");
            
            gStr = gameObject.Get<GameObject>("ItemStr");
            gAgi = gameObject.Get<GameObject>("ItemAgi");
            gVit = gameObject.Get<GameObject>("ItemVit");
            gInt = gameObject.Get<GameObject>("ItemInt");
            gDex = gameObject.Get<GameObject>("ItemDex");
            gLuk = gameObject.Get<GameObject>("ItemLuk");

            btnRevert.onClick.Add(RevertPoints);
            btnCancel.onClick.Add(RevertTempPoints);
            btnOk.onClick.Add(() => SaveTempPointsAsync().Coroutine());
        }

        /// <summary>
        /// Rebuilds from saved data each time the panel is shown, which also discards any unsaved
        /// draft.
        /// </summary>
        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if (value)
            {
                UpdateAll();
            }
        }

        #region 加减属性

        /// <summary>
        /// Discards the draft by reloading the saved values; nothing is sent to the server.
        /// </summary>
        private void RevertTempPoints()
        {
            UpdateAll();
            SetSaveGroupActive(false);
        }

        /// <summary>
        /// Sends the six draft values and the remaining points. The panel refreshes only on
        /// success. On failure the draft and buttons stay as they were.
        /// </summary>
        private async XVoid SaveTempPointsAsync()
        {
            if (await ApiHero.SavePoints(statusTemp[0], statusTemp[1], statusTemp[2], statusTemp[3], statusTemp[4],
                statusTemp[5],statusPointTemp))
            {
                UpdateAll();
                SetSaveGroupActive(false);
            }
        }

        #endregion
        
        #region 更新
        /// <summary>
        /// Resets to the saved state: rows, points label, draft array and counter, and hidden save
        /// buttons. The preview comes out blank because draft equals saved, so the draft must be
        /// reset before UpdateTempStatusAdded. Finally it refreshes the detail panel, which calls
        /// UpdateStatusAdded.
        /// </summary>
        public void UpdateAll()
        {
            var hero = Data.Hero;
            
            // status
            HandleGroup(gStr, hero.Str, 1);
            HandleGroup(gAgi, hero.Agi, 2);
            HandleGroup(gVit, hero.Vit, 3);
            HandleGroup(gInt, hero.Int, 4);
            HandleGroup(gDex, hero.Dex, 5);
            HandleGroup(gLuk, hero.Luk, 6);
            
            // point
            textPoints.text = hero.Points.ToString();
            
            // temp
            statusTemp[0] = hero.Str;
            statusTemp[1] = hero.Agi;
            statusTemp[2] = hero.Vit;
            statusTemp[3] = hero.Int;
            statusTemp[4] = hero.Dex;
            statusTemp[5] = hero.Luk;
            statusPointTemp = hero.Points;
            SetSaveGroupActive(false);
            UpdateTempStatusAdded();

            GetParent<UIHeroStatus>().GetComponent<UIHeroStatusDetail>().UpdateAll();
        }

        /// <summary>
        /// Fills each row's TextOther with the unit's round status for that stat, or "0" when
        /// GetRoundStatus returns null.
        /// </summary>
        public void UpdateStatusAdded(RoundUnit unit)
        {
            // str
            var tex = UIHelper.GetRefComponent<Text>(gStr, "TextOther");
            var value = UnitEx.GetRoundStatus(unit, RoundStatusType.Str);
            tex.text = value != null ? value.ToString() : "0";
            // agi
            tex = UIHelper.GetRefComponent<Text>(gAgi, "TextOther");
            value = UnitEx.GetRoundStatus(unit, RoundStatusType.Agi);
            tex.text = value != null ? value.ToString() : "0";
            // vit
            tex = UIHelper.GetRefComponent<Text>(gVit, "TextOther");
            value = UnitEx.GetRoundStatus(unit, RoundStatusType.Vit);
            tex.text = value != null ? value.ToString() : "0";
            // int
            tex = UIHelper.GetRefComponent<Text>(gInt, "TextOther");
            value = UnitEx.GetRoundStatus(unit, RoundStatusType.Int);
            tex.text = value != null ? value.ToString() : "0";
            // dex
            tex = UIHelper.GetRefComponent<Text>(gDex, "TextOther");
            value = UnitEx.GetRoundStatus(unit, RoundStatusType.Dex);
            tex.text = value != null ? value.ToString() : "0";
            // luk
            tex = UIHelper.GetRefComponent<Text>(gLuk, "TextOther");
            value = UnitEx.GetRoundStatus(unit, RoundStatusType.Luk);
            tex.text = value != null ? value.ToString() : "0";
        }
        

        /// <summary>
        /// Skips the prompt when every stat is still 1. Otherwise it asks for confirmation, and the
        /// cancel callback does nothing.
        /// </summary>
        private void RevertPoints()
        {
            var hero = Data.Hero;
            if (hero.Str == 1 && hero.Agi == 1 && hero.Vit == 1 && hero.Int == 1 && hero.Dex == 1 && hero.Luk == 1)
            {
                return;
            }

            Alert.Show("是否重置属性点", () =>
            {
                RevertPointsAsync().Coroutine();
            }, () => { });
        }

        /// <summary>
        /// Resets the saved points on the server; only a true result triggers the refresh.
        /// </summary>
        private async XVoid RevertPointsAsync()
        {
            if (await ApiHero.RevertPoints())
            {
                UpdateAll();
                SetSaveGroupActive(false);
            }
        }

        /// <summary>
        /// Fills a row with its saved value, the cost of raising it from there, and a blank draft
        /// offset. Listeners are removed before being added because UpdateAll runs repeatedly.
        /// Without the removal, one press would fire once per earlier refresh.
        /// </summary>
        private void HandleGroup(GameObject go, int v, int type)
        {
            var baseTex = UIHelper.GetRefComponent<Text>(go, "TextBase");
            baseTex.text = v.ToString();
            var reqTex = UIHelper.GetRefComponent<Text>(go, "TextReq");
            reqTex.text = HeroStatusHelper.GetStatusCost(v).ToString();
            UIHelper.GetRefComponent<Text>(go, "TextAdded").text = string.Empty;
            var red = UIHelper.GetRefComponent<LongPressButton>(go, "ButtonRed");
            var add = UIHelper.GetRefComponent<LongPressButton>(go, "ButtonAdd");
            red.onClick.RemoveAll();
            red.onLongPress.RemoveAll();
            red.onClick.Add(() => HandleStatusButton(type, -1));
            red.onLongPress.Add(() => HandleStatusButton(type, -1));
            add.onClick.RemoveAll();
            add.onLongPress.RemoveAll();
            add.onClick.Add(() => HandleStatusButton(type, 1));
            add.onLongPress.Add(() => HandleStatusButton(type, 1));
        }
        /// <summary>
        /// Applies one draft step. A raise spends the cost of the current value, and a lower
        /// refunds the cost of the value it drops to, so a raise then a lower nets zero. For
        /// example, raising 10 to 11 spends GetStatusCost(10), and lowering back refunds the same
        /// amount. Every call re-checks the limits.
        /// </summary>
        private void HandleStatusButton(int type, int offset)
        {
            if (offset > 0)
            {
                if (!CanAddPoint(type, out int cost))
                {
                    return;
                }
                statusTemp[type-1] = statusTemp[type-1] + 1;
                statusPointTemp -= cost;
                UpdateStatusPoint(statusPointTemp);
                UpdateTempStatus(type);
            }
            else
            {
                if (!CanReducePoint(type, out int cost))
                {
                    return;
                }
                statusTemp[type - 1] = statusTemp[type - 1] - 1;
                statusPointTemp += cost;
                UpdateStatusPoint(statusPointTemp);
                UpdateTempStatus(type);
            }
        }
        /// <summary>
        /// Refreshes one row after a draft change: the offset over the saved value, the next
        /// raise's cost, the detail preview, and the save buttons. The buttons stay visible only
        /// while the remaining points differ from the saved points.
        /// </summary>
        private void UpdateTempStatus(int type)
        {
            var hero = Data.Hero;
            int offset=0;
            Text tex; Text reqTex;
            switch (type)
            {
                case 1:
                    offset = statusTemp[type - 1] - hero.Str;
                    tex = UIHelper.GetRefComponent<Text>(gStr, "TextAdded");
                    reqTex = UIHelper.GetRefComponent<Text>(gStr, "TextReq");
                    break;
                case 2:
                    offset = statusTemp[type - 1] - hero.Agi;
                    tex = UIHelper.GetRefComponent<Text>(gAgi, "TextAdded");
                    reqTex = UIHelper.GetRefComponent<Text>(gAgi, "TextReq");
                    break;
                case 3:
                    offset = statusTemp[type - 1] - hero.Vit;
                    tex = UIHelper.GetRefComponent<Text>(gVit, "TextAdded");
                    reqTex = UIHelper.GetRefComponent<Text>(gVit, "TextReq");
                    break;
                case 4:
                    offset = statusTemp[type - 1] - hero.Int;
                    tex = UIHelper.GetRefComponent<Text>(gInt, "TextAdded");
                    reqTex = UIHelper.GetRefComponent<Text>(gInt, "TextReq");
                    break;
                case 5:
                    offset = statusTemp[type - 1] - hero.Dex;
                    tex = UIHelper.GetRefComponent<Text>(gDex, "TextAdded");
                    reqTex = UIHelper.GetRefComponent<Text>(gDex, "TextReq");
                    break;
                default:
                    offset = statusTemp[type - 1] - hero.Luk;
                    tex = UIHelper.GetRefComponent<Text>(gLuk, "TextAdded");
                    reqTex = UIHelper.GetRefComponent<Text>(gLuk, "TextReq");
                    break;
            }

            tex.text = offset > 0 ? $"+{offset}" : string.Empty;
            reqTex.text = GetStatusCost(type, statusTemp[type - 1]).ToString();
            
            UpdateTempStatusAdded();

            SetSaveGroupActive(statusPointTemp != hero.Points);
        }
        private void UpdateTempStatusAdded()
        {
            GetParent<UIHeroStatus>().GetComponent<UIHeroStatusDetail>().UpdateTempStatusAdd(statusTemp);
        }
        private void SetSaveGroupActive(bool value)
        {
            btnCancel.gameObject.SetActive(value);
            btnOk.gameObject.SetActive(value);
        }
        /// <summary>
        /// -1 means show the saved point count instead.
        /// </summary>
        private void UpdateStatusPoint(int value=-1)
        {
            if (value == -1)
            {
                value = Data.Hero.Points;
            }

            textPoints.text = value.ToString();
        }
        /// <summary>
        /// Refuses at or above the cap and sets cost to 0. Otherwise the raise is allowed only if
        /// the cost at the current draft value fits in the remaining draft points.
        /// </summary>
        private bool CanAddPoint(int type, out int cost)
        {
            var value = statusTemp[type - 1];
            if (value >= GetStatuxMaxPoint())
            {
                cost = 0;
                return false;
            }

            cost = GetStatusCost(type, value);
            return cost <= statusPointTemp;
        }
        /// <summary>
        /// Lowering is allowed only while some draft points are spent and the lowered value stays
        /// at or above the saved one. For example, with saved 5 and draft 6, the stat can drop to 5
        /// but not to 4. An unknown type throws, and cost is -1 when refused.
        /// </summary>
        private bool CanReducePoint(int type, out int cost)
        {
            var hero = Data.Hero;
            var value = statusTemp[type - 1] - 1;

            int saveStatusValue;
            switch (type)
            {
                case 1:
                    saveStatusValue = hero.Str;
                    break;
                case 2:
                    saveStatusValue = hero.Agi;
                    break;
                case 3:
                    saveStatusValue = hero.Vit;
                    break;
                case 4:
                    saveStatusValue = hero.Int;
                    break;
                case 5:
                    saveStatusValue = hero.Dex;
                    break;
                case 6:
                    saveStatusValue = hero.Luk;
                    break;
                default:
                    throw new Exception("not type");
            }

            if (statusPointTemp < hero.Points && value >= saveStatusValue)
            {
                cost = GetStatusCost(type, value);
                return true;
            }

            cost = -1;
            return false;
        }
        

        /// <summary>
        /// A crtValue of 0 falls back to that stat's saved value; any other value is priced as
        /// given. Types outside 1..6 throw.
        /// </summary>
        private int GetStatusCost(int type, int crtValue = 0)
        {
            var hero = Data.Hero;
            switch (type)
            {
                case 1:
                    if (crtValue == 0)
                    {
                        crtValue = hero.Str;
                    }
                    return HeroStatusHelper.GetStatusCost(crtValue);
                case 2:
                    if (crtValue == 0)
                    {
                        crtValue = hero.Agi;
                    }
                    return HeroStatusHelper.GetStatusCost(crtValue);
                case 3:
                    if (crtValue == 0)
                    {
                        crtValue = hero.Vit;
                    }
                    return HeroStatusHelper.GetStatusCost(crtValue);
                case 4:
                    if (crtValue == 0)
                    {
                        crtValue = hero.Int;
                    }
                    return HeroStatusHelper.GetStatusCost(crtValue);
                case 5:
                    if (crtValue == 0)
                    {
                        crtValue = hero.Dex;
                    }
                    return HeroStatusHelper.GetStatusCost(crtValue);
                case 6:
                    if (crtValue == 0)
                    {
                        crtValue = hero.Luk;
                    }
                    return HeroStatusHelper.GetStatusCost(crtValue);
                default:
                    throw new Exception($"未知Type:{type}");
            }
        }

        /// <summary>
        /// The per-stat cap grows by 5 per step of ResetProgress, e.g. a progress of 2 raises the
        /// base cap by 10.
        /// </summary>
        private int GetStatuxMaxPoint()
        {
            int defaultMaxPoint = NumbericHelper.StatusPointMax;
            int resetProgress = Data.Hero.ResetProgress;
            return defaultMaxPoint + (resetProgress * 5);
        }
        #endregion
    }
}
