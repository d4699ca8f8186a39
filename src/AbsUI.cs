/*
 * Overlay UI entity that loads the fight-screen prefab, exposes itself through the static
 * Instance, and lets other code re-parent widgets onto it. Awake must run first, because every
 * other method uses the canvas, mask and anchor transforms it caches. The Mask button is a single
 * shared click catcher: ShowMask replaces its listener, so only the latest callback runs, and the
 * mask hides itself after that callback.
 */
using System;
using Hotfix.AppEvent.Main;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class AbsUI: UIEntity
	{
		//关掉Layout的子物体都没有InverseTransformPoint()这一步，只会显示在左上角
		//只开启Top的可以显示使用

		public static AbsUI Instance;

		public RectTransform Transform;

		private RectTransform fightAreaCenter;
		private RectTransform layoutArea;
		private Canvas canvas;
		private int canvasOrder;
		private Button btnMask;

		public void Awake()
		{
			Instance = this;
			LoadRes("UI/Main/UIFightAbs.prefab");
			Transform = UObjectHelper.RectTransform(gameObject);
			canvas = Transform.GetComponent<Canvas>();
			canvasOrder = canvas.sortingOrder;

			fightAreaCenter = UIHelper.GetRefComponent<RectTransform>(gameObject, "FightAreaCenter");
			layoutArea = UIHelper.GetRefComponent<RectTransform>(gameObject, "Layout");

			btnMask = UIHelper.GetRefComponent<Button>(gameObject, "Mask");
		}

		public void ShowMask(Action callback)
		{
			btnMask.gameObject.SetActive(true);
			UIActionHelper.RemoveAll(btnMask.onClick);
			UIActionHelper.Add(btnMask.onClick, () =>
			{
				callback();
				HideMask();
			});
		}

		public void HideMask()
		{
			btnMask.gameObject.SetActive(false);
		}

		public override void SetActive(bool value)
		{
			// Hiding drops the sorting order to -1 instead of deactivating the object; showing
			// restores the order read in Awake.
			canvas.sortingOrder = value ? canvasOrder : -1;
		}

		public void AddToLayout(RectTransform child)
		{
			Vector3 localScale = child.localScale;
			child.SetParent(layoutArea, false);
			child.localScale = localScale;
		}

		public void AddToFightAreaCenter(RectTransform child, bool toTop)
		{
			AddChild(child, fightAreaCenter, toTop);
		}

		public void AddChild(RectTransform child, bool toTop = false)
		{
			AddChild(child, Transform, toTop);
		}

		public void AddChild(RectTransform child, RectTransform parent, bool toTop = false)
		{
			// Children always end up under the root Transform, not under the given parent; the
			// parent's origin, converted into root-local space, becomes the child's
			// anchoredPosition.
			Vector3 npos = parent.TransformPoint(Vector3.zero);
			npos = Transform.InverseTransformPoint(npos);
			Vector3 localScale = child.localScale;
			child.SetParent(Transform);
			child.anchoredPosition = npos;
			// Scale is saved before reparenting and put back, so the child keeps its own local
			// scale.
			child.localScale = localScale;
			if (toTop)
			{
				child.SetSiblingIndex(Transform.childCount - 1);
			}
		}
	}
}
