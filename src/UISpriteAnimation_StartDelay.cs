// Ring sprite animation that starts playing startDelay seconds after it is enabled.
using UnityEngine;

public class UISpriteAnimation_StartDelay : UISpriteAnimation
{
    public float startDelay = 0f;

    void OnEnable()
    {
        Pause();
        Invoke("StartAnimation", startDelay);
    }

    void OnDisable()
    {
        CancelInvoke("StartAnimation");
        Pause();
    }

    void StartAnimation()
    {
        ResetToBeginning();
        Play();
    }
}
