/*
 * Popup for choosing which equipment grades the package sells automatically. Awake presets the
 * seven toggles from the bits in Data.Package.AutoSaleFlag. Save rebuilds the flag set from the
 * toggles and asks for confirmation when any toggle is set. Sell sends the flags to the server,
 * stores them on success, credits coins and removes the sold equipment from the local package.
 */
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Toggle = UnityEngine.UI.Toggle;

namespace Hotfix
{
    public class WindowPkgAutoSale : PopUpWindow
    {
        private Toggle Tg1;
        private Toggle Tg2;
        private Toggle Tg3;
        private Toggle Tg4;

        private Toggle TgT1;
        private Toggle TgT2;
        private Toggle TgT3;

        public override void Awake()
        {
            LoadRes("UI/Main/Equip/UIPop_PkgAutoSale.prefab");
            Tg1 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle1");
            Tg2 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle2");
            Tg3 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle3");
            Tg4 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle4");

            TgT1 = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleT1");
            TgT2 = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleT2");
            TgT3 = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleT3");

            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "Button").onClick, Save);
            // The stored int is cast to the flag enum, and each toggle reads its own bit.
            var cfg = (PackageAutoSellFlag) Data.Package.AutoSaleFlag;

            Tg1.isOn = (cfg & PackageAutoSellFlag.L1) != 0;
            Tg2.isOn = (cfg & PackageAutoSellFlag.L2) != 0;
            Tg3.isOn = (cfg & PackageAutoSellFlag.L3) != 0;
            Tg4.isOn = (cfg & PackageAutoSellFlag.L4) != 0;

            TgT1.isOn = (cfg & PackageAutoSellFlag.T1) != 0;
            TgT2.isOn = (cfg & PackageAutoSellFlag.T2) != 0;
            TgT3.isOn = (cfg & PackageAutoSellFlag.T3) != 0;
        }

        private void Save()
        {
            // Starts empty, and each checked toggle ORs in its bit.
            PackageAutoSellFlag flags = 0;
            var needAlert = false;
            if (Tg1.isOn)
            {
                flags |= PackageAutoSellFlag.L1;
                needAlert = true;
            }

            if (Tg2.isOn)
            {
                flags |= PackageAutoSellFlag.L2;
                needAlert = true;
            }

            if (Tg3.isOn)
            {
                flags |= PackageAutoSellFlag.L3;
                needAlert = true;
            }

            if (Tg4.isOn)
            {
                flags |= PackageAutoSellFlag.L4;
                needAlert = true;
            }

            if (TgT1.isOn)
            {
                flags |= PackageAutoSellFlag.T1;
                needAlert = true;
            }

            if (TgT2.isOn)
            {
                flags |= PackageAutoSellFlag.T2;
                needAlert = true;
            }

            if (TgT3.isOn)
            {
                flags |= PackageAutoSellFlag.T3;
                needAlert = true;
            }

            if (needAlert)
            {
                // The sale runs only from the confirm callback, and the cancel callback does
                // nothing. The lambda captures flags, so the choice survives after the popup is
                // removed below.
                Alert.Show("确定出售选中品质的装备？", () => { Sell(flags).Coroutine(); }, () => { });
            }
            else
            {
                // With nothing checked, flags is 0, which is sent and stored without confirmation.
                Sell(flags).Coroutine();
            }

            // The popup closes right away, before the user answers the alert.
            Remove();
        }

        private async XVoid Sell(PackageAutoSellFlag flags)
        {
            int flagsInt = (int) flags;
            var pkg = await ApiItem.AutoSell(flagsInt);
            if (pkg != null)
            {
                // The flag is stored only after the server accepts it.
                Data.Package.AutoSaleFlag = flagsInt;
                var solds = pkg.Solds;
                if (solds.Count > 0)
                {
                    // Coins change only when the server total is higher. For example, 100 locally
                    // and 150 from the server gives an Offset of 50.
                    if (pkg.Coin > Data.Player.Coin)
                    {
                        var offset = pkg.Coin - Data.Player.Coin;
                        Data.Player.Coin = pkg.Coin;
                        App.EventSystem.Dispatch(new AppEvent.Main.CoinChanged() {Offset = offset});
                    }

                    // Iterating backwards lets RemoveAt drop items without shifting the indexes
                    // still to be visited.
                    for (int i = Data.Package.Equipments.Count - 1; i >= 0; i--)
                    {
                        var equipment = Data.Package.Equipments[i];
                        if (solds.Contains(equipment.Id))
                        {
                            Data.Package.Equipments.RemoveAt(i);
                        }
                    }

                    App.EventSystem.Dispatch<AppEvent.Main.EquipmentChanged>();
                }
            }
        }
    }
}
