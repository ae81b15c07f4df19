/*
 * Holds the story sentences, loaded in Awake from a comma-separated text resource, and how many
 * sentences the player has unlocked. Unlocking is cumulative: sentencesUnlocked is a high-water
 * mark, and a sentence counts as unlocked once the mark reaches its number. StoryText raises the
 * mark, StageController saves and restores it, and UIStoryPanel reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryModel : MonoBehaviour
{
    public static StoryModel instance;
    public Dictionary<int, SentenceInfo> allSentenceInfo;
    public int sentencesUnlocked { get; set; }

    void Awake()
    {
        instance = this;
        sentencesUnlocked = 0;
        Initialize();
    }

    /// <summary>
    /// A missing number yields a placeholder numbered -1 with empty text instead of an exception.
    /// </summary>
    public SentenceInfo GetInfo(int num)
    {
        if (allSentenceInfo.ContainsKey(num))
        {
            return allSentenceInfo[num];
        }
        return new SentenceInfo(-1, -1, string.Empty);
    }
    public void Unlock(int storyNo)
    {
        // Only ever raises the mark, so unlocking an earlier sentence cannot relock later ones.
        if (storyNo > sentencesUnlocked)
        {
            sentencesUnlocked = storyNo;
        }
    }
    public bool IsSentenceUnlocked(int num)
    {
        return (sentencesUnlocked >= num);
    }
    void Initialize()
    {
        allSentenceInfo = new Dictionary<int, SentenceInfo>();

        string rowInfoPath = "Docs/StoryInfo";

        TextAsset data = (TextAsset)Resources.Load(rowInfoPath, typeof(TextAsset));
        if (data == null)
        {
            Debug.LogError("Can't load StoryInfo.txt");
            return;
        }
        string textData = data.text;
        string[] tempRows = textData.Split('\n');

        // Starts at 1 to skip the first line as a header.
        for (int i = 1; i < tempRows.Length; i++)
        {
            string row = tempRows[i];
            if (row.Trim() == string.Empty)
                continue;
            string[] rowInfo = ParseRow(row);
            // Skips the row labels.
            if (rowInfo[0].Trim() == "SentenceNo" || rowInfo[0].Trim() == string.Empty)
                continue;

            // Field 0 is the sentence number, field 1 the score that unlocks it and field 2 the
            // text. A non-numeric field throws, and Add throws on a duplicate sentence number.
            int sentenceNo = Convert.ToInt32(rowInfo[0]);
            int pipeNumberToUnlock = Convert.ToInt32(rowInfo[1]);
            string sentence = rowInfo[2];

            SentenceInfo info = new SentenceInfo(sentenceNo, pipeNumberToUnlock, sentence);

            allSentenceInfo.Add(sentenceNo, info);
        }
        Debug.Log("Sentence info laoded " + allSentenceInfo.Count + " sentences.");
    }

    /// <summary>
    /// Splits on commas, then rejoins pieces that fall inside a double-quoted field and strips the
    /// quotes. For 3,5,"Hi, there" the pieces are 3, 5, "Hi and there"; the third opens a quoted
    /// run and the fourth closes it, giving 3, 5 and Hi, there. The result always has 100 slots,
    /// and unused ones stay null.
    /// </summary>
    public string[] ParseRow(string input)
    {
        string[] result = new string[100];

        string[] pieces = input.Split(',');
        bool dealingWithAString = false;
        string handledString = string.Empty;
        int validPieces = 0;
        for (int i = 0; i < pieces.Length; i++)
        {
            if (dealingWithAString == false)
            {
                if (pieces[i].Equals(string.Empty))
                {
                    handledString = string.Empty;
                }
                else if (pieces[i].Substring(0, 1).Equals("\""))
                {
                    if (pieces[i].Substring(pieces[i].Length - 1, 1) == "\"")
                    {
                        handledString = pieces[i].Substring(1, pieces[i].Length - 2);
                    }
                    else
                    {
                        dealingWithAString = true;
                        handledString = pieces[i].Substring(1);
                    }
                }
                else
                {
                    handledString = pieces[i];
                }
            }
            else
            {
                // An empty piece inside quotes comes from consecutive commas, so only the comma is
                // put back.
                if (pieces[i].Equals(string.Empty))
                {
                    handledString = handledString + ",";
                }
                else if (pieces[i].Substring(pieces[i].Length - 1, 1) == "\"")
                {
                    dealingWithAString = false;
                    handledString = handledString + "," + pieces[i].Substring(0, pieces[i].Length - 1);
                }
                else
                {
                    handledString = handledString + "," + pieces[i];
                }
            }
            // A field is stored only after any open quoted run has closed.
            if (dealingWithAString == false)
            {
                result[validPieces] = handledString;
                validPieces++;
            }
        }
        return result;
    }
}
