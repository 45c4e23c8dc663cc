/*
 * Tags a UI object with the SettingView that Settings.OnclickButton switches to.
 */
using UnityEngine;

public class SettingsTrigger : MonoBehaviour
{
    public SettingView _ThisData;
}
