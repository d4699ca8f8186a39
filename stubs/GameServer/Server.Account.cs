// Stand-in for the game server (not the real one): account, zone, player and mail endpoints.
using System;
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;

namespace GameServer
{
    public partial class Server
    {
        public const int ZoneId = 1;
        public const string ZoneName = "本地服";

        /// <summary>
        /// Queue slots of a new hero.
        /// </summary>
        public const int SkillQueueLength = 6;

        /// <summary>
        /// The novice skills every Sword hero owns: ids below 100 (1-15).
        /// </summary>
        public static List<int> NoviceSkillIds()
        {
            return ConfigSkill.SkillIdMap.Keys.Where(id => id < 100).OrderBy(id => id).ToList();
        }

        private object RegUsername(Call call)
        {
            var userName = call.Text("UserName");
            var password = call.Text("Password");
            if (userName.Length < 6)
            {
                throw new ApiException("账号至少6位");
            }
            if (password.Length < 6)
            {
                throw new ApiException("密码至少6位");
            }
            if (State.Accounts.ContainsKey(userName))
            {
                throw new ApiException("账号已存在");
            }
            State.Accounts.Add(userName, new Account
            {
                AccountId = State.NewId(),
                UserName = userName,
                Password = password,
            });
            return null;
        }

        private object LoginUsername(Call call)
        {
            var userName = call.Text("UserName");
            var password = call.Text("Password");
            if (!State.Accounts.TryGetValue(userName, out var account) || account.Password != password)
            {
                throw new ApiException("账号或密码错误");
            }
            account.Token = Guid.NewGuid().ToString("N");
            account.LastLogin = DateTime.Now;
            call.Account = account;
            call.ResponseToken = account.Token;
            return null;
        }

        private object LoginToken(Call call)
        {
            call.Account.LastLogin = DateTime.Now;
            return null;
        }

        private object GetUserLatestZone(Call call)
        {
            return new ClientLatestZone
            {
                ZoneId = ZoneId,
                ZoneName = ZoneName,
                Time = call.Account.LastLogin,
            };
        }

        private object LoginZone(Call call)
        {
            if (call.Int("ZoneId") != ZoneId)
            {
                throw new ApiException("区服不存在");
            }
            return new Dictionary<string, string> { { "address", BaseAddress } };
        }

        private object HasPlayer(Call call)
        {
            return call.Player != null;
        }

        private object CreatePlayer(Call call)
        {
            var name = call.Text("Name");
            if (call.Player != null)
            {
                throw new ApiException("角色已存在");
            }
            if (name.Length < 2 || name.Length > 8)
            {
                throw new ApiException("昵称2-8位");
            }
            if (State.Players.Values.Any(p => p.Player.Name == name))
            {
                throw new ApiException("昵称已被使用");
            }

            var skills = new ClientHeroSkills
            {
                Skills = NoviceSkillIds().Select(id => new ClientHeroSkill { Id = id, Lv = 1 }).ToList(),
                SkillQueue = new List<int>(),
            };
            skills.SkillQueue.Add(skills.Skills[0].Id);
            while (skills.SkillQueue.Count < SkillQueueLength)
            {
                skills.SkillQueue.Add(0);
            }

            var p = new PlayerState
            {
                AccountId = call.Account.AccountId,
                Player = new ClientPlayer
                {
                    PlayerId = State.NewId(),
                    Name = name,
                    Equipments = new List<ClientEquipment>(),
                },
                Hero = new ClientHero
                {
                    HeroType = HeroType.Sword,
                    Str = 1,
                    Agi = 1,
                    Vit = 1,
                    Int = 1,
                    Dex = 1,
                    Luk = 1,
                    Level = 1,
                    Exp = 0,
                    ResetProgress = 0,
                    Points = HeroStatusHelper.GetRevertPoints(1, 0),
                },
                Skills = skills,
                Daily = new ClientDaily
                {
                    Arena = new ClientDailyArena(),
                    Ad = new ClientDailyAd(),
                },
                FightData = new ClientFightData(),
                Package = new ClientPlayerPackage
                {
                    Equipments = new List<ClientEquipment>(),
                    Items = new List<ClientItem>(),
                },
                Storage = new ClientPlayerStorage
                {
                    Equipments = new List<ClientEquipment>(),
                },
                ArenaRank = State.Players.Count + 1,
            };
            CheckDaily(p);
            p.ArenaSet = new ClientArenaSet { PosHeros = new List<ClientArenaHero> { ArenaHero(p) } };

