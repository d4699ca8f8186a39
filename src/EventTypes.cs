// The event types dispatched through App.EventSystem. They are structs: Dispatch<T>() and Dispatch(default(T))
// hand the handlers a zero payload, and an Offset of zero means a plain refresh.
namespace Hotfix.AppEvent
{
    public struct GameStart
    {
    }
}

namespace Hotfix.AppEvent.Main
{
    /// <summary>
    /// Data.* has been filled from the player info: build the main screen.
    /// </summary>
    public struct Init
    {
    }

    public struct CoinChanged
    {
        public long Offset;
    }

    public struct DiamondChanged
    {
        public long Offset;
    }

    public struct GloryCoinChanged
    {
        public long Offset;
    }

    public struct FightPowerCoinChanged
    {
        public long Offset;
    }

    public struct FightPowerNeedUpdate
    {
    }

    public struct HeroLevelChanged
    {
    }

    public struct EquipmentChanged
    {
    }

    public struct PlayerEquipChanged
    {
    }

    public struct UpdatePackage
    {
    }

    public struct UpdateItems
    {
    }

    public struct UpdateStorage
    {
    }

    public struct ClearEquipmentSelected
    {
    }

    public struct WindowEquipInlayUpdate
    {
    }

    public struct ReceiveMail
    {
        public long MailId;
    }

    /// <summary>
    /// The count itself is in Data.UnreadMailCount.
    /// </summary>
    public struct MailCountChanged
    {
    }
}

namespace Hotfix.AppEvent.Login
{
    public struct GotoLogin
    {
    }

    public struct Logined
    {
    }
}

namespace Hotfix.AppEvent.Fight
{
    public struct CustomFight
    {
        public Hotfix.Dto.ClientRoundInfo RoundInfo;

        /// <summary>
        /// Passed on as Main.LoadFight's ignoreAnim.
        /// </summary>
        public bool Continued;
    }

    public struct DefaultFight
    {
    }
}

namespace Hotfix.AppEvent.Hero
{
    public struct HeroTypeChange
    {
        public Hotfix.Dto.ClientHeroTypeChange Data;
    }

    public struct HeroReset
    {
        public Hotfix.Dto.ClientResetHeroStatus Data;
    }
}

namespace Hotfix.AppEvent.Store
{
    /// <summary>
    /// The count itself is in Data.Daily.Ad.Count.
    /// </summary>
    public struct AdBonusCntChanged
    {
    }
}
