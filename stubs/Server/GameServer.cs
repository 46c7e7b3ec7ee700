// Stand-in for the game server: the TCP protocol of ClientSocket, answered from in-memory state per account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Assets.Scripts.net;
using com.obrerio.miner.pbm;
using DataBase;

namespace Server
{
    public partial class MinerServer
    {
        private class Prop { public uint Uid, Sid; public PropType Type; public DateTime Until = DateTime.MaxValue; }
        private class QuestState { public ulong Uid; public int Sid; public bool Finish, Claimed; public uint FinishTime; }
        private class Role
        {
            public ulong Uid, UserId; public string Name;
            public uint Gold = START_GOLD, Diamond = START_DIAMOND, MaxScore, Kills, Score, Ore;
            public List<Prop> Props = new List<Prop>();
            public Dictionary<PropType, Prop> Worn = new Dictionary<PropType, Prop>();
            public int Cup; public uint CupExp;
            public Dictionary<string, uint> Done = new Dictionary<string, uint>();
            public List<QuestState> Quests = new List<QuestState>();
            public bool Joined, AwardTaken; public int SeasonScore; public long JoinOrder;
        }
        private class Session { public ulong UserId; }

        /// <summary>Season award bands: level, the rank band's end in percent of the joined roles, and the Award rows it gives.</summary>
        private static readonly int[][] SEASON_BANDS = { new[] { 1, 10, 13, 11 }, new[] { 2, 30, 5, 4 }, new[] { 3, 60, 3, 2 }, new[] { 4, 100, 10 } };
        private static readonly int[] SEASON_POINTS = { 20, 15, 10 };
        private const int SEASON_POINTS_OTHER = -5;
        private const int RANK_LIST_SIZE = 50;

        private readonly Dictionary<ulong, Role> roles = new Dictionary<ulong, Role>();
        private uint nextPropUid, renameDiamond, reviveDiamond;
        private ulong nextRoleUid = 1000, nextQuestUid;
        private long joins;
        private List<Store> stores; private List<Cup> cups; private List<Quest> quests; private List<QuestTarget> targets;
        private List<AwardCfg> awards; private List<Ranking> rankings; private uint[] defaultProps;
        private static readonly object tableGate = new object();

        private void LoadTables()
        {
            lock (tableGate)
            {
                Load("store.bin", Store.getInstance(), Store.getInstance().initData);
                Load("Cup.bin", Cup.getInstance(), Cup.getInstance().initData);
                Load("Quest.bin", Quest.getInstance(), Quest.getInstance().initData);
                Load("QuestTarget.bin", QuestTarget.getInstance(), QuestTarget.getInstance().initData);
                Load("Award.bin", AwardCfg.getInstance(), AwardCfg.getInstance().initData);
                Load("Ranking.bin", Ranking.getInstance(), Ranking.getInstance().initData);
                Load("Weapon.bin", Weapon.getInstance(), Weapon.getInstance().initData);
                Load("Bag.bin", Bag.getInstance(), Bag.getInstance().initData);
                Load("Lantern.bin", Lantern.getInstance(), Lantern.getInstance().initData);
                Load("RoleModel.bin", RoleModel.getInstance(), RoleModel.getInstance().initData);
                stores = Rows(Store.Count, Store.get); cups = Rows(Cup.Count, Cup.get); quests = Rows(Quest.Count, Quest.get);
                targets = Rows(QuestTarget.Count, QuestTarget.get); awards = Rows(AwardCfg.Count, AwardCfg.get); rankings = Rows(Ranking.Count, Ranking.get);
                defaultProps = new uint[] { (uint)Weapon.get(0).Sid, (uint)Bag.get(0).Sid, (uint)Lantern.get(0).Sid, (uint)RoleModel.get(0).Sid };
            }
            Dictionary<string, string> config = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(DataDir, "systemConfig.txt")))
                if (line.IndexOf(':') > 0) config[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
            renameDiamond = uint.Parse(config["renameNeedDiamond"]);
            reviveDiamond = uint.Parse(config["reviveNeedDiamond"]);
        }

