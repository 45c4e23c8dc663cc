/*
 * Fills one pick row's widgets from an ActivePickItem passed to SetData. It first hides all three
 * result markers, then writes the description, the stake and the payout odds. Finally it picks a
 * win, loss, cancelled or pending presentation from the status code. All the widgets come from the
 * public activeGameItems group, and DeInit and Reset do nothing.
 */
using GarsaVik;
using GarsaVik.Asset;
using System;
using UnityEngine;
using Object = System.Object;

public class ActivePicksItem : AssetParser
{
    public override void SetData(MonoBehaviour target, Object obj1 = null, Object obj2 = null, Object obj3 = null)
    {
        // Each marker is hidden before anything is filled in, so that at most the one marker
        // chosen by the status switch below ends up visible; each hide is skipped when that marker
        // is unset.
        bool flag = this.activeGameItems.winMarkerAnimation != null;
        if (flag)
        {
            this.activeGameItems.winMarkerAnimation.gameObject.SetActive(false);
        }
        bool flag2 = this.activeGameItems.lostMarkerAnimation != null;
        if (flag2)
        {
            this.activeGameItems.lostMarkerAnimation.gameObject.SetActive(false);
        }
        bool flag3 = this.activeGameItems.cancelMarkerAnimation != null;
        if (flag3)
        {
            this.activeGameItems.cancelMarkerAnimation.gameObject.SetActive(false);
        }
        // The cast gives null when obj1 is null or not an ActivePickItem, and the next access to
        // Desc then throws.
        GarsaVik.GameData.ActivePickItem activePickItem = obj1 as GarsaVik.GameData.ActivePickItem;
        // The cancelled label is looked up on every call but is only used in the "C" case.
        string txt = Localization.Get("COMMON_LABEL_CANCELLED");

        this.activeGameItems.oddDesc.text = activePickItem.Desc;
        // The stake label is only written when Pa is positive, so a zero or negative stake leaves
        // its earlier text in place.
        bool flag4 = (double)activePickItem.Odd.Pa > 0.0;
        if (flag4)
        {
            this.activeGameItems.betAmount.text = JalvabexUtils.ConvertLargeNumberToMetrics((double)activePickItem.Odd.Pa);
        }
        // Ot selects how the odds are shown: "O" gives fractional odds (Pvn 5 and Pvd 2 give
        // "5/2"), "M" gives a multiplier (Pvn 3 gives "3X"), and "E" always gives "2X". Any other
        // code, or a Pv of zero or less, leaves paysVal as it was.
        bool flag5 = activePickItem.Odd.Pv > 0 && activePickItem.Ot != null;
        if (flag5)
        {
            bool flag6 = activePickItem.Ot.Equals("O");
            if (flag6)
            {
                this.activeGameItems.paysVal.text = activePickItem.Odd.Pvn.ToString() + "/" + activePickItem.Odd.Pvd.ToString();
            }
            else
            {
                bool flag7 = activePickItem.Ot.Equals("M");
                if (flag7)
                {
                    this.activeGameItems.paysVal.text = activePickItem.Odd.Pvn.ToString() + "X";
                }
                else
                {
                    bool flag8 = activePickItem.Ot.Equals("E");
                    if (flag8)
                    {
                        this.activeGameItems.paysVal.text = "2X";
                    }
                }
            }
        }
        // With no status code, no result is shown and all the markers stay hidden.
        bool flag9 = activePickItem.Odd.St == null;
        if (flag9)
        {
            return;
        }
        else
        {
            string st = activePickItem.Odd.St;
            string text = st;
            if(text != null)
            {
                switch (text)
                {
                    // A settled pick counts as a win when Ps is positive, showing the payout Ps.
                    // Otherwise it counts as a loss, showing the stake Pa. In both cases the
                    // amount is prefixed with Cc, or with nothing when Cc is null.
                    case "R":
                        {
                            string txt2 = (activePickItem.Odd.Cc != null) ? activePickItem.Odd.Cc : string.Empty;
                            bool flag10 = activePickItem.Odd.Ps > 0.0;
                            if (flag10)
                            {
                                this.activeGameItems.winMarkerAnimation.gameObject.SetActive(true);
                                this.activeGameItems.winAnimationTxt.text = Localization.Get("COMMON_LABEL_WIN_EXCLAMATION");
                                this.activeGameItems.resultVal.color = Color.green;
                                this.activeGameItems.resultTxt.text = Localization.Get("COMMON_LABEL_WON");
                                this.activeGameItems.resultTxt.color = Color.green;
                                this.activeGameItems.resultVal.text = txt2 + JalvabexUtils.ConvertLargeNumberToMetrics((double)activePickItem.Odd.Ps);
                            }
                            else
                            {
                                this.activeGameItems.lostMarkerAnimation.gameObject.SetActive(true);
                                this.activeGameItems.resultTxt.text = Localization.Get("COMMON_LABEL_LOSE");
                                this.activeGameItems.resultTxt.color = Color.red;
                                this.activeGameItems.resultVal.text = txt2 + JalvabexUtils.ConvertLargeNumberToMetrics((double)activePickItem.Odd.Pa);
                                this.activeGameItems.resultVal.color = Color.red;
                            }
                            break;
                        }

                    // A cancelled pick shows the cancel marker and a red cancelled label, and
                    // leaves resultVal unchanged.
                    case "C":
                        if (this.activeGameItems.cancelMarkerAnimation != null)
                        {
                            this.activeGameItems.cancelMarkerAnimation.gameObject.SetActive(true);
                        }
                        if (this.activeGameItems.resultTxt != null)
                        {
                            this.activeGameItems.resultTxt.text = txt;
                            this.activeGameItems.resultTxt.color = Color.red;
                        }
                        break;
                    // A pending pick hides the result label altogether. Status codes other than
                    // "R", "C" and "P" change nothing.
                    case "P":
                        if (this.activeGameItems.resultTxt != null)
                        {
                            this.activeGameItems.resultTxt.gameObject.SetActive(false);
                        }
                        break;
                }
            }
            
        }
    }

    public override void DeInit()
    {
    }

    public override void Reset()
    {
    }

    public ActivePicksItem.ActivePicksItems activeGameItems;

    /// <summary>
    /// Serializable lets Unity store this group of widget references inside the activeGameItems
    /// field.
    /// </summary>
    [Serializable]
    public class ActivePicksItems
    {
        public UILabel betAmount;

        public UILabel oddDesc;

        public UILabel paysVal;

        public UILabel resultTxt;

        public UILabel resultVal;

        public UILabel winAnimationTxt;

        public UISprite winMarkerAnimation;

        public UISprite lostMarkerAnimation;

        public UISprite cancelMarkerAnimation;

        public UISprite betCoin;
    }
}
