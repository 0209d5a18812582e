/*
 * Checks that the login and registration popups refuse bad input before anything is sent. For each
 * refused case, the text for that check's id must appear in the error field, and no loading
 * dialogue may open. A third test checks that the texts file loads before its callback runs and
 * that an unknown id answers with an empty string. Each test starts from World.Fresh and builds
 * only the fields that its script reads.
 */
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>The login and registration forms refuse bad input with the text of its id.</summary>
    public class InputChecksTests
    {
        // The text of the id, which the texts file must have.
        private static string Shown(string id)
        {
            // The text is checked to be non-empty, so a compare against a missing message cannot
            // pass just because two empty strings match.
            string text = TextUtils.LoadStringFromId(id);
            Assert.NotEqual("", text);
            return text;
        }

        [Fact]
        public void LoginRefusesAMalformedEmailAndAShortPassword()
        {
            World.Fresh();
            // The login test puts a SoundSystem on the CanvasManager-tagged object. The
            // registration test has no such step.
            World.Tagged("CanvasManager").AddComponent<SoundSystem>();
            LoginScript login = new GameObject("LoginPopup").AddComponent<LoginScript>();
            login.emailField = MenuWorld.Field<InputField>("Email");
            login.passwordField = MenuWorld.Field<InputField>("Password");
            login.errorField = MenuWorld.Field<Text>("Error");

            // This email has no at-sign, so the email check fails first even though the
            // seven-character password would be accepted.
            login.emailField.text = "player.example.org";
            login.passwordField.text = "secret1";
            login.LoginButtonPressed();
            Assert.Equal(Shown("emailNotValid"), login.errorField.text);

            // Surrounding spaces and capitals still pass the email check, so the error moves on to
            // the five-character password. The seven-character password above was accepted, so the
            // limit lies between five and seven.
            login.emailField.text = " Player@Example.org ";
            login.passwordField.text = "12345";
            login.LoginButtonPressed();
            Assert.Equal(Shown("passwordNotValid"), login.errorField.text);

            // Nothing was sent: no loading dialogue.
            Assert.Equal(FullScreenPanels.Unknown, DisplayFullscreenDialogues.activeFullscreenDialogue);
            // No errors were logged while the two refusals happened.
            Assert.Empty(Headless.Errors);
        }

        [Fact]
        public void RegistrationRefusesAnEmptyEmailAShortPasswordAndAShortUserName()
        {
            World.Fresh();
            RegistrationScript registration = new GameObject("RegistrationPopup").AddComponent<RegistrationScript>();
            InputField email = MenuWorld.Field<InputField>("Email");
            InputField password = MenuWorld.Field<InputField>("Password");
            InputField userName = MenuWorld.Field<InputField>("UserName");
            Text error = MenuWorld.Field<Text>("Error");
            // The registration script takes the GameObjects rather than the components, unlike the
            // login script, so the texts are set and read through the components kept here.
            registration.emailField = email.gameObject;
            registration.passwordField = password.gameObject;
            registration.userNameField = userName.gameObject;
            registration.errorField = error.gameObject;

            // An email of spaces only counts as not valid, which means it is trimmed before the
            // check.
            email.text = "  ";
            password.text = "secret1";
            userName.text = "player";
            registration.RegisterButtonPressed();
            Assert.Equal(Shown("emailNotValid"), error.text);

            // With a valid email, the five-character password is the first check to fail.
            email.text = "player@example.org";
            password.text = "12345";
            registration.RegisterButtonPressed();
            Assert.Equal(Shown("passwordNotValid"), error.text);

            password.text = "secret1";
            // The name is trimmed to two letters and refused. It is only reached once the email
            // and the password both pass.
            userName.text = " pl ";
            registration.RegisterButtonPressed();
            Assert.Equal(Shown("usernameNotValid"), error.text);

            Assert.Equal(FullScreenPanels.Unknown, DisplayFullscreenDialogues.activeFullscreenDialogue);
            Assert.Empty(Headless.Errors);
        }

        [Fact]
        public void TextsLoadBeforeTheStartGoesOnAndAMissingIdAnswersEmpty()
        {
            World.Fresh();
            bool done = false;
            // The callback has run by the time LoadXMLIntoFile returns, which is why done can be
            // asserted on the very next line with no frames in between.
            TextUtils.LoadXMLIntoFile(() => done = true);

            Assert.True(done);
            Shown("loginFailed");
            // An unknown id gives an empty string rather than an exception.
            Assert.Equal("", TextUtils.LoadStringFromId("noSuchText"));
        }
    }
}
