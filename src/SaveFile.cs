/// <summary>
/// What one save holds: the stage controller's state as JSON, or null when nothing was saved.
/// </summary>
public class SaveFile
{
    public string stageControllerSaveString;
}
