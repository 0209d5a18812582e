/*
 * Drives the game's menu scripts against a GameServer that each test starts for itself, covering
 * session start and renewal, queued actions, registration, login, Facebook sign-in, password
 * recovery, profile, settings and push ids. xUnit makes a new instance for every [Fact] and
 * disposes it afterwards. The constructor points GAME_SERVER_ADDRESS at the new server and resets
 * static sound and Facebook state, and Dispose stops the server and clears the variable, so tests
 * do not share a server. Most tests call Menu first, which builds the tagged menu objects, opens a
 * stored session and sends a start request. They then call script methods and use
 * Headless.RunUntil to wait for the client's reply handling. Finally they check both the client's
 * App state and the player's records in server.Store, and end by asserting that Headless.Errors is
 * empty.
 */
using System;
using System.IO;
using System.Linq;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GUI.UIElements.Portal;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Profile;
using Assets.MeldeBex.MainMenu.Settings;
using Assets.MeldeBex.PushNotification;
using Assets.MeldeBex.RegistrationAndLogin;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.principal.player;
using Facebook.Unity;
using PasswordForgotten;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>Jobs 2 to 11: the session and account jobs, each against the server stand-in.</summary>
    public class AccountAndSessionTests : IDisposable
    {
        /// <summary>
        /// Built per test instance; the constructor hands its BaseAddress to the client through
        /// GAME_SERVER_ADDRESS.
        /// </summary>
        private readonly GameServer server = new GameServer(0).Start();
        /// <summary>
        /// canvas, scrolling and immortal are filled in only by Menu, so a test must call Menu
        /// before it uses them.
        /// </summary>
        private CanvasManager canvas;
        private ScrollingManager scrolling;
        private GameObject immortal;

        public AccountAndSessionTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.BaseAddress);
            World.Fresh();
            SoundPreferences.UnmuteSoundGlobally();
            MusicService.startMusic();
            FB.StandInAccount = null;
        }

        public void Dispose()
        {
            // Clears the address after stopping the server, so an unreachable address set by a
            // test does not stay behind.
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", null);
        }

        /// <summary>The started main menu that the scripts look up: the immortal object, the canvas
        /// with its dialogues, the scrolling manager (its loading script already done) and the
        /// fullscreen dialogues' listener; and a session of the player on the server.</summary>
        private PlayerStore.PlayerData Menu(PlayerStore.PlayerData player = null)
        {
            // The scripts find these objects by tag, so each one is made through World.Tagged with
            // the tag they look up before the components are added.
            immortal = World.Tagged("ImmortalMonobehaviour");
            immortal.AddComponent<ImmortalMonoBehaviour>();
            immortal.AddComponent<PushNotificationReceiver>();
            immortal.AddComponent<PushNotificationRegister>();
            GameObject canvasObject = World.Tagged("CanvasManager");
            canvasObject.AddComponent<SoundSystem>();
            canvasObject.AddComponent<CanvasGroup>();
            canvas = canvasObject.AddComponent<CanvasManager>();
            // The standard UI panel is made with false as Panel's second argument and is then
            // tagged StandardUI and shown by hand; the full-screen panels below use the default.
            canvas.standardUIPanel = MenuWorld.Panel(FullScreenPanels.Unknown, false);
            canvas.standardUIPanel.tag = "StandardUI";
            canvas.standardUIPanel.SetActive(true);
            // Only these four dialogues are registered, each with an Ok button child.
            // RetryDialogue, which later tests wait for, is not among them and is checked only
            // through DisplayFullscreenDialogues.activeFullscreenDialogue.
            foreach (FullScreenPanels name in new[] { FullScreenPanels.LoadingDialogue, FullScreenPanels.RaffleDialogue, FullScreenPanels.Profile, FullScreenPanels.PasswordRecoveredDialogue })
            {
                GameObject panel = MenuWorld.Panel(name);
                new GameObject("Ok").AddComponent<Button>().transform.SetParent(panel.transform, false);
                canvas.fullScreenPanels.Add(panel);
            }
            World.Tagged("FullScreenCanvases").AddComponent<SoundSystem>();
            scrolling = World.Tagged("ScrollingManager").AddComponent<ScrollingManager>();
            World.Tagged("FullscreenDialogues").AddComponent<AppDownloadPushNotificationListener>();
            // One frame lets the added components start. By then the ScrollingManager object
            // carries an InitialLoadingScript, which is disabled, destroyed and marked finished
            // through scrollingMasterLoadingFinished, so the tests skip the loading flow.
            Headless.Frame();
            InitialLoadingScript loading = scrolling.GetComponent<InitialLoadingScript>();
            loading.enabled = false;
            UnityEngine.Object.Destroy(loading);
            scrolling.scrollingMasterLoadingFinished = true;

            // A start with the stored session, as a later run of the app sends it.
            player = player ?? server.Store.NewPlayer();
            // The server-side session is opened first and its id is stored on the application, so
            // the start request goes out under that player's session. A test that passes a player
            // from Account starts as that registered account; otherwise a new store player is
            // used.
            ApplicationHandler.GetJalvariaApplication().sessionId = server.Store.OpenSession(player);
            StartRequest request = new StartRequest { action = new StartAction() };
            ActionService.FillCommonFieldsInAction(request.action);
            bool started = false;
            // The reply is passed to HandleStartResponse as the app would, and the flag lets
            // RunUntil wait for it; no error callback is given.
            NetworkService.ExecuteTask(new StartTask(request), reply => { ApplicationHandler.HandleStartResponse(reply); started = true; }, null);
            Assert.True(Headless.RunUntil(() => started));
            // The profile button helper is added only after the start reply has set up the player.
            World.Tagged("ProfileButton").AddComponent<LoginProfileButtonHelper>();
            return player;
        }

        /// <summary>
        /// Creates a store player and turns it into a JALVARIA-method account whose stored password
        /// is a BCrypt hash of the plain one, which the login and profile tests later verify with
        /// BCrypt.Verify.
        /// </summary>
        private PlayerStore.PlayerData Account(string email, string uname, string password)
        {
            PlayerStore.PlayerData account = server.Store.NewPlayer();
            account.hashedPassword = BCrypt.Net.BCrypt.HashPassword(password);
            server.Store.MakeAccount(account, email, uname, LoginMethod.JALVARIA);
            return account;
        }

        /// <summary>
        /// Read afresh on each use instead of stored, so assertions see whatever application object
        /// ApplicationHandler returns at that moment.
        /// </summary>
        private static JalvariaApplication App => ApplicationHandler.GetJalvariaApplication();

        // Job 2
        [Fact]
        public void PauseSendsCloseAndResumeSendsStart()
        {
            PlayerStore.PlayerData player = Menu();
            // Pausing must make the client send a CloseAppAction, which shows up in the player's
            // receivedActions on the server.
            Headless.Pause(true);
            Assert.True(Headless.RunUntil(() => player.receivedActions.OfType<CloseAppAction>().Any()));
            // Before resuming, every swiping scene gets a fresh SwipingSceneManager with 18 as its
            // third argument, the same set-up the push test makes before a start is sent.
            foreach (SwipingScenes scene in Enum.GetValues(typeof(SwipingScenes)))
            {
                scrolling.swipingSceneManagers[scene] = new SwipingSceneManager(scene, scrolling, 18);
            }
            // The server-side coins change to 70 under the store's lock and playerOn is set to
            // now. The resume passes only if the client later shows 70, which it can get only from
            // the reply to a start sent after this point.
            lock (server.Store)
            {
                player.player.coins = 70;
                player.playerOn = PlayerStore.Now();
            }

            Headless.Pause(false);

            Assert.True(Headless.RunUntil(() => App.player.coins == 70));
            // Resuming also loads the SplashScreen scene.
            Assert.Contains("SplashScreen", Headless.LoadedScenes);
            Assert.Empty(Headless.Errors);
        }

        // Job 2: session renewal
        [Fact]
        public void ExpiredSessionIsRenewedAndTheRequestResent()
        {
            PlayerStore.PlayerData player = Menu();
            string expired = App.sessionId;
            // The client still holds this id, while the server has ended the session behind it.
            lock (server.Store) server.Store.EndSession(expired);

            // Initialize sends the push id under the dead session. The asserts below pass only if
            // the client got a new session and the push id still reached the same player.
            immortal.GetComponent<PushNotificationReceiver>().Initialize("push-1");

            Assert.True(Headless.RunUntil(() => App.pushNotificationRegistrationId == "push-1"));
            Assert.NotEqual(expired, App.sessionId);
            Assert.Equal("push-1", player.device.pushId);
            // Active returning the very same PlayerData shows that the renewed session belongs to
            // the original player and not to a new one.
            Assert.Same(player, server.Store.Active(App.sessionId));

            // A later expired session on the same request is renewed again; the save stays.
            string renewed = App.sessionId;
            lock (server.Store) server.Store.EndSession(renewed);
            immortal.GetComponent<PushNotificationReceiver>().Initialize("push-2");
            Assert.True(Headless.RunUntil(() => App.pushNotificationRegistrationId == "push-2"));
            Assert.NotEqual(renewed, App.sessionId);
            Assert.False(Headless.QuitCalled);
            // A single renewal must keep the save file at JALVARIA_APPLICATION_SAVELOCATION.
            Assert.True(FileUtils.CheckForExistingFile(ApplicationHandler.JALVARIA_APPLICATION_SAVELOCATION, null));

            // Two invalid sessions in a row on one request clear the saved data and quit.
            lock (server.Store)
            {
                server.Store.EndSession(App.sessionId);
                // With sessionsExpireAtOnce set, the request fails again after the renewal. The
                // app must then quit and the save file must be gone.
                server.Store.sessionsExpireAtOnce = true;
            }
            immortal.GetComponent<PushNotificationReceiver>().Initialize("push-3");
            Assert.True(Headless.RunUntil(() => Headless.QuitCalled));
            Assert.False(FileUtils.CheckForExistingFile(ApplicationHandler.JALVARIA_APPLICATION_SAVELOCATION, null));
            Assert.Empty(Headless.Errors);
        }

        // Job 3
        [Fact]
        public void ItemNotValidRefreshesTheItems()
        {
            PlayerStore.PlayerData player = Menu();
            // The server holds a ticket with auid ticket-1, while the queued action names a ticket
            // it doesn't know. The assertion passes once the client has reloaded its items and
            // ticket-1 is among its bought or looted tickets.
            lock (server.Store) player.items.Add(new Ticket { id = "t1", auid = "ticket-1" });
            SpendTicketAction spend = new SpendTicketAction { ticketAuid = "unknown-ticket" };
            ActionService.FillCommonFieldsInAction(spend);

            // Saving the action to disk is all the test does to get it sent; no request is made
            // directly.
            PersistencyService.SaveAbstractAppActionToHardDisk(spend);

            Assert.True(Headless.RunUntil(() => App.boughtTickets.Concat(App.lootedTickets).Any(t => t.auid == "ticket-1")));
            // The item refresh also opens the RaffleDialogue.
            Assert.Equal(FullScreenPanels.RaffleDialogue, DisplayFullscreenDialogues.activeFullscreenDialogue);

            // The same refresh (a request without a body) with no connection offers a retry.
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "http://127.0.0.1:1/");
            // With the address on port 1 the bodiless refresh cannot connect, and the client must
            // show the RetryDialogue.
            new ItemUpdateTask().ExecuteTask(null);
            Assert.True(Headless.RunUntil(() => DisplayFullscreenDialogues.activeFullscreenDialogue == FullScreenPanels.RetryDialogue));
            Assert.Empty(Headless.Errors);
        }

        // Job 4
        [Fact]
        public void QueuedActionReachesNonStrictAndLeavesTheQueue()
        {
            PlayerStore.PlayerData player = Menu();
            LotteryModeChangeAction mode = new LotteryModeChangeAction { manual = true };
            ActionService.FillCommonFieldsInAction(mode);

            PersistencyService.SaveAbstractAppActionToHardDisk(mode);

            // The send is over once nonStrictActionsSending is false again; by then the manual
            // lottery mode is set on the server and the disk queue is empty.
            Assert.True(Headless.RunUntil(() => !PersistencyService.nonStrictActionsSending));
            Assert.True(player.player.manualLotteryMode);
            Assert.Empty(PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions);

            // One queued while a send is out waits in the backup; a request that then fails keeps it queued.
            PersistencyService.nonStrictActionsSending = true;
            PersistencyService.SaveAbstractAppActionToHardDisk(mode);
            PersistencyService.nonStrictActionsSending = false;
            Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "http://127.0.0.1:1/");
            NetworkService.ExecuteTask(new PushIdTask(new PushIdRequest { action = new PushIdAction() }), null, null);
            Assert.True(Headless.RunUntil(() => DisplayFullscreenDialogues.activeFullscreenDialogue == FullScreenPanels.RetryDialogue));
            Assert.Single(PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions);
            Assert.Empty(Headless.Errors);
        }

        // Job 5
        [Fact]
        public void RegistrationSendsTheHashAndOpensTheProfile()
        {
            Menu();
            RegistrationScript script = new GameObject("Registration").AddComponent<RegistrationScript>();
            // RegistrationScript is given the GameObjects of its fields, unlike LoginScript below,
            // which takes the components themselves.
            script.userNameField = MenuWorld.Field<InputField>("UserName").gameObject;
            script.emailField = MenuWorld.Field<InputField>("Email").gameObject;
            script.passwordField = MenuWorld.Field<InputField>("Password").gameObject;
            script.errorField = MenuWorld.Field<Text>("Error").gameObject;
            script.userNameField.GetComponent<InputField>().text = "anna";
            // The email has surrounding spaces and capital letters, and the server record is later
            // looked up trimmed and in lower case, so both must be stripped on the way.
            script.emailField.GetComponent<InputField>().text = " Anna@Example.com ";
            // A three-character password is refused with passwordNotValid. The check happens
            // before RegisterButtonPressed returns, because the error text is asserted with no
            // frames run in between.
            script.passwordField.GetComponent<InputField>().text = "123";

            script.RegisterButtonPressed();
            Assert.Equal(TextUtils.LoadStringFromId("passwordNotValid"), script.errorField.GetComponent<Text>().text);

            script.passwordField.GetComponent<InputField>().text = "secret1";
            script.RegisterButtonPressed();

            Assert.True(Headless.RunUntil(() => !App.player.anonymous));
            PlayerStore.PlayerData account = server.Store.ByEmail("anna@example.com");
            // The server keeps a BCrypt hash that verifies against the typed password rather than
            // the password as entered.
            Assert.True(BCrypt.Net.BCrypt.Verify("secret1", account.hashedPassword));
            Assert.Equal("anna", App.player.uname);
            // A successful registration leaves the Profile panel active on the canvas.
            Assert.Equal(FullScreenPanels.Profile, canvas.activeUIPanel.GetComponent<PanelPropertiesScript>().panelName);
            Assert.Empty(Headless.Errors);
        }

        // Job 6
        [Fact]
        public void LoginWithSaltAndHashAndAWrongPassword()
        {
            // The account exists on the server before Menu runs, but Menu itself starts a new
            // player, which is why the player is still anonymous after the wrong password below.
            PlayerStore.PlayerData account = Account("bob@example.com", "bob", "secret1");
            Menu();
            LoginScript script = new GameObject("Login").AddComponent<LoginScript>();
            script.emailField = MenuWorld.Field<InputField>("Email");
            script.passwordField = MenuWorld.Field<InputField>("Password");
            script.errorField = MenuWorld.Field<Text>("Error");
            script.emailField.text = "Bob@example.com";
            script.passwordField.text = "wrong-password";

            script.LoginButtonPressed();
            // The wrong password must show AuthenticationText and keep the player anonymous. The
            // login that follows uses the same email with a capital letter and must still match
            // the lower-case account.
            Assert.True(Headless.RunUntil(() => script.errorField.text.Length > 0, 20));
            Assert.Equal(TextUtils.LoadStringFromId("AuthenticationText"), script.errorField.text);
            Assert.True(App.player.anonymous);

            script.passwordField.text = "secret1";
            script.LoginButtonPressed();

            Assert.True(Headless.RunUntil(() => !App.player.anonymous, 20));
            // After the login the app's player id is the account's, and the server's active
            // session maps to that account's PlayerData.
            Assert.Equal(account.player.id, App.player.id);
            Assert.Same(account, server.Store.Active(App.sessionId));
            Assert.Empty(Headless.Errors);
        }

        // Job 7
        [Fact]
        public void FacebookLoginOfAnUnknownAccountRegistersIt()
        {
            Menu();
            FB.StandInAccount = new FacebookStandInAccount
            {
                UserId = "fb-1", TokenString = "token-1", Name = "Carla Cook", FirstName = "Carla", LastName = "Cook",
                Email = "carla@example.com", Birthday = "05/17/1990", Gender = "female"
            };
            FacebookLoginRegisterScript script = new GameObject("Facebook").AddComponent<FacebookLoginRegisterScript>();
            script.errorText = MenuWorld.Field<Text>("Error");

            script.LoginWithFacebook();

            // The Facebook user id is unknown, so the client must register a new account. The
            // server then holds it under fb-1 with the Facebook email, and the name, login method
            // and gender reach the client.
            Assert.True(Headless.RunUntil(() => !App.player.anonymous));
            PlayerStore.PlayerData account = server.Store.ByFacebookUid("fb-1");
            Assert.Equal("carla@example.com", account.player.emailAddress);
            Assert.Equal(LoginMethod.FACEBOOK, App.player.accountType);
            Assert.Equal("Carla Cook", App.player.uname);
            Assert.Equal(Sex.FEMALE, App.playerProfile.gender);
            Assert.Empty(Headless.Errors);
        }

        // Job 7: a cancelled sign-in, a profile that can't be read, register pressed with no profile held
        [Fact]
        public void SocialSignInCancelAndProfileFailureStopAndRegisterSignsInFirst()
        {
            Menu();
            FacebookLoginRegisterScript script = new GameObject("Facebook").AddComponent<FacebookLoginRegisterScript>();
            script.errorText = MenuWorld.Field<Text>("Error");
            script.email = MenuWorld.Field<InputField>("Email");
            script.userName = MenuWorld.Field<InputField>("UserName");

            // Cancelled: no profile is asked for and no error shows.
            script.LoginWithFacebook();
            Headless.RunFrames(10);
            Assert.False(FB.IsLoggedIn);
            Assert.Equal("", script.errorText.text);

            // Signed in, but the profile request keeps failing: after a few tries the failure shows.
            FB.StandInAccount = new FacebookStandInAccount { UserId = "fb-2", TokenString = "token-2", Name = "Dan Dale", Email = "dan@example.com" };
            script.LoginWithFacebook();
            // One frame after LoginWithFacebook the sign-in is done. The account is then taken
            // away so that the profile requests that follow keep failing, and the client must give
            // up and show LoginFailed.
            Headless.Frame();
            FacebookStandInAccount account = FB.StandInAccount;
            FB.StandInAccount = null;
            Assert.True(Headless.RunUntil(() => script.errorText.text == TextUtils.LoadStringFromId("LoginFailed")));

            // Register pressed with no profile held (as after a failed login): it signs in and registers.
            FB.StandInAccount = account;
            script.email.text = "dan@example.com";
            script.userName.text = "Dan Dale";
            script.RegisterButtonClicked();
            Assert.True(Headless.RunUntil(() => !App.player.anonymous));
            Assert.Equal("dan@example.com", server.Store.ByFacebookUid("fb-2").player.emailAddress);
            Assert.Empty(Headless.Errors);
        }

        // Job 8
        [Fact]
        public void PasswordForgottenForKnownAndUnknownEmail()
        {
            Account("dora@example.com", "dora", "secret1");
            Menu();
            PasswordForgottenScript script = new GameObject("PasswordForgotten").AddComponent<PasswordForgottenScript>();
            script.emailForPasswordForgotten = MenuWorld.Field<InputField>("Email");
            script.errorText = MenuWorld.Field<Text>("Error");
            // An email with no account must give playerNotFound in the error text.
            script.emailForPasswordForgotten.text = "nobody@example.com";

            script.OkButtonPressed();
            Assert.True(Headless.RunUntil(() => script.errorText.text.Length > 0));
            Assert.Equal(TextUtils.LoadStringFromId("playerNotFound"), script.errorText.text);

            // A known email, typed with a capital letter, must open PasswordRecoveredDialogue and
            // leave the error text empty.
            script.emailForPasswordForgotten.text = "Dora@example.com";
            script.OkButtonPressed();

            Assert.True(Headless.RunUntil(() => DisplayFullscreenDialogues.activeFullscreenDialogue == FullScreenPanels.PasswordRecoveredDialogue));
            Assert.Equal("", script.errorText.text);
            Assert.Empty(Headless.Errors);
        }

        // Job 9
        [Fact]
        public void ProfileUpdateWithNewPasswordAndAge()
        {
            // Menu gets the account from Account, so the session and the profile form belong to a
            // registered player with an email.
            PlayerStore.PlayerData account = Menu(Account("eva@example.com", "eva", "secret1"));
            GameObject form = new GameObject("Profile");
            // The form stays inactive while its fields are wired and is activated afterwards. The
            // email assertion below shows that ProfileScript fills its fields on activation, when
            // they are already set.
            form.SetActive(false);
            ProfileScript script = form.AddComponent<ProfileScript>();
            // Every public InputField field of ProfileScript is set by reflection to a field of
            // the same name, so an added InputField field needs no change here.
            foreach (var field in typeof(ProfileScript).GetFields().Where(f => f.FieldType == typeof(InputField)))
            {
                field.SetValue(script, MenuWorld.Field<InputField>(field.Name));
            }
            script.femaleButton = MenuWorld.Field<Button>("Female");
            script.maleButton = MenuWorld.Field<Button>("Male");
            script.errorText = MenuWorld.Field<Text>("Error");
            GameObject ages = new GameObject("Ages");
            ages.transform.SetParent(form.transform, false);
            AgeButtonsCollection collection = ages.AddComponent<AgeButtonsCollection>();
            // Six age buttons, Age0 to Age5. Pressing index 2 must store the range 30 to 39 on the
            // server and leave that button non-interactable.
            collection.ageButtons = Enumerable.Range(0, 6).Select(i => MenuWorld.Field<Button>("Age" + i)).ToArray();
            form.SetActive(true);
            Assert.Equal("eva@example.com", script.emailField.text);

            script.firstNameField.text = "Eva";
            script.cityField.text = "Bern";
            script.passwordField.text = "newsecret";
            collection.AgeButtonPressed(2);
            script.SetIsMale(false);
            script.SaveButtonPressed();

            // Waits for the profile reply. The server record then has the city, the age range, the
            // gender and a password hash that matches newsecret.
            Assert.True(Headless.RunUntil(() => App.playerProfile.firstName == "Eva", 20));
            Assert.Equal("Bern", account.profile.city);
            Assert.Equal(30, account.profile.minAge);
            Assert.Equal(39, account.profile.maxAge);
            Assert.Equal(Sex.FEMALE, account.profile.gender);
            Assert.True(BCrypt.Net.BCrypt.Verify("newsecret", account.hashedPassword));
            Assert.False(collection.ageButtons[2].interactable);
            Assert.Empty(Headless.Errors);
        }

        // Job 10
        [Fact]
        public void SettingsSwitchesAreAppliedAndSaved()
        {
            PlayerStore.PlayerData player = Menu();
            // A MusicService object with an AudioSource and one clip is set up first, and RunUntil
            // below waits for it to play before any switch is touched.
            GameObject music = new GameObject("Music");
            music.tag = "MusicService";
            AudioSource source = music.AddComponent<AudioSource>();
            music.AddComponent<MusicService>().backgroundMusicClips = new[] { Resources.Load<AudioClip>("music") };
            GameObject page = new GameObject("Settings");
            page.SetActive(false);
            SettingsScript script = page.AddComponent<SettingsScript>();
            script.soundButton = MenuWorld.Field<Button>("Sound");
            script.soundButton.gameObject.AddComponent<SoundButtonController>();
            script.musicButton = MenuWorld.Field<Button>("MusicSwitch");
            script.musicButton.gameObject.AddComponent<MusicButtonController>();
            script.notificationsButton = MenuWorld.Field<Button>("Notifications");
            script.newsletterButton = MenuWorld.Field<Button>("Newsletter");
            script.tutorialButton = MenuWorld.Field<Button>("Tutorial");
            script.tutorialButton.transform.SetParent(new GameObject("TutorialRow").transform, false);
            foreach (Button button in new[] { script.notificationsButton, script.newsletterButton, script.tutorialButton })
            {
                button.gameObject.AddComponent<SwitchButtonController>();
            }
            foreach (Button button in new[] { script.soundButton, script.musicButton, script.notificationsButton, script.newsletterButton, script.tutorialButton })
            {
                button.gameObject.AddComponent<Image>();
            }
            script.errorText = MenuWorld.Field<Text>("Error");
            page.SetActive(true);
            Assert.True(Headless.RunUntil(() => source.isPlaying));

            // The sound and music buttons are found through the SwitchButtonController type
            // although SoundButtonController and MusicButtonController were added. Both are
            // switched off, then Save sends the settings.
            script.soundButton.GetComponent<SwitchButtonController>().Clicked();
            script.musicButton.GetComponent<SwitchButtonController>().Clicked();
            script.SaveButtonPressed();

            // After the reply the server has music and sounds off and notifications still on, the
            // music has stopped and sound is muted globally.
            Assert.True(Headless.RunUntil(() => !App.appSettings.music));
            Assert.False(player.settings.music);
            Assert.False(player.settings.sounds);
            Assert.True(player.settings.notifications);
            Assert.False(source.isPlaying);
            Assert.True(SoundPreferences.soundGlobalMute);

            // With no settings stored, Save sends the switches as they stand and stores them.
            App.appSettings = null;
            page.SetActive(false);
            page.SetActive(true);
            script.notificationsButton.GetComponent<SwitchButtonController>().Clicked();
            script.SaveButtonPressed();
            Assert.True(Headless.RunUntil(() => App.appSettings != null));
            Assert.False(player.settings.notifications);
            Assert.False(App.appSettings.notifications);
            Assert.Empty(Headless.Errors);
            // The global mute is static, so it is lifted again before the next test.
            SoundPreferences.UnmuteSoundGlobally();
        }

        // Job 11
        [Fact]
        public void PushIdIsRegisteredAndAPushSendsStart()
        {
            PlayerStore.PlayerData player = Menu();
            foreach (SwipingScenes scene in Enum.GetValues(typeof(SwipingScenes)))
            {
                scrolling.swipingSceneManagers[scene] = new SwipingSceneManager(scene, scrolling, 18);
            }

            // The first check has no stored id and asks Android through getPushId(). The callback
            // with push-7 then registers that id with the server.
            PushNotificationRegister.CheckForPushId();
            Assert.Contains("getPushId()", Headless.AndroidCalls);
            immortal.GetComponent<PushNotificationRegister>().RegisterCallBack("push-7");
            Assert.True(Headless.RunUntil(() => App.pushNotificationRegistrationId == "push-7"));
            Assert.Equal("push-7", player.device.pushId);

            // The next start has the id stored for this version: the listeners are told at once.
            ReadyListener listener = new ReadyListener();
            immortal.GetComponent<PushNotificationReceiver>().RegisterListener(listener);
            // The second check finds the id stored and tells the listener at once. As a result
            // ready becomes 1 and getPushId() has still been called only once.
            PushNotificationRegister.CheckForPushId();
            Assert.Equal(1, listener.ready);
            Assert.Single(Headless.AndroidCalls, "getPushId()");

            // A push text without a subtitle, or without the alert's end marker, has those fields empty.
            Assert.Equal("Hi", PushNotificationFieldReaderUtil.GetTitle("'title': 'Hi title'"));
            Assert.Equal("", PushNotificationFieldReaderUtil.GetSubtitle("'title': 'Hi title'"));
            Assert.Equal("", PushNotificationFieldReaderUtil.GetAlert("'alert': 'Hello'"));

            lock (server.Store)
            {
                player.player.coins = 30;
                player.playerOn = PlayerStore.Now();
            }
            // The coins changed to 30 on the server can reach the client only through a start
            // reply, so the wait shows that the APP_DOWNLOAD_REWARD push sent a start.
            immortal.GetComponent<PushNotificationReceiver>().PushNotificationCallBack("APP_DOWNLOAD_REWARD");

            Assert.True(Headless.RunUntil(() => App.player.coins == 30));
            Assert.Empty(Headless.Errors);
        }

        /// <summary>
        /// Counts ReadyToListenForPushNotifications calls so the test can check that the listener
        /// is told exactly once; messages are ignored.
        /// </summary>
        private class ReadyListener : AbstractPushNotificationListener
        {
            public int ready;

            public void MessageReceived(string lastMessage) { }

            public void ReadyToListenForPushNotifications() { ready++; }
        }
    }
}
