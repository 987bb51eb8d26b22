// Stand-in for the game's web server: accounts, the player's saved progress (kept in the short-key form the
// game reads) and the settings the game fetches at start-up. It answers only the actions the game's code sends,
// in the shapes the game's code reads; what only an operator would enter comes from data.json. Written from the
// game's callers. Not the real server's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One account. A guest (from Quick_Login) has no Email; its Username is the device id.
    /// </summary>
    public class Account
    {
        public string Username;
        public string Email;
        public string Password;
        public string LoginTime = "";
        public bool Blocked;
        public string Code;
        public long CodeTime;
    }

    /// <summary>
    /// What the server keeps: the accounts by username and each player's data by username.
    /// </summary>
    public class State
    {
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Dictionary<string, JObject> Players = new Dictionary<string, JObject>();
        public HashSet<string> UsedCodes = new HashSet<string>();
        /// <summary>Competition times by competition id, then username: [time, motor, first place (1/0)].</summary>
        public Dictionary<string, Dictionary<string, JArray>> Results = new Dictionary<string, Dictionary<string, JArray>>();
        /// <summary>"competition id/username" of the rewards already claimed.</summary>
        public HashSet<string> Claimed = new HashSet<string>();
    }

    /// <summary>
    /// One request as the game's WebManager sends it.
    /// </summary>
    public class Request
    {
        public string M;
        public string A;
        public JArray P;
        public string Username;
        public string LoginTime;
    }

    public class Server
    {
        public const int Ok = 10000;
        public const int NotHandled = 10001;
        public const int NoNickname = 10002;
        public const int Exists = 10003;
        public const int NicknameTaken = 10005;
        public const int NoSuchEmail = 10010;
        public const int WrongPassword = 10011;
        public const int WrongCode = 10013;
        public const int ResetFailed = 10014;
        public const int BadEmail = 10015;
        public const int CodeInvalid = 10016;
        public const int NotRegistered = 10017;
        public const int UnknownCode = 10012;
        public const int CodeUsed = 10018;
        public const int AccountBlocked = 10019;
        public const int LoggedInElsewhere = 10020;

        /// <summary>Seconds a verification code stays valid (the game tells the player 60 seconds).</summary>
        public const int CodeLifetime = 60;

        /// <summary>
        /// The "L pattern" steps: each line sets a short-key path of the player's data, "=P2" to the request's
        /// P[2], otherwise to the JSON value written. "{n}" in a path is the id sent in P[n].
        /// </summary>
        private static readonly Dictionary<string, string[]> Steps = new Dictionary<string, string[]>
        {
            { "User/DiamondBuyGold", new[] { "a1=P0", "a0=P1" } },
            { "User/GoldChange", new[] { "a0=P0" } },
            { "User/DiamondChange", new[] { "a1=P0" } },
            { "User/LoginCountChange", new[] { "a3=P0", "a4=P1", "a5=P2", "a6=P3" } },
            { "User/ChangeIcon", new[] { "a1=P0", "a40=P1" } },
            { "User/PostConsume", new[] { "a32.a42=true" } },
            { "Setting/NeedMenuGuideChange", new[] { "a32.a33=P0" } },
            { "Setting/NeedUpdateGuideChange", new[] { "a32.a34=P0" } },
            { "Setting/GetGuideRewardChange", new[] { "a32.a35=P0", "a0=P1", "a1=P2" } },
            { "Setting/UpdateTipseeChange", new[] { "a32.a37=P0" } },
            { "Setting/FirstIntoGameChange", new[] { "a32.a39=P0" } },
            { "Weapon/PropCountChange", new[] { "a7.{0}.a8=P1" } },
            { "Weapon/PropFree", new[] { "a7.{0}.a9=P1", "a7.{0}.a8=P2" } },
            { "Weapon/GoldBuyProp", new[] { "a7.{0}.a8=P1", "a0=P2" } },
            { "Weapon/DiamondBuyProp", new[] { "a7.{0}.a8=P1", "a1=P2" } },
            { "Weapon/GoldBuyWeapon", new[] { "a10.{0}.a11=P1", "a0=P2" } },
            { "Weapon/DiamondBuyWeapon", new[] { "a10.{0}.a11=P1", "a1=P2" } },
            { "Weapon/WeaponCountChange", new[] { "a10.{0}.a11=P1" } },
            { "Motor/GoldUnlockMotor", new[] { "a13.{0}.a14=P1", "a13.{0}.a15=false", "a0=P2" } },
            { "Motor/DiamondUnlockMotor", new[] { "a13.{0}.a14=P1", "a13.{0}.a15=false", "a1=P2" } },
            // P[3] (true when no hire is left) has no field of its own in the player's data.
            { "Motor/MotorHired", new[] { "a13.{0}.a15=P1", "a13.{0}.a17=P2", "a0=P4" } },
            { "Motor/MotorUnitLevelUp", new[] { "a13.{0}.a18.{1}.a19=P2", "a0=P3", "a1=P4" } },
            // The game raises all four units to the top grade, 5, and sends only the motor.
            { "Motor/AllMotorUnitsLevelUpUseDiamond", new[] { "a13.{0}.a18.0.a19=5", "a13.{0}.a18.1.a19=5",
                "a13.{0}.a18.2.a19=5", "a13.{0}.a18.3.a19=5", "a1=P1" } },
            { "Mission/MissionStateChange", new[] { "a28.{0}.a31=P1" } },
            { "Mission/MissionChange", new[] { "a28.{0}.a29=P1", "a28.{0}.a30=P2", "a28.{0}.a31=P3" } },
            { "Mission/MissionCountChange", new[] { "a43.a44=P0", "a43.a45=P1", "a43.a46=P2", "a43.a47=P3",
                "a43.a48=P4", "a43.a49=P5", "a43.a50=P6", "a43.a51=P7", "a43.a52=P8", "a43.a53=P9", "a43.a54=P10",
                "a43.a55=P11", "a43.a56=P12" } },
            { "Activity/CompetitionEnd", new[] { "a0=P0", "a7.1.a8=P1", "a7.2.a8=P2", "a7.3.a8=P3", "a7.4.a8=P4",
                "a7.5.a8=P5", "a13.{6}.a17=P7", "a10.{8}.a11=P9", "a13.{6}.a14=P10", "a1=P11", "a7.6.a8=P12" } },
            { "Season/UnlockSeason", new[] { "a20.{0}.a14=P1", "a20.{0}.a22.0.a14=false", "a20.{0}.a22.0.a25=true",
                "a1=P2" } },
            { "Season/UnlockCheckpoint", new[] { "a20.{0}.a22.{1}.a14=P2", "a20.{0}.a22.{1}.a25=true", "a1=P3" } },
            { "Season/CheckpointEnd", new[] { "a0=P2", "a20.{0}.a22.{1}.a23=P3", "a20.{0}.a22.{1}.a24=P4",
                "a20.{0}.a22.{1}.a26.0.a27=P5", "a20.{0}.a22.{1}.a26.1.a27=P6", "a20.{0}.a22.{1}.a25=false",
                "a7.1.a8=P7", "a7.2.a8=P8", "a7.3.a8=P9", "a7.4.a8=P10", "a7.5.a8=P11", "a13.{12}.a17=P13",
                "a10.{14}.a11=P15", "a13.{12}.a14=P16", "a7.6.a8=P17", "a1=P18" } },
            { "Spree/BuyFirstSpree", new[] { "a1=P0", "a0=P1", "a7.1.a8=P2", "a7.6.a8=P3", "a20.1.a14=P4",
                "a20.1.a22.0.a14=P5", "a20.2.a14=P6", "a20.2.a22.0.a14=P7", "a32.a36=P8" } },
            // The game also opens seasons 1-5 and their first level for this pack without sending them.
            { "Spree/BuyBigSpree", new[] { "a1=P0", "a0=P1", "a7.6.a8=P2", "a10.3.a11=P3",
                "a20.1.a14=false", "a20.1.a22.0.a14=false", "a20.2.a14=false", "a20.2.a22.0.a14=false",
                "a20.3.a14=false", "a20.3.a22.0.a14=false", "a20.4.a14=false", "a20.4.a22.0.a14=false",
                "a20.5.a14=false", "a20.5.a22.0.a14=false" } },
            { "Spree/BuyLargeSpree", new[] { "a10.3.a11=P0", "a7.6.a8=P1", "a7.1.a8=P2", "a7.5.a8=P3" } },
            { "Spree/MissileSpree", new[] { "a7.6.a8=P0", "a7.3.a8=P1", "a7.4.a8=P2" } },
            { "Spree/GoldSpree", new[] { "a0=P0", "a7.2.a8=P1", "a7.1.a8=P2", "a7.3.a8=P3" } },
            { "Spree/WeaponSpree", new[] { "a10.3.a11=P0", "a10.1.a11=P1", "a10.2.a11=P2", "a0=P3" } },
            { "Spree/BlessSpree", new[] { "a1=P0", "a0=P1", "a10.3.a11=P2", "a7.6.a8=P3" } },
            { "Spree/MotorASpree", new[] { "a13.{0}.a14=false", "a13.{0}.a15=false", "a7.6.a8=P1", "a7.1.a8=P2",
                "a7.3.a8=P3" } },
            { "Spree/MotorSSpree", new[] { "a13.{0}.a14=false", "a13.{0}.a15=false", "a7.6.a8=P1", "a7.2.a8=P2",
                "a7.5.a8=P3" } },
        };

        public readonly List<string> Log = new List<string>();

        /// <summary>The server's clock (the date GetTime answers, by which competitions end): the machine's.</summary>
        public Func<DateTime> Clock = () => DateTime.Now;

        private readonly object sync = new object();
        private readonly string stateFile;
        private readonly JObject data;
        private readonly Dictionary<string, Func<Request, JObject>> handlers = new Dictionary<string, Func<Request, JObject>>();
        private readonly Random random = new Random();
        private State state = new State();
        private bool changed;
        private long lastLoginTime;
        private HttpListener listener;
        private Thread thread;

        public Server(string stateFile, string dataFile)
        {
            this.stateFile = stateFile;
            data = JObject.Parse(File.ReadAllText(dataFile));
            if (File.Exists(stateFile))
            {
                state = JsonConvert.DeserializeObject<State>(File.ReadAllText(stateFile));
            }

            handlers["Login/Register"] = Register;
            handlers["Login/Account_Login"] = AccountLogin;
            handlers["Login/Quick_Login"] = QuickLogin;
            handlers["Login/CheckUsername"] = CheckUsername;
            handlers["Login/Binding"] = Binding;
            handlers["Login/GetCode"] = GetCode;
            handlers["Login/UpdatePwd"] = UpdatePwd;
            handlers["User/Login"] = r => Reply(Exists, data["settings"]);
            handlers["User/GetServerInfo"] = GetServerInfo;
            handlers["User/GetTime"] = GetTime;
            handlers["User/GetAllInfo"] = r => Reply(Ok, Player(r.Username, false).DeepClone());
            handlers["User/PostAllInfo"] = PostAllInfo;
            handlers["User/ChangeNickname"] = ChangeNickname;
            handlers["Activity/GetNickName"] = GetNickName;
            handlers["Indiana/GetIndianaTime"] = GetIndianaTime;
            handlers["Notice/GetNoticeInfo"] = r => Reply(Ok, data["notices"] ?? new JArray());
            handlers["Notice/GetNoticeIDNew"] = r => Reply(Ok, LatestId(data["notices"] as JArray ?? new JArray(), "id"));
            handlers["Events/GetEvents"] = r => Reply(Ok, data["events"] ?? new JArray());
            handlers["Exchange/PostExchangeCode"] = PostExchangeCode;
            handlers["Multi/GetMultiRewardInfo"] = r => Reply(Ok, new JArray(data["multiplayer"]?["players"] ?? 0,
                data["multiplayer"]?["classic"] ?? new JObject(), data["multiplayer"]?["knockout"] ?? new JObject()));
            handlers["Multi/GetMultiAi"] = GetMultiAi;
            handlers["Multi/MultiRaceEnd"] = r => { Prizes(Player(r.Username, true), (JObject)r.P[0]); changed = true; return Reply(Ok, ""); };
            handlers["Activity/GetActivityIdNew"] = r => Competitions().Count > 0 ? Reply(Ok, LatestId(Competitions(), "actId")) : Reply(NotHandled, "");
            handlers["Activity/GetCompetitionInfoNew"] = r => Reply(Ok, Running());
            handlers["Activity/PostCompetitionInfo"] = PostCompetitionInfo;
            handlers["Activity/GetCompetitionRankNew"] = GetCompetitionRank;
            handlers["Activity/GetPlayerRanking"] = GetPlayerRanking;
            handlers["Activity/GetCompetitionReward"] = GetCompetitionReward;
            handlers["Activity/GetAward"] = GetAward;
            handlers["Address/PostTelAndAddress"] = PostTelAndAddress;
            handlers["Address/GetTelAndAddress"] = GetTelAndAddress;
            handlers["Indiana/GetIndianaAward"] = GetIndianaAward;
            foreach (KeyValuePair<string, string[]> step in Steps)
            {
                string[] lines = step.Value;
                handlers[step.Key] = r => Update(r, lines);
            }
        }

        /// <summary>
        /// Listens on http://127.0.0.1:port/ (0 picks a free port) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
            Write("listening on http://127.0.0.1:" + port + "/");
            return port;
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
        }

        /// <summary>
        /// Blocks the account with this e-mail (or username); its logins then answer 10019.
        /// </summary>
        public bool Block(string email)
        {
            lock (sync)
            {
                Account account = FindByEmail(email);
                if (account == null && !state.Accounts.TryGetValue(email, out account))
                {
                    return false;
                }
                account.Blocked = true;
                Save();
                return true;
            }
        }

        /// <summary>
        /// Answers one request body (the JSON the game posts) with the reply's JSON.
        /// </summary>
        public string Handle(string body)
        {
            lock (sync)
            {
                JObject reply;
                try
                {
                    reply = Dispatch(JObject.Parse(body));
                }
                catch (Exception e)
                {
                    Write("bad request: " + e.Message);
                    reply = Reply(NotHandled, "", false);
                }
                if (changed)
                {
                    Save();
                    changed = false;
                }
                return reply.ToString(Formatting.None);
            }
        }

        private void Run()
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
                    return;
                }
                try
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(Handle(body));
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Write("reply failed: " + e.Message);
                }
            }
        }

        private JObject Dispatch(JObject body)
        {
            Request r = new Request();
            r.M = (string)body["M"] ?? "";
            r.A = (string)body["A"] ?? "";
            r.P = body["P"] as JArray ?? new JArray();
            r.Username = (string)body["username"] ?? "";
            r.LoginTime = (string)body["loginTime"] ?? "";
            string key = r.M + "/" + r.A;

            JObject reply;
            Account account;
            Func<Request, JObject> handler;
            if (r.M != "Login" && state.Accounts.TryGetValue(r.Username, out account)
                && r.LoginTime != "" && r.LoginTime != account.LoginTime)
            {
                // A later login on another device has replaced this one.
                reply = Reply(LoggedInElsewhere, "");
            }
            else if (handlers.TryGetValue(key, out handler))
            {
                reply = handler(r);
            }
            else
            {
                // An action the server does not know.
                reply = Reply(NotHandled, "", false);
            }
            Write(key + " from '" + r.Username + "': " + reply["Code"]);
            return reply;
        }

        // ---- Accounts (M "Login") ----

        private JObject Register(Request r)
        {
            string email = Email(r.P[0]);
            if (FindByEmail(email) != null || state.Accounts.ContainsKey(email))
            {
                return Reply(Exists, "");
            }
            Account account = new Account();
            account.Username = email;
            account.Email = email;
            account.Password = (string)r.P[1];
            account.LoginTime = NewLoginTime();
            state.Accounts[email] = account;
            changed = true;
            return Reply(Ok, new JArray(account.Username, account.LoginTime));
        }

        private JObject AccountLogin(Request r)
        {
            Account account = FindByEmail(Email(r.P[0]));
            if (account == null)
            {
                return Reply(NoSuchEmail, "");
            }
            if (account.Password != (string)r.P[1])
            {
                return Reply(WrongPassword, "");
            }
            if (account.Blocked)
            {
                return Reply(AccountBlocked, "");
            }
            string previous = account.LoginTime;
            account.LoginTime = NewLoginTime();
            changed = true;
            return Reply(Exists, new JArray(account.Username, account.LoginTime, previous));
        }

        private JObject QuickLogin(Request r)
        {
            string uid = (string)r.P[0];
            Account account;
            if (!state.Accounts.TryGetValue(uid, out account))
            {
                account = new Account();
                account.Username = uid;
                state.Accounts[uid] = account;
            }
            else if (account.Blocked)
            {
                return Reply(AccountBlocked, "");
            }
            account.LoginTime = NewLoginTime();
            changed = true;
            return Reply(Ok, account.LoginTime);
        }

        /// <summary>
        /// A device that has played as a guest must bind an e-mail before it logs in again: 10003 when the
        /// device id names a guest account, else 10010 (the game then shows its login dialog).
        /// </summary>
        private JObject CheckUsername(Request r)
        {
            Account account;
            if (state.Accounts.TryGetValue((string)r.P[0], out account) && account.Email == null)
            {
                return Reply(Exists, "");
            }
            return Reply(NoSuchEmail, "");
        }

        /// <summary>
        /// Turns the guest named by the request's username into an e-mail account, keeping its username.
        /// </summary>
        private JObject Binding(Request r)
        {
            string email = Email(r.P[0]);
            if (FindByEmail(email) != null || (state.Accounts.ContainsKey(email) && email != r.Username))
            {
                return Reply(Exists, "");
            }
            Account account;
            if (!state.Accounts.TryGetValue(r.Username, out account))
            {
                account = new Account();
                account.Username = r.Username;
                state.Accounts[r.Username] = account;
            }
            else if (account.Email != null)
            {
                return Reply(Exists, "");
            }
            account.Email = email;
            account.Password = (string)r.P[1];
            account.LoginTime = NewLoginTime();
            changed = true;
            return Reply(Ok, new JArray(account.Username, account.LoginTime));
        }

        private JObject GetCode(Request r)
        {
            string email = Email(r.P[0]);
            int at = email.IndexOf('@');
            if (at < 1 || email.IndexOf('.', at) < 0)
            {
                return Reply(BadEmail, "");
            }
            Account account = FindByEmail(email);
            if (account == null)
            {
                return Reply(NotRegistered, "");
            }
            if (account.Blocked)
            {
                return Reply(AccountBlocked, "");
            }
            account.Code = random.Next(0, 1000000).ToString("D6");
            account.CodeTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            changed = true;
            Write("verification code for " + email + ": " + account.Code);
            return Reply(Ok, "");
        }

        private JObject UpdatePwd(Request r)
        {
            Account account = FindByEmail(Email(r.P[0]));
            if (account == null)
            {
                return Reply(NotRegistered, "");
            }
            if (account.Blocked)
            {
                return Reply(AccountBlocked, "");
            }
            if (account.Code == null || DateTimeOffset.UtcNow.ToUnixTimeSeconds() - account.CodeTime > CodeLifetime)
            {
                return Reply(CodeInvalid, "");
            }
            if ((string)r.P[2] != account.Code)
            {
                return Reply(WrongCode, "");
            }
            string password = (string)r.P[1];
            if (string.IsNullOrEmpty(password))
            {
                return Reply(ResetFailed, "");
            }
            account.Password = password;
            account.Code = null;
            string previous = account.LoginTime;
            account.LoginTime = NewLoginTime();
            changed = true;
            return Reply(Ok, new JArray(account.Username, account.LoginTime, previous));
        }

        // ---- Start-up, time and nickname ----

        /// <summary>
        /// [latest notice id, notices, latest competition id, competitions still running], from data.json.
        /// </summary>
        private JObject GetServerInfo(Request r)
        {
            JArray notices = data["notices"] as JArray ?? new JArray();
            JArray competitions = data["competitions"] as JArray ?? new JArray();
            return Reply(Ok, new JArray(LatestId(notices, "id"), notices, LatestId(competitions, "actId"), Running()));
        }

        /// <summary>
        /// Today's ISO year, ISO week of that year, and day of the week (1 Monday .. 7 Sunday).
        /// </summary>
        private JObject GetTime(Request r)
        {
            DateTime now = Clock();
            JObject time = new JObject();
            time["year"] = ISOWeek.GetYear(now);
            time["week"] = ISOWeek.GetWeekOfYear(now);
            time["day"] = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
            return Reply(Ok, time);
        }

        // ---- Exchange codes and the prize address ----

        /// <summary>
        /// A code from data.json, each usable once: its rewards, counts by reward type; 10018 when used, 10012 when
        /// unknown.
        /// </summary>
        private JObject PostExchangeCode(Request r)
        {
            string code = (string)r.P[0];
            JArray rewards = data["exchangeCodes"]?[code] as JArray;
            if (rewards == null)
            {
                return Reply(UnknownCode, "");
            }
            if (!state.UsedCodes.Add(code))
            {
                return Reply(CodeUsed, "");
            }
            changed = true;
            return Reply(Ok, rewards.DeepClone());
        }

        private JObject PostTelAndAddress(Request r)
        {
            JObject player = Player(r.Username, true);
            player["phone"] = r.P[0].DeepClone();
            player["address"] = r.P[1].DeepClone();
            changed = true;
            return Reply(Ok, "");
        }

        private JObject GetTelAndAddress(Request r)
        {
            JObject player = Player(r.Username, false);
            return Reply(Ok, new JObject { { "nickname", player["nickname"] ?? "" }, { "phone", player["phone"] ?? "" }, { "address", player["address"] ?? "" } });
        }

        // ---- Competitions (M "Activity"); the competitions come from data.json ----

        private JArray Competitions()
        {
            return data["competitions"] as JArray ?? new JArray();
        }

        /// <summary>The competitions not yet ended by the server's clock.</summary>
        private JArray Running()
        {
            return new JArray(Competitions().Where(c => (DateTime)c["EndTime"] > Clock()));
        }

        /// <summary>
        /// The player's best time in a running competition is kept (P: id, time, motor, first place 1/0); a time
        /// after its end is not.
        /// </summary>
        private JObject PostCompetitionInfo(Request r)
        {
            string id = (string)r.P[0];
            if (!Running().Any(c => (string)c["actId"] == id))
            {
                return Reply(NotHandled, "");
            }
            Dictionary<string, JArray> results;
            if (!state.Results.TryGetValue(id, out results))
            {
                state.Results[id] = results = new Dictionary<string, JArray>();
            }
            JArray best;
            float time = (float)r.P[1];
            if (!results.TryGetValue(r.Username, out best) || time < (float)best[0])
            {
                results[r.Username] = new JArray(time, r.P[2], r.P[3]);
            }
            else if ((int)r.P[3] == 1)
            {
                best[2] = 1;
            }
            changed = true;
            return Reply(Ok, "");
        }

        /// <summary>The players of a competition by best time: username and result, fastest first.</summary>
        private List<KeyValuePair<string, JArray>> Ranking(string id)
        {
            Dictionary<string, JArray> results;
            if (!state.Results.TryGetValue(id, out results))
            {
                return new List<KeyValuePair<string, JArray>>();
            }
            List<KeyValuePair<string, JArray>> ranking = new List<KeyValuePair<string, JArray>>(results);
            ranking.Sort((a, b) => ((float)a.Value[0]).CompareTo((float)b.Value[0]));
            return ranking;
        }

        private JObject GetCompetitionRank(Request r)
        {
            List<KeyValuePair<string, JArray>> ranking = Ranking((string)r.P[0]);
            JArray rows = new JArray();
            for (int i = 0; i < ranking.Count; i++)
            {
                rows.Add(new JObject { { "ranking", i + 1 }, { "nickName", Player(ranking[i].Key, false)["nickname"] ?? "" },
                    { "motorId", ranking[i].Value[1] }, { "recordTime", ranking[i].Value[0] } });
            }
            return rows.Count > 0 ? Reply(Ok, rows) : Reply(NotHandled, "");
        }

        /// <summary>[rank (0 for none), best time, finished first (1/0)].</summary>
        private JObject GetPlayerRanking(Request r)
        {
            List<KeyValuePair<string, JArray>> ranking = Ranking((string)r.P[0]);
            int index = ranking.FindIndex(p => p.Key == r.Username);
            return Reply(Ok, index < 0 ? new JArray(0, 0f, 0) : new JArray(index + 1, ranking[index].Value[0], ranking[index].Value[2]));
        }

        /// <summary>
        /// The rewards of each ended competition the player raced and has not claimed: every award row whose rank
        /// (0 for everyone who finished) and condition (0 finish, 1 first place, 2 within timebefore seconds) the
        /// player's result meets, as counts by reward type after the competition id.
        /// </summary>
        private JObject GetCompetitionReward(Request r)
        {
            JArray rewards = new JArray();
            foreach (JObject comp in Competitions())
            {
                string id = (string)comp["actId"];
                List<KeyValuePair<string, JArray>> ranking = Ranking(id);
                int rank = ranking.FindIndex(p => p.Key == r.Username) + 1;
                if ((DateTime)comp["EndTime"] > Clock() || rank == 0 || state.Claimed.Contains(id + "/" + r.Username))
                {
                    continue;
                }
                JArray result = ranking[rank - 1].Value;
                List<int> info = new List<int> { int.Parse(id) };
                foreach (JObject award in comp["award"] as JArray ?? new JArray())
                {
                    int ranked = (int)award["ranking"];
                    int condition = (int)award["condition"];
                    bool met = (ranked == 0 || rank <= ranked) && (condition == 0 || (condition == 1 && (int)result[2] == 1)
                        || (condition == 2 && (float)result[0] <= float.Parse((string)award["timebefore"], CultureInfo.InvariantCulture)));
                    int type = (int)award["awardtype"];
                    while (info.Count <= type + 1)
                    {
                        info.Add(0);
                    }
                    if (met)
                    {
                        info[type + 1] += (int)award["awardcount"];
                    }
                }
                rewards.Add(new JObject { { "actName", comp["actName"] }, { "actMap", comp["actMap"] },
                    { "calculatedRewardInfo", new JObject { { "rewardInfo", new JArray(info) } } } });
            }
            return rewards.Count > 0 ? Reply(Ok, rewards) : Reply(NotHandled, "");
        }

        /// <summary>
        /// P: a reward GetCompetitionReward offers (the competition id, then the counts); its claim is kept, that of a
        /// reward not offered is not.
        /// </summary>
        private JObject GetAward(Request r)
        {
            JArray offered = GetCompetitionReward(r)["result"] as JArray ?? new JArray();
            if (!offered.Any(o => (string)o["calculatedRewardInfo"]["rewardInfo"][0] == (string)r.P[0]))
            {
                return Reply(NotHandled, "");
            }
            state.Claimed.Add((string)r.P[0] + "/" + r.Username);
            changed = true;
            return Reply(Ok, "");
        }

        // ---- Lottery (M "Indiana") ----

        /// <summary>
        /// [last free gold draw, last free diamond draw, now], in Unix seconds; "" for a draw never made.
        /// </summary>
        private JObject GetIndianaTime(Request r)
        {
            JObject player = Player(r.Username, false);
            string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
            return Reply(Ok, new JArray((string)player["t1"] ?? "", (string)player["t2"] ?? "", now));
        }

        /// <summary>
        /// P: [the prizes as new totals by sign (g, d, p1..p6, w1..w3; m the motor won), 1 gold or 2 diamond draw,
        /// free draw]. Stores the totals; a free draw is recorded and its time answered.
        /// </summary>
        private JObject GetIndianaAward(Request r)
        {
            Prizes(Player(r.Username, true), (JObject)r.P[0]);
            string time = "";
            if ((bool)r.P[2])
            {
                time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
                Player(r.Username, true)[(int)r.P[1] == 1 ? "t1" : "t2"] = time;
            }
            changed = true;
            return Reply(Ok, time);
        }

        /// <summary>
        /// Stores prizes given as new totals by sign: g gold, d diamonds, e experience, p1..p6 props, w1..w3 weapons
        /// (cactus, chain, bat), m the motor won.
        /// </summary>
        private static void Prizes(JObject player, JObject prizes)
        {
            string[] weaponSlots = { null, "3", "2", "1" };
            foreach (JProperty prize in prizes.Properties())
            {
                string sign = prize.Name;
                if (sign == "g" || sign == "d" || sign == "e")
                {
                    player[sign == "g" ? "a0" : sign == "d" ? "a1" : "a41"] = prize.Value.DeepClone();
                }
                else if (sign == "m")
                {
                    Child(Child(player, "a13"), (string)prize.Value)["a14"] = false;
                    Child(Child(player, "a13"), (string)prize.Value)["a15"] = false;
                }
                else if (sign.StartsWith("p"))
                {
                    Child(Child(player, "a7"), sign.Substring(1))["a8"] = prize.Value.DeepClone();
                }
                else if (sign.StartsWith("w"))
                {
                    Child(Child(player, "a10"), weaponSlots[int.Parse(sign.Substring(1))])["a11"] = prize.Value.DeepClone();
                }
            }
        }

        /// <summary>Seven rivals drawn from data.json's multiAi list.</summary>
        private JObject GetMultiAi(Request r)
        {
            List<JToken> pool = new List<JToken>(data["multiAi"] as JArray ?? new JArray());
            JArray rivals = new JArray();
            while (rivals.Count < 7 && pool.Count > 0)
            {
                int pick = random.Next(pool.Count);
                rivals.Add(pool[pick].DeepClone());
                pool.RemoveAt(pick);
            }
            return Reply(Ok, rivals);
        }

        private static JObject Child(JObject parent, string name)
        {
            JObject child = parent[name] as JObject;
            if (child == null)
            {
                child = new JObject();
                parent[name] = child;
            }
            return child;
        }

        private JObject GetNickName(Request r)
        {
            string nickname = (string)Player(r.Username, false)["nickname"];
            if (string.IsNullOrEmpty(nickname))
            {
                return Reply(NoNickname, "");
            }
            return Reply(Ok, nickname);
        }

        private JObject ChangeNickname(Request r)
        {
            string nickname = (string)r.P[0];
            foreach (KeyValuePair<string, JObject> other in state.Players)
            {
                if (other.Key != r.Username && (string)other.Value["nickname"] == nickname)
                {
                    return Reply(NicknameTaken, "");
                }
            }
            JObject player = Player(r.Username, true);
            player["nickname"] = nickname;
            player["a1"] = r.P[1].DeepClone();
            changed = true;
            return Reply(Ok, "");
        }

        // ---- The player's data ----

        private JObject PostAllInfo(Request r)
        {
            JObject patch = r.P.Count > 0 ? r.P[0] as JObject : null;
            if (patch != null)
            {
                Merge(Player(r.Username, true), patch);
                changed = true;
            }
            return Reply(Ok, "");
        }

        private JObject Update(Request r, string[] lines)
        {
            JObject player = Player(r.Username, true);
            foreach (string line in lines)
            {
                int equals = line.IndexOf('=');
                string value = line.Substring(equals + 1);
                JToken token = value.StartsWith("P") ? r.P[int.Parse(value.Substring(1))].DeepClone() : JToken.Parse(value);
                string[] path = line.Substring(0, equals).Split('.');
                JObject node = player;
                for (int i = 0; i < path.Length; i++)
                {
                    string name = path[i];
                    if (name.StartsWith("{"))
                    {
                        name = (string)r.P[int.Parse(name.Substring(1, name.Length - 2))];
                    }
                    if (i == path.Length - 1)
                    {
                        node[name] = token;
                    }
                    else
                    {
                        node = Child(node, name);
                    }
                }
            }
            changed = true;
            return Reply(Ok, "");
        }

        /// <summary>
        /// Objects merge key by key; any other value replaces the stored one.
        /// </summary>
        private static void Merge(JObject target, JObject patch)
        {
            foreach (JProperty property in patch.Properties())
            {
                JObject stored = target[property.Name] as JObject;
                JObject part = property.Value as JObject;
                if (stored != null && part != null)
                {
                    Merge(stored, part);
                }
                else
                {
                    target[property.Name] = property.Value.DeepClone();
                }
            }
        }

        /// <summary>
        /// The stored data of this username; without create, an empty object for a new player.
        /// </summary>
        private JObject Player(string username, bool create)
        {
            JObject player;
            if (!state.Players.TryGetValue(username, out player))
            {
                player = new JObject();
                if (create)
                {
                    state.Players[username] = player;
                }
            }
            return player;
        }

        // ---- Helpers ----

        private Account FindByEmail(string email)
        {
            foreach (Account account in state.Accounts.Values)
            {
                if (account.Email != null && account.Email == email)
                {
                    return account;
                }
            }
            return null;
        }

        /// <summary>
        /// The e-mail without spaces, as the game's login dialog sends it.
        /// </summary>
        private static string Email(JToken token)
        {
            return ((string)token ?? "").Replace(" ", "");
        }

        /// <summary>
        /// The current Unix time in milliseconds, made unique per login.
        /// </summary>
        private string NewLoginTime()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            lastLoginTime = Math.Max(now, lastLoginTime + 1);
            return lastLoginTime.ToString(CultureInfo.InvariantCulture);
        }

        private static string LatestId(JArray list, string key)
        {
            string latest = "";
            foreach (JToken item in list)
            {
                if (latest == "" || (long)item[key] > long.Parse(latest))
                {
                    latest = ((long)item[key]).ToString(CultureInfo.InvariantCulture);
                }
            }
            return latest;
        }

        private static JObject Reply(int code, JToken result, bool success = true)
        {
            JObject reply = new JObject();
            reply["Code"] = code;
            reply["result"] = result ?? "";
            reply["Success"] = success;
            return reply;
        }

        private void Save()
        {
            File.WriteAllText(stateFile, JsonConvert.SerializeObject(state, Formatting.Indented));
        }

        private void Write(string line)
        {
            lock (Log)
            {
                Log.Add(line);
            }
            Console.WriteLine(line);
        }
    }
}
