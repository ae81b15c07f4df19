// Stand-in for 2D Toolkit: a button that the host presses, and a sprite and an animator with nothing
// to draw here.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonPressedEvent;

    /// <summary>
    /// The host's press: it goes through only while the button is shown, first down, then pressed.
    /// </summary>
    public void Press()
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (ButtonDownEvent != null)
            ButtonDownEvent(this);
        if (ButtonPressedEvent != null)
            ButtonPressedEvent(this);
    }
}

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play()
    {
    }

    public void Stop()
    {
    }
}
