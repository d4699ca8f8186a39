// Stand-in for the game server (not the real one): HTTP transport, envelope, token and the route table.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Hotfix;
using LitJson;

namespace GameServer
{
    /// <summary>
    /// A request that answers status false; Message goes out as msg.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// One request as the handlers see it.
    /// </summary>
    public class Call
    {
        public NameValueCollection Form;
        /// <summary>
        /// The account of the x-token header (null for regUsername and loginUsername).
        /// </summary>
        public Account Account;
        /// <summary>
        /// The account's player, or null when it has none yet.
        /// </summary>
        public PlayerState Player;
        /// <summary>
        /// When set, sent back in the x-token response header.
        /// </summary>
        public string ResponseToken;

        public string Text(string name)
        {
            var value = Form[name];
            if (value == null)
            {
                throw new ApiException($"缺少参数{name}");
            }
            return value;
        }

        public long Long(string name)
        {
            if (!long.TryParse(Text(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
            {
                throw new ApiException($"参数错误{name}");
            }
            return value;
        }

        public int Int(string name)
        {
            if (!int.TryParse(Text(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
            {
                throw new ApiException($"参数错误{name}");
            }
            return value;
        }
    }

    /// <summary>
    /// The plain stand-in of the game server: HttpListener, in-memory state, form-encoded POST bodies, the
    /// envelope {"status","data","mail","msg"} on every answer.
    /// </summary>
    public partial class Server
    {
        private enum Need
        {
            Nothing,
            Account,
            Player,
        }

        private class Route
        {
            public Need Need;
            public Func<Call, object> Handler;
        }

        private static readonly object configLock = new object();
        private static bool configsReady;

        private readonly string prefix;
        private readonly Dictionary<string, Route> routes = new Dictionary<string, Route>();
        private readonly Random random = new Random();
        private HttpListener listener;
        private Thread thread;

        public ServerState State { get; } = new ServerState();

        /// <summary>
        /// The base address the client appends the paths to, e.g. "http://127.0.0.1:8090" (loginZone's address).
        /// </summary>
        public string BaseAddress { get; }

        public Server(string prefix = "http://127.0.0.1:8090/")
        {
            this.prefix = prefix;
            BaseAddress = prefix.TrimEnd('/');
            InitConfigs();

            Add("/v1/account/regUsername", Need.Nothing, RegUsername);
            Add("/v1/account/loginUsername", Need.Nothing, LoginUsername);
            Add("/v1/account/loginToken", Need.Account, LoginToken);
            Add("/v1/zone/getUserLatestZone", Need.Account, GetUserLatestZone);
            Add("/v1/zone/loginZone", Need.Account, LoginZone);
            Add("/v1/player/hasPlayer", Need.Account, HasPlayer);
            Add("/v1/player/createPlayer", Need.Account, CreatePlayer);
            Add("/v1/player/getPlayerInfo", Need.Player, GetPlayerInfo);
            Add("/v1/player/getMailDetails", Need.Player, GetMailDetails);
            Add("/v1/player/receiveMail", Need.Player, ReceiveMail);

            Add("/v1/hero/revertPoints", Need.Player, RevertPoints);
            Add("/v1/hero/savePoints", Need.Player, SavePoints);
            Add("/v1/hero/skillLvUp", Need.Player, SkillLvUp);
            Add("/v1/hero/heroChange", Need.Player, HeroChange);
            Add("/v1/hero/heroVipChange", Need.Player, HeroVipChange);
            Add("/v1/hero/heroReset", Need.Player, HeroReset);
            Add("/v1/hero/saveSkillQueue", Need.Player, SaveSkillQueue);

            Add("/v1/item/getPackage", Need.Player, GetPackage);
            Add("/v1/item/lockEquip", Need.Player, LockEquip);
            Add("/v1/item/autoSellEquip", Need.Player, AutoSellEquip);
            Add("/v1/item/equipLoad", Need.Player, EquipLoad);
            Add("/v1/item/equipUnload", Need.Player, EquipUnload);
            Add("/v1/item/equipGenBns", Need.Player, EquipGenBns);
            Add("/v1/item/equipWash", Need.Player, EquipWash);
            Add("/v1/item/equipInlayCard", Need.Player, EquipInlayCard);
            Add("/v1/item/equipUnlayCard", Need.Player, EquipUnlayCard);
            Add("/v1/item/sellEquip", Need.Player, SellEquip);
            Add("/v1/item/equipToStore", Need.Player, EquipToStore);
            Add("/v1/item/equipFromStore", Need.Player, EquipFromStore);
            Add("/v1/item/getStorage", Need.Player, GetStorage);

            Add("/v1/fight/getExpIndex", Need.Player, GetExpIndex);
            Add("/v1/fight/endExp", Need.Player, EndExp);
            Add("/v1/fight/getEquipIndex", Need.Player, GetEquipIndex);
            Add("/v1/fight/endEquip", Need.Player, EndEquip);
            Add("/v1/boss/fight", Need.Player, BossFight);

            Add("/v1/arena/getAllList", Need.Player, GetAllList);
            Add("/v1/arena/refreshList", Need.Player, RefreshList);
            Add("/v1/arena/getSet", Need.Player, GetSet);
            Add("/v1/arena/crtHeroOn", Need.Player, CrtHeroOn);
            Add("/v1/arena/challenge", Need.Player, Challenge);
            Add("/v1/arena/buyCount", Need.Player, BuyCount);
            Add("/v1/arena/getHistoryList", Need.Player, GetHistoryList);
            Add("/v1/arena/watchHistory", Need.Player, WatchHistory);

            Add("/v1/store/getAdBonusBegin", Need.Player, GetAdBonusBegin);
            Add("/v1/store/getAdBonusEnd", Need.Player, GetAdBonusEnd);
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            thread.Start();
            Console.Error.WriteLine($"[GameServer] listening on {prefix}");
        }

        public void Stop()
        {
            if (listener == null)
            {
                return;
            }
            listener.Close();
            thread.Join();
            listener = null;
            thread = null;
        }

        private void Add(string path, Need need, Func<Call, object> handler)
        {
            routes.Add(path, new Route { Need = need, Handler = handler });
        }

        /// <summary>
        /// The configs and the skill registry of the Hotfix assembly, once per process.
        /// </summary>
        private static void InitConfigs()
        {
            lock (configLock)
            {
                if (configsReady)
                {
                    return;
                }
                ConfigSkill.Init();
                ConfigFBExp.Init();
                ConfigFBEquip.Init();
                ConfigEquipment.Init();
                ConfigCards.Init();
                ConfigBoss.Init();
                ConfigArena.Init();
                ConfigItems.Init();
                try
                {
                    SkillHelper.Init();
                }
                catch (ArgumentException)
                {
                    // Already registered by a client running in this process.
                }
                JsonMapper.RegisterExporter<DateTime>((d, w) => w.Write(d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                configsReady = true;
            }
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed by Stop.
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"[GameServer] {e}");
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var watch = Stopwatch.StartNew();
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var call = new Call
            {
                Form = HttpUtility.ParseQueryString(body),
            };
            bool status;
            object data = null;
            string msg = string.Empty;
            int mail;
            int httpStatus = 200;
            lock (State)
            {
                try
                {
                    if (!routes.TryGetValue(path, out var route))
                    {
                        httpStatus = 404;
                        throw new ApiException("接口不存在");
                    }
                    if (route.Need != Need.Nothing)
                    {
                        call.Account = State.FindAccountByToken(request.Headers["x-token"]);
                        if (call.Account == null)
                        {
                            throw new ApiException("登录状态失败，请重新登录");
                        }
                        State.Players.TryGetValue(call.Account.AccountId, out call.Player);
                        if (route.Need == Need.Player)
                        {
                            if (call.Player == null)
                            {
                                throw new ApiException("角色不存在");
                            }
                            CheckDaily(call.Player);
                        }
                    }
                    data = route.Handler(call);
                    status = true;
                }
                catch (ApiException e)
                {
                    status = false;
                    data = null;
                    msg = e.Message;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"[GameServer] {path}: {e}");
                    status = false;
                    data = null;
                    msg = "服务器错误";
                }
                if (call.Player == null && call.Account != null)
                {
                    State.Players.TryGetValue(call.Account.AccountId, out call.Player);
                }
                mail = call.Player == null ? 0 : call.Player.UnreadMailCount();
            }

            var writer = new JsonWriter();
            writer.WriteObjectStart();
            writer.WritePropertyName("status");
            writer.Write(status);
            writer.WritePropertyName("data");
            JsonMapper.ToJson(data, writer);
            writer.WritePropertyName("mail");
            writer.Write(mail);
            writer.WritePropertyName("msg");
            writer.Write(msg);
            writer.WriteObjectEnd();
            var bytes = Encoding.UTF8.GetBytes(writer.ToString());

            var response = context.Response;
            response.StatusCode = httpStatus;
            response.ContentType = "application/json; charset=utf-8";
            if (call.ResponseToken != null)
            {
                response.AddHeader("x-token", call.ResponseToken);
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();

            Console.Error.WriteLine($"[GameServer] {request.HttpMethod} {path} -> {(status ? "ok" : "false " + msg)} ({watch.ElapsedMilliseconds} ms)");
        }

        /// <summary>
        /// The daily counters start over on a new day.
        /// </summary>
        private static void CheckDaily(PlayerState p)
        {
            if (p.DailyDate == DateTime.Today)
            {
                return;
            }
            p.DailyDate = DateTime.Today;
            p.Daily.Arena.Count = ConfigArena.FightCount;
            p.Daily.Arena.BuyCount = 0;
            p.Daily.Ad.Count = 0;
            p.Daily.Ad.Max = NumbericHelper.ADMaxCount;
        }
    }
}
