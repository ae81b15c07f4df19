using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the game's save in one file under the persistent data path, encoded with GHEncryption.
/// </summary>
public class SaveModel : MonoBehaviour
{
    public static SaveModel instance;
    private string SAVE_FILE_NAME = "save.dat";
    private SaveFile latestSaveFile = new SaveFile();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A save that is missing or can't be read gives an empty SaveFile, so the defaults stay.
    /// </summary>
    public SaveFile GetLatestSaveFile()
    {
        latestSaveFile = new SaveFile();
        try
        {
            latestSaveFile.stageControllerSaveString = GHEncryption.SimpleDecrypt(File.ReadAllText(GetSavePath()));
        }
        catch (IOException e)
        {
            Debug.Log("No save read: " + e.Message);
        }
        return latestSaveFile;
    }

    /// <summary>
    /// Writes the stage's state, unless it is the same as the latest save and the save isn't forced.
    /// </summary>
    public void SaveToSaveFile(bool iForced)
    {
        string theSaveString = StageController.instance.GetJSONString();
        if (!iForced && theSaveString == latestSaveFile.stageControllerSaveString)
        {
            return;
        }
        File.WriteAllText(GetSavePath(), GHEncryption.SimpleEncrypt(theSaveString));
        latestSaveFile = new SaveFile();
        latestSaveFile.stageControllerSaveString = theSaveString;
    }

    string GetSavePath()
    {
        return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
    }
}
