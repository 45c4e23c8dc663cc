/*
 * Cycles one set of UI controls through stored pick entries, showing each entry's type text, odds
 * and sprite for one second at a time. AddPickItems keys entries by Pt. Two static flags shared by
 * every instance decide what is shown: an entry appears when betting is allowed or its Pa is
 * positive, and nothing appears while clear-picks is set. The coroutine ends once the dictionary
 * is empty, so StartPickTypeCycler must run again after new entries arrive.
 */
using GarsaVik.GamePlay;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickTypeCycleHandler : MonoBehaviour
{

    [System.Serializable]
    public sealed class PickTypeControls
    {
        public UILabel pickTypeLbl;
        public UILabel oddValLbl;
        public UISprite pickTypeSprt;
    }

    public PickTypeControls pickTypeCtrls;

    /// <summary>
    /// Static and volatile, so one set through IsBetAllowed changes the cycle of every instance.
    /// </summary>
    static volatile bool isBetAllowed= false;
    static volatile bool isClearPicks = false;
    bool isCyclerRunning = false;
    Dictionary<string, PickItem> pickItems = new Dictionary<string, PickItem>();

    void Awake()
    {
        Reset();
    }

    void OnEnable()
    {
        StartCoroutine("PickTypeCycler");
    }

    void OnDisble()
    {
        StopCoroutine("PickTypeCycler");
    }

    IEnumerator PickTypeCycler()
    {
        while (pickItems.Count>0)
        {
            // Iterates a copy of the keys so entries added during the one-second waits don't break
            // the loop; new keys show on the next pass.
            List<string> keyColl = new List<string>(pickItems.Keys);
            
            bool isCycle = false;
            foreach (string key in keyColl)
            {
                PickItem pi = null;
                if (pickItems.TryGetValue(key, out pi))
                {
                    if ((isBetAllowed|| pi.Pa>0) && !isClearPicks) {
                        isCycle = true;
                        pickTypeCtrls.pickTypeLbl.text = pi.Ptn;
                        // "O" gives fraction form, e.g. Pvn 5 and Pvd 2 show "5/2"; any other
                        // value, null included, shows "5X".
                        if (pi.Ot != null && pi.Ot.Equals("O"))
                        {
                            pickTypeCtrls.oddValLbl.text = pi.Pvn + "/" + pi.Pvd;
                        }
                        else
                        {
                            pickTypeCtrls.oddValLbl.text = pi.Pvn + "X";
                        }

                        pickTypeCtrls.pickTypeSprt.spriteName = pi.Sn;
                        yield return new WaitForSeconds(1f);
                    }
                    else {
                        // Blanks the controls only when no entry has shown yet this pass, so a
                        // skipped entry after a shown one leaves that one visible.
                        if (!isCycle)
                            Reset();
                    }
                }
            }

            // Waits one frame between passes, so a pass that skips every entry doesn't loop again
            // without yielding.
            yield return true;
            
        }
        yield return null;
    }

    void Reset()
    {
        if (pickTypeCtrls != null)
        {
            pickTypeCtrls.oddValLbl.text = string.Empty;
            pickTypeCtrls.pickTypeLbl.text = string.Empty;
            pickTypeCtrls.pickTypeSprt.spriteName = string.Empty;
        }
    }
    public void  AddPickItems(PickItem pi)
    {
       
        if(pickItems.Count > 0)
        {
            // An existing key is updated in place; its Ptn and Sn keep their first values.
            if (pickItems.ContainsKey(pi.Pt))
            {
                PickItem mPi = null;
                if(pickItems.TryGetValue(pi.Pt, out mPi))
                {
                    mPi.Pa = pi.Pa;
                    mPi.Pv = pi.Pv;
                    mPi.Pvn = pi.Pvn;
                    mPi.Pvd = pi.Pvd;
                    mPi.Ot = pi.Ot;
                }
            }
            else
                pickItems.Add(pi.Pt, pi);
        }
        else
            pickItems.Add(pi.Pt, pi);
    }

    public static bool IsBetAllowed
    {
        set { isBetAllowed = value; }
        get { return isBetAllowed; }
    }

    public static bool IsClearPicks
    {
        set { isClearPicks = value; }
        get { return isClearPicks; }
    }

    public void ClearPickItems()
    {
        // Stops the cycle first so it can't write to the controls after they are blanked.
        StopCoroutine("PickTypeCycler");
        Reset();
        pickItems.Clear();
    }

    public void StartPickTypeCycler()
    {
        StartCoroutine("PickTypeCycler");
    }
}