        private void Load(string file, DBBase table, Action init)
        {
            table.s_reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(Path.Combine(DataDir, file))));
            init();
        }

        private static List<T> Rows<T>(int count, Func<int, T> get)
        {
            List<T> list = new List<T>();
            for (int i = 0; i < count; i++) list.Add(get(i));
            return list;
        }

        private void ServeGame(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            Session session = new Session();
            object msg;
            while (MessageCodec.TryRead(s, out msg))
            {
                List<object> replies = new List<object>();
                if (msg != null)
                    lock (gate)
                    {
                        Handle(session, msg, replies);
                        Save();
                    }
                foreach (object r in replies)
                {
                    byte[] frame = MessageCodec.Encode(r);
                    s.Write(frame, 0, frame.Length);
                }
            }
        }

        private void Handle(Session session, object msg, List<object> o)
        {
            if (msg is ReqLoginMessage login)
            {
                Result result = Result.FAILURE;
                foreach (Account a in accounts.Values)
                    if ((ulong)a.Id == login.user_id && a.Token.Length > 0 && a.Token == login.token)
                    {
                        session.UserId = login.user_id;
                        result = roles.ContainsKey(login.user_id) ? Result.SUCCESS : Result.ROLE_CREATED;
                    }
                o.Add(new ResLoginResultMessage { login_result = result });
                return;
            }
            if (session.UserId == 0) return;
            Role r;
            roles.TryGetValue(session.UserId, out r);
            if (msg is ReqCreateRoleMessage create)
            {
                Result result = r != null || string.IsNullOrEmpty(create.role_name) ? Result.FAILURE : NameTaken(create.role_name) ? Result.ROLE_REPEAT : Result.SUCCESS;
                if (result == Result.SUCCESS)
                {
                    r = new Role { Uid = ++nextRoleUid, UserId = session.UserId, Name = create.role_name };
                    foreach (uint sid in defaultProps) r.Worn[TypeOf(sid)] = AddProp(r, sid, -1);
                    roles[r.UserId] = r;
                }
                o.Add(new ResCreateResultMessage { create_result = result });
                return;
            }
            if (r == null) return;
            Expire(r);
            DateTime now = DateTime.UtcNow;
            switch (msg)
            {
                case ReqModifyRoleNameMessage x:
                    {
                        Result result = string.IsNullOrEmpty(x.new_role_name) ? Result.FAILURE : NameTaken(x.new_role_name) ? Result.ROLE_REPEAT : r.Diamond < renameDiamond ? Result.INSUFFICIENT_DIAMOND : Result.SUCCESS;
                        if (result == Result.SUCCESS) { r.Diamond -= renameDiamond; r.Name = x.new_role_name; }
                        o.Add(new ResModifyRoleNameResultMessage { modify_result = result });
                        o.Add(Currency(r));
                        break;
                    }
                case ReqRoleInfoMessage x:
                    {
                        Role who = r;
                        foreach (Role y in roles.Values) if (x.roleUid != 0 && y.Uid == x.roleUid) who = y;
                        o.Add(new ResRoleInfoMessage { user_id = who.UserId, role_uid = who.Uid, role_name = who.Name, gold = who.Gold, diamond = who.Diamond, country = "CHN", maxScore = who.MaxScore, accumulateKill = who.Kills, accumulateScore = who.Score, rankSid = RankSid(who.Score) });
                        break;
                    }
                case ReqCurrency _: o.Add(Currency(r)); break;
                case ReqGameNotice _: o.Add(new ResGameNotice { url = "http://127.0.0.1:" + CenterPort + "/notice" }); break;
                case ReqWearInfo _: o.Add(WearInfo(r)); break;
                case ReqPropList x: o.Add(PropList(r, x.propType)); break;
                case ReqBuyProp x:
                    {
                        Store st = stores.Find(y => y.Sid == x.sid);
                        Prop owned = st == null ? null : r.Props.Find(p => p.Sid == st.PropId);
                        Result result = st == null || owned != null && owned.Until == DateTime.MaxValue ? Result.FAILURE : Result.SUCCESS;
                        uint price = st == null ? 0 : (uint)(x.currency == com.obrerio.miner.pbm.Currency.GOLD ? st.PriceGold : st.PriceDiamond);
                        if (result == Result.SUCCESS && x.currency == com.obrerio.miner.pbm.Currency.GOLD && r.Gold < price) result = Result.INSUFFICIENT_GOLD;
                        if (result == Result.SUCCESS && x.currency == com.obrerio.miner.pbm.Currency.DIAMOND && r.Diamond < price) result = Result.INSUFFICIENT_DIAMOND;
                        if (result == Result.SUCCESS)
                        {
                            if (x.currency == com.obrerio.miner.pbm.Currency.GOLD) r.Gold -= price; else r.Diamond -= price;
                            AddProp(r, (uint)st.PropId, st.ActiveTime);
                        }
                        o.Add(new ResBuyPropResultMessage { modify_result = result });
                        o.Add(Currency(r));
                        if (st != null) o.Add(PropList(r, TypeOf((uint)st.PropId)));
                        break;
                    }
                case ReqWearing x:
                    {
                        Prop p = r.Props.Find(y => y.Uid == x.propUid && y.Type == x.propType);
                        if (p != null) r.Worn[p.Type] = p;
                        o.Add(new ResWearing { result = p != null ? Result.SUCCESS : Result.FAILURE });
                        o.Add(WearInfo(r));
                        break;
                    }
                case ReqCupInfo _:
                    {
                        ResCupInfo res = new ResCupInfo();
                        for (int i = 1; i < cups.Count; i++) res.cups.Add(CupInfo(r, i));
                        o.Add(res);
                        break;
                    }
                case ReqCurrentCupInfo _: o.Add(new ResCurrentCupInfo { cupdata = r.Cup > 0 ? CupInfo(r, r.Cup) : null }); break;
                case ReqBuyCup x:
                    {
                        Result result = r.Cup != 0 || x.sid != 1 || cups.Count < 2 ? Result.FAILURE : r.Diamond < cups[1].Price ? Result.INSUFFICIENT_DIAMOND : Result.SUCCESS;
                        if (result == Result.SUCCESS) { r.Diamond -= (uint)cups[1].Price; r.Cup = 1; r.CupExp = 0; StartQuests(r); }
                        o.Add(new ResBuyCup { result = result });
                        o.Add(Currency(r));
                        break;
                    }
                case ReqRoleQuests _:
                    {
                        ResRoleQuests res = new ResRoleQuests();
                        foreach (QuestState q in r.Quests) res.questData.Add(new QuestData { sid = (uint)q.Sid, uid = q.Uid, finish = q.Finish, canGetAward = q.Finish && !q.Claimed, finishTime = q.FinishTime });
                        o.Add(res);
                        break;
                    }
                case ReqQuestTargetInfo x:
                    {
                        ResQuestTargetInfo res = new ResQuestTargetInfo();
                        QuestState q = r.Quests.Find(y => y.Uid == x.uid);
                        if (q != null)
                            foreach (QuestTarget t in targets.FindAll(y => y.QuestSid == q.Sid))
                                res.targetData.Add(new QuestTargetData { sid = (uint)t.Sid, finish = Count(r, t) >= t.TargetValue, currentValue = (uint)Math.Min(Count(r, t), t.TargetValue) });
                        o.Add(res);
                        break;
                    }
                case ReqSendAwardByQuest x:
                    {
                        QuestState q = r.Quests.Find(y => y.Uid == x.QuestUid);
                        bool ok = q != null && q.Finish && !q.Claimed;
                        o.Add(new ResSendAwardByQuest { result = ok ? Result.SUCCESS : Result.FAILURE });
                        if (!ok) break;
                        q.Claimed = true;
                        foreach (int sid in quests.Find(y => y.Sid == q.Sid).AwardSid) Give(r, sid, o);
                        break;
                    }
                case ResScoreRanklist x:
                    {
                        List<Role> list = Ranked(x.rankType);
                        ResScoreRanklist res = new ResScoreRanklist { rankType = x.rankType };
                        for (int i = 0; i < list.Count && i < RANK_LIST_SIZE; i++)
                            res.scoreRanklist.Add(new ScoreRank { ranknum = (uint)(i + 1), roleUid = list[i].Uid, roleName = list[i].Name, score = Value(list[i], x.rankType), sid = RankSid(list[i].Score) });
                        o.Add(res);
                        break;
                    }
                case ReqRoleRank _:
                    o.Add(new ResRoleRank { scoreRank = Place(r, RankType.SCORE), goldRank = Place(r, RankType.GOLD), killRank = Place(r, RankType.KILL) });
                    break;
                case ReqSeasonInfo _:
                    {
                        ResSeasonInfo res = new ResSeasonInfo { seasonId = SEASON_ID, status = Status(), beginDate = SeasonBegin.ToString("yyyy-MM-dd HH:mm"), endDate = SeasonEnd.ToString("yyyy-MM-dd HH:mm"), joinMoney = SEASON_JOIN_DIAMOND, joinCount = (uint)SeasonRanked().Count };
                        foreach (int[] band in SEASON_BANDS)
                            for (int i = 2; i < band.Length; i++) res.seasonAward.Add(new SeasonAward { level = (uint)band[0], endPercent = (uint)band[1], award = AwardInfo(awards.Find(a => a.Sid == band[i])) });
                        o.Add(res);
                        break;
                    }
                case ReqRoleInfo _: o.Add(new ResRoleInfo { roleInfo = SeasonInfo(r) }); break;
                case ReqSeasonRank _:
                    {
                        ResSeasonRank res = new ResSeasonRank();
                        foreach (Role y in SeasonRanked()) res.roleInfo.Add(SeasonInfo(y));
                        o.Add(res);
                        break;
                    }
                case ReqJoinSeasonMessage _:
                    {
                        Result result = Status() != SeasonStatus.OPEN ? Result.SEASON_NOT_OPENED : r.Joined ? Result.FAILURE : r.Diamond < SEASON_JOIN_DIAMOND ? Result.INSUFFICIENT_DIAMOND : Result.SUCCESS;
                        if (result == Result.SUCCESS) { r.Diamond -= SEASON_JOIN_DIAMOND; r.Joined = true; r.JoinOrder = ++joins; }
                        o.Add(new ResJoinSeasonMessage { result = result });
                        o.Add(Currency(r));
                        break;
                    }
                case ReqGetAward _:
                    {
                        RoleInfo info = SeasonInfo(r);
                        o.Add(new ResGetAward { result = info.haveAward ? Result.SUCCESS : Result.FAILURE });
                        if (!info.haveAward) break;
                        r.AwardTaken = true;
                        foreach (int[] band in SEASON_BANDS)
                            for (int i = 2; i < band.Length; i++) if (band[0] == info.awardLevel) Give(r, band[i], o);
                        break;
                    }
                case ReqRevive _:
                    {
                        Result result = r.Diamond < reviveDiamond ? Result.INSUFFICIENT_DIAMOND : Result.SUCCESS;
                        if (result == Result.SUCCESS) r.Diamond -= reviveDiamond;
                        o.Add(new ResReviveResult { result = result });
                        o.Add(Currency(r));
                        break;
                    }
                case ReqUpBattleDataMessage x: r.Ore += x.ore; break;
                case ReqBattleEnd x:
                    {
                        r.Score += x.score; r.Kills += x.killNum; r.Gold += x.gold;
                        r.MaxScore = Math.Max(r.MaxScore, x.score);
                        if (r.Joined && Status() == SeasonStatus.OPEN)
                            r.SeasonScore = Math.Max(0, r.SeasonScore + (x.ranking >= 1 && x.ranking <= SEASON_POINTS.Length ? SEASON_POINTS[x.ranking - 1] : SEASON_POINTS_OTHER));
                        if (r.Cup > 0)
                        {
                            Add(r, "GAME", 1); Add(r, "GOLD", x.gold); Add(r, "KILL", x.killNum); Add(r, "SCORE", x.score); Add(r, "WIN", x.ranking == 1 ? 1u : 0u);
                            foreach (QuestState q in r.Quests)
                                if (!q.Finish && targets.FindAll(t => t.QuestSid == q.Sid).TrueForAll(t => Count(r, t) >= t.TargetValue))
                                {
                                    q.Finish = true;
                                    q.FinishTime = (uint)(now - DateTime.UnixEpoch).TotalSeconds;
                                }
                        }
                        o.Add(new ResBattleEnd());
                        break;
                    }
            }
        }

        private bool NameTaken(string name)
        {
            foreach (Role y in roles.Values) if (y.Name == name) return true;
            return false;
        }

        private static PropType TypeOf(uint sid)
        {
            switch (sid / 100)
            {
                case 1: return PropType.WEAPON;
                case 2: return PropType.BAG;
                case 3: return PropType.ROLE_MODEL;
                default: return PropType.LANTERN;
            }
        }

        /// <summary>Adds a prop for days (-1 forever), or lengthens an owned timed one.</summary>
        private Prop AddProp(Role r, uint sid, int days)
        {
            Prop p = r.Props.Find(y => y.Sid == sid);
            if (p == null) { p = new Prop { Uid = ++nextPropUid, Sid = sid, Type = TypeOf(sid), Until = DateTime.UtcNow }; r.Props.Add(p); }
            if (p.Until != DateTime.MaxValue) p.Until = days < 0 ? DateTime.MaxValue : p.Until.AddSeconds(days * DaySeconds);
            return p;
        }

        private void Expire(Role r)
        {
            DateTime now = DateTime.UtcNow;
            foreach (Prop p in r.Props.FindAll(y => y.Until <= now))
            {
                r.Props.Remove(p);
                if (r.Worn.GetValueOrDefault(p.Type) == p) r.Worn[p.Type] = r.Props.Find(y => y.Type == p.Type);
            }
        }

        private ResCurrency Currency(Role r)
        {
            return new ResCurrency { golds = r.Gold, diamonds = r.Diamond };
        }

        private ResWearInfo WearInfo(Role r)
        {
            ResWearInfo res = new ResWearInfo();
            foreach (Prop p in r.Worn.Values) if (p != null) res.propSids.Add(p.Sid);
            return res;
        }

        private ResPropList PropList(Role r, PropType type)
        {
            ResPropList res = new ResPropList { propType = type };
            foreach (Prop p in r.Props)
                if (p.Type == type)
                    res.props.Add(new PropData { propSid = p.Sid, propUid = p.Uid, equip = r.Worn.GetValueOrDefault(type) == p, expiryDate = p.Until == DateTime.MaxValue ? -1 : (int)Math.Ceiling((p.Until - DateTime.UtcNow).TotalSeconds / DaySeconds) });
            return res;
        }

        private CupData CupInfo(Role r, int sid)
        {
            return new CupData { sid = (uint)sid, equip = sid == r.Cup, uid = sid <= r.Cup ? (ulong)sid : 0, exp = sid == r.Cup ? r.CupExp : sid < r.Cup ? (uint)cups[sid].NeedExp : 0, canBuy = r.Cup == 0 && sid == 1, timeout = false, levelUp = sid < r.Cup ? 1u : 0u };
        }

        /// <summary>A new cup level starts the quests and their counters afresh; a finished quest not yet claimed stays claimable.</summary>
        private void StartQuests(Role r)
        {
            List<QuestState> old = r.Quests;
            r.Done.Clear();
            r.Quests = new List<QuestState>();
            foreach (Quest q in quests) r.Quests.Add(old.Find(y => y.Sid == q.Sid && y.Finish && !y.Claimed) ?? new QuestState { Uid = ++nextQuestUid, Sid = q.Sid });
        }

        private static void Add(Role r, string key, uint n)
        {
            uint v;
            r.Done.TryGetValue(key, out v);
            r.Done[key] = v + n;
        }

        private static int Count(Role r, QuestTarget t)
        {
            uint v;
            r.Done.TryGetValue(t.TargetType, out v);
            return (int)Math.Min(v, int.MaxValue);
        }

        /// <summary>Gives an Award row, then sends the currency and any cup level-ups it brings.</summary>
        private void Give(Role r, int awardSid, List<object> o)
        {
            AwardCfg a = awards.Find(y => y.Sid == awardSid);
            r.Gold += (uint)a.Gold; r.Diamond += (uint)a.Diamond;
            if (r.Cup > 0) r.CupExp += (uint)a.CupExp;
            if (a.AwardType == AwardTypes.PROP.ToString() && a.PropSid != 0) AddProp(r, (uint)a.PropSid, a.Time);
            o.RemoveAll(m => m is ResCurrency);
            o.Add(Currency(r));
            while (r.Cup > 0 && r.Cup < cups.Count - 1 && r.CupExp >= cups[r.Cup].NeedExp)
            {
                r.CupExp -= (uint)cups[r.Cup].NeedExp;
                o.Add(new ResCupLevelUp { formSid = (uint)r.Cup, sid = (uint)(++r.Cup) });
                StartQuests(r);
            }
        }

        private static Award AwardInfo(AwardCfg a)
        {
            return new Award { sid = (uint)a.Sid, gold = (uint)a.Gold, diamond = (uint)a.Diamond, cupExp = (uint)a.CupExp, propSid = (uint)a.PropSid, time = (uint)a.Time, awardType = a.AwardType == AwardTypes.PROP.ToString() ? AwardTypes.PROP : AwardTypes.CURRENCY };
        }

        private uint RankSid(uint score)
        {
            foreach (Ranking k in rankings) if (score >= k.MinScore && (k.MaxScore == -1 || score <= k.MaxScore)) return (uint)k.Sid;
            return (uint)rankings[0].Sid;
        }

        private static uint Value(Role r, RankType type)
        {
            return type == RankType.GOLD ? r.Gold : type == RankType.KILL ? r.Kills : type == RankType.ORE ? r.Ore : r.Score;
        }

        private List<Role> Ranked(RankType type)
        {
            List<Role> list = new List<Role>(roles.Values);
            list.Sort((a, b) => Value(a, type) != Value(b, type) ? Value(b, type).CompareTo(Value(a, type)) : a.Uid.CompareTo(b.Uid));
            return list;
        }

        private uint Place(Role r, RankType type)
        {
            int i = Ranked(type).IndexOf(r);
            return i < RANK_LIST_SIZE ? (uint)(i + 1) : 0;
        }

        private SeasonStatus Status()
        {
            DateTime now = DateTime.UtcNow;
            return now < SeasonBegin ? SeasonStatus.STAND_BY : now < SeasonEnd ? SeasonStatus.OPEN : SeasonStatus.CLOSE;
        }

        private List<Role> SeasonRanked()
        {
            List<Role> list = new List<Role>(roles.Values).FindAll(y => y.Joined);
            list.Sort((a, b) => a.SeasonScore != b.SeasonScore ? b.SeasonScore.CompareTo(a.SeasonScore) : a.JoinOrder.CompareTo(b.JoinOrder));
            return list;
        }

        private RoleInfo SeasonInfo(Role r)
        {
            if (!r.Joined) return new RoleInfo { roleUid = 0, roleName = r.Name };
            List<Role> list = SeasonRanked();
            int index = list.IndexOf(r) + 1, level = SEASON_BANDS[SEASON_BANDS.Length - 1][0];
            for (int i = SEASON_BANDS.Length - 1; i >= 0; i--)
                if (index <= (int)(list.Count * (SEASON_BANDS[i][1] / 100f)) + 1) level = SEASON_BANDS[i][0];
            return new RoleInfo { roleUid = r.Uid, roleName = r.Name, score = (uint)r.SeasonScore, index = (uint)index, awardLevel = level, haveAward = Status() == SeasonStatus.CLOSE && !r.AwardTaken };
        }
    }
}
