/*
 * Equipment detail panels. Show opens one panel for a piece, and first a button-less panel for the
 * piece the hero wears in the same slot when the chosen piece comes from the package or storage
 * and has a different Id. All open panels sit in one static list, so any action closes every panel
 * together with the overlay mask. Init fills the prefab from the piece, and HandleButtons picks
 * the actions that apply. Each action awaits a server call, and on success it updates the client
 * Data lists and dispatches refresh events.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Model;
using Hotfix.Dto;
using Hotfix.AppEvent.Main;

namespace Hotfix
{
	public class EquipWindow
	{
		/// <summary>
		/// Shared by all panels; RemoveActiveWindows disposes every entry and empties it.
		/// </summary>
		private static List<EquipWindow> activeWindows = new List<EquipWindow>();

		public static void RemoveActiveWindows()
		{
			foreach (EquipWindow window in activeWindows)
			{
				window.Dispose();
			}

			activeWindows.Clear();
			AbsUI.Instance.HideMask();
		}

		public static void Show(ClientEquipment data, bool fromPkg, bool fromStorage, bool hideAll = false)
		{
			// Clearing first makes a new Show replace whatever was open. The recursive call for
			// the worn piece clears again on an already empty list and passes false flags, so it
			// never recurses further.
			RemoveActiveWindows();

			if (fromPkg || fromStorage)
			{
				ClientEquipment ce = Data.Player.GetEquipment(data.GetConfig().Type);
				if (ce != null)
				{
					if (data.Id != ce.Id)
					{
						// Example: a package piece whose type the hero already wears under another
						// Id first opens the worn piece's panel with hideAll set, then this
						// piece's panel.
						Show(ce, false, false, true);
					}
				}
			}

			EquipWindow w = new EquipWindow();
			activeWindows.Add(w);
			w.Init(data, fromPkg, fromStorage, hideAll);
			AbsUI.Instance.AddToLayout(UObjectHelper.RectTransform(w.gameObject));
		}

		private ClientEquipment data;

		private string assetPath;
		private GameObject gameObject;

		public void Dispose()
		{
			// Resources are released only once; a second Dispose finds gameObject null and only
			// clears data.
			if (gameObject)
			{
				UObjectHelper.Destroy(gameObject);
				gameObject = null;
				App.Res.UnloadRes(assetPath);
				assetPath = null;
			}

			data = null;
		}

		public void Init(ClientEquipment d, bool fromPkg, bool fromStorage, bool hideAll)
		{
			data = d;

			assetPath = "UI/Main/Equip/ItemPanel.prefab";
			gameObject = (GameObject) UnityEngine.Object.Instantiate(App.Res.LoadResAtPath(assetPath));

			//装备基本信息
			Equipment e = data.GetConfig();

			Text name = UIHelper.GetRefComponent<Text>(gameObject, "Name");
			name.text = e.Name.AddColorType(e.Quality);
			Text type = UIHelper.GetRefComponent<Text>(gameObject, "Type");
			type.text = e.GetTypeName();
			Toggle tgLock = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleLock");
			tgLock.isOn = data.Locked;
			UIActionHelper.Add(tgLock.onValueChanged, (bool b) => { LockAsync(fromPkg, b).Coroutine(); });

			Button close = UIHelper.GetRefComponent<Button>(gameObject, "Close");
			UIActionHelper.Add(close.onClick, CloseAll);

			// Each panel registers the mask again, and CloseAll closes every panel, so a click
			// outside closes all of them.
			AbsUI.Instance.ShowMask(CloseAll);
			//基础属性
			Text b1 = UIHelper.GetRefComponent<Text>(gameObject, "Base1");
			Text b2 = UIHelper.GetRefComponent<Text>(gameObject, "Base2");
			// At least two base values are expected, one for each Base text.
			b1.text = GetBaseValue(data.BaseValues[0]);
			b2.text = GetBaseValue(data.BaseValues[1]);

			//生成属性
			Text gen1 = UIHelper.GetRefComponent<Text>(gameObject, "Wash1");
			Text gen2 = UIHelper.GetRefComponent<Text>(gameObject, "Wash2");
			Text gen3 = UIHelper.GetRefComponent<Text>(gameObject, "Wash3");
			Text gen4 = UIHelper.GetRefComponent<Text>(gameObject, "Wash4");
			Text[] gens = {gen1, gen2, gen3, gen4};
			if (data.BonusValues.Count > 0)
			{
				// All bonus lines share one color chosen by the bonus count minus one; with three
				// bonuses every line uses GetRareColor(2). Each bonus's ValueType supplies a
				// format string that receives its Value.
				string color = ItemHelper.GetRareColor(data.BonusValues.Count - 1);
				for (int i = 0; i < data.BonusValues.Count; i++)
				{
					ClientEquipBase b = data.BonusValues[i];
					gens[i].text = $"<color=#{color}>{string.Format(b.ValueType.ToReadableString(), b.Value)}</color>";
				}
			}

			//镶嵌
			Text in1 = UIHelper.GetRefComponent<Text>(gameObject, "Inlay1");
			in1.text = "<无>";
			if (data.InlayCards.Count > 0)
			{
				// Only the first inlaid card is shown, and its id must be a key of
				// ConfigCards.Cards.
				int id = data.InlayCards.First();
				ConfigCards.Card c = ConfigCards.Cards[id];
				in1.text = c.Desc;
			}

			//插入
			Text align1 = UIHelper.GetRefComponent<Text>(gameObject, "Plus1");
			align1.text = "<无>";

			//插槽
			Text room1 = UIHelper.GetRefComponent<Text>(gameObject, "Room1");
			Text room2 = UIHelper.GetRefComponent<Text>(gameObject, "Room2");
			Text room3 = UIHelper.GetRefComponent<Text>(gameObject, "Room3");
			Text room4 = UIHelper.GetRefComponent<Text>(gameObject, "Room4");
			Text room5 = UIHelper.GetRefComponent<Text>(gameObject, "Room5");
			Text room6 = UIHelper.GetRefComponent<Text>(gameObject, "Room6");
			room1.text = "<无>";

			HandleButtons(GOHelper.Get<GameObject>(gameObject, "ButtonGroup"), fromPkg, fromStorage, hideAll);
		}

		private async XVoid LockAsync(bool fromPkg, bool v)
		{
			// The server receives the lock state as "1" or "0". The piece is kept here, since
			// closing the panel while the request is pending clears data.
			ClientEquipment piece = data;
			bool res = await ApiItem.LockEquip(piece.Id, v ? "1" : "0");
			if (res)
			{
				piece.Locked = v;
				if (fromPkg)
				{
					// When the panel was opened from the package, the entry with the same Id in
					// the hero's worn list is updated too; otherwise the package list is searched.
					ClientEquipment pe = Data.Player.Equipments.Find(e => e.Id == piece.Id);
					if (pe != null)
					{
						pe.Locked = v;
					}
				}
				else
				{
					ClientEquipment pkge = Data.Package.Equipments.Find(e => e.Id == piece.Id);
					if (pkge != null)
					{
						pkge.Locked = v;
					}
				}
			}
			else if (gameObject)
			{
				// If the server refuses, the toggle of a panel still open is set back to its previous
				// state without firing its listener, which would send the request again.
				Toggle tgLock = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleLock");
				tgLock.SetIsOnWithoutNotify(!v);
			}
		}

		private void HandleButtons(GameObject group, bool fromPackage, bool fromStore, bool hideAllButtons)
		{
			// The hidden group is used for the worn-piece comparison panel that Show opens.
			if (hideAllButtons)
			{
				group.SetActive(false);
				return;
			}

			Button btn1 = UIHelper.GetRefComponent<Button>(group, "ButtonComposite");
			Button btn2 = UIHelper.GetRefComponent<Button>(group, "ButtonWash");
			Button btn3 = UIHelper.GetRefComponent<Button>(group, "ButtonInlay");
			Button btn4 = UIHelper.GetRefComponent<Button>(group, "ButtonExchange");
			Button btn5 = UIHelper.GetRefComponent<Button>(group, "ButtonSell");
			Button btn6 = UIHelper.GetRefComponent<Button>(group, "ButtonLoad");
			Button btn7 = UIHelper.GetRefComponent<Button>(group, "ButtonUnload");
			Button btn8 = UIHelper.GetRefComponent<Button>(group, "ButtonToStore");
			Button btn9 = UIHelper.GetRefComponent<Button>(group, "ButtonFromStore");

			// This block sets the storage transfer buttons: worn pieces get neither; stored pieces
			// get only FromStore and also lose composite, wash, inlay and exchange; package pieces
			// get only ToStore.
			if (data.IsOnHero())
			{
				//英雄穿戴的装备
				btn9.gameObject.SetActive(false);
				btn8.gameObject.SetActive(false);
			}
			else
			{
				if (data.IsInStore())
				{
					//来自仓库的装备
					btn1.gameObject.SetActive(false);
					btn2.gameObject.SetActive(false);
					btn3.gameObject.SetActive(false);
					btn4.gameObject.SetActive(false);
					btn9.gameObject.SetActive(true);
					btn8.gameObject.SetActive(false);
					UIActionHelper.Add(btn9.onClick, () => { FromStorage().Coroutine(); });
				}
				else
				{
					//来自背包的装备
					btn9.gameObject.SetActive(false);
					btn8.gameObject.SetActive(true);
					UIActionHelper.Add(btn8.onClick, () => { ToStorage().Coroutine(); });
				}
			}

			//从storage打开，切仓库有层，只显示转移(fromStore == true)
			//从英雄装备打开，卸载(fromStore == false && fromBag == false)
			//从背包装备打开，以上都有(fromStore == false && fromBag == true)
			if (data.IsInStore())
			{
				btn6.gameObject.SetActive(false);
				btn7.gameObject.SetActive(false);
				btn5.gameObject.SetActive(false);
			}
			else if (fromPackage)
			{
				//从背包打开:装备or卸载
				if (data.IsOnHero())
				{
					btn6.gameObject.SetActive(false);
					btn7.gameObject.SetActive(true);
					btn5.gameObject.SetActive(false);
					UIActionHelper.Add(btn7.onClick, () => { Unload().Coroutine(); });
				}
				else
				{
					btn6.gameObject.SetActive(true);
					btn7.gameObject.SetActive(false);
					btn5.gameObject.SetActive(true);
					UIActionHelper.Add(btn6.onClick, () => { Load().Coroutine(); });
					UIActionHelper.Add(btn5.onClick, () =>
					{
						// Locked pieces and pieces with inlaid cards are refused before any
						// dialog; only a confirmed alert starts the sale.
						if (data.Locked)
						{
							Tip.Show("锁定的装备不能出售");
						}
						else if (data.InlayCards.Count > 0)
						{
							Tip.Show("已镶嵌卡片的装备不能出售");
						}
						else
						{
							Equipment e = data.GetConfig();
							Alert.Show("确定出售 [" + e.Name.AddColorType(e.Quality) + "]?", () => { SellAsync().Coroutine(); }, () => { });
						}
					});
				}
			}
			else
			{
				//从英雄装备打开：卸载
				btn6.gameObject.SetActive(false);
				btn7.gameObject.SetActive(true);
				btn5.gameObject.SetActive(false);
				UIActionHelper.Add(btn7.onClick, () => { Unload().Coroutine(); });
			}

			// These four listeners are added even when their buttons were hidden above. The first
			// three open a follow-up window with the current piece and then close all panels;
			// exchange only closes.
			UIActionHelper.Add(btn1.onClick, () =>
			{
				PopUpWindow.PopUp<WindowEquipGenBonus, ClientEquipment>(data);
				CloseAll();
			});

			//强化洗炼
			UIActionHelper.Add(btn2.onClick, () =>
			{
				PopUpWindow.PopUp<WindowEquipWash, ClientEquipment>(data);
				CloseAll();
			});

			//镶嵌卡片
			UIActionHelper.Add(btn3.onClick, () =>
			{
				PopUpWindow.PopUp<WindowEquipInlay, ClientEquipment>(data);
				CloseAll();
			});

			//选择替换
			UIActionHelper.Add(btn4.onClick, () => { CloseAll(); });
		}

		private async XVoid Load()
		{
			// A null result leaves the panels open; otherwise the server's list replaces the whole
			// worn-equipment list.
			ClientHeroEquipment es = await ApiItem.EquipLoad(data.Id);
			if (es != null)
			{
				Data.Player.Equipments = es.Equipments;
				App.EventSystem.Dispatch(new PlayerEquipChanged());
				App.EventSystem.Dispatch(new UpdatePackage());
				RemoveActiveWindows();
				CloseAll();
			}
		}

		private async XVoid Unload()
		{
			ClientHeroEquipment es = await ApiItem.EquipUnload(data.Id);
			if (es != null)
			{
				Data.Player.Equipments = es.Equipments;
				App.EventSystem.Dispatch(new PlayerEquipChanged());
				App.EventSystem.Dispatch(new UpdatePackage());
				RemoveActiveWindows();
				CloseAll();
			}
		}

		private async XVoid SellAsync()
		{
			ClientEquipSale sale = await ApiItem.SellEquip(data.Id);
			if (sale != null)
			{
				// The server's coin total replaces the local one, while the reward is sent as the
				// event offset, cast to int.
				Data.Player.Coin = sale.Coin;
				App.EventSystem.Dispatch(new CoinChanged() {Offset = (int) sale.CoinReward});
				Data.Package.Equipments.Remove(data);
				App.EventSystem.Dispatch(new UpdatePackage());
				RemoveActiveWindows();
				CloseAll();
			}
		}

		private async XVoid ToStorage()
		{
			// Capacity is checked on the client before any request; once storage holds
			// StoreMaxCount or more pieces, only a tip is shown.
			if (Data.Storage.Equipments.Count >= NumbericHelper.StoreMaxCount)
			{
				Tip.Show("仓库已满");
				return;
			}

			bool res = await ApiItem.EquipToStorage(data.Id);
			if (res)
			{
				// On success the same object moves from the package list to the storage list
				// without a refetch.
				Data.Package.Equipments.Remove(data);
				Data.Storage.Equipments.Add(data);
				App.EventSystem.Dispatch(new UpdateStorage());
				App.EventSystem.Dispatch(new UpdatePackage());
				RemoveActiveWindows();
				CloseAll();
			}
		}

		private async XVoid FromStorage()
		{
			// Same check against PackageMaxCount, this time for the package.
			if (Data.Package.Equipments.Count >= NumbericHelper.PackageMaxCount)
			{
				Tip.Show("背包已满");
				return;
			}

			bool res = await ApiItem.EquipFromStorage(data.Id);
			if (res)
			{
				Data.Storage.Equipments.Remove(data);
				Data.Package.Equipments.Add(data);

				App.EventSystem.Dispatch(new UpdateStorage());
				App.EventSystem.Dispatch(new UpdatePackage());
				RemoveActiveWindows();
				CloseAll();
			}
		}

		/// <summary>
		/// Closes every panel and the mask, then tells listeners to drop their equipment selection.
		/// </summary>
		private void CloseAll()
		{
			RemoveActiveWindows();
			App.EventSystem.Dispatch(new ClearEquipmentSelected());
		}

		private string GetBaseValue(ClientEquipBase baseValue)
		{
			// RareType picks the color, and ValueType's type name is the format string for Value.
			return "<color=#" + baseValue.RareType.GetRareColor() + ">" + string.Format(baseValue.ValueType.GetTypeName(), baseValue.Value) + "</color>";
		}
	}
}
