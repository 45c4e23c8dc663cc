using UnityEngine;

public class MockGPS
{
    public static bool IsMockSettingsON()
    {
#if UNITY_EDITOR
        return false;
#endif
        using (AndroidJavaClass jc = new AndroidJavaClass("com.meldarel.plugin.MockLocation"))
        {
            if (jc != null)
            {
                bool isMockON = jc.CallStatic<bool>("IsMockSettingsON");
                return isMockON;
            }
        }
        return false;
    }
}
