/*
 * Effect-layer UI entity with the same placement helpers as the fight overlay, but with its own
 * prefab and no mask. Awake sets the static Instance and caches the canvas order and anchor
 * transforms that the other methods rely on.
 */
using Hotfix.AppEvent.Main;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class EffectUI: UIEntity
	{
		//关掉Layout的子物体都没有InverseTransformPoint()这一步，只会显示在左上角
		//只开启Top的可以显示使用

		public static EffectUI Instance;

		public RectTransform Transform;

		private RectTransform fightAreaCenter;
		private RectTransform layoutArea;
		private Canvas canvas;
		private int canvasOrder;
		
		public void Awake()
		{
			Instance = this;
			LoadRes("UI/Main/UIEffect.prefab");
			Transform = UObjectHelper.RectTransform(gameObject);
			canvas = Transform.GetComponent<Canvas>();
			canvasOrder = canvas.sortingOrder;

			fightAreaCenter = UObjectHelper.RectTransform(GOHelper.Get<GameObject>(gameObject, "FightAreaCenter"));
			
			layoutArea = UIHelper.GetRefComponent<RectTransform>(gameObject, "Layout");
		}

		public override void SetActive(bool value)
		{	
			canvas.sortingOrder = value ? canvasOrder : -1;
		}

		public void AddToLayout(RectTransform child)
		{
			Vector3 localScale = child.localScale;
			// Passing true keeps the child's world position, which can change its local scale; the
			// saved scale is written back afterwards.
			child.SetParent(layoutArea, true);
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
			Vector3 npos = parent.TransformPoint(Vector3.zero);
			npos = Transform.InverseTransformPoint(npos);
			Vector3 localScale = child.localScale;
			child.SetParent(Transform);
			child.anchoredPosition = npos;
			child.localScale = localScale;
			if (toTop)
			{
				// Moving the child to the last sibling index makes it render above its siblings.
				child.SetSiblingIndex(Transform.childCount - 1);
			}
		}
	}
}
