/*
 * Drives one quest's progress bar, its percentage text and a particle trail at the bar's leading
 * edge. On each enable, Init maps the quest type to its quest class and map tag and reads that
 * quest's saved progress. It then either tweens the bar up by the gain or sets it directly. Update
 * sets particle emission from how far the fill moved since the previous frame. ShowFinishedUI acts
 * once per instance: it swaps the map and speech bubble for the monster and deactivates the bar.
 */
using Assets.MeldeBex.Application;
using com.jalvaria.core.entities.quest;
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestProgressBarScript : MonoBehaviour {

    public QuestType questType;

    public Image progressBar;
    public Text progressText;
    public GameObject particleGO;

    /// <summary>
    /// Fill seen in the previous frame; Update rewrites it every frame, so when Init runs again it
    /// holds the bar's current fill, and the saved progress is compared against that.
    /// </summary>
    float oldFillAmount;

    Type type;

    public GameObject monster;

    /// <summary>
    /// Guard so that ShowFinishedUI acts only once.
    /// </summary>
    bool isComplete;

    string mapTag;
    private static Logger logger = new Logger(typeof(QuestProgressBarScript));

    private ParticleSystem[] particles;
    public GameObject boostTray;
    public GameObject boostDescription;

    /// <summary>
    /// Emission rate per unit of fill change per frame: a frame in which the fill rises by 0.01
    /// emits at 0.01 × 300 = 3.
    /// </summary>
    public float particleFactor = 300;

    /// <summary>
    /// Seconds the AddProgress tween lasts.
    /// </summary>
    public float animationTime = 1f;

    /// <summary>
    /// Runs Init on every enable, so progress earned while the bar was hidden shows when it comes
    /// back. Only particles named QP3_newColor get the quest colour.
    /// </summary>
    void OnEnable()
    {
        boostTray.SetActive(true);
        particles = particleGO.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            if (particle.name.Equals("QP3_newColor"))
            {
                particle.startColor = GetColorForParticles(questType);
            }
        }
        Init();
    }

    private Color GetColorForParticles(QuestType questType)
    {
        switch (questType)
        {
            case QuestType.StreetQuest:
                return new Color(218/255f, 16/255f, 255/255f, 1f);
                
            case QuestType.LakeQuest:
                return new Color(100/255f, 239/255f, 255/255f, 1f);
                
            case QuestType.MountainQuest:
                return new Color(166/255f, 255/255f, 51/255f, 1f);
                
            case QuestType.ForestQuest:
                return new Color(96/255f, 233/255f, 74/255f, 1f);
                
            case QuestType.FunparkQuest:
                return new Color(215 / 255f, 40 / 255f, 0, 1f);
                
            default:
                Debug.Log("ERROR: questType not implemented");
                return new Color(218/255f, 16/255f, 255, 1f);
        }
    }


    void Update()
    {
        // Zero while the bar stands still, so no particles are emitted then.
        float particleCount = Mathf.Abs(oldFillAmount - this.progressBar.fillAmount);
        oldFillAmount = this.progressBar.fillAmount;
        foreach (ParticleSystem particle in this.particles)
        {
            particle.emissionRate = particleCount * this.particleFactor;
        }
        // Puts the particles near the fill edge: on a bar 400 wide and 40 high at fill 0.5, x =
        // 200 − 210 = −10 and y = −10.
        this.particleGO.transform.localPosition = new Vector3(progressBar.fillAmount * progressBar.rectTransform.sizeDelta.x -
                progressBar.rectTransform.sizeDelta.x / 2 * 1.05f,
            -progressBar.rectTransform.sizeDelta.y / 4, 0);
    }

    /// <summary>
    /// Tweens the fill with ease-in-out over animationTime; the text shows the floored percentage,
    /// so 0.456 reads 45/100%.
    /// </summary>
    public void AddProgress(float progress)
    {
        // The tween ends at 1 at most, so the bar and the text stop at full.
        LeanTween.value(this.gameObject, this.progressBar.fillAmount, Mathf.Min(this.progressBar.fillAmount + progress, 1f), animationTime).setOnUpdate((float val) =>
        {
            if (val <= 1f)
            {
                this.progressBar.fillAmount = val;
                int currentPercentage = (int)System.Math.Floor((val * 100));
                this.progressText.text =  currentPercentage.ToString() + "/100%";
            }
        }).setEase(LeanTweenType.easeInOutQuad);
    }

    public void ShowFinishedUI()
    {
        if (isComplete)
        {
            return;
        }
        logger.Debug("ShowFinishedUI");
        isComplete = true;
        // FindGameObjectWithTag only finds active objects, so a map that is already hidden gives
        // null and is skipped.
        GameObject map = GameObject.FindGameObjectWithTag(mapTag);
        if (map != null)
        {
            map.SetActive(false);
        }
        // The speech bubble is looked up as a sibling under this bar's parent.
        Transform monsterWithSpeechBubble = transform.parent.FindChild("MonsterWithSpeechBubble");
        if( monsterWithSpeechBubble != null )
        {
            monsterWithSpeechBubble.gameObject.SetActive( false );
        }
        monster.SetActive(true);
        progressText.gameObject.SetActive(false);
        this.boostTray.SetActive(false);
        this.boostDescription.SetActive(false);
        // Deactivating the bar last also deactivates any child objects under it.
        this.gameObject.SetActive(false);
    }

    public void Init()
    {
        // Unknown quest types fall back to the street quest and its map.
        switch (questType)
        {
            case QuestType.ForestQuest:
                type = typeof (ForestQuest);
                mapTag = "ForestMap";
                break;
            case QuestType.FunparkQuest:
                type = typeof (FunparkQuest);
                mapTag = "FunparkMap";
                break;
            case QuestType.LakeQuest:
                type = typeof (LakeQuest);
                mapTag = "LakeMap";
                break;
            case QuestType.MountainQuest:
                type = typeof (MountainQuest);
                mapTag = "MountainMap";
                break;
            case QuestType.StreetQuest:
                type = typeof (StreetQuest);
                mapTag = "StreetMap";
                break;
            default:
                type = typeof(StreetQuest);
                mapTag = "StreetMap";
                Debug.Log("ERROR: Map type not implemented");
                break;
        }
        foreach (Quest quest in ApplicationHandler.GetJalvariaApplication().quests)
        {
            if (quest.GetType().Equals(type))
            {
                float newFillAmount = (float)quest.progress;
                logger.Debug(questType + " progress " + newFillAmount);
                float differenceInFillAmount = newFillAmount - this.oldFillAmount;
                logger.Debug( questType + " difference " + differenceInFillAmount);
                // An increase over a nonzero previous fill animates only the gain: 0.3 to 0.5
                // tweens by 0.2. The first load, where the previous fill is 0, and any drop or no
                // change set the bar directly; progress above 1 on that path leaves the bar
                // untouched.
                if (this.oldFillAmount != 0 && differenceInFillAmount > 0 )
                {
                    AddProgress(differenceInFillAmount);
                }
                else if (newFillAmount <= 1f)
                {
                    logger.Debug(questType + " progress <=1 ");
                    this.progressBar.fillAmount = newFillAmount;
                    this.oldFillAmount = progressBar.fillAmount;
                    // The cast truncates, so progress 0.999 shows 99/100%.
                    int currentPercentage = (int)(quest.progress * 100);
                    this.progressText.text = currentPercentage.ToString() + "/100%";
                    // On this direct path, the finished UI appears only with the bar exactly full
                    // and the final treasure already found; the final treasure marker also calls
                    // ShowFinishedUI when it is granted.
                    if(newFillAmount == 1f && quest.finalTreasureFound)
                    {
                        this.ShowFinishedUI();
                    }
                }
            }
        }
    }
}
