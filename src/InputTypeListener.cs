using UnityEngine;

/// <summary>
/// Once the organizer's adjust passes are done, follows InputCenter's current input type and
/// broadcasts InputTypeChanged to this object and its children on each change, until Stop.
/// </summary>
public class InputTypeListener : MonoBehaviour
{
    private bool listening;
    private InputType last;

    void StartListeningToInputType()
    {
        listening = true;
        last = InputCenter.instance.currentInputType;
        BroadcastMessage("InputTypeChanged", last, SendMessageOptions.DontRequireReceiver);
    }

    public void Stop()
    {
        listening = false;
    }

    void Update()
    {
        if (!listening || InputCenter.instance.currentInputType == last)
            return;

        last = InputCenter.instance.currentInputType;
        BroadcastMessage("InputTypeChanged", last, SendMessageOptions.DontRequireReceiver);
    }
}
