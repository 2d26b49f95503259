using UnityEngine;

/// <summary>
/// Starts listening to the input type once the organizer's adjust passes are done, until Stop.
/// </summary>
public class InputTypeListener : MonoBehaviour
{
    private bool listening;

    void StartListeningToInputType()
    {
        listening = true;
    }

    public void Stop()
    {
        listening = false;
    }
}
