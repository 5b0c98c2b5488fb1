/*
 * Holds the level data and drives the menus, score, progress, ads, leaderboard and the regaining
 * of lives over time away. Stage and Level are inspector data: one song per stage, and a slice
 * count and time limit per level. Awake restores saved state and credits the time spent away. The
 * Open methods swap which screen is shown and fill it with buttons, and OpenGameplay hands the
 * chosen song to AudioSlicer. Score is a single static value that every change clamps, saves,
 * reports and displays, and UseScore guards paid actions.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ChartboostSDK;
using System;
using GooglePlayGames;

[Serializable]
public class Stage
{
    [HideInInspector]
    public string name;
    public AudioClip song;
}

[Serializable]
public class Level
{
    [HideInInspector]
    public string name;
    public int sliceCount;
    public List<Stage> stages;
    public float timeLimit;
}

public class GameController : MonoBehaviour
{
    [Header("FB Setting")]
    public string FBLink = "https://developers.facebook.com/";
    public string FBTitle = "Test Title";
    public string FBCaption = "Test caption";
    public string FBImageLink = "http://i.imgur.com/zkYlB.jpg";
    public string otherAppLink;

    [Header("Ads Setting")]
    public string adUnitIDBanner;
    public string adUnitIDInterstitial;

    [Header("Level Setting")]
    public List<Level> levels;
    public List<Sprite> songPartSprites;

    [Tooltip("Minutes needed to get one life")]
    public int getLifeDelay=5;

    [Header("Developer only")]
    public GameObject menu;
    public GameObject levelSelect;
    public GameObject stageSelect;
    public GameObject gameplay;
    public GameObject watchVideo;
    public Button levelButton;
    public Button stageButton;
    public Button backToStageSelect;
    public Text levelText;
    public Text scoreText;

    Transform levelsLayout;
    Transform stagesLayout;
    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public int currentStage;

    int lastLevel;
    int lastStage;

    public static GameController instance;

    static int _score;
    /// <summary>
    /// Negative results clamp to 0. Each change is reported to the leaderboard when the player is
    /// signed in, then saved and shown, so instance and scoreText must exist before the first
    /// assignment.
    /// </summary>
    public static int score
    {
        get
        {
            return _score;
        }
        set
        {
            if (value < 0)
                _score = 0;
            else
                _score = value;

            if(PlayGamesPlatform.Instance.IsAuthenticated())
            {
                Social.ReportScore(score, "LEADERBOARD_ID", (bool success) =>
                {
                });
            }
            PlayerPrefs.SetInt("score", score);
            instance.scoreText.text = score.ToString();
        }
    }

    /// <summary>
    /// When score can't cover the cost, nothing is spent: the game is frozen with timeScale 0 and
    /// the video prompt opens, and SelectMenuWatchVideo later closes it.
    /// </summary>
    public static bool UseScore(int cost){
        if (score >= cost)
        {
            score -= cost;
            return true;
        }
        else
        {
            Time.timeScale = 0;
            instance.watchVideo.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// instance is set first because the score setter below uses it. AudioSlicer.instance must also
    /// be set already, since lives are restored through it.
    /// </summary>
    void Awake(){
        instance = this;
        GooglePlayGames.PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {});

        Chartboost.didCompleteRewardedVideo += VideoWatched;

        // Converted to seconds before CheckDate runs, because its SecsToLife call divides by this
        // value.
        getLifeDelay *= 60;
        // A first run starts with 5 score and 5 lives.
        score = PlayerPrefs.GetInt("score", 5);
        lastLevel = PlayerPrefs.GetInt("lastLevel", 0);
        lastStage = PlayerPrefs.GetInt("lastStage", 0);
        AudioSlicer.failedCount = PlayerPrefs.GetInt("failedCount", 0);
        AudioSlicer.instance.lifeCount = PlayerPrefs.GetInt("lifeCount", 5);
        AudioSlicer.secsPassed = PlayerPrefs.GetInt("lastSecs", 0);
        CheckDate();
        levelsLayout = levelSelect.transform.Find("Levels Layout");
        stagesLayout = stageSelect.transform.Find("Stages Layout");
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    /// <summary>
    /// Returning from the background credits the time spent away.
    /// </summary>
    void OnApplicationPause(bool pauseStatus){
        if(!pauseStatus){
            CheckDate();
        }
    }

    /// <summary>
    /// Adds the seconds since the last saved time to secsPassed, skipping this when the clock reads
    /// earlier, and turns them into lives. It also gives 5 score for each midnight crossed: saved
    /// at 23:00 and loaded two hours later, 0.083 + 0.958 days truncates to 1, so +5. Nothing
    /// happens if no time was ever saved.
    /// </summary>
    public void CheckDate(){
        var lastDateString = PlayerPrefs.GetString("lastDate");
        if(lastDateString != string.Empty){
            DateTime lastDate = DateTime.FromBinary(Convert.ToInt64(lastDateString));
            TimeSpan elapsedSpan = DateTime.Now.Subtract(lastDate);
            if(elapsedSpan.TotalSeconds > 0)
                AudioSlicer.secsPassed += (int)elapsedSpan.TotalSeconds ;
            print("secs that passed = " + AudioSlicer.secsPassed);
            AudioSlicer.SecsToLife();
            print("date loaded");
            int elapsedDays = (int)(elapsedSpan.TotalDays + lastDate.TimeOfDay.TotalDays);
            score += elapsedDays * 5;
            print("elapsed days = " + elapsedDays);
        }
    }

    /// <summary>
    /// Names levels and stages by position, so the inspector lists read Level 1, Stage 1 and so on.
    /// </summary>
    void OnValidate()
    {
        if (levels.Count > 0)
        {
            for (int i = 0; i < levels.Count; i++)
            {
                levels[i].name = "Level " + (i + 1).ToString();
                if (levels[i].stages != null)
                {
                    if (levels[i].stages.Count > 0)
                    {
                        for (int j = 0; j < levels[i].stages.Count; j++)
                        {
                            levels[i].stages[j].name = "Stage " + (j + 1).ToString();
                        }
                    }
                }
            }
        }
    }

    public void QuitGame(){
        Application.Quit();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loop
    /// and every child is reached.
    /// </summary>
    public static void ClearChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Resets timeScale so that a screen opened from a frozen state runs normally.
    /// </summary>
    public void CloseAllExcept(GameObject obj)
    {
        Time.timeScale = 1;
        menu.SetActive(false);
        levelSelect.SetActive(false);
        stageSelect.SetActive(false);
        gameplay.SetActive(false);
        obj.SetActive(true);
    }

    public void OpenLevelSelect()
    {
        CloseAllExcept(levelSelect);
        ClearChild(levelsLayout);

        for (int i = 0; i < levels.Count; i++)
        {
            
            Button obj = Instantiate(levelButton);
            obj.transform.SetParent(levelsLayout);
            obj.transform.localScale = Vector3.one;
            string buttonText = string.Empty;
            // Levels up to lastLevel open their stage list; later ones show a lock and no label.
            if (lastLevel >= i)
            {
                // Copied into a local so each listener keeps its own index.
                int levelIndex = i;
                obj.onClick.AddListener(() => OpenStageSelect(levelIndex));
                buttonText = "Level " + (i + 1).ToString();
            }
            else
            {
                obj.transform.Find("Lock").gameObject.SetActive(true);
            }
            obj.GetComponentInChildren<Text>().text = buttonText;
        }
    }

    public void OpenStageSelect(int levelIndex)
    {
        print("opening level " + levelIndex);
        levelText.text = "Level " + (levelIndex + 1);
        currentLevel = levelIndex;
        CloseAllExcept(stageSelect);
        ClearChild(stagesLayout);

        for (int i = 0; i < levels[levelIndex].stages.Count; i++)
        {
            Button obj = Instantiate(stageButton);
            // Every stage of a level before lastLevel is open; in lastLevel itself only stages up
            // to lastStage are open.
            bool unlocked = lastLevel > currentLevel || lastStage >= i;
            obj.GetComponentInChildren<Text>().text = unlocked? (i + 1).ToString(): string.Empty;
            obj.transform.SetParent(stagesLayout);
            obj.transform.SetAsLastSibling();
            obj.transform.localScale = Vector3.one;
            if (unlocked)
            {
                int stageIndex = i;
                obj.onClick.AddListener(() => OpenGameplay(stageIndex));
            }
            else
            {
                obj.transform.Find("Lock").gameObject.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Moves stored progress to the stage after the one just won, rolling into stage 0 of the next
    /// level after a level's last stage; for example, finishing stage 2 of a 3-stage level 0 gives
    /// level 1, stage 0. Replaying older stages never moves progress back.
    /// </summary>
    public void Save(){
        int reachedStage = currentStage+1;
        int reachedLevel = currentLevel;
        if(reachedStage >= levels[currentLevel].stages.Count){
            reachedStage = 0;
            reachedLevel++;
        }

        if(reachedLevel >= lastLevel){
            // Stage 0 is stored only when a new level is reached.
            if(reachedStage > lastStage || reachedLevel > lastLevel){
                lastLevel = reachedLevel;
                lastStage = reachedStage;
                PlayerPrefs.SetInt("lastLevel", lastLevel);
                PlayerPrefs.SetInt("lastStage", lastStage);
            }
        }
    }

    public void OpenGameplay(int stageIndex)
    {
        CloseAllExcept(gameplay);
        currentStage = stageIndex;
        // The listener from an earlier entry is removed, so one tap opens the stage select once.
        backToStageSelect.onClick.RemoveAllListeners();
        backToStageSelect.onClick.AddListener(() => OpenStageSelect(currentLevel));
        AudioSlicer.instance.SliceAudioClip(levels[currentLevel].stages[stageIndex].song, levels[currentLevel].sliceCount);
    }

    /// <summary>
    /// Hints cost 5 score and are shown on all pieces at once; if the first piece's hint is already
    /// visible, nothing is charged.
    /// </summary>
    public void UseHint()
    {
        if (AudioSlicer.instance.placingParts[0].hint.gameObject.activeSelf)
            return;
        if (UseScore(5))
        {
            foreach (PlacingPart p in AudioSlicer.instance.placingParts)
            {
                p.ShowHint();
            }
        }
    }

    /// <summary>
    /// Either way the game is unfrozen and the prompt closed; accepting also shows a rewarded video
    /// and caches the next one.
    /// </summary>
    public void SelectMenuWatchVideo(bool selected){
        if (selected)
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
        Time.timeScale = 1;
        watchVideo.SetActive(false);
    }

    /// <summary>
    /// Subscribed in Awake to the completed rewarded-video event, so the reward goes straight into
    /// score.
    /// </summary>
    static void VideoWatched(CBLocation location, int reward){
        score+=reward;
    }

    /// <summary>
    /// When the player is not signed in, sign-in runs first and the leaderboard opens in its
    /// callback whatever the result.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
        }
        else
        {
            Social.localUser.Authenticate((bool success) => {
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
            });
        }
    }

    public void OtherApp(){
        Application.OpenURL(otherAppLink);
    }
}
