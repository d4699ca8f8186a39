// Stand-in for the game server (not the real one): arena endpoints over the players of this server.
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// How many players getAllList lists before the player's own row.
        /// </summary>
        public const int RankListSize = 100;

        /// <summary>
        /// How many top players refreshList shows above the challenge list.
        /// </summary>
        public const int ArenaTopSize = 3;

        /// <summary>
        /// How many opponents the challenge list offers.
        /// </summary>
        public const int ArenaChoiceSize = 5;

        private static ClientArenaHero ArenaHero(PlayerState p)
        {
            var h = p.Hero;
            return new ClientArenaHero
            {
                Level = h.Level,
                Pos = RoundUnitPos.Right,
                HeroType = h.HeroType,
                Str = h.Str,
                Agi = h.Agi,
                Vit = h.Vit,
                Int = h.Int,
                Dex = h.Dex,
                Luk = h.Luk,
            };
        }

        private static ClientArenaAvailablePlayer AvailablePlayer(PlayerState p)
        {
            UpdateFightPower(p);
            return new ClientArenaAvailablePlayer
            {
                PlayerId = p.Player.PlayerId,
                Rank = p.ArenaRank,
                Name = p.Player.Name,
                HeroType = p.Hero.HeroType,
                FightPower = p.Player.FightPower,
            };
        }

        private static ClientArenaPlayer ArenaPlayer(PlayerState p)
        {
            UpdateFightPower(p);
            return new ClientArenaPlayer
            {
                PlayerId = p.Player.PlayerId,
                Rank = p.ArenaRank,
                Name = p.Player.Name,
                HeroType = p.Hero.HeroType,
                FightPower = p.Player.FightPower,
                AvailabePlayers = new List<ClientArenaAvailablePlayer>(),
            };
        }

        private static ClientArenaRankListPlayer RankPlayer(PlayerState p)
        {
            UpdateFightPower(p);
            return new ClientArenaRankListPlayer
            {
                PlayerId = p.Player.PlayerId,
                Rank = p.ArenaRank,
                Name = p.Player.Name,
                Union = string.Empty,
                HeroType = p.Hero.HeroType,
                FightPower = p.Player.FightPower,
            };
        }

        /// <summary>
        /// The best ranks of the server, then the player last.
        /// </summary>
        private object GetAllList(Call call)
        {
            var p = call.Player;
            var players = State.ArenaOrder().Where(o => o != p).Take(RankListSize).Select(RankPlayer).ToList();
            players.Add(RankPlayer(p));
            return new ClientArenaRankList { Players = players };
        }

        /// <summary>
        /// The top players above the player, then the player last with its challenge list: the players ranked just above it (just below
        /// when there are not enough above) and itself, in rank order.
        /// </summary>
        private object RefreshList(Call call)
        {
            var p = call.Player;
            var order = State.ArenaOrder();
            var players = order.Where(o => o.ArenaRank < p.ArenaRank).Take(ArenaTopSize).Select(ArenaPlayer).ToList();

            var above = order.Where(o => o.ArenaRank < p.ArenaRank).Reverse().Take(ArenaChoiceSize).ToList();
            var below = order.Where(o => o.ArenaRank > p.ArenaRank).Take(ArenaChoiceSize - above.Count);
            var choices = above.Concat(below).Append(p).OrderBy(o => o.ArenaRank);

            var self = ArenaPlayer(p);
            self.AvailabePlayers = choices.Select(AvailablePlayer).ToList();
            players.Add(self);
            return new ClientArenaList { Players = players };
        }

        private object GetSet(Call call)
        {
            return call.Player.ArenaSet;
        }

        /// <summary>
        /// The lineup becomes the current hero.
        /// </summary>
        private object CrtHeroOn(Call call)
        {
            var p = call.Player;
            p.ArenaSet = new ClientArenaSet { PosHeros = new List<ClientArenaHero> { ArenaHero(p) } };
            return p.ArenaSet;
        }

        /// <summary>
        /// A round of the player's hero against the other player's hero (at its lineup position); one daily challenge
        /// spent; on a win against a better rank the ranks swap. Both players get a history entry.
        /// </summary>
        private object Challenge(Call call)
        {
            var p = call.Player;
            var enemy = State.FindPlayer(call.Long("PlayerId"));
            if (enemy == null || enemy == p)
            {
                throw new ApiException("对手不存在");
            }
            if (p.Daily.Arena.Count <= 0)
            {
                throw new ApiException("挑战次数不足");
            }
            var enemyPos = enemy.ArenaSet.PosHeros.Count > 0 ? enemy.ArenaSet.PosHeros[0].Pos : RoundUnitPos.Right;
            var info = CreateRound(new List<ClientFightRoundHero> { HeroUnit(p, RoundUnitPos.Right) },
                new List<ClientFightRoundHero> { HeroUnit(enemy, enemyPos) }, ArenaRoundSeconds, RoundType.Arena);
            p.Daily.Arena.Count -= 1;

            var win = info.Result.WinSide == 1;
            var offset = 0;
            if (win && enemy.ArenaRank < p.ArenaRank)
            {
                offset = p.ArenaRank - enemy.ArenaRank;
                var rank = p.ArenaRank;
                p.ArenaRank = enemy.ArenaRank;
                enemy.ArenaRank = rank;
            }
            UpdateFightPower(p);
            UpdateFightPower(enemy);
            AddHistory(p, enemy, win, offset, info);
            AddHistory(enemy, p, !win, -offset, info);
            return new ClientFightArenaRoundInfo { Info = info, DailyArena = p.Daily.Arena };
        }

        private void AddHistory(PlayerState owner, PlayerState enemy, bool win, int offset, ClientFightRoundInfo info)
        {
            owner.ArenaHistory.Insert(0, new ArenaRecord
            {
                EnemyHeroType = enemy.Hero.HeroType,
                Data = new ClientArenaHistoryData
                {
                    Id = State.NewId(),
                    Version = 1,
                    EnemyId = enemy.Player.PlayerId,
                    EnemyName = enemy.Player.Name,
                    EnemyFightPower = enemy.Player.FightPower,
                    Offset = offset,
                    Win = win,
                    RoundInfo = info,
                },
            });
        }

        /// <summary>
        /// One more challenge for diamonds (ConfigArena.GetBuyCountCost), at most ConfigArena.BuyMaxCount a day.
        /// </summary>
        private object BuyCount(Call call)
        {
            var p = call.Player;
            var arena = p.Daily.Arena;
            if (arena.BuyCount >= ConfigArena.BuyMaxCount)
            {
                throw new ApiException("今日购买次数已满");
            }
            var cost = ConfigArena.GetBuyCountCost(arena.BuyCount);
            if (p.Player.Diamond < cost)
            {
                throw new ApiException("钻石不足");
            }
            p.Player.Diamond -= cost;
            arena.BuyCount += 1;
            arena.Count += 1;
            return new ClientArenaBuy { Diamond = p.Player.Diamond, DailyArena = arena };
        }

        private object GetHistoryList(Call call)
        {
            return new ClientArenaHistoryList
            {
                Items = call.Player.ArenaHistory.Select(r => new ClientArenaHistoryListItem
                {
                    Id = r.Data.Id,
                    Version = r.Data.Version,
                    EnemyName = r.Data.EnemyName,
                    EnemyFightPower = r.Data.EnemyFightPower,
                    HeroType = r.EnemyHeroType,
                    Offset = r.Data.Offset,
                    Win = r.Data.Win,
                }).ToList(),
            };
        }

        private object WatchHistory(Call call)
        {
            var id = call.Long("HistoryId");
            var record = call.Player.ArenaHistory.Find(r => r.Data.Id == id);
            if (record == null)
            {
                throw new ApiException("记录不存在");
            }
            return record.Data;
        }
    }
}
