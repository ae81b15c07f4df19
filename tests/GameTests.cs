/*
 * Drives whole games through Program's text commands and checks what they leave in the shared
 * singletons (StageController, StoryModel, SoundController and others), in the UI objects and in
 * the console output. Console output goes into a StringWriter, which Count searches. Because xUnit
 * makes a new instance for each test, the constructor starts every test with no save file and an
 * empty screen. Two tests call Play twice, so the second game must read the save the first one
 * wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, driven through the start's scene and frame loop, then the rules it rests
/// on. The tests share the scene and the instances, so they run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console during one test, including the stub sounds' "plays"
    /// lines.
    /// </summary>
    private StringWriter screen = new StringWriter();
    private string savePath = Path.Combine(Application.persistentDataPath, "save.dat");

    /// <summary>
    /// Deleting the save first keeps one test's high score, mute or unlocks from leaking into the
    /// next test. File.Delete does not throw when the file is absent.
    /// </summary>
    public GameTests()
    {
        File.Delete(savePath);
        Console.SetOut(screen);
    }

    /// <summary>
    /// Builds a fresh Program, then feeds it the commands in order, for example "start" followed by
    /// "wait 150".
    /// </summary>
    static Program Play(bool iWithAI, params string[] iCommands)
    {
        Program theGame = new Program(iWithAI);
        foreach (string theCommand in iCommands)
            theGame.Command(theCommand);
        return theGame;
    }

    static Character Character
    {
        get { return StageController.instance.character; }
    }

    /// <summary>
    /// Regex.Escape makes the text match literally. The count covers every non-overlapping match
    /// written since the constructor, not just the last command's output.
    /// </summary>
    int Count(string iText)
    {
        return Regex.Matches(screen.ToString(), Regex.Escape(iText)).Count;
    }

    [Fact]
    public void StartBringsUpTheStage()
    {
        Program game = Play(false, "wait 30");
        Assert.Equal("0", game.ui.text.Text);
        Assert.Equal("Placeholder sentence one.", StageController.instance.storyText.text.Text);
        // The ScoreBox starts at x 9, and later tests read its drop below 5 as the stage scrolling
        // left.
        Assert.Equal(9, GameObject.Find("ScoreBox").transform.position.x);
        Assert.Equal(CharacterState.WaitingToStart, Character.characterState);
        Assert.True(Character.transform.position.y > 0.5f);
        Assert.True(game.ui.startButton.gameObject.activeSelf);
        Assert.False(game.ui.gameButton.gameObject.activeSelf || game.ui.restartButton.gameObject.activeSelf || game.ui.endGameUI.activeSelf);
    }

    [Fact]
    public void ARoundScrollsAndTheCharacterJumpsOnTheButtonAndKeyW()
    {
        // A jump before "start" leaves the state unchanged but still plays its sound, so the two
        // jumps in the loop plus this one make the count of 3.
        Program game = Play(false, "jump");
        Assert.Equal(CharacterState.WaitingToStart, Character.characterState);
        game.Command("start");
        Assert.Equal(CharacterState.Simulating, Character.characterState);
        foreach (string theJump in new[] { "jump", "w" })
        {
            game.Command("wait 30");
            float theHeight = Character.transform.position.y;
            game.Command(theJump);
            Assert.True(Character.transform.position.y > theHeight);
        }
        Assert.Equal(3, Count("plays jump"));
        Assert.True(GameObject.Find("ScoreBox").transform.position.x < 5);
    }

    [Fact]
    public void HittingTheGroundEndsTheRoundAndKeepsTheHighScore()
    {
        // "2" is the test-mode key that saves a random high score from 1 to 4, so the high score
        // differs from this round's score of 0. In 150 frames with no jump, the character falls to
        // the ground.
        Program game = Play(false, "2", "start", "wait 150");
        Assert.Equal(1, Count("plays die"));
        Assert.Equal("0", EndGameUI.instance.currentScore.Text);
        Assert.Equal("" + StageController.instance.highScore, EndGameUI.instance.hiScore.Text);
        Assert.NotEqual("0", EndGameUI.instance.hiScore.Text);
        Assert.True(game.ui.endGameUI.activeSelf);
        Assert.False(game.ui.gameButton.gameObject.activeSelf);
        Assert.Equal(0, StageController.instance.transform.position.x);
    }

    [Fact]
    public void RestartStartsANewRoundFromTheRestartUI()
    {
        // After a death the character is back at WaitingToStart, and "restart" takes it straight
        // to Simulating without another "start".
        Program game = Play(false, "start", "wait 150");
        Assert.True(game.ui.restartButton.gameObject.activeSelf);
        Assert.Equal(CharacterState.WaitingToStart, Character.characterState);
        game.Command("restart");
        Assert.False(game.ui.restartButton.gameObject.activeSelf || game.ui.endGameUI.activeSelf);
        Assert.Equal(CharacterState.Simulating, Character.characterState);
        Assert.Equal("0", game.ui.text.Text);
    }

    [Fact]
    public void ReachingASentencesScoreUnlocksItAndPlacesTheNext()
    {
        // Sentence one unlocks at a score of 1, so the AI's first gap unlocks it, and the stage's
        // story text moves on to sentence two.
        Play(true, "start", "wait 270");
        Assert.Equal(1, StoryModel.instance.sentencesUnlocked);
        Assert.Equal("Placeholder sentence two, with a comma.", StageController.instance.storyText.text.Text);
    }

    [Fact]
    public void TheStoryPanelWrapsBothWaysAndShowsUnlockedSentences()
    {
        Program game = Play(false);
        Assert.Equal("Unlock when you score 1", game.storyPanel.storyText.Text);
        // Going back from page 1 wraps to page 32. The "-1" on that page is the pipe number of the
        // placeholder that GetInfo returns for an unknown sentence.
        game.Command("back");
        Assert.Equal("32/32", game.storyPanel.pageNum.Text);
        Assert.Equal("Unlock when you score -1", game.storyPanel.storyText.Text);
        StoryModel.instance.Unlock(1);
        game.Command("next");
        Assert.Equal("1/32", game.storyPanel.pageNum.Text);
        Assert.Equal("Placeholder sentence one.", game.storyPanel.storyText.Text);
    }

    [Fact]
    public void TheSaveIsEncodedAndRestoredByTheNextStart()
    {
        Program game = Play(false, "achievements");
        StoryModel.instance.Unlock(2);
        SoundController.instance.MuteAllSound();
        // This save carries the sign-in, the unlock of sentence 2, the mute and the random high
        // score. The file holds the encrypted text of GetJSONString.
        game.Command("2");
        int theHighScore = StageController.instance.highScore;
        Assert.Equal(StageController.instance.GetJSONString(), GHEncryption.SimpleDecrypt(File.ReadAllText(savePath)));

        // The second game must restore all four values from that file.
        game = Play(false);
        Assert.Equal(theHighScore, StageController.instance.highScore);
        Assert.True(GooglePlayGamesController.instance.GetPlatform().IsAuthenticated());
        Assert.True(SoundController.instance.Muted);
        Assert.Equal(2, StoryModel.instance.sentencesUnlocked);
        Assert.Equal("Placeholder sentence one.", game.storyPanel.storyText.Text);
    }

    [Fact]
    public void AchievementsSignInFirstAndOnlyASignedInScoreIsReported()
    {
        Program game = Play(false, "start", "wait 150");
        Assert.Equal(0, Count("sent to"));
        game.Command("achievements");
        // The pattern allows only one line break, so "signed in" must come just before
        // "achievements shown".
        Assert.Matches("signed in[^\n]*\n[^\n]*achievements shown", screen.ToString());
        game.Command("restart");
        game.Command("wait 150");
        // The round that ended before sign-in sent nothing, so exactly one score is reported.
        Assert.Equal(1, Count("score 0 sent to"));
    }

    [Fact]
    public void ABannerShowsTwoSecondsAfterStartAndAfterResume()
    {
        // Two seconds at the stub's fixed deltaTime of 1/60 s are 120 frames, so the waits of 110
        // and then 20 more fall either side of it. The pause stops the clock until "resume".
        Program game = Play(false, "wait 110");
        Assert.Equal(0, Count("banner shows"));
        game.Command("wait 20");
        Assert.Equal(1, Count("banner shows"));
        game.Command("pause");
        game.Command("wait 130");
        Assert.Equal(1, Count("banner shows"));
        game.Command("resume");
        game.Command("wait 130");
        Assert.Equal(2, Count("banner shows"));
    }

    [Fact]
    public void TheAIFliesThroughGapAfterGap()
    {
        // 1200 frames are 20 seconds. A score of at least 9 with the round still running shows
        // that the AI passes gap after gap.
        Program game = Play(true, "start", "wait 1200");
        Assert.True(int.Parse(game.ui.text.Text) >= 9);
        Assert.Equal(CharacterState.Simulating, Character.characterState);
        Assert.True(GameObject.Find("ScoreBox").transform.position.x > 0);
    }

    [Fact]
    public void TestModeKeysSaveARandomHighScoreAndPrintTheSave()
    {
        Program game = Play(false, "2");
        int theHighScore = StageController.instance.highScore;
        // InRange includes both ends, which matches the 1 to 4 range of the random high score.
        Assert.InRange(theHighScore, 1, 4);
        Assert.True(File.Exists(savePath));
        game.Command("1");
        // This needs the printed save to open with highScore followed by a comma.
        Assert.Contains("{\"highScore\":" + theHighScore + ",", screen.ToString());
    }

    [Fact]
    public void ParseRowKeepsQuotedCommasAndEmptyPieces()
    {
        // The model is built directly, without Play. The pieces end in a null, which is why Take
        // reaches one item past the last piece.
        StoryModel model = new GameObject("StoryModel").AddComponent<StoryModel>();
        Assert.Equal(new[] { "2", "3", "a, b", null }, model.ParseRow("2,3,\"a, b\"").Take(4));
        Assert.Equal(new[] { "1", "", "x", null }, model.ParseRow("1,,x").Take(4));
        Assert.Equal(new[] { "1", "a,,b", null }, model.ParseRow("1,\"a,,b\"").Take(3));
    }

    [Fact]
    public void EncryptionRoundTripsAnyText()
    {
        // These cover the empty string and the highest and lowest char values.
        foreach (string theText in new[] { "", "{\"highScore\":3}", "\uffff\u0000" })
            Assert.Equal(theText, GHEncryption.SimpleDecrypt(GHEncryption.SimpleEncrypt(theText)));
        // Encrypting must change the text, not just pass it through.
        Assert.NotEqual("abc", GHEncryption.SimpleEncrypt("abc"));
    }

    [Fact]
    public void UnknownSentencesArePlaceholdersAndUnlockingOnlyMovesForward()
    {
        Play(false);
        SentenceInfo theUnknown = StoryModel.instance.GetInfo(99);
        Assert.Equal((-1, -1, ""), (theUnknown.sentenceNumber, theUnknown.pipeNumberToUnlock, theUnknown.sentence));
        // Unlocking a lower number after a higher one leaves the count at 3, and
        // IsSentenceUnlocked is true up to and including that count.
        StoryModel.instance.Unlock(3);
        StoryModel.instance.Unlock(1);
        Assert.Equal(3, StoryModel.instance.sentencesUnlocked);
        Assert.True(StoryModel.instance.IsSentenceUnlocked(3));
        Assert.False(StoryModel.instance.IsSentenceUnlocked(4));
    }

    [Fact]
    public void ABrokenSaveOrNonObjectJSONKeepsTheDefaults()
    {
        File.WriteAllText(savePath, "not a save");
        Play(false);
        // Each of these fails in a different way: a null, a JSON array that is not an object, and
        // an object that is never closed. None of them may overwrite the defaults. The broken file
        // written above must not either.
        foreach (string theJSON in new[] { null, "[1]", "{\"highScore\":3" })
            StageController.instance.LoadFromJSON(theJSON);
        Assert.Equal(0, StageController.instance.highScore);
        Assert.False(SoundController.instance.Muted);
        StageController.instance.LoadFromJSON("{\"highScore\":3}");
        Assert.Equal(3, StageController.instance.highScore);
    }
}
