/*
 * Equipment screen with two tabs: a package view and a storage view, each prebuilding a fixed set
 * of UIItemSlot objects from a template. Each view fills its slots by index from the shared cached
 * Data.Package or Data.Storage lists and fetches those lists from ApiItem only while they are
 * null. A slot click closes open EquipWindow popups, clears the old highlight, then selects the
 * slot and shows its contents. Events dispatched elsewhere trigger the redraws.
 * WindowEquipGenBonus rerolls an equipment's bonus values, paid either in coin or by using up one
 * matching package equipment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using Hotfix.AppEvent.Main;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class UIEquip :UIMainNavEntiry
	{
		public void Awake()
		{
			LoadRes("UI/Main/Equip/UIEquip.prefab");
			var toggle1 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle1");
			var toggle2 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle2");
			SetToggles(new []{toggle1,toggle2});
			
			var equip = this.gameObject.Get<GameObject>("GroupEquip");
			// The GameObject argument reaches UIEquipPkg.Awake through UIEquipPkgAwakeSystem;
			// UIEquipStore gets its root the same way below.
			this.AddComponent<UIEquipPkg,GameObject>(equip);
			
			var store = this.gameObject.Get<GameObject>("GroupStore");
			this.AddComponent<UIEquipStore,GameObject>(store);
		}
		
		/// <summary>
		/// Showing the screen reapplies the current tab through tgIndex. Hiding it closes equipment
		/// popups and drops the package highlight.
		/// </summary>
		public override void SetActive(bool value)
		{
			base.SetActive(value);
			if (value)
			{
				ToggleChanged(tgIndex);
			}
			else
			{
				EquipWindow.RemoveActiveWindows();
				GetComponent<UIEquipPkg>().ClearSelected();
			}
		}

		protected override void ToggleChanged(int index)
		{
			// Index 0 shows the package view and index 1 the storage view; any other index changes
			// nothing.
			switch (index)
			{
				case 0:
					GetComponent<UIEquipPkg>().SetActive(true);
					GetComponent<UIEquipStore>().SetActive(false);
					break;
				case 1:
					GetComponent<UIEquipPkg>().SetActive(false);
					GetComponent<UIEquipStore>().SetActive(true);
					break;
			}
		}
	}


	public class UIEquipPkgAwakeSystem:AwakeSystem<UIEquipPkg, GameObject>
	{
		public override void Awake(UIEquipPkg self, GameObject go)
		{
			self.Awake(go);
		}
	}

	public class UIEquipPkg : UIEntity
	{
		/// <summary>
		/// One hero slot per EquipmentType. HandleHeroItems looks slots up by config Type, and the
		/// indexer throws KeyNotFoundException for a type with no entry.
		/// </summary>
		private Dictionary<EquipmentType, UIEquipPkgHeroItem> heroItems;
		private List<UIItemSlot> slots;
		private GameObject itemPrefab;
		private Text textCount;
		private Button btnRefresh;
		private Button btnSell;
		private RectTransform itemContainer;
		/// <summary>
		/// 0 is the equipment group and 1 the item group. RefreshPackages and RefreshItems each
		/// return early unless their group is current.
		/// </summary>
		private int crtGroupIndex;

		/// <summary>
		/// Every click handler calls ClearSelected before it assigns, so at most one of these two
		/// selections is set at a time.
		/// </summary>
		private UIItemSlot selectedSlot;
		private UIEquipPkgHeroItem selctedHeroSlot;
		public void Awake(GameObject go)
		{
			gameObject = go;

			heroItems = new Dictionary<EquipmentType, UIEquipPkgHeroItem>();
			heroItems.Add(EquipmentType.Weapon,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E1")));
			heroItems.Add(EquipmentType.BodyTop,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E2")));
			heroItems.Add(EquipmentType.BodyBottom,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E3")));
			heroItems.Add(EquipmentType.Wrap,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E4")));
			heroItems.Add(EquipmentType.Head,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E5")));
			heroItems.Add(EquipmentType.Shoes,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E6")));
			heroItems.Add(EquipmentType.Ring1,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E7")));
			heroItems.Add(EquipmentType.Ring2,new UIEquipPkgHeroItem(gameObject.Get<GameObject>("E8")));
			
			itemPrefab = gameObject.Get<GameObject>("Item");
			itemContainer = UIHelper.GetRefComponent<RectTransform>(gameObject, "Content");
			
			textCount = UIHelper.GetRefComponent<Text>(gameObject, "TextCnt");

			var tgs = new Toggle[]
			{
				UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleEquip"),
				UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleItem")
			};
			UIHelper.AddMultiToggles(tgs,OnGroupChanged);

			// Click handlers are attached once here. Later HandleHeroItems calls only swap the
			// equipment shown.
			foreach (var item in heroItems.Values)
			{
				HandleHeroItem(item);
			}
			HandleHeroItems();
			
			slots = new List<UIItemSlot>();
			// PackageMaxCount slots are created once and reused by both groups. Refreshes only
			// load or unload them.
			for (int i = 0; i < NumbericHelper.PackageMaxCount; i++)
			{
				var itemGo = UObjectHelper.InstantiateToGameObject(itemPrefab);
				itemGo.SetActive(true);
				// Passing false as worldPositionStays keeps the template's local layout under the
				// container.
				itemGo.transform.SetParent(itemContainer,false);
				var slot = new UIItemSlot(itemGo);
				slots.Add(slot);
				HandleSlot(slot);
			}
			btnRefresh = UIHelper.GetRefComponent<Button>(gameObject, "ButtonRefresh");
			btnSell = UIHelper.GetRefComponent<Button>(gameObject, "ButtonSell");
			
			

			// This starts a fetch only if Data.Package is still null.
			UpdateAll();
		}

		/// <summary>
		/// Calling this with nothing selected does nothing.
		/// </summary>
		public void ClearSelected()
		{
			if (selectedSlot != null)
			{
				selectedSlot.Selected.SetActive(false);
				selectedSlot = null;	
			}

			if (selctedHeroSlot != null)
			{
				selctedHeroSlot.Selected.SetActive(false);
				selctedHeroSlot = null;
			}
		}
		/// <summary>
		/// All eight hero slots are unloaded first, so types the player no longer wears show as
		/// empty. Each worn piece then loads into the slot for its config Type. If two worn pieces
		/// shared a Type, only the later one would show.
		/// </summary>
		public void HandleHeroItems()
		{
			foreach (var item in heroItems.Values)
			{
				item.Unload();
			}

			var heroEqs = Data.Player.Equipments;
			foreach (var equipment in heroEqs)
			{
				var cfg = equipment.GetConfig();
				var uiItem = heroItems[cfg.Type];
				uiItem.Load(equipment);
			}
		}
		
		/// <summary>
		/// Clicks on an empty hero slot are ignored. Otherwise selection moves here and EquipWindow
		/// opens with all three flags false.
		/// </summary>
		private void HandleHeroItem(UIEquipPkgHeroItem item)
		{
			UIActionHelper.Add(item.Button.onClick, () =>
			{
				if (item.Item == null)
				{
					return;
				}
				ClearSelected();
				selctedHeroSlot = item;
				selctedHeroSlot.Selected.SetActive(true);
				EquipWindow.Show(item.Item, false, false, false);
			});
		}
		
		/// <summary>
		/// Every click closes popups and clears selection, even on an empty slot, which then just
		/// returns. An equipment slot gets a highlight and EquipWindow. An item slot opens ItemInfo
		/// with no highlight, though selectedSlot still refers to it.
		/// </summary>
		private void HandleSlot(UIItemSlot slot)
		{
			UIActionHelper.Add(slot.Button.onClick, () =>
			{
				EquipWindow.RemoveActiveWindows();
				ClearSelected();
				if (slot.Equipment == null && slot.Item == null)
				{
					return;
				}
				selectedSlot = slot;
				if (slot.Item == null)
				{
					selectedSlot.Selected.SetActive(true);
					EquipWindow.Show(slot.Equipment, true, false, false);
				}
				else
				{
					var cfg = slot.Item.GetConfig();
					ItemInfo.Show(new ItemInfo.ItemInfoSingle()
					{
						Title =  "<color=#ff1016>" + cfg.GetItemName()+"</color>",
						Content = cfg.Desc
					});
				}

			});
		}

		/// <summary>
		/// All earlier listeners are removed first, so switching groups again and again never
		/// stacks handlers on the two shared buttons. Any index other than 0 is handled as the item
		/// group.
		/// </summary>
		private void OnGroupChanged(int i)
		{
			UIActionHelper.RemoveAll(btnRefresh.onClick);
			UIActionHelper.RemoveAll(btnSell.onClick);
			
			// This must be set before the Refresh call below, because each Refresh returns early
			// unless crtGroupIndex matches its group.
			crtGroupIndex = i;
			if (crtGroupIndex == 0) //装备组
			{
				RefreshPackages();
				
				btnRefresh.gameObject.SetActive(true);
				btnSell.gameObject.SetActive(true);
				btnRefresh.GetComponentInChildren<Text>().text = "整理背包";
				UIActionHelper.Add(btnRefresh.onClick,() =>
				{
					// The list is sorted, then redrawn so slot order matches it. Selection and
					// popups are dropped because slot contents have moved.
					Data.Package.SortPackage();
					RefreshPackages();
					ClearSelected();
					EquipWindow.RemoveActiveWindows();
				});	
				UIActionHelper.Add(btnSell.onClick, () =>
				{
					ClearSelected();
					EquipWindow.RemoveActiveWindows();
					PopUpWindow.PopUp<WindowPkgAutoSale>();
				});
			}
			else
			{
				RefreshItems();
				
				btnRefresh.gameObject.SetActive(true);
				btnSell.gameObject.SetActive(false);
				btnRefresh.GetComponentInChildren<Text>().text = "整理道具";
				UIActionHelper.Add(btnRefresh.onClick,() =>
				{
					Data.Package.SortItems();
					RefreshItems();
					ClearSelected();
					EquipWindow.RemoveActiveWindows();
				});	
			}
			// These run for both groups, after the buttons are rebound.
			ClearSelected();
			EquipWindow.RemoveActiveWindows();
		}

		/// <summary>
		/// Slot i shows Data.Package.Equipments[i], and slots past the end of the list are
		/// unloaded. For example, 3 equipments across N slots load slots 0 to 2, empty the rest and
		/// label 3 of the maximum. Entries beyond the slot count get no slot but still count in the
		/// label.
		/// </summary>
		public void RefreshPackages()
		{
			if (crtGroupIndex != 0)
			{
				return;
			}
			var items = Data.Package.Equipments;
			for (int i = 0; i < slots.Count; i++)
			{
				var slot = slots[i];
				if (i < items.Count)
				{
					var item = items[i];
					slot.Load(item);
				}
				else
				{
					slot.Unload();
				}
			}
			textCount.text = $"背包 {items.Count}/{NumbericHelper.PackageMaxCount}";
		}

		/// <summary>
		/// Same index mapping as RefreshPackages, but over Data.Package.Items. Each slot loads
		/// through the ClientItem overload.
		/// </summary>
		public void RefreshItems()
		{
			if (crtGroupIndex != 1)
			{
				return;
			}
			var items = Data.Package.Items;
			for (int i = 0; i < slots.Count; i++)
			{
				var slot = slots[i];
				if (i < items.Count)
				{
					var item = items[i];
					slot.Load(item);
				}
				else
				{
					slot.Unload();
				}
			}
			textCount.text = $"道具 {items.Count}/{NumbericHelper.PackageMaxCount}";
		}

		/// <summary>
		/// Showing the view calls UpdateAll, which fetches only while Data.Package is null.
		/// </summary>
		public override void SetActive(bool value)
		{
			base.SetActive(value);
			if (value)
			{
				UpdateAll();
			}
		}

		public void UpdateAll()
		{
			if (Data.Package == null)
			{
				GetPackageInfoAsync().Coroutine();
			}
		}
		/// <summary>
		/// The API result is cached in the shared Data.Package, which every refresh in this view
		/// reads.
		/// </summary>
		private async XVoid GetPackageInfoAsync()
		{
			Data.Package = await ApiItem.GetPackageInfo();
		}
	}

	public class UIEquipPkgHeroItem
	{
		public Image Icon;
		public Image Border;
		public GameObject Selected;
		public GameObject Effect;
		public Button Button;

		public ClientEquipment Item;
		/// <summary>
		/// Button comes from the Border child, so the border image is the click target. Unload
		/// leaves the slot empty, with its icon hidden and Effect off.
		/// </summary>
		public UIEquipPkgHeroItem(GameObject go)
		{
			Icon = go.GetRefComponent<Image>("Icon");
			Border = go.GetRefComponent<Image>("Border");
			Selected = go.Get<GameObject>("Selected");
			Button = go.GetRefComponent<Button>("Border");
			Effect = go.Get<GameObject>("Effect");
			Unload();
		}

		/// <summary>
		/// L1 to L4 map to border sprites 1 to 4 and L10 maps to 5. Any other quality falls back to
		/// the L1 border.
		/// </summary>
		public static string ChangeQuality(EquipmentQuality quality)
		{
			string s;
			switch (quality)
			{
				case EquipmentQuality.L1:
					s = "card_border_small1";
					break;
				case EquipmentQuality.L2:
					s = "card_border_small2";
					break;
				case EquipmentQuality.L3:
					s = "card_border_small3";
					break;
				case EquipmentQuality.L4:
					s = "card_border_small4";
					break;
				case EquipmentQuality.L10:
					s = "card_border_small5";
					break;
				default:
					s = "card_border_small1";
					break;
			}
			return s;
		}

		/// <summary>
		/// Effect is left untouched here; only Unload or SetGroupped change it.
		/// </summary>
		public void Load(ClientEquipment item)
		{
			Item = item;
			var cfg = item.GetConfig();
			var sName = ChangeQuality(cfg.Quality);
			Border.sprite = IconsHelper.GetEquipIcon(sName);
			Icon.sprite = cfg.LoadEquipIcon();
			Icon.gameObject.SetActive(true);
		}

		public void Unload()
		{
			Item = null;
			Icon.sprite = null;
			var sName = ChangeQuality(EquipmentQuality.L1);
			Border.sprite = IconsHelper.GetEquipIcon(sName);
			Icon.gameObject.SetActive(false);
			SetGroupped(false);
		}

		public void SetGroupped(bool value)
		{
			Effect.SetActive(value);
		}
	}
	
	public class UIEquipStoreAwakeSsytem:AwakeSystem<UIEquipStore,GameObject>
	{
		public override void Awake(UIEquipStore self, GameObject go)
		{
			self.Awake(go);
		}
	}
	
	/// <summary>
	/// RefreshStorage has no null guard, so Data.Storage must already be set when UpdateStorage is
	/// dispatched.
	/// </summary>
	public class OnUpdateStorage : AEvent<UpdateStorage>
	{
		protected override void Run(UpdateStorage a)
		{
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipStore>().ClearSelected();	
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipStore>().RefreshStorage();
		}
	}

	public class UIEquipStore : UIEntity
	{
		private RectTransform itemContainer;
		private Text textCount;
		private List<UIItemSlot> slots;
		private GameObject itemPrefab;

		private UIItemSlot selected;

		public void Awake(GameObject go)
		{
			gameObject = go;
			itemPrefab = gameObject.Get<GameObject>("Item");
			itemContainer = gameObject.GetRefComponent<RectTransform>("Content");
			textCount = gameObject.GetRefComponent<Text>("TextCnt");
			// This button is bound once, unlike the package view, which rebinds its buttons each
			// time the group changes.
			var btnRefresh = UIHelper.GetRefComponent<Button>(gameObject, "ButtonRefresh");

			UIActionHelper.Add(btnRefresh.onClick, () =>
			{
				Data.Storage.SortStorage();
				RefreshStorage();
				ClearSelected();
				EquipWindow.RemoveActiveWindows();
			});
			
			slots = new List<UIItemSlot>();
			// StoreMaxCount slots are built once and reused on every RefreshStorage.
			for (int i = 0; i < NumbericHelper.StoreMaxCount; i++)
			{
				var itemGo = UObjectHelper.InstantiateToGameObject(itemPrefab);
				itemGo.SetActive(true);
				itemGo.transform.SetParent(itemContainer,false);
				var slot = new UIItemSlot(itemGo);
				slots.Add(slot);
				HandleSlot(slot);
			}
			
			UpdateAll();
		}

		public void UpdateAll()
		{
			if (Data.Storage == null)
			{
				GetStorageInfoAsync().Coroutine();
			}
		}
		/// <summary>
		/// Redraws from the cached Data.Storage every time the tab opens, once the fetch started in
		/// Awake has brought it; that fetch redraws when it ends.
		/// </summary>
		public override void SetActive(bool value)
		{
			base.SetActive(value);
			if (value && Data.Storage != null)
			{
				RefreshStorage();
			}
		}
		/// <summary>
		/// A null result leaves Data.Storage null. The slots stay untouched, and SetActive keeps
		/// skipping redraws.
		/// </summary>
		private async XVoid GetStorageInfoAsync()
		{
			Data.Storage = await ApiItem.GetStorageInfo();
			if (Data.Storage != null)
			{
				RefreshStorage();
			}
		}
		/// <summary>
		/// Slot i shows Data.Storage.Equipments[i], and the rest are unloaded. For example, 5
		/// equipments load slots 0 to 4 and label 5 of StoreMaxCount. This throws
		/// NullReferenceException while Data.Storage is null.
		/// </summary>
		public void RefreshStorage()
		{
			var items = Data.Storage.Equipments;
			for (int i = 0; i < slots.Count; i++)
			{
				var slot = slots[i];
				if (i < items.Count)
				{
					var item = items[i];
					slot.Load(item);
				}
				else
				{
					slot.Unload();
				}
			}
			textCount.text = $"仓库 {items.Count}/{NumbericHelper.StoreMaxCount}";
		}

		public void ClearSelected()
		{
			if (selected!=null)
			{
				selected.Selected.SetActive(false);
				selected = null;	
			}
		}
		/// <summary>
		/// Empty slots only close popups and clear selection. Storage equipment opens EquipWindow
		/// with the second flag true, where package slots set the first.
		/// </summary>
		private void HandleSlot(UIItemSlot slot)
		{
			UIActionHelper.Add(slot.Button.onClick, () =>
			{
				EquipWindow.RemoveActiveWindows();
				ClearSelected();
				if (slot.Equipment == null)
				{
					return;
				}
				selected = slot;
				selected.Selected.SetActive(true);
				EquipWindow.Show(slot.Equipment, false, true, false);
			});
		}
	}
	
	/// <summary>
	/// Shared by the package and storage views. After any Load or Unload, at most one of Equipment
	/// and Item is non-null.
	/// </summary>
	public class UIItemSlot
	{
		public Image Icon;
		public Image Border;
		public GameObject Selected;
		public GameObject Loaded;

		public ClientEquipment Equipment;
		public ClientItem Item;

		public Button Button;

		public Text TextBetter;
		
		/// <summary>
		/// Selected and Loaded start hidden, and Unload sets the empty border and icon.
		/// </summary>
		public UIItemSlot(GameObject go)
		{
			Icon = go.GetRefComponent<Image>("Icon");
			Border = go.GetRefComponent<Image>("Border");
			Button = go.GetRefComponent<Button>("Border");
			Selected = go.Get<GameObject>("Selected");
			Selected.SetActive(false);
			Loaded = go.Get<GameObject>("Loaded");
			Loaded.SetActive(false);

			TextBetter = go.GetRefComponent<Text>("TextBetter");
			TextBetter.gameObject.SetActive(false);
			
			Unload();
		}

		/// <summary>
		/// Loaded marks equipment the hero is wearing. TextBetter shows when the hero has nothing
		/// of this Type, since better stays true, or when IsBetter ranks this piece above the worn
		/// one.
		/// </summary>
		public void Load(ClientEquipment eq)
		{
			Item = null;
			Equipment = eq;
			var cfg = eq.GetConfig();
			var sName = UIEquipPkgHeroItem.ChangeQuality(cfg.Quality);
			Border.sprite = IconsHelper.GetEquipIcon(sName);
			Icon.sprite = cfg.LoadEquipIcon();
			Icon.gameObject.SetActive(true);
			Loaded.SetActive(eq.IsOnHero());

			var eqCfg = eq.GetConfig();
			var better = true;
			if (Data.Player.HasEquipment(eqCfg.Type))
			{
				var oldItem = Data.Player.GetEquipment(eqCfg.Type);
				better = ClientPlayerPackageExtension.IsBetter(eq, oldItem);
			}
			TextBetter.text = "强";
			TextBetter.gameObject.SetActive(better);
		}

		/// <summary>
		/// TextBetter doubles as the count label, so a Count of 12 shows "12". Items always get the
		/// L1 border and never show Loaded.
		/// </summary>
		public void Load(ClientItem item)
		{
			Equipment = null;
			Item = item;
			var sName = UIEquipPkgHeroItem.ChangeQuality(EquipmentQuality.L1);
			Border.sprite = IconsHelper.GetEquipIcon(sName);
			Icon.sprite = Item.GetConfig().LoadItemIcon();
			Icon.gameObject.SetActive(true);
			Loaded.SetActive(false);

			TextBetter.text = item.Count.ToString();
			TextBetter.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// The Selected highlight is not reset here; each view turns it off in its ClearSelected.
		/// </summary>
		public void Unload()
		{
			Equipment = null;
			Icon.sprite = null;
			var sName = UIEquipPkgHeroItem.ChangeQuality(EquipmentQuality.L1);
			Border.sprite = IconsHelper.GetEquipIcon(sName);
			Icon.gameObject.SetActive(false);
			TextBetter.gameObject.SetActive(false);
			Loaded.SetActive(false);

			Item = null;
		}
	}
	
	
	/// <summary>
	/// Popup that rerolls the bonus values of one equipment, data. With Tg on, a reroll spends cost
	/// coins. With Tg off, it uses up freeItem, the material that UpdateEquip picks.
	/// </summary>
	public  class WindowEquipGenBonus : PopUpWindow<ClientEquipment>
	{
		private ClientEquipment data;

		public Toggle Tg;
		public Image BorderTarget;
		public Image BorderItem;
		public Image IconTarget;
		public Image IconItem;
		public Text TextStatus;
		public Text TextCost;
		public Text TextStatusNew;

		/// <summary>
		/// Comes from the config's GetGenPrice and is shown in TextCost.
		/// </summary>
		private int cost;
		/// <summary>
		/// True when data currently has exactly 4 bonus values, which makes a reroll ask for
		/// confirmation first.
		/// </summary>
		private bool bestFlag;
		
		private ClientEquipment freeItem;
		
		public override void Awake(ClientEquipment a)
		{
			LoadRes("UI/Main/Equip/UIPop_EquipComposite.prefab");

			data = a;
			Tg = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle");
			BorderTarget = UIHelper.GetRefComponent<Image>(gameObject, "BorderTarget");
			BorderItem = UIHelper.GetRefComponent<Image>(gameObject, "BorderItem");
			IconTarget = UIHelper.GetRefComponent<Image>(gameObject, "IconTarget");
			IconItem = UIHelper.GetRefComponent<Image>(gameObject, "IconItem");
			TextCost = UIHelper.GetRefComponent<Text>(gameObject, "TextReward");
			TextStatus = UIHelper.GetRefComponent<Text>(gameObject, "TextStatus");
			TextStatusNew = UIHelper.GetRefComponent<Text>(gameObject, "TextStatusNew");
			
			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonInfo").onClick, () =>
				{
					InfoWindow.Show("合成说明", "使用同品质的装备为材料，可以为指定装备进行合成。合成会随机生成新的合成属性，最少一条属性，最多四条。刷到自己满意的属性后，可以再进行洗炼功能进行属性增强。\r\n\r\n点击“合成”后，装备词条就会被覆盖更新。");
				});
			
			var cfg = data.GetConfig();
			IconTarget.sprite = cfg.LoadEquipIcon();
			IconTarget.gameObject.SetActive(true);
			// The material border uses the target's quality because UpdateEquip only accepts
			// material of the same quality.
			ChangeQuality(cfg.Quality, BorderTarget);
			ChangeQuality(cfg.Quality, BorderItem);

			cost = cfg.GetGenPrice();
			TextCost.text = cost.ToString();

			UIActionHelper.Add(Tg.onValueChanged, OnToggle);
			
			UpdateEquip();
			ListCrtStatus();

			// Locked equipment is refused first. ListCrtStatus runs again to recompute bestFlag
			// from the current values, so after a reroll that produced four values, the next click
			// asks for confirmation.
			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonGen").onClick, () =>
				{
					if (data.Locked)
					{
						Tip.Show("锁定的装备不能合成");
						return;
					}
					ListCrtStatus();
					TextStatusNew.text = string.Empty;
					
					if (bestFlag)
					{
						// Gen runs only from the dialog's second callback; the first callback does
						// nothing.
						Alert.Show("是否覆盖4词条属性?", () =>
						{
						}, Gen,"取消","覆盖");
					}
					else
					{
						Gen();
					}
				});
		}

		/// <summary>
		/// In coin mode, TryUseCoin gates the request and GenAsync sends useId 0. In material mode,
		/// freeItem.Id is sent; with no material, a tip is shown and nothing is requested.
		/// </summary>
		void Gen()
		{
			if (Tg.isOn)
			{
				if (CostHelper.TryUseCoin(cost))
				{
					GenAsync().Coroutine();
				}
			}
			else
			{
				if (freeItem==null)
				{
					Tip.Show("装备材料不足");
					return;
				}
				GenAsync(freeItem.Id).Coroutine();
			}
		}
		/// <summary>
		/// A null result changes nothing. Otherwise coin syncs, and CoinChanged fires only on a
		/// difference. Bonus values are replaced by the server's list. A nonzero RID removes that
		/// material from the package and dispatches UpdatePackage. Worn equipment is also pushed
		/// through ReplaceEquipment and PlayerEquipChanged.
		/// </summary>
		private async XVoid GenAsync(long useId = 0)
		{
			var result = await ApiItem.EquipGen(data.Id, useId);
			if (result!=null)
			{
				if (Data.Player.Coin != result.Coin)
				{
					Data.Player.Coin = result.Coin;
					App.EventSystem.Dispatch(default(CoinChanged));
				}
				// The existing list object is refilled, so any holder of data.BonusValues sees the
				// new values.
				data.BonusValues.Clear();
				foreach (var i in result.Equipment.BonusValues)
				{
					data.BonusValues.Add(i);
				}
				if (result.RID != 0)
				{
					var item = Data.Package.Equipments.Find(e => e.Id == result.RID);
					Data.Package.Equipments.Remove(item);
					App.EventSystem.Dispatch(default(UpdatePackage));
				}
				// Runs after the material is removed, so a used-up piece is not offered again.
				// ListGenStatus then shows the new values beside the old ones.
				UpdateEquip();
				ListGenStatus();

				if (data.IsOnHero())
				{
					Data.Package.ReplaceEquipment(data);
					App.EventSystem.Dispatch(default(PlayerEquipChanged));
				}	
			}
		}
		/// <summary>
		/// Each bonus becomes one line, its value formatted through the readable format string for
		/// its type.
		/// </summary>
		private void ListCrtStatus()
		{
			var sb = new StringBuilder();
			for (int i = 0; i < data.BonusValues.Count; i++)
			{
				var item = data.BonusValues[i];
				sb.AppendLine(string.Format(ClientPlayerPackageExtension.ToReadableString(item.ValueType), item.Value));
			}

			TextStatus.text = sb.ToString();
			bestFlag = data.BonusValues.Count == 4;
		}
		private void ListGenStatus()
		{
			var sb = new StringBuilder();
			for (int i = 0; i < data.BonusValues.Count; i++)
			{
				var item = data.BonusValues[i];
				sb.AppendLine(string.Format(ClientPlayerPackageExtension.ToReadableString(item.ValueType), item.Value));
			}

			TextStatusNew.text = sb.ToString();
		}
		/// <summary>
		/// The material icon shows only in material mode and only while freeItem exists.
		/// </summary>
		private void OnToggle(bool selected)
		{
			if (selected)
			{
				IconItem.gameObject.SetActive(false);
			}
			else
			{
				IconItem.gameObject.SetActive(freeItem!=null);
			}
		}
		/// <summary>
		/// Picks the first package equipment that is unlocked, matches data's quality, is not data
		/// itself, is not worn and has no inlaid cards. The order of Data.Package.Equipments
		/// decides which one qualifies.
		/// </summary>
		private void UpdateEquip()
		{
			freeItem = null;
			var eqs = Data.Package.Equipments;
			foreach (var e in eqs)
			{
				if (e.Locked)
				{
					continue;
				}
				if (e.GetConfig().Quality != data.GetConfig().Quality)
				{
					continue;
				}
				if (e.Id == data.Id)
				{
					continue;
				}
				if (e.IsOnHero())
				{
					continue;
				}
				if (e.InlayCards.Count > 0)
				{
					continue;
				}
				freeItem = e;
				break;
			}

			if (freeItem != null)
			{
				IconItem.sprite = freeItem.GetConfig().LoadEquipIcon();
				IconItem.gameObject.SetActive(true);
			}
			else
			{
				IconItem.sprite = null;
				IconItem.gameObject.SetActive(false);
			}
			// Visibility is reapplied because freeItem may have changed.
			OnToggle(Tg.isOn);
		}

		/// <summary>
		/// Same quality-to-sprite mapping as UIEquipPkgHeroItem.ChangeQuality, but the sprite is
		/// written straight onto target.
		/// </summary>
		public void ChangeQuality(EquipmentQuality quality,Image target)
		{
			string s;
			switch (quality)
			{
				case EquipmentQuality.L1:
					s = "card_border_small1";
					break;
				case EquipmentQuality.L2:
					s = "card_border_small2";
					break;
				case EquipmentQuality.L3:
					s = "card_border_small3";
					break;
				case EquipmentQuality.L4:
					s = "card_border_small4";
					break;
				case EquipmentQuality.L10:
					s = "card_border_small5";
					break;
				default:
					s = "card_border_small1";
					break;
			}
            target.sprite = IconsHelper.GetEquipIcon(s);
		}

	}
}
