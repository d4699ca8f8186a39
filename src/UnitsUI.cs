/*
 * Battle board that lays out the fighter cards for a round. Awake caches six slots per side, hooks
 * the mask animator's finish event and attaches the detail panel. LoadRound either rebuilds the
 * cards at once or plays the mask. On the mask's first finish, the cards are rebuilt behind it and
 * the mask opens; on the second finish, the mask is hidden and the completion runs. Cards stay in
 * UnitCards, keyed by unit id, until the next rebuild or disposal.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class UnitsUIAwakeSystem : AwakeSystem<UnitsUI> 
	{
        public override void Awake(UnitsUI self)
            => self.Awake();
    }
    public class UnitsUI : UIEntity 
	{
        #region Actions
        
        #endregion

        #region Const Values
        #endregion

        #region Inner Data

        private Dto.ClientRoundInfo roundInfo;
        /// <summary>
        /// Cards by UnitId. Generate refills it, and RemovePrev disposes and clears it.
        /// </summary>
        public Dictionary<int,FightUnit> UnitCards=new Dictionary<int, FightUnit>();

        /// <summary>
        /// Slot order matches UnitPos: index 0 is SSlot00 through index 5, SSlot21. The ESlot list
        /// on the right follows the same order.
        /// </summary>
        private List<RectTransform> leftPos;
        private List<RectTransform> rightPos;

        private GameObject detail;

        private Animator animMask;
        private static readonly int open = Animator.StringToHash("Open");
           
        /// <summary>
        /// Counts mask finishes within one LoadRound: 0 until the closing clip ends, 1 once the
        /// open starts.
        /// </summary>
        private int animIndex;
        private Action onAnimFinished;

        #endregion

        public override void Dispose()
        {
            if (IsDisposed)
                return;

            // The callback is dropped first so no completion can fire after disposal.
            onAnimFinished = null;
            RemovePrev();
            base.Dispose();
        }

        public void Awake()
        {
            LoadRes("UI/Main/UIUnits.prefab");
            leftPos = new List<RectTransform>();
            leftPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "SSlot00"));
            leftPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "SSlot01"));
            leftPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "SSlot10"));
            leftPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "SSlot11"));
            leftPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "SSlot20"));
            leftPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "SSlot21"));

            rightPos = new List<RectTransform>();
            rightPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "ESlot00"));
            rightPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "ESlot01"));
            rightPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "ESlot10"));
            rightPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "ESlot11"));
            rightPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "ESlot20"));
            rightPos.Add(UIHelper.GetRefComponent<RectTransform>(gameObject, "ESlot21"));

            animMask= UIHelper.GetRefComponent<Animator>(gameObject, "Mask");
            // Every finish of a mask clip routes to OnMaskAnimFinish.
            animMask.GetComponent<Model.AnimationEvent>().onFinished.Add(OnMaskAnimFinish);

            detail = GOHelper.Get<GameObject>(gameObject, "Detail");
            AddComponent<UnitsUIDetail,GameObject>(detail);
        }

        public void Nav(Dto.RoundType type)
        {
            GetComponent<UnitsUIDetail>().Nav(type);
        }

        private void OnRefresh()
        {
            App.EventSystem.Dispatch(new AppEvent.Fight.DefaultFight());
        }

        private void RemovePrev()
        {
            foreach (var uCard in UnitCards.Values)
            {
                uCard.Dispose();
            }
            UnitCards.Clear();
        }

        public void LoadRound(Dto.ClientRoundInfo info, Action complete, bool ignoreAnim)
        {
            Nav(info.RoundType);
            roundInfo = info;
            // Turning the mask off and then on restarts its animation from the beginning.
            // animIndex is reset so the first finish counts as the close.
            if (!ignoreAnim)
            {
                onAnimFinished = complete;
                animMask.gameObject.SetActive(false);
                animIndex = 0;
                animMask.gameObject.SetActive(true);
            }
            else
            {
                // Without animation, the cards are rebuilt immediately and complete runs
                // synchronously; a null complete is skipped.
                Generate();
                animMask.gameObject.SetActive(false);

                complete?.Invoke();
            }
        }

        private void OnMaskAnimFinish()
        {
            // Rebuilding between the close and the open swaps the cards while they are covered.
            if (animIndex == 0)
            {
                animIndex++;
                Generate();
                animMask.SetTrigger(open);
            }
            else
            {
                animMask.gameObject.SetActive(false);
                onAnimFinished?.Invoke();
            }
        }

        private void Generate()
        {
            // Old cards are disposed before new ones are created, so each rebuild starts from an
            // empty board.
            RemovePrev();
            foreach (var unit in roundInfo.LeftUnits)
            {
                // UnitPos indexes the six slots, so a value outside 0 to 5 throws. A repeated
                // UnitId, even across the two sides, makes Dictionary.Add throw.
                var p = leftPos[unit.UnitPos];
                var u = EntityFactory.Create<FightUnit, Dto.RoundUnit,RectTransform>(unit, p);
                UnitCards.Add(unit.UnitId, u);
            }

            foreach (var unit in roundInfo.RightUnits)
            {
                var p = rightPos[unit.UnitPos];
                var u = EntityFactory.Create<FightUnit, Dto.RoundUnit,RectTransform>(unit, p);
                UnitCards.Add(unit.UnitId, u);
            }
        }
    }
}
