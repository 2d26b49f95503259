using UnityEngine;

/// <summary>
/// Gets the organizer's StartListeningToInputType and the language screen's Stop; nothing here
/// reads the input type, so both do nothing.
/// </summary>
public class InputTypeListener : MonoBehaviour
{
    void StartListeningToInputType()
    {
    }

    public void Stop()
    {
    }
}
