/*
 * Holds the pick category and pick type for one active-picks item, which the handler reads when
 * building requests.
 */
using UnityEngine;

public class ActivePicksData : MonoBehaviour {

    #region Variables
    public  ActivePicks.ActivePicksToggleItem _ThisData;

    [HideInInspector]
    public string mPickCategory;
  

    [HideInInspector]
    public ActivePicks.ActivePickType  mPickType;
    #endregion
    void Awake()
    {
        
    }
}
