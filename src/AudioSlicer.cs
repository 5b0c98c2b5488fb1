/*
 * Runs one round of a puzzle in which a song clip is cut into equal sample ranges, which are shown
 * as scattered pieces and a row of slots. SpawnSlices resets the round and builds the pieces and
 * slots. Playback of a piece or of the whole clip is bounded by stopTime, which Update checks
 * every frame. The static ans array links slots to pieces, and CheckAnswer reads it once every
 * slot is filled, plays the pieces in slot order, scores them and opens the win window. A
 * countdown bar and a life counter, both persisted in PlayerPrefs, end a round or block it when
 * time or lives run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class AudioSlicer : MonoBehaviour
{
    public AudioClip clipToSlice;
    public int sliceCount;
    public GameObject slicePref;
    public RectTransform canvas;
    public RectTransform partsLayout;
    public GameObject slicePlacePref;
    /// <summary>
    /// Holds the check coroutine so StartCheck(false) can stop the one that is running; Awake seeds
    /// it with an instance that has not been started.
    /// </summary>
    public IEnumerator corCheck;

    /// <summary>
    /// Samples per slice, recomputed in SpawnSlices by integer division of the clip length.
    /// </summary>
    int sliceLength=1;
    /// <summary>
    /// One entry per slot, holding the index into placingParts of the piece placed there, or -1
    /// while the slot is empty; a slot is right when the stored index equals its own position.
    /// </summary>
    public static int[] ans;

    [HideInInspector]
    public int slicePlayed;
    [HideInInspector]
    public List<PlacingPart> placingParts;
    public List<Image> signs;
    public Sprite[] signSprites;
    public GameObject winWindow;
    public GameObject[] stars;
    public GameObject failedWindow;
    public Button backButton;
    public Button playAll;
    public RectTransform timeBar;
    public RectTransform lifeLayout;

    float _gameTime;
    float defGameTime;
    float timeBarWidth;
    /// <summary>
    /// Sample position at which Update stops playback: PlayAll sets it to the end of the clip,
    /// PlaySlice to the end of one slice.
    /// </summary>
    int stopTime;
    bool pauseGameTime;
    int tryCount = 0;

    /// <summary>
    /// Timeouts since the last life was lost; every third one costs a life.
    /// </summary>
    public static int failedCount=0;
    static int _lifeCount;
    /// <summary>
    /// Seconds not yet turned into a life, kept across sessions through PlayerPrefs.
    /// </summary>
    public static int secsPassed=0;
    /// <summary>
    /// Lives are capped at 5, and a larger value stores 5 and also clears failedCount. Every
    /// assignment redraws the life icons, showing the first lifeCount children, and saves the
    /// value.
    /// </summary>
    public int lifeCount
    {
        get{ return _lifeCount; }
        set{ if(value<=5){_lifeCount = value; }else{_lifeCount = 5; failedCount = 0;}
            for (int i = 0; i < lifeLayout.childCount; i++){
                lifeLayout.GetChild(i).gameObject.SetActive(i < lifeCount);
            }
            PlayerPrefs.SetInt("lifeCount", lifeCount);
        }
    }

    private void OnGUI() {
    }
    public static AudioSlicer instance = null;

    /// <summary>
    /// Values at or below zero clamp to 0 and, unless the failed window is already showing, count
    /// one failure, take a life on every third, show an interstitial and open the failed window;
    /// the window check stops this from repeating on every later frame. The bar width follows the
    /// remaining fraction: 30 of 60 seconds with a 400-unit bar gives 200.
    /// </summary>
    float gameTime
    {
        get
        {
            return _gameTime;
        }
        set
        {
            if (value > 0)
            {
                _gameTime = value;
            }
            else
            {
                _gameTime = 0;
                if (!failedWindow.activeSelf)
                {
                    failedCount++;
                    if(failedCount >= 3){
                        lifeCount-=1;
                        failedCount = 0;
                    }
                    PlayerPrefs.SetInt("failedCount", failedCount);
                    GoogleAd.ShowInterstitial();
                    failedWindow.SetActive(true);
                }
            }
            timeBar.sizeDelta = new Vector2(_gameTime / defGameTime * timeBarWidth, timeBar.sizeDelta.y);
        }
    }

    void Awake()
    {
        timeBarWidth = timeBar.sizeDelta.x;
        corCheck = CheckAnswer();
        instance = this;
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(CountDown());
    }

    void Update()
    {
        // Stopping once timeSamples passes stopTime is what limits playback to one slice; leaving
        // the gameplay screen also silences it.
        if(audioSource.timeSamples > stopTime || !GameController.instance.gameplay.activeSelf)
             audioSource.Stop();
        // Time.deltaTime is 0 while UseScore has set timeScale to 0, so the clock also freezes
        // while the video prompt is open.
        if(GameController.instance.gameplay.activeSelf && !pauseGameTime)
            gameTime -= Time.deltaTime;

    }

    [HideInInspector]
    public AudioSource audioSource;

    public void PlayAll()
    {
        // Restarts the full clip from sample 0 when the full clip was the last thing played or
        // nothing is playing; a slice that is still playing is left alone.
        if (slicePlayed == -1 || !audioSource.isPlaying)
        {
            slicePlayed = -1;
            audioSource.clip = clipToSlice;
            stopTime = audioSource.clip.samples;
            audioSource.timeSamples = 0;
            audioSource.Play();
        }
    }

    /// <summary>
    /// Slice numbers are 1-based. With a 441000-sample clip in 4 slices, sliceLength is 110250, so
    /// PlaySlice(3) starts at sample 220500 and sets stopTime to 330750.
    /// </summary>
    public void PlaySlice(int index)
    {
        if (index < 1 || index > sliceCount)
        {
            Debug.LogError("Slice index " + index + " out of bounds!");
            return;
        }
        index--;
        slicePlayed = index;
        audioSource.clip = clipToSlice;
        audioSource.timeSamples = sliceLength * index;
        audioSource.Play();
        stopTime = audioSource.timeSamples + sliceLength;
    }

    public void SliceAudioClip(AudioClip clip, int count)
    {
        sliceCount = count;
        clipToSlice = clip;
        SpawnSlices();
    }

    /// <summary>
    /// Resets per-round state: the timer is unpaused, the try count zeroed, stars and result
    /// windows hidden and the video prompt closed.
    /// </summary>
    void Init()
    {
        pauseGameTime = false;
        tryCount = 0;
        // defGameTime is set first, so the bar update that setting gameTime runs divides by the new
        // limit and starts at full width.
        defGameTime = GameController.instance.levels[GameController.instance.currentLevel].timeLimit;
        gameTime = defGameTime;
        foreach (GameObject g in stars)
        {
            g.SetActive(false);
        }
        winWindow.SetActive(false);
        failedWindow.SetActive(false);
        GameController.instance.watchVideo.SetActive(false);
    }

    public void SpawnSlices()
    {
        // With no lives left the round is not built; invoking the back button's handlers leaves
        // the screen instead.
        if (lifeCount <= 0)
        {
            backButton.onClick.Invoke();
            return;
        }
        Init();
        ans = new int[sliceCount];
        placingParts = new List<PlacingPart>();
        signs = new List<Image>();
        // Samples left over from the division belong to no slice, though PlayAll still reaches
        // them.
        sliceLength = clipToSlice.samples / sliceCount;
        for (int i = 0; i < sliceCount; i++)
        {
            ans[i] = -1;
        }
        // Pieces and slots from an earlier round are destroyed before the new ones are made.
        GameController.ClearChild(canvas.transform);
        GameController.ClearChild(partsLayout);

        for (int i = 0; i < sliceCount; i++)
        {
            print("screen width: " + Screen.width);
            GameObject sliceObj = Instantiate(slicePref, Vector3.zero, Quaternion.Euler(0, 0, UnityEngine.Random.Range(-30f, 30f)));
            sliceObj.transform.SetParent(canvas.transform);
            Button playButton = sliceObj.transform.Find("Play").GetComponent<Button>();

            // Pieces are scattered around the screen centre, up to a third of the width and a
            // fifth of the height either way, each tilted at random by up to 30 degrees.
            sliceObj.transform.position = new Vector2(Screen.width / 2 + UnityEngine.Random.Range(-Screen.width / 3, Screen.width / 3), Screen.height / 2 + UnityEngine.Random.Range(-Screen.height / 5, Screen.height / 5));

            PlacingPart placingPart = sliceObj.GetComponent<PlacingPart>();
            placingPart.sliceID = i;
            placingPart.image.sprite = GameController.instance.songPartSprites[UnityEngine.Random.Range(0, GameController.instance.songPartSprites.Count)];
            placingParts.Add(placingPart);
            // A new local on each pass gives every listener its own 1-based number rather than the
            // shared loop variable.
            int sliceNumber = i + 1;

            playButton.onClick.AddListener(() => { PlaySlice(sliceNumber); });
            // Tapping any piece also stops a check in progress and lets the clock run again.
            playButton.onClick.AddListener(() => { AudioSlicer.instance.StartCheck(false); });
        }

        // Place
        GridLayoutGroup gridLayout = partsLayout.GetComponent<GridLayoutGroup>();
        // Slots take the piece prefab's size, so grid cells and pieces match.
        Vector2 cellSize = slicePref.GetComponent<RectTransform>().sizeDelta;
        gridLayout.cellSize = cellSize;
        for (int i = 0; i < sliceCount; i++)
        {
            GameObject slicePlaceObj = Instantiate(slicePlacePref);
            slicePlaceObj.GetComponent<RectTransform>().sizeDelta = cellSize;
            SlicePlace slicePlace = slicePlaceObj.GetComponent<SlicePlace>();
            slicePlace.sliceID = i;
            signs.Add(slicePlace.sign);
            slicePlaceObj.transform.SetParent(partsLayout);
            slicePlaceObj.transform.localScale = Vector3.one;

        }
    }

    /// <summary>
    /// true starts a fresh CheckAnswer; false stops the stored one and unpauses the clock, since a
    /// check cut short never reaches its own unpause.
    /// </summary>
    public void StartCheck(bool state)
    {
        if (state)
        {
            corCheck = CheckAnswer();
            StartCoroutine(corCheck);
        }
        else
        {
            StopCoroutine(corCheck);
            pauseGameTime = false;
        }

    }

    public IEnumerator CheckAnswer()
    {
        // The check does nothing until every slot holds a piece.
        bool wantPlay=true;
        foreach(int placedPart in ans){
            if(placedPart==-1)
                wantPlay=false;
        }
        bool win = true;
        if (wantPlay){
        // Each check costs one score point; with too little score UseScore opens the video prompt
        // and the check ends here.
        if( !GameController.UseScore(1) )
            yield break;
            pauseGameTime = true;
            tryCount++;
            // Only the first attempt earns a time bonus, based on the remaining fraction: 35 of 60
            // seconds (0.58) gives 3, 24 of 60 (0.4) gives 2, and anything lower gives 1.
            if (tryCount == 1)
            {
                if (gameTime / defGameTime >= 0.5f)
                    GameController.score += 3;
                else if (gameTime / defGameTime >= 0.3f)
                    GameController.score += 2;
                else if (gameTime / defGameTime >= 0f)
                    GameController.score += 1;
            }
            // Pieces play in slot order, one slice length apart; each slot shows a right or wrong
            // sign and changes score by +1 or -1.
            for (int i = 0; i < sliceCount; i++)
            {
                placingParts[ans[i]].PlayAnimation();
                PlaySlice(placingParts[ans[i]].sliceID + 1);
                signs[i].sprite = signSprites[i == ans[i] ? 1 : 0];
                if (i != ans[i])
                {
                    GameController.score -= 1;
                    win = false;
                }
                else
                {
                    GameController.score += 1;
                }
                signs[i].gameObject.SetActive(true);
                yield return new WaitForSeconds(clipToSlice.length / sliceCount);
            }
            // A win adds one more point, saves progress and grants stars by attempt: 3 on the
            // first, 2 on the second, 1 on the third and none after that.
            if (win)
            {
                GameController.score++;
                GameController.instance.Save();
                int starCount=0;
                switch (tryCount)
                {
                    case 1:
                        starCount = 3;
                        break;
                    case 2:
                        starCount = 2;
                        break;
                    case 3:
                        starCount = 1;
                        break;
                    default:
                        break;
                }
                StartCoroutine(ShowStars(starCount));
                GoogleAd.ShowInterstitial();
                winWindow.SetActive(true);
            }
            else
            {
                // After a wrong answer the clock runs again so the player can rearrange the
                // pieces.
                pauseGameTime = false;
            }

        }
    }

    IEnumerator ShowStars(int count)
    {
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < count; i++)
        {
            stars[i].SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnClickBack()
    {
        backButton.onClick.Invoke();
    }

    /// <summary>
    /// Ticks once per real second, using realtimeSinceStartup so it keeps counting while timeScale
    /// is 0. Each tick saves the current time and the leftover seconds, which CheckDate reads on
    /// the next start.
    /// </summary>
    IEnumerator CountDown()
    {
        var lastDate = DateTime.Now;

        while(true){
            var lastTime = Time.realtimeSinceStartup;
            while(Time.realtimeSinceStartup - lastTime < 1f)
                yield return null;
            secsPassed++;
            SecsToLife();
            PlayerPrefs.SetString("lastDate",DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("lastSecs",secsPassed);
        }
        
    }

    /// <summary>
    /// Turns each whole life delay in secsPassed into one life and keeps the remainder. While lives
    /// are full, seconds below one delay are dropped so no partial credit builds up. With a
    /// 300-second delay, 650 seconds at 2 lives gives 4 lives with 50 seconds left over.
    /// </summary>
    public static void SecsToLife(){
        if(instance.lifeCount >= 5 && secsPassed < GameController.instance.getLifeDelay){
            secsPassed = 0;
        }
        instance.lifeCount += secsPassed / GameController.instance.getLifeDelay;
        secsPassed = secsPassed%GameController.instance.getLifeDelay;
    }
}
