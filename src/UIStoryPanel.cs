/*
 * Pages through the story sentences, showing the text of unlocked ones and the required score for
 * locked ones. Page numbers wrap around, and the page is redrawn whenever the panel becomes active
 * so that new unlocks appear.
 */
using UnityEngine;

public class UIStoryPanel : MonoBehaviour 
{
    public tk2dButton forwardButton;
    public tk2dButton backButton;
    public SpriteText storyText;
    public SpriteText pageNum;

    private int page = 1;
    private int maxPage = 32;

    private void ChangePage(int newPage)
    {
        // Wraps around: moving past 32 returns to page 1, and moving before page 1 goes to page
        // 32.
        if (newPage > maxPage)
        {
            newPage = 1;
        }
        if (newPage < 1)
        {
            newPage = maxPage;
        }
        page = newPage;

        pageNum.Text = page + "/" + maxPage;

        if (StoryModel.instance.IsSentenceUnlocked(page))
        {
            storyText.Text = StoryModel.instance.GetInfo(page).sentence;
        }
        else
        {
            storyText.Text = "Unlock when you score "+ StoryModel.instance.GetInfo(page).pipeNumberToUnlock;
        }
    }
    
    void Start()
    {
        ChangePage(page);
        forwardButton.ButtonPressedEvent += HandleForward;
        backButton.ButtonPressedEvent += HandleBack;
    }
    void OnEnable()
    {
        ChangePage(page);
    }

    void HandleForward(tk2dButton sender)
    {
        ChangePage(page + 1);
    }
    void HandleBack(tk2dButton sender)
    {
        ChangePage(page - 1);
    }
}
