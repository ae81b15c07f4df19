/// <summary>
/// One row of the StoryInfo data: a sentence, its number, and the score that unlocks it.
/// </summary>
public class SentenceInfo
{
    public int sentenceNumber;
    public int pipeNumberToUnlock;
    public string sentence;

    public SentenceInfo(int iSentenceNumber, int iPipeNumberToUnlock, string iSentence)
    {
        sentenceNumber = iSentenceNumber;
        pipeNumberToUnlock = iPipeNumberToUnlock;
        sentence = iSentence;
    }
}
