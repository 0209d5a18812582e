// Plain stand-in for the game's server: the players, accounts and sessions it keeps in memory,
// built only from what the client sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.entities.quest;
using com.jalvaria.core.entities.tutorial;
using com.jalvaria.core.exception.rest.annotation;

namespace Server
{
    public class PlayerStore
    {
        /// <summary>One player with everything a start reply carries. The *On fields hold the server
        /// time (ms) of the last change of each part, so a start call with a syncTimestamp gets only
        /// the parts changed since.</summary>
        public class PlayerData
        {
            public Player player;
            public PlayerProfile profile;
            public PlayerTutorial tutorial;
            public AppSettings settings;
            public List<Item> items = new List<Item>();
            public List<Quest> quests;
            public List<WonPrize> wonPrizes = new List<WonPrize>();
            public Device device;
            public string hashedPassword;
            public string facebookUid;
            public string facebookToken;
            public PrizeConfirmAction prizeConfirmation;
            public List<AbstractAppAction> receivedActions = new List<AbstractAppAction>();
            public HashSet<string> applied = new HashSet<string>();
            public long playerOn, itemsOn, profileOn, tutorialOn, questsOn, settingsOn;
        }

        private readonly Dictionary<string, PlayerData> sessions = new Dictionary<string, PlayerData>();
        private readonly HashSet<string> endedSessions = new HashSet<string>();
        private readonly List<PlayerData> players = new List<PlayerData>();

        /// <summary>Absolute address under which the server serves media (ends with '/').</summary>
        public string MediaAddress { get; }

