// The start. It does the engine's part that a Unity scene and player would: builds the objects the
// scene holds, wires the public fields the scene would set, and runs frames of 1/60 s on commands
// read one a line from standard input. Everything the game does is done by its own scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Program
{
    public UI ui;
    public UIStoryPanel storyPanel;
    public tk2dButton achievementsButton;

    public static void Main(string[] iArgs)
    {
        Program theProgram = new Program(Array.IndexOf(iArgs, "--ai") >= 0);
        string theLine;
        while ((theLine = Console.ReadLine()) != null)
        {
            theProgram.Command(theLine);
        }
    }

    /// <summary>
    /// Clears the scene, builds the game's, and runs its first frame. Obstacles spawn at x 9 with
    /// a 5-unit gap; the ScoreBox sits at the lower obstacle's upper edge and spans the gap.
    /// </summary>
    public Program(bool iWithAI)
    {
        Engine.Clear();
        New<StoryModel>("StoryModel");
        New<SaveModel>("SaveModel");
        New<AudioSource>("SoundController").gameObject.AddComponent<SoundController>();
        New<GooglePlayGamesController>("GooglePlayGamesController");
        New<AdsModel>("AdsModel");

        Character theCharacter = NewBox("Character", "Untagged", 0, 0, 0.5f, 0.5f).AddComponent<Character>();
        theCharacter.animator = theCharacter.gameObject.AddComponent<tk2dSpriteAnimator>();
        theCharacter.jumpSound = new AudioClip { name = "jump" };
        theCharacter.dieSound = new AudioClip { name = "die" };
        NewBox("Ground", "Ground", 0, -9, 100, 6.6f);

        StageController theStage = New<StageController>("Stage");
        theStage.character = theCharacter;
        theStage.toiletPrefab = NewBox("Toilet", "Toilet", 0, -5, 1, 10);
        GameObject theScoreBox = NewBox("ScoreBox", "Score", 0, 2.5f, 0.2f, 5);
        theScoreBox.transform.parent = theStage.toiletPrefab.transform;
        theStage.upsideDownToiletPrefab = NewBox("UpsideDownToilet", "Toilet", 0, 5, 1, 10);
        theStage.toiletPrefab.SetActive(false);
        theStage.upsideDownToiletPrefab.SetActive(false);
        // Ground tiles wrap over 39.2 units and background tiles over 48.
        theStage.groundSprites = new List<tk2dSprite>();
        for (int i = 0; i < 4; i++)
        {
            theStage.groundSprites.Add(New<tk2dSprite>("Ground" + i));
            theStage.groundSprites[i].transform.position = new Vector3(-14.4f + 9.8f * i, -9, 0);
        }
        theStage.bgSprites = new List<tk2dSprite>();
        for (int i = 0; i < 2; i++)
        {
            theStage.bgSprites.Add(New<tk2dSprite>("Background" + i));
            theStage.bgSprites[i].transform.position = new Vector3(24 * i, 8, 0);
        }
        theStage.storyText = New<StoryText>("StoryText");
        theStage.storyText.text = theStage.storyText.gameObject.AddComponent<SpriteText>();

        ui = New<UI>("UI");
        ui.startButton = New<tk2dButton>("StartButton");
        ui.restartButton = New<tk2dButton>("RestartButton");
        ui.restartButtonPulsateSpriteScript = ui.restartButton.gameObject.AddComponent<PulsateSpriteScript>();
        ui.gameButton = New<tk2dButton>("GameButton");
        ui.text = New<SpriteText>("ScoreText");
        EndGameUI theEndGameUI = New<EndGameUI>("EndGameUI");
        theEndGameUI.currentScore = New<SpriteText>("CurrentScore");
        theEndGameUI.currentScore.transform.parent = theEndGameUI.transform;
        theEndGameUI.hiScore = New<SpriteText>("HiScore");
        theEndGameUI.hiScore.transform.parent = theEndGameUI.transform;
        ui.endGameUI = theEndGameUI.gameObject;

        storyPanel = New<UIStoryPanel>("StoryPanel");
        storyPanel.forwardButton = New<tk2dButton>("NextButton");
        storyPanel.backButton = New<tk2dButton>("BackButton");
        storyPanel.storyText = New<SpriteText>("StoryPanelText");
        storyPanel.pageNum = New<SpriteText>("PageNumber");

        achievementsButton = New<tk2dButton>("AchievementsButton");
        achievementsButton.gameObject.AddComponent<AchievementsButtonScript>();

        if (iWithAI)
        {
            // Tall, so that it meets each ScoreBox at whatever height the gap is.
            CharacterAIController theAI = NewBox("AIFollower", "Untagged", 6, 0, 0.5f, 40).AddComponent<CharacterAIController>();
            theAI.characterTransform = theCharacter.transform;
        }
        Engine.RunFrame(null);
    }

    /// <summary>
    /// Carries out one typed command, followed by one frame (wait N: N frames).
    /// </summary>
    public void Command(string iLine)
    {
        string[] theWords = iLine.Trim().Split(' ');
        string theKey = null;
        int theFrames = 1;
        switch (theWords[0])
        {
            case "start": ui.startButton.Press(); break;
            case "jump": ui.gameButton.Press(); break;
            case "restart": ui.restartButton.Press(); break;
            case "achievements": achievementsButton.Press(); break;
            case "next": storyPanel.forwardButton.Press(); break;
            case "back": storyPanel.backButton.Press(); break;
            case "w": case "1": case "2": case "3": theKey = theWords[0]; break;
            case "pause": case "resume": Engine.SendToAll("OnApplicationPause", theWords[0] == "pause"); break;
            default:
                if (theWords[0] != "wait" || theWords.Length != 2 || !int.TryParse(theWords[1], out theFrames))
                {
                    Console.WriteLine("Commands: start, jump, restart, achievements, next, back, w, 1, 2, 3, pause, resume, wait N");
                    return;
                }
                break;
        }
        for (int i = 0; i < theFrames; i++)
        {
            Engine.RunFrame(i == 0 ? theKey : null);
        }
    }

    static T New<T>(string iName) where T : Component, new()
    {
        return new GameObject(iName).AddComponent<T>();
    }

    /// <summary>
    /// An object at (iX, 0) with a box collider iWidth by iHeight, centred iCenterY above it.
    /// </summary>
    static GameObject NewBox(string iName, string iTag, float iX, float iCenterY, float iWidth, float iHeight)
    {
        GameObject theObject = new GameObject(iName);
        theObject.tag = iTag;
        theObject.transform.position = new Vector3(iX, 0, 0);
        BoxCollider theCollider = theObject.AddComponent<BoxCollider>();
        theCollider.center = new Vector3(0, iCenterY, 0);
        theCollider.size = new Vector3(iWidth, iHeight, 1);
        return theObject;
    }
}
