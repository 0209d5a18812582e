/*
 * Builds the lottery prize gallery. Awake removes old PrizeItem objects, sizes its arrays to the
 * app's prize list and starts loading the PrizeItems scene additively, once per three prizes
 * rounded up. After each load, CheckIfComplete moves the new PrizeItem objects into panel and
 * either starts the next load or, when all loads are done, trims surplus items and binds each item
 * to the prize at its index. Binding downloads a preview image into the item. A click then selects
 * the item and fills the portrait and landscape detail views. OnEnable syncs the raffle date and
 * the spinners with finishedLoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.jalvaria.core.dto.app;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using Object = UnityEngine.Object;
using Assets.MeldeBex;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;

public class PrizeImageController : MonoBehaviour
{

    public GameObject panel;

    public GameObject item;

    public GameObject prizePanelManager;

    public GameObject prizesTicketsContentGrid;

    public Text dateOfRaffle;

    public Image prizeImagePortrait;

    public Text prizeDescriptionPortrait;

    public Text prizeHeaderPortrait;

    public Image prizeImageLandscape;

    public Text prizeDescriptionLandscape;

    public Text prizeHeaderLandscape;

    /// <summary>
    /// Adopted PrizeItem objects in the order they were found. After trimming, index i matches
    /// appPrizes[i], buttons[i], sprites[i] and finishedLoading[i].
    /// </summary>
    private List<GameObject> prizeItems = new List<GameObject>();

    /// <summary>
    /// Preview sprite per prize. A non-null entry also decides whether a click downloads the full
    /// image.
    /// </summary>
    private Sprite[] sprites;

    private List<Button> buttons ;

    private List<Image> images;

    private List<AppPrize> appPrizes;

    /// <summary>
    /// Number of finished scene loads, compared with amountOfPrizeItemsScenes in CheckIfComplete.
    /// </summary>
    private int counter;

    private int amountOfPrizeItemsScenes;

    /// <summary>
    /// Set for each prize once its preview is applied, so OnEnable can hide or restart that item's
    /// spinner.
    /// </summary>
    private bool[] finishedLoading;
    static Logger logger = new Logger(typeof(PrizeImageController));
    private void Awake()
    {
        logger.Debug("Awake was called");
        // Destroys PrizeItem objects left from an earlier build so they are not adopted a second
        // time.
        foreach (GameObject prizeItem in GameObject.FindGameObjectsWithTag("PrizeItem"))
        {
            Destroy(prizeItem);
        }

        appPrizes = ApplicationHandler.GetJalvariaApplication().prizeResponse.appPrizes;
        sprites = new Sprite[appPrizes.Count];

        buttons = new List<Button>();

        images = new List<Image>();

        finishedLoading = new bool[appPrizes.Count];

        // Rounds prizes / 3 up; for example, 7 prizes give 7/3 = 2, and the remainder 1 raises it
        // to 3 loads.
        amountOfPrizeItemsScenes = appPrizes.Count/3;
        if (appPrizes.Count%3 != 0)
        {
            amountOfPrizeItemsScenes ++;
        }
        logger.Debug("amountOfPrizeItemsScenes " + amountOfPrizeItemsScenes);
        // The coroutine runs on the ImmortalMonobehaviour's behaviour rather than on this object,
        // so deactivating this object does not stop the load chain.
        GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour().StartCoroutine(LoadPrizeItems());
    }

    private void OnEnable()
    {
        logger.Debug("OnEnable was called");
        var app = ApplicationHandler.GetJalvariaApplication();
        // Only a non-null date is shown, formatted as day.month.year.
        if (app.prizeResponse.lotteryExpectedOn != null)
        {
            dateOfRaffle.text = string.Format("{0:dd.MM.yyyy}", app.prizeResponse.lotteryExpectedOn);
        }
        if (prizeItems != null)
        {
            for (var i = 0; i < prizeItems.Count; i++)
            {
                var loadingCircle = prizeItems[i].GetComponentInChildren<LoadingCircleController>();
                if (loadingCircle != null)
                {
                    // Spinners of items whose preview has arrived are stopped and hidden. The
                    // others are set spinning again.
                    if (finishedLoading[i])
                    {
                        loadingCircle.DisableAnimation();
                    }
                    else
                    {
                        loadingCircle.EnableAnimation();
                    }
                }
            }
        }
    }

    IEnumerator LoadPrizeItems()
    {
        AsyncOperation async = UnityEngine.Application.LoadLevelAdditiveAsync("PrizeItems");

        yield return async;
        logger.Debug("loaded!");
        // The counter rises only after the load finishes, so CheckIfComplete sees the objects from
        // this pass.
        counter++;

        CheckIfComplete();
    }

    public void DeselectAllButtons()
    {
        foreach (Button btn in buttons)
        {
            btn.GetComponent<LotteryPrizeImageScript>().itemMarker.enabled = false;
        }
    }

    private void CheckIfComplete()
    {
        try
        {
            // Every tagged object is scanned on each pass, and Contains skips those adopted
            // earlier, so only newly loaded items are added and reparented.
            var gos = GameObject.FindGameObjectsWithTag("PrizeItem");
            logger.Debug("Found " + gos.Length + " PrizeItem");
            foreach (GameObject prizeItem in gos)
            {
                if (!prizeItems.Contains(prizeItem))
                {
                    prizeItems.Add(prizeItem);
                    prizeItem.transform.SetParent(panel.transform, false);
                    
                }
            }
            // Loads are chained one at a time: each finished load starts the next until counter
            // reaches amountOfPrizeItemsScenes.
            if (counter < amountOfPrizeItemsScenes)
            {
                GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour().StartCoroutine(LoadPrizeItems());
                return;
            }
            logger.Debug("loading complete!");
            logger.Debug("prizeItems count "+prizeItems.Count);
            for (int index = 0; index < prizeItems.Count; index++)
            {
                // There can be more items than prizes. For example, with 7 prizes and 9 items, at
                // index 7 the last 2 are destroyed, removed from the list, and binding stops.
                if (index >= appPrizes.Count)
                {
                    var amountOfUselessElements = prizeItems.Count - index;
                    logger.Debug("prizeItems amountOfUselessElements "+amountOfUselessElements);
                    for (int j = 0; j < amountOfUselessElements; j++)
                    {
                        logger.Debug("prizeItems destroying index " + (index + j));
                        Destroy(prizeItems[index+j]);
                    }
                    // Removal runs as a separate pass from the end, so the destroy loop above can
                    // use fixed indices.
                    for (int j = 0; j < amountOfUselessElements; j++)
                    {
                        prizeItems.RemoveAt(prizeItems.Count - 1);
                    }
                    break;
                }

                GameObject go = prizeItems[index];
                Image image = go.GetComponent<LotteryPrizeImageScript>().prizeImage;
                images.Add(image);
                Button button = go.GetComponent<Button>();
                buttons.Add(button);
                // The listener captures this iteration's button. The prize index is looked up
                // again on click as the button's position in buttons.
                button.onClick.AddListener(() =>
                {
                    DeselectAllButtons();
                    button.GetComponent<LotteryPrizeImageScript>().itemMarker.enabled = true;
                    

                    GameObject canvasMgr = GameObject.FindGameObjectWithTag("CanvasManager");
                    canvasMgr.GetComponent<SoundSystem>().PlaySoundEffect("button");
                    int ind = buttons.IndexOf(button);
                    logger.Debug("index "+ind);
                    // The full image is fetched only after this prize's preview has arrived.
                    // Otherwise only the texts and panels update.
                    if (sprites[ind] != null)
                    {
                        string url = appPrizes[ind].prizeInfo.imageUrl;
                        // Both detail images stay hidden while downloading and are shown again in
                        // the texture callback.
                        prizeImagePortrait.enabled = false;
                        prizeImageLandscape.enabled = false;
                        MediaLoaderTask prizeImageLoader = new MediaLoaderTask(url, "prizes", false);
                        prizeImageLoader.DownloadMedia((result) =>
                            {
                                logger.Debug("loading finished");
                                System.Action<Texture2D> createTextureAction = (texture) =>
                                {
                                    try
                                    {
                                        prizeImagePortrait.enabled = true;
                                        prizeImageLandscape.enabled = true;

                                        prizeImagePortrait.overrideSprite = Sprite.Create(texture,
                                            new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f),
                                            100);
                                        // Landscape and portrait share one sprite.
                                        // UnloadUnusedAssets then frees assets that nothing
                                        // references any more.
                                        prizeImageLandscape.overrideSprite = prizeImagePortrait.overrideSprite;
                                        UnityEngine.Resources.UnloadUnusedAssets();
                                    }
                                    catch (Exception e)
                                    {
                                        logger.Error("Error occured " + e.Message);
                                    }
                                };


                                FileUtils.LoadTextureFromFile(result[0], createTextureAction);
                            });
                    }
                    prizeDescriptionPortrait.text = appPrizes[ind].prizeInfo.hint;
                    prizeDescriptionLandscape.text = appPrizes[ind].prizeInfo.hint;
                    // Built from the first entry in prizes plus the prize info. For example,
                    // amount 2 gives "2x " followed by company, type and name separated by spaces.
                    string header = appPrizes[ind].prizes[0].amount + "x " + appPrizes[ind].prizeInfo.company + " " + appPrizes[ind].prizes[0].type + " " + appPrizes[ind].prizeInfo.name;
                    prizeHeaderPortrait.text = header;
                    prizeHeaderLandscape.text = header;
                    // Switches the prize panel to its description view and sets the tickets grid
                    // background to its half-size image.
                    prizePanelManager.GetComponent<AutoOrientationSwitchScript>().ActivatePrizeDescription();

                    
                    prizesTicketsContentGrid.GetComponent<AutoSwitchBackgroundImageScript>().BackgroundImageHalf();
                });
                // The preview download starts right away for each bound item, whether or not it is
                // clicked.
                string previewImageUrl = appPrizes[index].prizeInfo.previewImageUrl;
                MediaLoaderTask prizeImagePreviewLoader = new MediaLoaderTask(previewImageUrl, "prizes", false);
                prizeImagePreviewLoader.DownloadMedia((result) =>
                    {
                        logger.Debug("loading finished");
                        System.Action<Texture2D> createTextureAction = (texture) =>
                        {
                            try
                            {

                                // The index is taken from buttons when the callback runs. It is
                                // used for sprites, finishedLoading and prizeItems, which all
                                // share that order after trimming.
                                if (buttons != null)
                                {
                                    int ind = buttons.IndexOf(button);
                                    sprites[ind] = Sprite.Create(texture,
                                        new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
                                    image.overrideSprite = sprites[ind];
                                    // SetNativeSize makes the image match the downloaded texture's
                                    // pixel size.
                                    image.SetNativeSize();

                                    finishedLoading[ind] = true;
                                    if (prizeItems[ind].GetComponentInChildren<LoadingCircleController>() != null)
                                    {
                                        prizeItems[ind].GetComponentInChildren<LoadingCircleController>().DisableAnimation();
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                logger.Error("Error occured " + e.Message);
                                
                            }
                        };
                        FileUtils.LoadTextureFromFile(result[0], createTextureAction);
                    });
            }

           
        }
        catch (Exception ex)
        {
            // Any exception thrown directly in this method destroys every child of panel, leaving
            // the gallery empty rather than partly bound.
            logger.Error("exception in prizeImageController "+ex.Message);
            if (panel != null)
            {
                foreach (Transform child in panel.transform)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
