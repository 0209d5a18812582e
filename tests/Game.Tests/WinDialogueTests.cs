/*
 * Drives the win dialogue from start to finish against an in-process game server, and separately
 * checks how the shipping form fills itself in. The first test gives a player a profile and two
 * won prizes, then starts the menu and builds the dialogue canvas. It wires the popup, the
 * shipping container and the form by hand, then browses the prizes and opens the form. It tries a
 * save that fails and one that succeeds, then checks the recorded confirmation and the panels
 * afterwards. The second test needs no server: it sets the profile directly and toggles the form's
 * active state. Form is shared by both tests.
 */
using System;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GUI.UIElements.WinPopup;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.WinDialogue;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.entities.principal.player;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class WinDialogueTests
    {
        /// <summary>
        /// Each call makes a new child object under parent without keeping its world position, so
        /// every field in Form is a distinct InputField.
        /// </summary>
        private static InputField Field(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<InputField>();
        }

        /// <summary>
        /// The prize amount is always one, and the image URL points at the test server, so the
        /// first test can wait for a real download of that image.
        /// </summary>
        private static WonPrize Prize(GameServer server, string company, string type, string name)
        {
            return new WonPrize
            {
                prize = new Prize { amount = 1, type = type },
                prizeInfo = new PrizeInfo { company = company, name = name, imageUrl = server.BaseAddress + "media/prizes/" + name + ".png" }
            };
        }

        // The shipping form: its fields, read by both scripts, and the gender buttons.
        private static SaveShippingScript Form(GameObject shipping)
        {
            SaveShippingScript save = shipping.AddComponent<SaveShippingScript>();
            PrefillShippingFields prefill = shipping.AddComponent<PrefillShippingFields>();
            prefill.saveShippingScript = save;
            save.emailField = prefill.emailField = Field(shipping, "Email");
            save.firstNameField = prefill.firstNameField = Field(shipping, "FirstName");
            save.lastNameField = prefill.lastNameField = Field(shipping, "LastName");
            save.streetField = prefill.streetField = Field(shipping, "Street");
            save.streetNumberField = prefill.streetNumberField = Field(shipping, "Number");
            save.zipCodeField = prefill.zipCodeField = Field(shipping, "ZipCode");
            save.cityField = prefill.cityField = Field(shipping, "City");
            save.birthdayField = prefill.birthdayField = Field(shipping, "Birthday");
            // The gender buttons are root objects, not children of shipping, and both scripts get
            // the same two instances.
            save.femaleButton = prefill.femaleButton = new GameObject("Female").AddComponent<Button>();
            save.maleButton = prefill.maleButton = new GameObject("Male").AddComponent<Button>();
            // Only the save script gets the error text; the first test reads it after the save
            // without a gender.
            save.errorText = new GameObject("Error").AddComponent<Text>();
            return save;
        }

        [Fact]
        public void AWonPrizeIsShownAndConfirmedWithTheShippingAddress()
        {
            // The server is stopped in the finally block, so a failing assertion still shuts it
            // down.
            GameServer server = Menu.StartServer();
            try
            {
                PlayerStore.PlayerData p = server.Store.NewPlayer();
                server.Store.MakeAccount(p, "anna@example.org", "anna", LoginMethod.JALVARIA);
                p.profile.firstName = "Anna";
                p.profile.lastName = "Berg";
                p.profile.street = "Hauptstraße";
                p.profile.number = "12";
                p.profile.zipCode = "10115";
                p.profile.city = "Berlin";
                p.wonPrizes.Add(Prize(server, "Acme", "Gutschein", "Kino"));
                p.wonPrizes.Add(Prize(server, "Acme", "Karte", "Zoo"));
                // The player is fully set up before Menu.Start, because the dialogue later shows
                // exactly these two prizes and prefills from this profile.
                Menu.Start(server.Store, p);

                DialogueCanvas canvas = DialogueCanvas.Build(FullScreenPanels.WinDialogue, FullScreenPanels.LoadingDialogue, FullScreenPanels.ShippingConfirmDialogue);
                StandardUIManager standard = canvas.manager.standardUIPanel.GetComponent<StandardUIManager>();
                // Both sprites must be set before the dialogue opens; the default one is later
                // compared by reference against the middle button.
                standard.defaultMiddleButtonSprite = Resources.Load<Sprite>("middle_default");
                standard.wonMiddleButtonSprite = Resources.Load<Sprite>("middle_won");

                GameObject panel = canvas[FullScreenPanels.WinDialogue];
                GameObject popup = new GameObject("WinPopup");
                popup.transform.SetParent(panel.transform, false);
                WinPopupScript win = popup.AddComponent<WinPopupScript>();
                win.prizeImage = new GameObject("PrizeImage").AddComponent<Image>();
                win.prizeDescription = new GameObject("PrizeDescription").AddComponent<Text>();
                win.navigateToLeftButton = new GameObject("Left").AddComponent<Button>();
                win.navigateToRightButton = new GameObject("Right").AddComponent<Button>();
                GameObject shipping = new GameObject("Shipping");
                // The container starts inactive, so the form is filled in only when ShowShipping
                // activates it.
                shipping.SetActive(false);
                shipping.transform.SetParent(panel.transform, false);
                ManageShippingScript manage = panel.AddComponent<ManageShippingScript>();
                manage.winPopup = popup;
                manage.shippingContainer = shipping;
                SaveShippingScript save = Form(shipping);

                // The start reply held won prizes: the win dialogue opens and shows them one by one.
                canvas.manager.changeUIPanel(FullScreenPanels.WinDialogue);
                // RunUntil keeps running frames until the download sets the sprite; the
                // description reads amount x company type name.
                Assert.True(Headless.RunUntil(() => win.prizeImage.overrideSprite != null), "the prize image is downloaded");
                Assert.Equal("1 x Acme Gutschein Kino", win.prizeDescription.text);
                win.RightClick();
                Assert.Equal("1 x Acme Karte Zoo", win.prizeDescription.text);

                // The form is prefilled from the profile; the player adds the birthday and picks a gender.
                manage.ShowShipping();
                Assert.False(popup.activeSelf);
                Assert.Equal("Anna", save.firstNameField.text);
                Assert.Equal("Hauptstraße", save.streetField.text);
                Assert.Equal("anna@example.org", save.emailField.text);
                // The birthday is typed day first, as the assertion on the confirmation's birthday
                // shows.
                save.birthdayField.text = "05.03.1990";
                save.SaveShipping();
                // With no gender chosen, the save stops here with the text looked up for
                // genderFailed, and no loading dialogue appears yet.
                Assert.Equal(TextUtilsText("genderFailed"), save.errorText.text);
                // Passing false picks female, which reaches the server as Sex.FEMALE.
                save.SetIsMale(false);
                save.SaveShipping();
                // The loading dialogue is shown right away while the request is still open.
                Assert.True(canvas[FullScreenPanels.LoadingDialogue].activeSelf);

                // After the reply, the won prizes are cleared both on the server's player and in
                // the client application. The loading and win panels are hidden, and the standard
                // panel is back with the default middle sprite.
                Assert.True(Headless.RunUntil(() => canvas[FullScreenPanels.ShippingConfirmDialogue].activeSelf), "the confirmation is answered");
                Assert.Equal("Anna", p.prizeConfirmation.firstName);
                Assert.Equal("Berg", p.prizeConfirmation.lastName);
                Assert.Equal("10115", p.prizeConfirmation.zipCode);
                Assert.Equal("Germany", p.prizeConfirmation.country);
                Assert.Equal(Sex.FEMALE, p.prizeConfirmation.gender);
                Assert.Equal(new DateTime(1990, 3, 5), p.prizeConfirmation.birthday);
                Assert.Empty(p.wonPrizes);
                Assert.Null(ApplicationHandler.GetJalvariaApplication().wonPrizes);
                Assert.False(canvas[FullScreenPanels.LoadingDialogue].activeSelf);
                Assert.False(panel.activeSelf);
                Assert.True(canvas.manager.standardUIPanel.activeSelf);
                Assert.Same(standard.defaultMiddleButtonSprite, standard.middleButton.GetComponent<Button>().image.sprite);
                Assert.Empty(Headless.Errors);
            }
            finally
            {
                Menu.Stop(server);
            }
        }

        [Fact]
        public void TheFormTakesTheGenderOnlyFromAProfileThatHasOne()
        {
            // This test runs without a server; the profile is placed straight on the application
            // object.
            World.Fresh();
            ApplicationHandler.GetJalvariaApplication().playerProfile = new PlayerProfile { firstName = "Anna" };
            GameObject shipping = new GameObject("Shipping");
            shipping.SetActive(false);
            SaveShippingScript save = Form(shipping);

            // Activation fills in the fields; a profile without a gender leaves both gender
            // buttons usable.
            shipping.SetActive(true);
            Assert.Equal("Anna", save.firstNameField.text);
            Assert.True(save.femaleButton.interactable && save.maleButton.interactable);

            ApplicationHandler.GetJalvariaApplication().playerProfile.gender = Sex.MALE;
            // Turning the object off and on again fills the form once more, so the new gender is
            // read. Only the male button is then disabled.
            shipping.SetActive(false);
            shipping.SetActive(true);
            Assert.False(save.maleButton.interactable);
            Assert.True(save.femaleButton.interactable);
            Assert.Empty(Headless.Errors);
        }

        /// <summary>
        /// Looks up the text by id, so the assertion matches whatever string genderFailed currently
        /// holds.
        /// </summary>
        private static string TextUtilsText(string id) => Assets.MeldeBex.Utils.TextUtils.LoadStringFromId(id);
    }
}
