/*
 * Shows the next story sentence as text that scrolls with the stage, plays an unlock animation
 * when the score reaches the sentence's pipe, and then moves on to the following sentence.
 * StageController calls SetText on reset, Scroll on every scrolling frame and CheckScore on each
 * point, and Update runs the colour animations.
 */
using UnityEngine;

public class StoryText : MonoBehaviour {

	public SpriteText text;
	private int sentenceNo;
	private int pipeToUnlock;
    private string sentence;
    private float distanceBetweenPipes;
	
	private float textScrollRate = 0.6f;
	private bool collectAnimation;
	/// <summary>
	/// Holds -1 until Scroll first runs, then the stage's speed.
	/// </summary>
	private float scrollSpeed = -1f;

	private bool fadeIn;
	private float fadeInTime = 1.15f;
	private float fadeInTimer = 1.5f;
	
	private float unlockTimer;
	private float unlockTime = 1.25f;

	public void SetText(SentenceInfo info, int currentScore, float distanceBetweenPipes)
	{
        this.distanceBetweenPipes = distanceBetweenPipes;
		text.Text = info.sentence;
		sentenceNo = info.sentenceNumber;
		pipeToUnlock = info.pipeNumberToUnlock;

        float width = text.GetWidth(info.sentence);

        // Text moves at 0.6 of the stage speed. With pipe 5 and score 0 it starts at x=27 and
        // reaches x=0 after 10 seconds, the time the stage needs to scroll five 9-unit gaps.
        float xPosition = (info.pipeNumberToUnlock - currentScore) * distanceBetweenPipes;
        xPosition *= textScrollRate;

        // Once scrolling has begun, with speed -4.5 this shifts the start 3.375 units left (-4.5 ×
        // 0.6 × 1.25) and then 2 right.
        if (scrollSpeed != -1)
        {
            xPosition += scrollSpeed * textScrollRate * unlockTime;
            xPosition += 2f;
        }

        transform.position = new Vector3(xPosition, transform.position.y, transform.position.z);

		fadeIn = true;
		text.Color = new Color(1,1,1,0);
		fadeInTimer = 0;
	}

	public void Scroll(float speed)
	{
		scrollSpeed = speed;
		transform.position += textScrollRate * speed * Time.deltaTime * Vector3.right;
	}

    public void CheckScore(int newScore, float distanceBetweenPipes)
    {
        if (newScore == pipeToUnlock)
        {
            StoryModel.instance.Unlock(sentenceNo);
            unlockTimer = 0;
            collectAnimation = true;
            this.distanceBetweenPipes = distanceBetweenPipes;
        }
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (collectAnimation)
		{
			unlockTimer += Time.deltaTime;
			if (unlockTimer >= unlockTime)
			{
				collectAnimation = false;
				text.Color = Vector4.zero;

				// The next sentence is placed relative to the score that unlocked this one. Past
				// the last sentence, GetInfo returns -1, which no score matches.
				SetText(StoryModel.instance.GetInfo(sentenceNo+1),pipeToUnlock,distanceBetweenPipes);
			}
			else
			{
				// For the first 0.35 s the blue channel drops, turning the text from white to
				// yellow. Over the remaining 0.9 s alpha falls from 1 to 0.
				if (unlockTimer <= 0.35f)
				{
					text.Color = new Color(1, 1, 1 -(unlockTimer/0.35f), 1);
				}
				else
				{
					text.Color = new Color(1, 1, 0, (unlockTime - 0.35f - (unlockTimer - 0.35f)) / (unlockTime - 0.35f));
				}
			}
		}
		else if (fadeIn)
		{
			fadeInTimer += Time.deltaTime;
			if (fadeInTimer >= fadeInTime)
			{
				fadeIn = false;
				text.Color = Color.white;
				Debug.Log("End fade in");
			}
			else
			{
				text.Color = new Color(1, 1, 1, fadeInTimer/fadeInTime);
			}
		}
	}
}
