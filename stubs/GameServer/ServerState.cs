// Stand-in for the game server (not the real one): the in-memory state it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    /// <summary>
    /// Everything the stand-in server knows. Requests are handled one at a time while holding a lock on
    /// this object, so a caller that changes it from another thread locks it too.
    /// </summary>
    public class ServerState
    {
        /// <summary>
        /// Accounts by user name.
        /// </summary>
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();

        /// <summary>
        /// Players by account id (one player per account on this server's one zone).
        /// </summary>
        public Dictionary<long, PlayerState> Players = new Dictionary<long, PlayerState>();

        /// <summary>
        /// The next id handed out for accounts, players, equipment, items, mails, rounds and history entries.
        /// </summary>
        public long NextId = 1;

        public long NewId()
        {
            return NextId++;
        }

        public Account FindAccountByToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }
            return Accounts.Values.FirstOrDefault(a => a.Token == token);
        }

        public PlayerState FindPlayer(long playerId)
        {
            return Players.Values.FirstOrDefault(p => p.Player.PlayerId == playerId);
        }

        /// <summary>
        /// The players in arena order, rank 1 first.
        /// </summary>
        public List<PlayerState> ArenaOrder()
        {
            return Players.Values.OrderBy(p => p.ArenaRank).ToList();
        }
    }

    public class Account
    {
        public long AccountId;
        public string UserName;
        public string Password;
        /// <summary>
        /// The token of the last login (sent back in the x-token header); null before the first login.
        /// </summary>
        public string Token;
        public DateTime LastLogin;
    }

    /// <summary>
    /// One player. The Dto objects are the state itself and go out as they are.
    /// </summary>
    public class PlayerState
    {
        public long AccountId;

        /// <summary>
        /// Name, currencies, Vip and the worn pieces (Player.Equipments; the same objects are also in Package.Equipments).
        /// </summary>
        public ClientPlayer Player;
        public ClientHero Hero;
        public ClientHeroSkills Skills;
        public ClientDaily Daily;
        /// <summary>
        /// The day the Daily counters belong to; on another day they start over.
        /// </summary>
        public DateTime DailyDate;
        public ClientFightData FightData;
        /// <summary>
        /// Backpack: all pieces not in storage, worn ones included, and the items (BOSS tickets, cards).
        /// </summary>
        public ClientPlayerPackage Package;
        public ClientPlayerStorage Storage;
        public List<MailState> Mails = new List<MailState>();

        public int ArenaRank;
        public ClientArenaSet ArenaSet;
        /// <summary>
        /// Arena history, newest first.
        /// </summary>
        public List<ArenaRecord> ArenaHistory = new List<ArenaRecord>();

        /// <summary>
        /// The exp or equipment floor the hero is on (getExpIndex / getEquipIndex until endExp / endEquip); null when none.
        /// </summary>
        public ZoneFight Zone;

        /// <summary>
        /// Set by getAdBonusBegin, cleared by getAdBonusEnd.
        /// </summary>
        public bool AdPending;

        public int UnreadMailCount()
        {
            return Mails.Count(m => m.IsUnread(DateTime.Now));
        }

        public bool IsWorn(long equipId)
        {
            return Player.Equipments.Any(e => e.Id == equipId);
        }

        public ClientItem GetItem(int itemId)
        {
            return Package.Items.Find(i => i.ItemId == itemId);
        }

        public int ItemCount(int itemId)
        {
            var item = GetItem(itemId);
            return item == null ? 0 : item.Count;
        }
    }

    public class MailState
    {
        public long MailId;
        /// <summary>
        /// true: a system mail (ClientSysMail); false: a common mail (ClientCommonMail, with ExpireTime).
        /// </summary>
        public bool IsSystem;
        public string Title;
        public string Content;
        /// <summary>
        /// Id 1 coin, 2 diamond, 4 glory coin, other ids &gt; 0 items (Count of them); Id &lt;= 0 the pieces in Equips.
        /// </summary>
        public List<ClientMailReward> Rewards = new List<ClientMailReward>();
        public DateTime ExpireTime;
        public bool Received;

        public bool IsUnread(DateTime now)
        {
            return !Received && (IsSystem || ExpireTime > now);
        }
    }

    /// <summary>
    /// One arena fight as one of its two players saw it (Win and Offset from that player's side).
    /// </summary>
    public class ArenaRecord
    {
        public ClientArenaHistoryData Data;
        public HeroType EnemyHeroType;
    }

    /// <summary>
    /// Time spent on exp (RoundType.Exp) or equipment (RoundType.Equipment) floors since the last reward.
    /// </summary>
    public class ZoneFight
    {
        public RoundType Type;
        public int Index;
        public DateTime Since;
        /// <summary>
        /// Whole seconds already spent on earlier floors of this stay.
        /// </summary>
        public List<ZoneSpan> Spans = new List<ZoneSpan>();
    }

    public class ZoneSpan
    {
        public int Index;
        public long Seconds;
    }
}
