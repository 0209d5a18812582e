// Plain stand-in for the game's server: answers, on 127.0.0.1 only, every path the client sends,
// in the forms PostRequest reads, and serves blank placeholder media. Not the real server.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.match;
using com.jalvaria.core.entities.principal.customer;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.exception.rest.annotation;
using Newtonsoft.Json;

namespace Server
{
    public class GameServer
    {
        /// <summary>The client's session header (the body-less GETs have no action to carry it).</summary>
        private const string SessionHeader = "SESSION_ID";

        // A 16x16 white PNG.
        private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFElEQVR42mP4TyJgGNUwqmH4agAAr639H23ooMoAAAAASUVORK5CYII=");

        private static readonly Dictionary<string, Type> Requests = new Dictionary<string, Type>
        {
            ["start"] = typeof(StartRequest),
            ["device/register"] = typeof(DeviceRequest),
            ["account/salt"] = typeof(SaltRequest),
            ["account/login"] = typeof(LoginRequest),
            ["account/register"] = typeof(RegisterRequest),
            ["account/login/facebook"] = typeof(LoginSocialRequest),
            ["account/register/facebook"] = typeof(RegisterSocialRequest),
            ["account/password-forgotten"] = typeof(PasswordForgotRequest),
            ["account/logout"] = typeof(LogoutRequest),
            ["device/pushid"] = typeof(PushIdRequest),
            ["non-strict/"] = typeof(NonStrictRequest),
            ["player/update-profile"] = typeof(ProfileUpdateRequest),
            ["player/update-profile-image"] = typeof(ProfileImageUpdateRequest),
            ["player/update-settings"] = typeof(SettingsUpdateRequest),
            ["prize/confirm-prize"] = typeof(PrizeConfirmRequest),
            ["match/sp/play"] = typeof(PlaySpRequest),
            ["match/game/evaluate"] = typeof(EvaluateGameRequest),
            ["lottery/spend-ticket"] = typeof(SpendTicketRequest),
            ["banner/remind"] = typeof(BannerRemindRequest),
        };

        // Calls answered with a StartResponse: they open sessions, so they never answer 401.
        private static readonly HashSet<string> StartCalls = new HashSet<string>
        {
            "start", "device/register", "account/login", "account/register", "account/login/facebook", "account/register/facebook", "account/logout"
        };

        private record Reply(int status, byte[] body, string contentType);

        private readonly HttpListener listener = new HttpListener();

        public int Port { get; }
        public string BaseAddress => "http://127.0.0.1:" + Port + "/";
        public PlayerStore Store { get; }

        /// <summary>Port 0 picks a free port.</summary>
        public GameServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            Store = new PlayerStore(BaseAddress + "media/");
            listener.Prefixes.Add(BaseAddress);
        }

        public GameServer Start()
        {
            listener.Start();
            Task.Run(Listen);
            return this;
        }

        public void Stop()
        {
            listener.Close();
        }

