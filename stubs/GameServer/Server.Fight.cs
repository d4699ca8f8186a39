// Stand-in for the game server (not the real one): rounds (run through the project's FightProcessor), exp and
// equipment floors, offline rewards and boss fights.
using System;
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Time limits of the rounds this server hands out.
        /// </summary>
        public const int FloorRoundSeconds = 60;
        public const int BossRoundSeconds = 60;
        public const int ArenaRoundSeconds = 60;

        /// <summary>
        /// Equipment floors drop one piece per this many seconds.
        /// </summary>
        public const int EquipDropSeconds = 30;

        /// <summary>
        /// Equipment floor n drops pieces of the n-th quality.
        /// </summary>
        private static readonly EquipmentQuality[] FloorQualities =
        {
            EquipmentQuality.L1, EquipmentQuality.L2, EquipmentQuality.L3, EquipmentQuality.L4,
        };

        /// <summary>
        /// The hero of a player as a round unit (its skills, queue and worn pieces).
        /// </summary>
        public static ClientFightRoundHero HeroUnit(PlayerState p, int pos)
        {
            var h = p.Hero;
            return new ClientFightRoundHero
            {
                MonsterId = 0,
                Level = h.Level,
                Pos = pos,
                HeroType = h.HeroType,
                Str = h.Str,
                Agi = h.Agi,
                Vit = h.Vit,
                Int = h.Int,
                Dex = h.Dex,
                Luk = h.Luk,
                HpAdded = 0,
                SkillQueue = p.Skills.SkillQueue.Select(id => p.Skills.GetSkill(id) == null ? 0 : id).ToList(),
                OwnSkills = p.Skills.Skills.Select(s => new ClientFightRoundHeroSkill { Id = s.Id, Lv = s.Lv }).ToList(),
                Equipments = p.Player.Equipments.ToList(),
            };
        }

        /// <summary>
        /// A monster unit of a config round.
        /// </summary>
        public static ClientFightRoundHero MonsterUnit(ConfigFBExp.MonsterUnit unit)
        {
            var m = unit.Monster;
            return new ClientFightRoundHero
            {
                MonsterId = m.Id,
                Level = m.Level,
                Pos = unit.Pos,
                HeroType = m.HeroType,
                Str = m.Str,
                Agi = m.Agi,
                Vit = m.Vit,
                Int = m.Int,
                Dex = m.Dex,
                Luk = m.Luk,
                HpAdded = unit.HpAdded,
                SkillQueue = m.SkillQueue.ToList(),
                OwnSkills = m.OwnSkills.Select(s => new ClientFightRoundHeroSkill { Id = s.SkillId, Lv = s.SkillLevel }).ToList(),
                Equipments = null,
            };
        }

        /// <summary>
        /// A round of left against right with a new seed; Result comes from running it.
        /// </summary>
        public ClientFightRoundInfo CreateRound(List<ClientFightRoundHero> left, List<ClientFightRoundHero> right, int maxSeconds, RoundType roundType)
        {
            var info = new ClientFightRoundInfo
            {
                RoundId = State.NewId(),
                Seed = random.Next(),
                MaxSeconds = maxSeconds,
                Left = new ClientFightRoundSide { Heroes = left },
                Right = new ClientFightRoundSide { Heroes = right },
            };
            info.Result = RunRound(info, roundType);
            return info;
        }

        /// <summary>
        /// Runs the round the way the client replays it (FightManager.LoadFight, Fight.LoadFight, FightProcessComponent):
        /// the units of ClientFightRoundHeroEx.GetRoundUnit, the project's FightProcessor in steps of
        /// FightProcessComponent.intervalMs, stopping at the first death that ends the round (RoundStopped) or at
        /// MaxSeconds. WinSide is RoundStopped's side (1 = left wins, 2 = left all dead), 0 when time runs out.
        /// </summary>
        public static ClientFightRoundResult RunRound(ClientFightRoundInfo info, RoundType roundType)
        {
            var round = new ClientRoundInfo
            {
                RoundId = info.RoundId,
                MaxSeconds = info.MaxSeconds,
                Seed = info.Seed,
                RoundType = roundType,
                LeftUnits = info.Left.Heroes.Select(h => h.GetRoundUnit()).ToList(),
                RightUnits = info.Right.Heroes.Select(h => h.GetRoundUnit()).ToList(),
            };
            var unitId = 0;
            foreach (var unit in round.LeftUnits)
            {
                unit.UnitId = unitId++;
                unit.IsOnLeft = true;
            }
            foreach (var unit in round.RightUnits)
            {
                unit.UnitId = unitId++;
                unit.IsOnLeft = false;
            }

            var processor = new FightProcessor();
            processor.Load(round);
            var stopped = false;
            var winSide = 0;
            processor.E_UnitDead = dead =>
            {
                if (!stopped && round.RoundStopped(out var side))
                {
                    stopped = true;
                    winSide = side;
                }
            };
            var maxTurns = info.MaxSeconds * (1000 / FightProcessComponent.intervalMs);
            var turns = 0;
            while (!stopped && turns < maxTurns)
            {
                turns++;
                processor.Process(FightProcessComponent.intervalMs);
            }
            return new ClientFightRoundResult { WinSide = winSide, Turns = turns };
        }

        private object GetExpIndex(Call call)
        {
            return EnterFloor(call, RoundType.Exp, ConfigFBExp.Rounds);
        }

        private object GetEquipIndex(Call call)
        {
            return EnterFloor(call, RoundType.Equipment, ConfigFBEquip.Rounds);
        }

        /// <summary>
        /// A round of the hero against the floor's monsters; the time on the floor counts from now.
        /// </summary>
        private object EnterFloor(Call call, RoundType type, List<ConfigFBExp.Round> rounds)
        {
            var p = call.Player;
            var index = Math.Clamp(call.Int("Index"), 0, rounds.Count - 1);
            var now = DateTime.Now;
            if (p.Zone != null && p.Zone.Type == type)
            {
                CloseSpan(p.Zone, now);
            }
            else
            {
                p.Zone = new ZoneFight { Type = type };
            }
            p.Zone.Index = index;
            p.Zone.Since = now;
            if (type == RoundType.Exp)
            {
                p.FightData.ExpIndex = index;
            }
            else
            {
                p.FightData.EquipIndex = index;
            }

            var info = CreateRound(new List<ClientFightRoundHero> { HeroUnit(p, RoundUnitPos.Right) },
                rounds[index].Units.Select(MonsterUnit).ToList(), FloorRoundSeconds, type);
            return new ClientFightFBRoundInfo { Info = info, CrtIndex = index };
        }

        private static void CloseSpan(ZoneFight zone, DateTime now)
        {
            var seconds = (long)(now - zone.Since).TotalSeconds;
            zone.Spans.Add(new ZoneSpan { Index = zone.Index, Seconds = seconds });
            zone.Since = zone.Since.AddSeconds(seconds);
        }

        /// <summary>
        /// Exp floor n (0-based) gives ConfigFBExp.Rounds[n].Exp exp and as many coin per second on it; the new
        /// levels (NumbericHelper.GetLevel) bring their points (HeroStatusHelper.GetLevelUpStatusReward).
        /// </summary>
        private ClientRoundExpReward GrantExp(PlayerState p, ZoneFight zone)
        {
            CloseSpan(zone, DateTime.Now);
            long exp = 0;
            long coin = 0;
            foreach (var span in zone.Spans)
            {
                exp += ConfigFBExp.Rounds[span.Index].Exp * span.Seconds;
                coin += ConfigFBExp.Rounds[span.Index].Exp * span.Seconds;
            }
            var h = p.Hero;
            h.Exp += exp;
            var level = NumbericHelper.GetLevel(h.Exp, out _, out _);
            if (level > h.Level)
            {
                h.Points += HeroStatusHelper.GetLevelUpStatusReward(level, h.Level);
                h.Level = level;
            }
            p.Player.Coin += coin;
            return new ClientRoundExpReward
            {
                ExpReward = exp,
                Exp = h.Exp,
                Level = h.Level,
                StatusPoints = h.Points,
                CoinReward = coin,
                Coin = p.Player.Coin,
            };
        }

        /// <summary>
        /// Equipment floor n (0-based) gives 2 * (n + 1) coin per second and a piece of the n-th quality every
        /// EquipDropSeconds; pieces of auto-sold qualities and pieces beyond a full backpack are sold.
        /// </summary>
        private ClientRoundEquipReward GrantEquip(PlayerState p, ZoneFight zone)
        {
            CloseSpan(zone, DateTime.Now);
            long coin = 0;
            var drops = new List<ClientEquipment>();
            foreach (var span in zone.Spans)
            {
                coin += 2 * (span.Index + 1) * span.Seconds;
                var ids = ConfigEquipment.Equipments.Values.Where(e => e.Quality == FloorQualities[span.Index]).Select(e => e.Id).ToList();
                for (var i = 0; i < span.Seconds / EquipDropSeconds; i++)
                {
                    drops.Add(CreateEquipment(ids[random.Next(ids.Count)]));
                }
            }
            p.Player.Coin += coin;
            var kept = TakeDrops(p, drops, out var saleCoin);
            return new ClientRoundEquipReward
            {
                CoinReward = coin + saleCoin,
                Coin = p.Player.Coin,
                Equipments = kept,
            };
        }

        private object EndExp(Call call)
        {
            var p = call.Player;
            if (p.Zone == null || p.Zone.Type != RoundType.Exp)
            {
                throw new ApiException("不在升级区");
            }
            var reward = GrantExp(p, p.Zone);
            p.Zone = null;
            return reward;
        }

        private object EndEquip(Call call)
        {
            var p = call.Player;
            if (p.Zone == null || p.Zone.Type != RoundType.Equipment)
            {
                throw new ApiException("不在装备区");
            }
            var reward = GrantEquip(p, p.Zone);
            p.Zone = null;
            return reward;
        }

        /// <summary>
        /// A floor stay left open when the player comes back (getPlayerInfo) is rewarded as an offline reward;
        /// null when there is none or it is empty.
        /// </summary>
        private ClientOfflineReward SettleOffline(PlayerState p)
        {
            var zone = p.Zone;
            if (zone == null)
            {
                return null;
            }
            p.Zone = null;
            if (zone.Type == RoundType.Exp)
            {
                var exp = GrantExp(p, zone);
                if (exp.ExpReward == 0 && exp.CoinReward == 0)
                {
                    return null;
                }
                return new ClientOfflineReward { Type = 1, RewardExp = exp.ExpReward, RewardCoin = exp.CoinReward };
            }
            var equip = GrantEquip(p, zone);
            if (equip.CoinReward == 0 && equip.Equipments.Count == 0)
            {
                return null;
            }
            return new ClientOfflineReward { Type = 2, RewardCoin = equip.CoinReward, RewardEquipments = equip.Equipments.Count };
        }

        /// <summary>
        /// The ConfigBoss round; needs a BOSS ticket. A win spends one ticket and drops a piece of the round's DropItems
        /// and each of its DropCards with the card's Rate (the boss rules the client shows: a lost fight keeps the ticket).
        /// </summary>
        private object BossFight(Call call)
        {
            var p = call.Player;
            var index = call.Int("Index");
            if (index < 0 || index >= ConfigBoss.Rounds.Count)
            {
                throw new ApiException("BOSS不存在");
            }
            var ticket = (int)ItemBaseId.BossEntryCard;
            if (p.ItemCount(ticket) <= 0)
            {
                throw new ApiException("BOSS入场券不足");
            }
            var boss = ConfigBoss.Rounds[index];
            var info = CreateRound(new List<ClientFightRoundHero> { HeroUnit(p, RoundUnitPos.Right) },
                boss.Units.Select(MonsterUnit).ToList(), BossRoundSeconds, RoundType.Boss);

            var equipments = new List<ClientEquipment>();
            var items = new List<ClientItem>();
            if (info.Result.WinSide == 1)
            {
                AddItem(p, ticket, -1);
                var drops = new List<ClientEquipment>();
                if (boss.DropItems != null && boss.DropItems.Count > 0)
                {
                    drops.Add(CreateEquipment(boss.DropItems[random.Next(boss.DropItems.Count)]));
                }
                equipments = TakeDrops(p, drops, out _);
                if (boss.DropCards != null)
                {
                    foreach (var cardId in boss.DropCards)
                    {
                        if (random.NextDouble() < ConfigCards.Cards[cardId].Rate)
                        {
                            AddItem(p, cardId, 1);
                            var card = p.GetItem(cardId);
                            items.Add(new ClientItem { Id = card.Id, ItemId = card.ItemId, Count = card.Count });
                        }
                    }
                }
            }
            return new ClientFightBossRoundInfo
            {
                Info = info,
                Cnt = p.ItemCount(ticket),
                Coin = p.Player.Coin,
                Equipments = equipments,
                Items = items,
            };
        }
    }
}
