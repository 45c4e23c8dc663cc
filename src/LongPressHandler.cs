// Press-and-hold on a +/- amount button: while held, calls callBackObj(gameObject, obj) repeatedly.
using UnityEngine;

public class LongPressHandler : MonoBehaviour
{
    public delegate void LongPressHandlerDelegate(GameObject go, object obj);

    /// <summary>
    /// Set by the screen that builds the row: the handler and the item it acts on.
    /// </summary>
    public LongPressHandlerDelegate callBackObj;
    public object obj;

    private const float HOLD_DELAY = 0.5f;
    private const float REPEAT_RATE = 0.1f;

    /// <summary>
    /// NGUI press message: holding past HOLD_DELAY starts the repeat, release stops it.
    /// </summary>
    void OnPress(bool isPressed)
    {
        CancelInvoke("OnLongPress");
        if (isPressed)
        {
            InvokeRepeating("OnLongPress", HOLD_DELAY, REPEAT_RATE);
        }
    }

    void OnDisable()
    {
        CancelInvoke("OnLongPress");
    }

    void OnLongPress()
    {
        if (callBackObj != null)
        {
            callBackObj(gameObject, obj);
        }
    }
}