        private async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (Store)
                {
                    reply = Route(path, text, context.Request.Headers);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                reply = Fail(RestExceptionReason.UNKNOWN, false, 500);
            }
            HttpListenerResponse response = context.Response;
            try
            {
                response.StatusCode = reply.status;
                response.Headers["TIMESTAMP"] = PlayerStore.Now().ToString();
                if (reply.body != null)
                {
                    response.ContentType = reply.contentType;
                    response.ContentLength64 = reply.body.Length;
                    response.OutputStream.Write(reply.body, 0, reply.body.Length);
                }
                response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private Reply Route(string path, string text, NameValueCollection headers)
        {
            if (path.StartsWith("media/"))
            {
                return Media(path);
            }
            if (path == "player/items" || path == "player/quests")
            {
                PlayerStore.PlayerData player = Store.Active(headers[SessionHeader]);
                if (player == null) return Unauthorized();
                return path == "player/items" ? Json(new ItemsResponse { items = player.items }) : Json(new QuestsResponse { quests = player.quests });
            }
            if (!Requests.TryGetValue(path, out Type requestType))
            {
                return Fail(RestExceptionReason.UNKNOWN, false, 404);
            }

            object request = string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject(text, requestType, JsonUtils.GetJsonSerializerSettings());
            AbstractAppAction action = request == null ? null : (AbstractAppAction)requestType.GetProperty("action").GetValue(request);
            List<AbstractAppAction> queued = request == null ? null : (List<AbstractAppAction>)requestType.GetProperty("nonStrictActions").GetValue(request);

            string sessionId = action?.sessionId ?? headers[SessionHeader];
            PlayerStore.PlayerData p = Store.Active(sessionId);
            if (p == null && !StartCalls.Contains(path))
            {
                return Unauthorized();
            }
            // The queued actions are applied first; a refusal of one is reported on non-strict/ only.
            RestExceptionReason? refused = Store.Apply(queued, p);
            bool processed = queued != null && queued.Count > 0;
            PlayerStore.PlayerData account;

            switch (path)
            {
                case "start":
                    if (p == null)
                    {
                        p = Store.Known(sessionId) ?? Store.NewPlayer();
                        sessionId = Store.OpenSession(p);
                    }
                    return Json(Store.StartReply(p, sessionId, ((StartAction)action).syncTimestamp));

                case "device/register":
                    DeviceAction device = (DeviceAction)action;
                    p = (device.portAccount ? Store.Known(device.sessionId) : null) ?? Store.NewPlayer();
                    p.device = device.device;
                    return Json(Store.StartReply(p, Store.OpenSession(p), 0));

                case "account/register":
                    RegisterAction register = (RegisterAction)action;
                    if (Store.ByEmail(register.emailAddress) != null) return Fail(RestExceptionReason.EMAIL_ALREADY_EXISTS, processed);
                    if (Store.ByUname(register.uname) != null) return Fail(RestExceptionReason.USER_ALREADY_EXISTS, processed);
                    if (register.hashedPassword == null || register.hashedPassword.Length < 29) return Fail(RestExceptionReason.BEAN_VALIDATION, processed);
                    if (p == null || !p.player.anonymous)
                    {
                        p = Store.NewPlayer();
                        sessionId = Store.OpenSession(p);
                    }
                    p.hashedPassword = register.hashedPassword;
                    Store.MakeAccount(p, register.emailAddress, register.uname, LoginMethod.JALVARIA);
                    return Json(Store.StartReply(p, sessionId, register.syncTimestamp));

                case "account/salt":
                    account = Store.ByEmail(((SaltAction)action).email);
                    if (account?.hashedPassword == null) return Fail(RestExceptionReason.AUTHENTICATION, processed);
                    // A BCrypt hash starts with its salt: "$2a$" + cost + "$" + 22 characters.
                    return Json(new SaltResponse { salt = account.hashedPassword.Substring(0, 29) });

                case "account/login":
                    LoginAction login = (LoginAction)action;
                    account = Store.ByEmail(login.email);
                    if (account?.hashedPassword == null || account.hashedPassword != login.hashedPassword) return Fail(RestExceptionReason.AUTHENTICATION, processed);
                    return Json(Store.StartReply(account, Store.OpenSession(account), 0));

                case "account/login/facebook":
                    LoginSocialAction socialLogin = (LoginSocialAction)action;
                    account = Store.ByFacebookUid(socialLogin.uid);
                    if (account == null) return Fail(RestExceptionReason.SOCIAL_ACCOUNT_NOT_EXISTING, processed);
                    account.facebookToken = socialLogin.accessToken;
                    return Json(Store.StartReply(account, Store.OpenSession(account), 0));

                case "account/register/facebook":
                    RegisterSocialAction socialRegister = (RegisterSocialAction)action;
                    if (socialRegister.socialAccount?.uid == null) return Fail(RestExceptionReason.SOCIAL_AUTHENTICATION, processed);
                    if (Store.ByEmail(socialRegister.socialAccount.emailAddress) != null) return Fail(RestExceptionReason.EMAIL_ALREADY_EXISTS, processed);
                    if (Store.ByUname(socialRegister.uname) != null || Store.ByFacebookUid(socialRegister.socialAccount.uid) != null) return Fail(RestExceptionReason.USER_ALREADY_EXISTS, processed);
                    if (p == null || !p.player.anonymous)
                    {
                        p = Store.NewPlayer();
                        sessionId = Store.OpenSession(p);
                    }
                    p.facebookUid = socialRegister.socialAccount.uid;
                    p.facebookToken = socialRegister.socialAccount.accessToken;
                    Store.MakeAccount(p, socialRegister.socialAccount.emailAddress, socialRegister.uname, LoginMethod.FACEBOOK);
                    p.profile.firstName = socialRegister.firstName;
                    p.profile.lastName = socialRegister.lastName;
                    p.profile.birthday = socialRegister.birthday;
                    p.profile.gender = socialRegister.gender;
                    p.profileOn = PlayerStore.Now();
                    return Json(Store.StartReply(p, sessionId, socialRegister.syncTimestamp));

                case "account/password-forgotten":
                    account = Store.ByEmail(((PasswordForgotAction)action).email);
                    if (account == null) return Fail(RestExceptionReason.PLAYER_NOT_FOUND, processed);
                    if (account.hashedPassword == null) return Fail(RestExceptionReason.SOCIAL_PASSWORD_RECOVER, processed);
                    // The real server mails a recovery link; the stand-in sends no mail.
                    return Empty();

                case "account/logout":
                    Store.EndSession(sessionId);
                    p = Store.NewPlayer();
                    return Json(Store.StartReply(p, Store.OpenSession(p), 0));

                case "device/pushid":
                    p.device ??= new Device();
                    p.device.pushId = ((PushIdAction)action).pushId;
                    return Empty();

                case "non-strict/":
                    refused ??= Store.Apply(p, action);
                    return refused == null ? Empty() : Fail(refused.Value, processed, 207);

                case "player/update-profile":
                    return UpdateProfile(p, (ProfileUpdateAction)action, processed);

                case "player/update-settings":
                    p.settings = ((SettingsUpdateAction)action).appSettings ?? p.settings;
                    p.settingsOn = PlayerStore.Now();
                    return Empty();

                case "prize/confirm-prize":
                    p.prizeConfirmation = (PrizeConfirmAction)action;
                    p.wonPrizes.Clear();
                    return Empty();

                case "match/sp/play":
                    return Json(Play((PlaySpAction)action));

                case "match/game/evaluate":
                case "lottery/spend-ticket":
                    RestExceptionReason? reason = Store.Apply(p, action);
                    return reason == null ? Empty() : Fail(reason.Value, processed);

                default:
                    // player/update-profile-image, banner/remind: nothing to keep.
                    return Empty();
            }
        }

        private Reply UpdateProfile(PlayerStore.PlayerData p, ProfileUpdateAction update, bool processed)
        {
            PlayerStore.PlayerData other = Store.ByEmail(update.emailAddress);
            if (other != null && other != p) return Fail(RestExceptionReason.EMAIL_ALREADY_EXISTS, processed);
            other = Store.ByUname(update.uname);
            if (other != null && other != p) return Fail(RestExceptionReason.USER_ALREADY_EXISTS, processed);
            if (update.hashedPassword != null)
            {
                // The new hash must be made with the salt the server handed out for this account.
                if (p.hashedPassword == null || update.hashedPassword.Length < 29 || update.hashedPassword.Substring(0, 29) != p.hashedPassword.Substring(0, 29))
                {
                    return Fail(RestExceptionReason.SALT_NOT_MATCHING, processed);
                }
                p.hashedPassword = update.hashedPassword;
            }
            p.player.emailAddress = update.emailAddress ?? p.player.emailAddress;
            p.player.uname = update.uname ?? p.player.uname;
            PlayerProfile profile = p.profile;
            // The client leaves out the fields that were left empty: they keep their value.
            profile.firstName = update.firstName ?? profile.firstName;
            profile.lastName = update.lastName ?? profile.lastName;
            profile.street = update.street ?? profile.street;
            profile.number = update.number ?? profile.number;
            profile.zipCode = update.zipCode ?? profile.zipCode;
            profile.city = update.city ?? profile.city;
            profile.country = update.country ?? profile.country;
            profile.birthday = update.birthday ?? profile.birthday;
            profile.gender = update.gender ?? profile.gender;
            profile.minAge = update.minAge ?? profile.minAge;
            profile.maxAge = update.maxAge ?? profile.maxAge;
            profile.updatedOn = DateTime.UtcNow;
            p.playerOn = p.profileOn = PlayerStore.Now();
            return Empty();
        }

        /// <summary>A game of the asked type with its media served here; games with a question get
        /// one about the (blank, white) advert.</summary>
        private PlaySpResponse Play(PlaySpAction action)
        {
            string id = PlayerStore.NewId();
            string media = Store.MediaAddress;
            Game game = (Game)Activator.CreateInstance(typeof(Game).Assembly.GetType(typeof(Game).Namespace + "." + action.gameType));
            game.id = id;
            game.gameMediaTargeting = new GameMediaTargeting
            {
                gameMedia = new GameMedia { id = PlayerStore.NewId(), mediaUrl = media + "game/" + id + (game is SpotGame ? ".mp4" : ".png") },
                banner = new Banner { id = PlayerStore.NewId(), bannerUrl = media + "banner/" + id + ".png" }
            };
            if (game is FindDifferencesGame findDifferences)
            {
                findDifferences.faultyMedia = new GameMedia { id = PlayerStore.NewId(), mediaUrl = media + "faulty/" + id + ".png" };
                // Five spots, one in each fifth of the width, anywhere in the inner height.
                findDifferences.differences = Enumerable.Range(0, 5)
                    .Select(i => new Position { x = (i + 0.2f + 0.6f * Random.Shared.NextSingle()) / 5f, y = 0.1f + 0.8f * Random.Shared.NextSingle() })
                    .ToList();
            }
            System.Reflection.PropertyInfo question = game.GetType().GetProperty("question");
            if (question != null)
            {
                List<QuestionAnswer> answers = new[] { "White", "Black", "Red", "Blue" }
                    .Select((caption, i) => new QuestionAnswer { id = PlayerStore.NewId(), caption = caption, correct = i == 0 })
                    .OrderBy(a => Random.Shared.Next())
                    .ToList();
                question.SetValue(game, new GameQuestion { id = PlayerStore.NewId(), caption = "Which colour was the advert?", possibleAnswers = answers });
            }
            return new PlaySpResponse { game = game, gameResult = new GameResult { id = PlayerStore.NewId() } };
        }

        private static Reply Media(string path)
        {
            if (path.EndsWith(".png")) return new Reply(200, BlankPng, "image/png");
            if (path.EndsWith(".mp4")) return new Reply(200, new byte[0], "video/mp4");
            return new Reply(404, null, null);
        }

        private static Reply Json(object body)
        {
            return new Reply(200, Encoding.UTF8.GetBytes(JsonUtils.SerializeObject(body)), "application/json");
        }

        private static Reply Empty()
        {
            return new Reply(204, null, null);
        }

        private static Reply Unauthorized()
        {
            return Fail(RestExceptionReason.SESSION_NOT_VALID, false, 401);
        }

        private static Reply Fail(RestExceptionReason reason, bool processedNonStrict, int status = 0)
        {
            if (status == 0)
            {
                status = reason switch
                {
                    RestExceptionReason.AUTHENTICATION => 403,
                    RestExceptionReason.PLAYER_NOT_FOUND or RestExceptionReason.SOCIAL_ACCOUNT_NOT_EXISTING => 404,
                    _ => 400
                };
            }
            RestExceptionResponseBody body = new RestExceptionResponseBody { reason = reason, processedNonStrict = processedNonStrict };
            return new Reply(status, Encoding.UTF8.GetBytes(JsonUtils.SerializeObject(body)), "application/json");
        }
    }
}
