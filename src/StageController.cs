/*
 * Runs the scrolling stage: while a round is active it moves pairs of toilets, the ground and the
 * background leftward, recycles one toilet pair every fixed scroll distance, and tracks the score
 * and high score. Start calls LoadFromJSON before ResetRound builds the first pair, so the saved
 * high score and unlocked sentence count are in place before play. UI drives the round through
 * StartRound and ResetRound. Stop ends the round, records a new high score and saves.
 * GetJSONString and LoadFromJSON handle the same four keys, and other scripts reach the controller
 * through the static instance set in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON2;

public class StageController : MonoBehaviour
{
    public static StageController instance;
    public bool isStageLoaded { get; private set; }

    private bool scrollLevel;
    public GameObject toiletPrefab;
    public GameObject upsideDownToiletPrefab;
    public Character character;
    public List<tk2dSprite> bgSprites;
    public List<tk2dSprite> groundSprites;
    /// <summary>
    /// Holds consecutive bottom/top pairs, oldest first; null entries are placeholders.
    /// </summary>
    private List<GameObject> toilets;
    public static bool isTestMode = true;
    private float amountScrolled;
    float heightBetweenToilets = 5f;
    float minToiletY = -4f;
    float maxToiletY = 9f;
    float distanceBetweenToilets = 9f;
    float scrollSpeed = -4.5f;
    private int score;
    public int Score
    {
        get { return score; }
    }
    public int highScore { get; private set; }
    public StoryText storyText;
    void Awake()
    {
        isStageLoaded = false;
        instance = this;
    }

    public void ResetRound()
    {
        if (toilets != null)
        {
            // Walks backward and skips null placeholders; the list is replaced right after.
            for (int i = toilets.Count - 1; i >= 0; i--)
            {
                if (toilets[i] == null)
                    continue;
                DestroyObject(toilets[i]);
            }
        }
        // The two null placeholders fill the oldest-pair slot. The first recycle therefore removes
        // them, and the first real pair, created at x=9, stays until it has scrolled to x=-9
        // instead of being destroyed at x=0.
        toilets = new List<GameObject>();
        toilets.Add(null);
        toilets.Add(null);
        CreateToilets();
        amountScrolled = 0;
        score = 0;
        UI.instance.SetScoreText(score);
        character.Reset();
        isStageLoaded = true;
        // Sentence 1 with score 0 places the story text at the full distance to its unlock pipe.
        storyText.SetText(StoryModel.instance.GetInfo(1),0,distanceBetweenToilets);
    }
    public void StartRound()
    {
        character.StartRound();
        scrollLevel = true;
    }

    void Start()
    {
        LoadGame();
        ResetRound();
    }

    void LoadGame()
    {
        SaveFile saveFile = SaveModel.instance.GetLatestSaveFile();
        LoadFromJSON(saveFile.stageControllerSaveString);
    }

    public void SaveGame(bool forced = false)
    {
        SaveModel.instance.SaveToSaveFile(forced);
    }

    public void Stop()
    {
        if (score > highScore)
        { 
            highScore = score;
        }
        EndGameUI.instance.SetHiScore(highScore);
        ShakeStage(0.15f, 0.1f);
        scrollLevel = false;
        SaveGame(false);
    }
    public void ShakeStage(float iMag, float iDur)
    {
        GHTool.Shake(gameObject, new Vector3(iMag, iMag, 0), 0.0166f, iDur, 0);
    }
    void Update()
    {
        if (scrollLevel == true)
        {
            foreach (GameObject toilet in toilets)
            {
                if (toilet == null)
                    continue;
                toilet.transform.position += Vector3.right * scrollSpeed * Time.deltaTime;
            }
            // Ground moves at full scroll speed and wraps from -14.4 back to 24.8 so its sprites
            // tile endlessly; y is pinned every frame.
            foreach (tk2dSprite bg in groundSprites)
            {
                float yPos = -9f;
                Vector3 currentPos = bg.gameObject.transform.position + Vector3.right * scrollSpeed * Time.deltaTime;
                currentPos.y = yPos;
                bg.gameObject.transform.position = currentPos;

                if (bg.gameObject.transform.position.x <= -14.4f)
                {
                    bg.gameObject.transform.position = new Vector3(24.8f, yPos, bg.gameObject.transform.position.z);
                }
            }
            foreach (tk2dSprite bg in bgSprites)
            {
                float yPos = 8f;
                // Background moves at 0.3 times the stage speed, giving a parallax effect, and
                // wraps from -24 to 24.
                Vector3 currentPos = bg.gameObject.transform.position + Vector3.right * scrollSpeed * Time.deltaTime * 0.3f;
                currentPos.y = yPos;
                bg.gameObject.transform.position = currentPos;

                if (bg.gameObject.transform.position.x <= -24)
                {
                    bg.gameObject.transform.position = new Vector3(24, yPos, bg.gameObject.transform.position.z);
                }
            }

            // scrollSpeed is negative, so this grows by 4.5 per second and reaches 9 after 2
            // seconds. The oldest pair is then removed and a new pair spawns at x=9, keeping one
            // pair per 9 units.
            amountScrolled += Time.deltaTime * -scrollSpeed;
            if (amountScrolled >= distanceBetweenToilets)
            {

                DestroyToilets();
                CreateToilets();
                amountScrolled = 0;
            }
            storyText.Scroll(scrollSpeed);
        }

        // Debug keys: 1 logs the save JSON, and 2 stores a random high score from 1 to 4 (the
        // integer upper bound is exclusive) and saves.
        if (isTestMode)
        {
            if (Input.GetKeyDown("1"))
            {
                Debug.Log(GetJSONString());
            }
            else if (Input.GetKeyDown("2"))
            {
                highScore = UnityEngine.Random.Range(1, 5);
                Debug.Log("saving new high score:" + highScore);
                SaveGame(false);
            }
            else if (Input.GetKeyDown("3"))
            {
            }
        }
    }
    void DestroyToilets()
    {
        // Index 0 is the bottom and index 1 the top, matching the order in which CreateToilets
        // adds them.
        GameObject bottomToilet = toilets[0];
        GameObject topToilet = toilets[1];
        toilets.RemoveRange(0, 2);
        Destroy(bottomToilet);
        Destroy(topToilet);
    }
    void CreateToilets()
    {
        // Top y is drawn between 1 (minToiletY plus the gap) and 9. The bottom sits 5 lower,
        // between -4 and 4; for example, a top at 6 gives a bottom at 1.
        float topToiletY = UnityEngine.Random.Range(minToiletY + heightBetweenToilets, maxToiletY);

        Vector3 bottomPosition = new Vector3(distanceBetweenToilets, topToiletY - heightBetweenToilets, 0);
        Vector3 topPosition = new Vector3(distanceBetweenToilets, topToiletY, 0);

        GameObject bottomToilet = Instantiate(toiletPrefab, bottomPosition, Quaternion.identity) as GameObject;
        GameObject topToilet = Instantiate(upsideDownToiletPrefab, topPosition, Quaternion.identity) as GameObject;
        // Parented to the stage so ShakeStage moves them with it.
        bottomToilet.transform.parent = this.transform;
        topToilet.transform.parent = this.transform;
        toilets.Add(bottomToilet); toilets.Add(topToilet);
    }

    public void IncreaseScore()
    {
        score++;
        UI.instance.SetScoreText(score);
        // Lets the story text unlock its sentence when the score reaches that sentence's pipe
        // number.
        storyText.CheckScore(score, distanceBetweenToilets);
        Debug.Log("Score: " + score);
    }

    public void LoadFromJSON(string iJSONString)
    {
        // A string that does not parse to an object leaves every value unchanged, and each key is
        // optional on its own.
        Dictionary<string, object> dict = Json.Deserialize(iJSONString) as Dictionary<string, object>;
        if (dict != null)
        {
            if (dict.ContainsKey("highScore"))
            {
                highScore = GHTool.GetIntFromDict("highScore", dict);
            }
            if (dict.ContainsKey("shouldAutoSignInGPS"))
            {
                bool shouldAutoSignInGPS = GHTool.GetBoolFromDict("shouldAutoSignInGPS", dict);
                if (shouldAutoSignInGPS == true)
                {
                    // Signs in again only if the player was authenticated when the game last
                    // saved.
                    GooglePlayGamesController.instance.SignIn();
                }
            }
            if (dict.ContainsKey("muteOnStart"))
            {
                bool muteOnStart = GHTool.GetBoolFromDict("muteOnStart", dict);
                if (muteOnStart == true)
                {
                    SoundController.instance.MuteAllSound();
                }
            }
            if (dict.ContainsKey("unlocked"))
            {
                StoryModel.instance.sentencesUnlocked = GHTool.GetIntFromDict("unlocked", dict);
            }
        }
    }

    public string GetJSONString()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["highScore"] = highScore;
        dict["shouldAutoSignInGPS"] = GooglePlayGamesController.instance.GetPlatform().IsAuthenticated();
        dict["muteOnStart"] = SoundController.instance.Muted;
        dict["unlocked"] = StoryModel.instance.sentencesUnlocked;

        return Json.Serialize(dict);
    }


}
