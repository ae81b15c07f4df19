/*
 * Switches between the start, play and end screens and forwards button presses to the stage
 * controller. Start hides everything except the start button. Ending a round shows the end panel
 * and resets the stage at once, so the restart button only needs to start the next round.
 */
using UnityEngine;

public class UI : MonoBehaviour 
{
    public tk2dButton startButton;
    public tk2dButton restartButton;
    public tk2dButton gameButton;
    public GameObject endGameUI;
    public SpriteText text;
    public PulsateSpriteScript restartButtonPulsateSpriteScript;

    public static UI instance;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        startButton.ButtonPressedEvent += HandleStartButton;
        restartButton.ButtonPressedEvent += HandleRestartButton;
        // Jump uses the button-down event, so it fires on press rather than on release.
        gameButton.ButtonDownEvent += HandleGameButton;
        restartButton.gameObject.SetActive(false);
        DeactivateGameButton();
        HideEndGameUI();
        ShowStartUI();
    }

    void Update()
    {

    }
    public void ShowStartUI()
    {
        startButton.gameObject.SetActive(true);
    }
    void HandleStartButton(tk2dButton sender)
    {
        startButton.gameObject.SetActive(false);
        StageController.instance.StartRound();
    }

    public void ShowRestartUI()
    {
        // Rebuilds the stage behind the end panel before the restart button appears.
        StageController.instance.ResetRound();
        restartButton.gameObject.SetActive(true);
        restartButtonPulsateSpriteScript.StartPulsateIcon();
    }
    public void ShowEndGameUI()
    {
        endGameUI.SetActive(true);
        ShowRestartUI();
    }
    public void HideEndGameUI()
    {
        endGameUI.SetActive(false);
    }
    void HandleRestartButton(tk2dButton sender)
    {
        restartButton.gameObject.SetActive(false);
        HideEndGameUI();
        StageController.instance.StartRound();
    }
    public void ActivateGameButton()
    {
        gameButton.gameObject.SetActive(true);
    }
    public void DeactivateGameButton()
    {
        gameButton.gameObject.SetActive(false);
    }
    void HandleGameButton(tk2dButton sender)
    {
        StageController.instance.character.Jump();
    }

    public void SetScoreText(int score)
    {
        // Concatenating with an empty string turns the int into text.
        text.Text = string.Empty +score;
    }
}
