// Script of the "DrivePicksHeader" view: shows the drive picks brief while drive betting is open.
using UnityEngine;

public class DrivePicksHandler : MonoBehaviour
{
    public UILabel headerBrief;

    public void ChangeHeaderBrief(bool isBetAllowed)
    {
        if (headerBrief != null)
        {
            headerBrief.text = isBetAllowed ? Localization.Get(LocaleKeys.GAMEPLAY_DRIVE_PICKS_HEADER_BRIEF) : string.Empty;
            headerBrief.gameObject.SetActive(isBetAllowed);
        }
    }
}
