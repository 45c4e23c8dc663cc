// Script of the "GameNotificationPopup" view: shows an in-game notification and reports its closing.
using UnityEngine;
using GarsaVik.GamePlay;

public class GameNotificationPopupHandler : MonoBehaviour
{
    public UILabel headerLabel;
    public UILabel msgLabel;
    public UIButton closeBtn;

    private GameNotifications gn;

    /// <summary>
    /// Sent through SendMessage. A positive ShowDuration (seconds) closes the popup by itself.
    /// </summary>
    public void ShowNotification(GameNotifications gameNotification)
    {
        gn = gameNotification;
        if (gn == null)
        {
            return;
        }
        if (headerLabel != null)
        {
            headerLabel.text = gn.Header;
        }
        if (msgLabel != null)
        {
            msgLabel.text = gn.Msg;
        }
        if (closeBtn != null)
        {
            EventDelegate.Set(closeBtn.onClick, OnClickClose);
        }
        if (gn.ShowDuration > 0)
        {
            Invoke("OnClickClose", gn.ShowDuration);
        }
    }

    public void OnClickClose()
    {
        CancelInvoke("OnClickClose");
        GameNotifications closed = gn;
        gn = null;
        NGUITools.Destroy(gameObject);
        if (closed != null && closed.PopupCloseListener != null)
        {
            closed.PopupCloseListener(closed);
        }
    }
}