            p.Mails.Add(new MailState
            {
                MailId = State.NewId(),
                IsSystem = true,
                Title = "欢迎",
                Content = "欢迎来到游戏，送上金币一份，请查收。",
                Rewards = new List<ClientMailReward>
                {
                    new ClientMailReward { Id = (int)ItemBaseId.Coin, Count = 10000 },
                },
            });
            p.Mails.Add(new MailState
            {
                MailId = State.NewId(),
                IsSystem = false,
                Title = "新手装备",
                Content = "送上一件新手装备，请在保存期限内领取。",
                Rewards = new List<ClientMailReward>
                {
                    new ClientMailReward { Id = 0, Count = 1, Equips = new List<ClientEquipment> { CreateEquipment(1) } },
                },
                ExpireTime = DateTime.Now.AddDays(7),
            });

            State.Players.Add(p.AccountId, p);
            call.Player = p;
            return null;
        }

        private object GetPlayerInfo(Call call)
        {
            var p = call.Player;
            var reward = SettleOffline(p);
            UpdateFightPower(p);
            return new ClientPlayerInfo
            {
                Player = p.Player,
                Hero = p.Hero,
                Skills = p.Skills,
                Daily = p.Daily,
                FightData = p.FightData,
                Reward = reward,
            };
        }

        private object GetMailDetails(Call call)
        {
            var now = DateTime.Now;
            var mails = new ClientMails
            {
                SysMails = new List<ClientSysMail>(),
                CommonMails = new List<ClientCommonMail>(),
            };
            foreach (var mail in call.Player.Mails.Where(m => m.IsUnread(now)))
            {
                if (mail.IsSystem)
                {
                    mails.SysMails.Add(new ClientSysMail
                    {
                        MailId = mail.MailId,
                        Title = mail.Title,
                        Content = mail.Content,
                        Rewards = mail.Rewards,
                    });
                }
                else
                {
                    mails.CommonMails.Add(new ClientCommonMail
                    {
                        MailId = mail.MailId,
                        Title = mail.Title,
                        Content = mail.Content,
                        Rewards = mail.Rewards,
                        ExpireTime = mail.ExpireTime,
                    });
                }
            }
            return mails;
        }

        /// <summary>
        /// Grants the attachments; each reward answers with Value = the new total of that currency or item.
        /// </summary>
        private object ReceiveMail(Call call)
        {
            var p = call.Player;
            var mailId = call.Long("MailId");
            var mail = p.Mails.Find(m => m.MailId == mailId);
            if (mail == null || !mail.IsUnread(DateTime.Now))
            {
                throw new ApiException("邮件不存在或已领取");
            }
            var equips = mail.Rewards.Where(r => r.Id <= 0 && r.Equips != null).SelectMany(r => r.Equips).ToList();
            if (p.Package.Equipments.Count + equips.Count > NumbericHelper.PackageMaxCount)
            {
                throw new ApiException("背包已满");
            }

            var rewards = new List<ClientMailReward>();
            foreach (var r in mail.Rewards)
            {
                var got = new ClientMailReward { Id = r.Id, Count = r.Count, Equips = r.Equips };
                if (r.Id > 0)
                {
                    got.Value = AddItem(p, r.Id, r.Count);
                }
                else if (r.Equips != null)
                {
                    p.Package.Equipments.AddRange(r.Equips);
                }
                rewards.Add(got);
            }
            mail.Received = true;
            return new ClientMailReceiveReward { MailId = mail.MailId, Rewards = rewards };
        }

        /// <summary>
        /// Adds (or, with a negative count, takes) a currency (1 coin, 2 diamond, 4 glory coin) or an item (BOSS ticket,
        /// card) and answers its new total; an item at 0 leaves the backpack.
        /// </summary>
        private long AddItem(PlayerState p, int itemId, int count)
        {
            switch ((ItemBaseId)itemId)
            {
                case ItemBaseId.Coin:
                    p.Player.Coin += count;
                    return p.Player.Coin;
                case ItemBaseId.Diamond:
                    p.Player.Diamond += count;
                    return p.Player.Diamond;
                case ItemBaseId.GloryCoin:
                    p.Player.GloryCoin += count;
                    return p.Player.GloryCoin;
            }
            var item = p.GetItem(itemId);
            if (item == null)
            {
                item = new ClientItem { Id = State.NewId(), ItemId = itemId, Count = 0 };
                p.Package.Items.Add(item);
            }
            item.Count += count;
            if (item.Count <= 0)
            {
                p.Package.Items.Remove(item);
            }
            return item.Count;
        }

        private static void UpdateFightPower(PlayerState p)
        {
            p.Player.FightPower = ClientFightPowerHelper.GetFightPower(p.Player, p.Hero, p.Skills);
        }
    }
}