        public PlayerStore(string mediaAddress)
        {
            MediaAddress = mediaAddress;
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>A new anonymous player: empty inventory, a blank profile, every tutorial not yet
        /// started, one quest of each type, default settings.</summary>
        public PlayerData NewPlayer()
        {
            PlayerData p = new PlayerData();
            p.player = new Player { id = NewId(), anonymous = true };
            p.profile = new PlayerProfile { id = NewId(), gender = Sex.UNDEFINED };
            p.tutorial = new PlayerTutorial { id = NewId() };
            foreach (PropertyInfo property in typeof(PlayerTutorial).GetProperties().Where(t => typeof(Tutorial).IsAssignableFrom(t.PropertyType)))
            {
                Tutorial tutorial = (Tutorial)Activator.CreateInstance(property.PropertyType);
                tutorial.id = NewId();
                property.SetValue(p.tutorial, tutorial);
            }
            p.quests = Enum.GetValues<QuestType>().Select(t => (Quest)Activator.CreateInstance(typeof(Quest).Assembly.GetType(typeof(Quest).Namespace + "." + t))).ToList();
            p.quests.ForEach(q => q.id = NewId());
            p.settings = new AppSettings { sounds = true, music = true, notifications = true };
            p.playerOn = p.itemsOn = p.profileOn = p.tutorialOn = p.questsOn = p.settingsOn = Now();
            players.Add(p);
            return p;
        }

        /// <summary>Set by a test: every session opened from then on has expired before its first request.</summary>
        public bool sessionsExpireAtOnce;

        public string OpenSession(PlayerData p)
        {
            string sessionId = NewId();
            sessions[sessionId] = p;
            if (sessionsExpireAtOnce) endedSessions.Add(sessionId);
            return sessionId;
        }

        /// <summary>Ends a session as the server does when one expires: its requests get 401, a start
        /// call with it opens a new session for the same player.</summary>
        public void EndSession(string sessionId)
        {
            if (sessionId != null && sessions.ContainsKey(sessionId))
            {
                endedSessions.Add(sessionId);
            }
        }

        /// <summary>The player of an open session, or null.</summary>
        public PlayerData Active(string sessionId)
        {
            return sessionId != null && !endedSessions.Contains(sessionId) && sessions.TryGetValue(sessionId, out PlayerData p) ? p : null;
        }

        /// <summary>The player of an open or ended session, or null.</summary>
        public PlayerData Known(string sessionId)
        {
            return sessionId != null && sessions.TryGetValue(sessionId, out PlayerData p) ? p : null;
        }

        public PlayerData ByEmail(string email)
        {
            return email == null ? null : players.FirstOrDefault(p => string.Equals(p.player.emailAddress, email.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public PlayerData ByUname(string uname)
        {
            return uname == null ? null : players.FirstOrDefault(p => string.Equals(p.player.uname, uname.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public PlayerData ByFacebookUid(string uid)
        {
            return uid == null ? null : players.FirstOrDefault(p => p.facebookUid == uid);
        }

        /// <summary>Turns the player into a registered one with a downloadable profile icon.</summary>
        public void MakeAccount(PlayerData p, string email, string uname, LoginMethod method)
        {
            p.player.emailAddress = email;
            p.player.uname = uname;
            p.player.anonymous = false;
            p.player.accountType = method;
            p.player.iconUrl = MediaAddress + "icon/" + p.player.id + ".png";
            p.playerOn = Now();
        }

        /// <summary>The start reply for a session: the session, and each part of the player changed
        /// since syncTimestamp (all of them for 0).</summary>
        public StartResponse StartReply(PlayerData p, string sessionId, long syncTimestamp)
        {
            StartResponse reply = new StartResponse
            {
                appSession = new AppSession { sessionId = sessionId },
                prizeResponse = new PrizeResponse { appPrizes = new List<AppPrize>(), lotteryExpectedOn = NextLottery() },
                wonPrizes = p.wonPrizes,
                ticketsInLottery = p.items.OfType<Ticket>().Count(t => t.used)
            };
            if (p.playerOn >= syncTimestamp) reply.player = p.player;
            if (p.itemsOn >= syncTimestamp) reply.items = p.items;
            if (p.profileOn >= syncTimestamp) reply.profile = p.profile;
            if (p.tutorialOn >= syncTimestamp) reply.playerTutorial = p.tutorial;
            if (p.questsOn >= syncTimestamp) reply.quests = p.quests;
            if (p.settingsOn >= syncTimestamp) reply.settings = p.settings;
            return reply;
        }

        /// <summary>The weekly lottery is drawn at the start of the next Sunday (UTC).</summary>
        private static DateTime NextLottery()
        {
            DateTime today = DateTime.UtcNow.Date;
            return today.AddDays(7 - (int)today.DayOfWeek);
        }

        /// <summary>Applies queued non-strict actions, each to the player of the session it was built
        /// with (or the requesting player). Returns the first reason an action was refused.</summary>
        public RestExceptionReason? Apply(List<AbstractAppAction> actions, PlayerData requester)
        {
            RestExceptionReason? refused = null;
            foreach (AbstractAppAction action in actions ?? new List<AbstractAppAction>())
            {
                PlayerData p = Known(action?.sessionId) ?? requester;
                if (p != null)
                {
                    refused ??= Apply(p, action);
                }
            }
            return refused;
        }

        /// <summary>Applies one action. Repeats (actions are resent after retries) change nothing.</summary>
        public RestExceptionReason? Apply(PlayerData p, AbstractAppAction action)
        {
            if (action == null) return null;
            p.receivedActions.Add(action);
            long now = Now();
            switch (action)
            {
                case ItemBoughtAction bought:
                    return AddItem(p, bought.item, true);
                case ItemLootedAction looted:
                    return AddItem(p, looted.item, false);
                case ItemFoundAction found:
                    if (found.questId != null && !p.quests.Any(q => q.id == found.questId)) return RestExceptionReason.QUEST_NOT_VALID;
                    if (found.questId == null && p.applied.Add("found:" + found.item?.auid))
                    {
                        p.player.lastEastereggOn = DateTimeOffset.FromUnixTimeMilliseconds(found.timestamp).UtcDateTime;
                        p.playerOn = now;
                    }
                    return AddItem(p, found.item, false);
                case EvaluateGameAction evaluated:
                    RestExceptionReason? refused = null;
                    foreach (AbstractAppAction nested in (evaluated.spentBoosts ?? new List<BoostSpentAction>()).Cast<AbstractAppAction>().Concat(evaluated.lootedItems ?? new List<ItemLootedAction>()))
                    {
                        refused ??= Apply(p, nested);
                    }
                    return refused;
                case BoostActivateAction activated:
                {
                    Boost boost = p.items.OfType<Boost>().FirstOrDefault(b => b.auid == activated.boostAuid);
                    if (boost == null) return RestExceptionReason.ITEM_NOT_VALID;
                    if (p.applied.Add("activate:" + boost.auid))
                    {
                        boost.automatic = true;
                        boost.gameAmount = boost.remainingGames = activated.gameAmount;
                        p.itemsOn = now;
                    }
                    return null;
                }
                case BoostSpentAction spent:
                {
                    Boost boost = p.items.OfType<Boost>().FirstOrDefault(b => b.auid == spent.boostAuid);
                    if (boost == null) return RestExceptionReason.ITEM_NOT_VALID;
                    if (p.applied.Add("spent:" + boost.auid + ":" + spent.gameResultId))
                    {
                        boost.remainingGames--;
                        p.itemsOn = now;
                    }
                    return null;
                }
                case SpendTicketAction spend:
                {
                    Ticket ticket = p.items.OfType<Ticket>().FirstOrDefault(t => t.auid == spend.ticketAuid);
                    if (ticket == null) return RestExceptionReason.ITEM_NOT_VALID;
                    ticket.used = true;
                    p.itemsOn = now;
                    return null;
                }
                case LotteryModeChangeAction mode:
                    p.player.manualLotteryMode = mode.manual;
                    p.playerOn = now;
                    return null;
                case TutorialGenderAction gender:
                    p.profile.gender = gender.gender;
                    p.profileOn = now;
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>A coin bag adds its coins, any other item joins the inventory; a bought item costs
        /// its price and is refused when the player has not enough coins.</summary>
        private RestExceptionReason? AddItem(PlayerData p, Item item, bool bought)
        {
            if (item == null || item.auid == null) return RestExceptionReason.ITEM_NOT_VALID;
            if (p.applied.Contains("item:" + item.auid)) return null;
            if (bought && p.player.coins < item.price) return RestExceptionReason.ITEM_NOT_VALID;
            p.applied.Add("item:" + item.auid);
            item.id ??= NewId();
            if (item is CoinBag bag)
            {
                p.player.coins += bag.coins;
                p.playerOn = Now();
            }
            else
            {
                p.items.Add(item);
                p.itemsOn = Now();
            }
            if (bought)
            {
                p.player.coins -= item.price;
                p.playerOn = Now();
            }
            return null;
        }
    }
}
