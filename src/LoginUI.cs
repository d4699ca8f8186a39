/*
 * Login screen entity that restores a saved session or waits for the account popups, then shows
 * the latest zone and enters it. Two groups alternate: the login group while no session is active,
 * and the select group once a token login or account login succeeds. Entering a zone loads the
 * player into Data and dispatches the main Init event, or opens the creation popup when the
 * account has no player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Hotfix.AppEvent.Login;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
	public class LoginUI: UIEntity
	{
		private GameObject goLogin;
		private GameObject goSelect;
		private Text textZone;

		public void Awake()
		{
			LoadRes("UI/Login/UILogin.prefab");

			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonReg").onClick, OnReg);
			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonLogin").onClick, OnLogin);

			goLogin = GOHelper.Get<GameObject>(gameObject, "Group");
			goSelect = GOHelper.Get<GameObject>(gameObject, "GroupSelect");
			textZone = UIHelper.GetRefComponent<Text>(gameObject, "TextZone");
			textZone.text = string.Empty;

			CheckAutoLoginAsync().Coroutine();
		}

		private async XVoid CheckAutoLoginAsync()
		{
			goLogin.SetActive(true);
			goSelect.SetActive(false);

			// A stored token is set for API calls; if the token login fails, the login group
			// simply stays visible.
			if (LocalStorage.Has("Token", true))
			{
				string token = LocalStorage.Get<string>("Token", true);
				ServiceHelper.Token = token;

				bool res = await ApiAccount.TokenLogin();
				if (res)
				{
					goLogin.SetActive(false);
					goSelect.SetActive(true);
					GetZoneInfo().Coroutine();
				}
			}
		}

		/// <summary>
		/// Makes the same switch as a successful token login.
		/// </summary>
		public void Logined()
		{
			goLogin.SetActive(false);
			goSelect.SetActive(true);
			GetZoneInfo().Coroutine();
		}

		private async XVoid GetZoneInfo()
		{
			ClientLatestZone zone = await ApiAccount.GetLatestZone();
			if (zone != null)
			{
				textZone.text = $"[{zone.ZoneId}区] {zone.ZoneName}";
				HandleLoginZone(zone);
			}
			else
			{
				// A missing zone drops the saved token and persists the change, so the next check
				// finds no token to reuse.
				LocalStorage.Del("Token", true);
				LocalStorage.Save();
				goLogin.SetActive(true);
				goSelect.SetActive(false);
			}
		}

		private void HandleLoginZone(ClientLatestZone zone)
		{
			Button b = UIHelper.GetRefComponent<Button>(gameObject, "ButtonJoin");
			// Listeners are cleared first because every zone fetch binds the join button again.
			UIActionHelper.RemoveAll(b.onClick);
			UIActionHelper.Add(b.onClick, () => { LoginZoneAsync(zone).Coroutine(); });
		}

		private async XVoid LoginZoneAsync(ClientLatestZone zone)
		{
			bool isLogin = await ApiAccount.LoginZone(zone.ZoneId);
			if (isLogin)
			{
				// Status 1 loads the existing player and 0 opens the creation popup; any other
				// value leaves the screen unchanged.
				int status = await ApiPlayer.HasPlayer();
				if (status == 1)
				{
					ClientPlayerInfo info = await ApiPlayer.GetPlayerInfo();
					if (info != null)
					{
						Data.Player = info.Player;
						Data.Hero = info.Hero;
						Data.Skills = info.Skills;
						Data.Daily = info.Daily;
						Data.FightData = info.FightData;

						App.EventSystem.Dispatch(new Hotfix.AppEvent.Main.Init());
						CheckOffline(info);
					}
					else
					{
						//角色解析失败，退回到登录界面
						CheckAutoLoginAsync().Coroutine();
					}
				}
				else if (status == 0)
				{
					PopUpWindow.PopUp<WindowCreateNew>();
				}
			}
		}

		private void CheckOffline(ClientPlayerInfo info)
		{
			// Example: a type 1 reward with RewardExp 0 and RewardCoin 50 leaves the exp part
			// empty, so the message holds only the coin text; other types show nothing.
			if (info.Reward != null)
			{
				if (info.Reward.Type == 1)
				{
					string exp = info.Reward.RewardExp > 0 ? $"经验[{info.Reward.RewardExp}]" : "";
					string coin = info.Reward.RewardCoin > 0 ? $"金币[{info.Reward.RewardCoin}]" : "";
					Alert.Show($"在升级区获得{exp} {coin}", () => { });
				}
				else if (info.Reward.Type == 2)
				{
					string coin = info.Reward.RewardCoin > 0 ? $"金币[{info.Reward.RewardCoin}](背包满后自动出售)" : "";
					Alert.Show($"在装备区获得装备[{info.Reward.RewardEquipments}]件 {coin}", () => { });
				}
			}
		}

		private void OnLogin()
		{
			PopUpWindow.PopUp<WindowAccountLogin>();
		}

		private void OnReg()
		{
			PopUpWindow.PopUp<WindowAccountReg>();
		}
	}
}
