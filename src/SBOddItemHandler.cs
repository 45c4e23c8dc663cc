/*
 * Binds one pick option of the side bet screen to its NGUI widgets. SetData copies a PickItem into
 * labels and sprites, wires the increment and decrement buttons to the target's OnClickPickAmount
 * with an item and an "add" or "sub" argument, and fills player details from an optional
 * PlayersDet. The stored item is exposed through PickInfo. Later calls from the owner change the
 * display state: SetPickAmount shows the coin and track view once an amount is placed, AllowPick
 * and NoPick toggle the buttons and play tweens, and the win and loss methods animate the pick
 * coin. Most of these later methods use the widget references without null checks, so they expect
 * every inspector reference to be assigned.
 */
using UnityEngine;
using System;
using GarsaVik.Asset;
using GarsaVik.HTTPService;
using GarsaVik.GamePlay;
using GarsaVik.SideBet;

public class SBOddItemHandler : AssetParser {

    /// <summary>
    /// Inspector-assigned widgets for one pick row. SetData skips each top-level widget that is
    /// left null, but it reads the nested groups plyrDet, pickTrackDet and oddItemParGo directly.
    /// </summary>
    [System.Serializable]
    public sealed class SBOddItems {

        public UILabel pickType;

        public UILabel pickTypeExt;

        public UILabel paysVal;

        public UILabel pickAmt;

        public UILabel potentialScore;

        public UISprite pickTypeSprt;

        public UIButton pickAmountIncrement;

        public UIButton pickAmountDecrement;

        /// <summary>
        /// Shows "+" and Siv1 in compact metric form; largePickAmountIncrement1 adds that same
        /// value when clicked.
        /// </summary>
        public UILabel largePickAmountIncrementLabel1;

        public UILabel largePickAmountIncrementLabel2;

        public UIButton largePickAmountIncrement1;

        public UIButton largePickAmountIncrement2;

        public UILabel propPicksDesc;

        public PlayerDetails plyrDet;

        public PickTrackingDetails pickTrackDet;

        public PickResultDetails pickResultDet;

        public OddItemParentGo oddItemParGo;

    }

    [System.Serializable]
    public sealed class PlayerDetails {

        public UI2DSprite teamJerseySprt;

        public UI2DSprite headShotSprt;

        public UILabel numberLabel;

        public UILabel nameLabel;

        public UILabel roleLabel;

    }

    [System.Serializable]
    public sealed class PickTrackingDetails {

        public UILabel pickAmount;

    }

    [System.Serializable]
    public sealed class PickResultDetails {

        public UILabel winOrLoss;

        public UISprite winMarker;

        public UISprite lostMarker;

    }

    /// <summary>
    /// Child objects swapped between states: pick and track trade places when an amount is set,
    /// noPick fades in on the non-"SQP" NoPick path, and pickCoin hosts the result animations.
    /// </summary>
    [System.Serializable]
    public sealed class OddItemParentGo {

        public GameObject pick;

        public GameObject track;

        public GameObject noPick;

        public GameObject pickCoin;
    }

    public SBOddItems sbOddItems;

    /// <summary>
    /// The last PickItem given to SetData, or null until one arrives. The stripped copies that the
    /// large increment buttons carry are never stored here.
    /// </summary>
    private PickItem pickItem;


    public PickItem PickInfo {
        get { return this.pickItem;}
    }

    /// <summary>
    /// obj1 may be a PickItem and obj2 a PlayersDet, and each block runs on its own, so one call
    /// may fill only one of them; obj3 and values of other types are ignored. The delegates set
    /// parameters[0] and [1], so target needs an OnClickPickAmount method that takes two
    /// parameters.
    /// </summary>
    public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null) {

        if ((null != obj1)&&(obj1 is PickItem)) {

            PickItem pi = (obj1 as PickItem);
            this.pickItem = pi;

            //Pick Type
            if (null != sbOddItems.pickType) {
                sbOddItems.pickType.text = pi.Ptn;
                // PtnExt is appended after a space only when it is non-empty. For example, Ptn "A"
                // with PtnExt "B" gives "A B".
                if (null != pi.PtnExt && pi.PtnExt.Length > 0) {
                    sbOddItems.pickType.text += " " + pi.PtnExt;
                }
            }
            //for more reward/position rewards
            if (null != sbOddItems.paysVal) {
                // When Ot is "O" the label shows a fraction, so Pvn 5 and Pvd 2 give "5/2". Any
                // other Ot, including null, shows a multiplier such as "5X".
                if (null != pi.Ot && pi.Ot.Equals("O")) {
                    sbOddItems.paysVal.text = pi.Pvn + "/" + pi.Pvd;
                }
                else {
                    sbOddItems.paysVal.text = pi.Pvn + "X";
                }
            }

            if (null != sbOddItems.pickAmt) {
                // The label object is renamed from Pp and Pt, so Pp "X" and Pt "1" give
                // "X1_palbl". Pp must be non-null here because Contains is called on it next.
                sbOddItems.pickAmt.name = pi.Pp + pi.Pt + "_palbl";
                // Rows whose Pp contains "SQP" show the localized caption in place of a zero
                // amount. EnableButtons and SetPickAmount write these same captions later.
                if (!pi.Pp.Contains("SQP")) {
                    sbOddItems.pickAmt.text = "0";      
			    }
                else {
                    sbOddItems.pickAmt.text = Localization.Get("COMMON_LABEL_PICK_AMOUNT");
                }
            }
            //Answer ballon label for side bet
            if (null != sbOddItems.potentialScore) {
                // Named like the amount label but with the "_pslbl" suffix, so the two labels of
                // one row differ only in that suffix.
                sbOddItems.potentialScore.name = pi.Pp + pi.Pt + "_pslbl";
                if (!pi.Pp.Contains("SQP")) {
                    sbOddItems.potentialScore.text = "0";
                }
                else {
                    sbOddItems.potentialScore.text = Localization.Get("COMMON_LABEL_PAYOUT");
                }
            }

            if (null != sbOddItems.largePickAmountIncrementLabel1) {
                sbOddItems.largePickAmountIncrementLabel1.text = "+" + JalvabexUtils.ConvertLargeNumberToMetrics(Convert.ToDouble(pi.Siv1));
            }

            if (null != sbOddItems.largePickAmountIncrementLabel2) {
                sbOddItems.largePickAmountIncrementLabel2.text = "+" + JalvabexUtils.ConvertLargeNumberToMetrics(Convert.ToDouble(pi.Siv2));
            }

            if (null != sbOddItems.propPicksDesc) {
                sbOddItems.propPicksDesc.text = pi.Desc;
            }

            if (null != sbOddItems.pickTypeSprt) {
                sbOddItems.pickTypeSprt.spriteName = pi.Sn;
            }

            if (null != sbOddItems.pickAmountIncrement) {
                // A click calls target.OnClickPickAmount(pi, "add"), passing the same instance
                // that is stored in pickItem.
                EventDelegate ev = new EventDelegate(target, "OnClickPickAmount");
                ev.parameters[0].value = pi;
                ev.parameters[1].value = "add";
                ev.AttachTo(sbOddItems.pickAmountIncrement.onClick);
            }

            if (null != sbOddItems.pickAmountDecrement) {
                EventDelegate ev = new EventDelegate(target, "OnClickPickAmount");
                ev.parameters[0].value = pi;
                ev.parameters[1].value = "sub";
                ev.AttachTo(sbOddItems.pickAmountDecrement.onClick);
            }

            if (null != sbOddItems.largePickAmountIncrement1) {
                // The large buttons pass a new PickItem holding only Pp, Pt, Pvd and Pvn, with Iv
                // set to Siv1. The handler therefore gets the step size in Iv, and every other
                // field keeps its default.
                PickItem pickItem1 = new PickItem();
                pickItem1.Pp = pi.Pp;
                pickItem1.Pt = pi.Pt;
                pickItem1.Pvd = pi.Pvd;
                pickItem1.Pvn = pi.Pvn;
                pickItem1.Iv = Convert.ToDouble(pi.Siv1);

                EventDelegate ev = new EventDelegate(target, "OnClickPickAmount");
                ev.parameters[0].value = pickItem1;
                ev.parameters[1].value = "add";
                ev.AttachTo(sbOddItems.largePickAmountIncrement1.onClick);
            }

            if (null != sbOddItems.largePickAmountIncrement2) {
                // Works like the first large button, but Iv comes from Siv2.
                PickItem pickItem2 = new PickItem();
                pickItem2.Pp = pi.Pp;
                pickItem2.Pt = pi.Pt;
                pickItem2.Pvd = pi.Pvd;
                pickItem2.Pvn = pi.Pvn;
                pickItem2.Iv = Convert.ToDouble(pi.Siv2);

                EventDelegate ev = new EventDelegate(target, "OnClickPickAmount");
                ev.parameters[0].value = pickItem2;
                ev.parameters[1].value = "add";
                ev.AttachTo(sbOddItems.largePickAmountIncrement2.onClick);
            }
        }

        if ((null != obj2)&&(obj2 is PlayersDet)) {

            PlayersDet pd = (obj2 as PlayersDet);

            // The number is shown only when Pd is non-empty, and it is then colored from the hex
            // string in Ttc; otherwise the label keeps its prefab text.
            if (null != sbOddItems.plyrDet.numberLabel && null !=pd.Pd && pd.Pd.Length > 0) {
				sbOddItems.plyrDet.numberLabel.text = pd.Pd;
				sbOddItems.plyrDet.numberLabel.color = JalvabexUtils.HexToColor(pd.Ttc);
            }

            if (null != sbOddItems.plyrDet.teamJerseySprt) {
                // The jersey and headshot images load through a LazyLoader on the same sprite
                // object, given this handler and Tj or Phs, so each sprite object needs that
                // component.
                LazyLoader ll = sbOddItems.plyrDet.teamJerseySprt.GetComponent<LazyLoader>();
                ll.SetData(this, pd.Tj, null);
            }

            if (null != sbOddItems.plyrDet.headShotSprt) {
                LazyLoader ll = sbOddItems.plyrDet.headShotSprt.GetComponent<LazyLoader>();
                ll.SetData(this, pd.Phs, null);
            }

            if (null != sbOddItems.plyrDet.roleLabel) {
                sbOddItems.plyrDet.roleLabel.text = pd.Dep;
            }

            if (null != sbOddItems.plyrDet.nameLabel) {
                sbOddItems.plyrDet.nameLabel.text = pd.Pn;
            }
        }
    }

    public override void DeInit () {

    }

    public override void Reset () {
	}

    /// <summary>
    /// Sets the pick amount.
    /// </summary>
    /// <param name="pa">pa.</param>
    public void SetPickAmount(double pa, string pc = null) {

		//set the pick amount for the track
		if ((null != sbOddItems.pickTrackDet.pickAmount)) {
			// pa is shown in compact metric form, the same formatting SetData uses for the large
			// increment labels.
			sbOddItems.pickTrackDet.pickAmount.text =  JalvabexUtils.ConvertLargeNumberToMetrics (pa);
		}

        // The coin is shown for every pc value; only the pick/track swap below depends on pc.
        if (sbOddItems.oddItemParGo.pickCoin) {
            sbOddItems.oddItemParGo.pickCoin.SetActive(true);
        }

        // Any pc other than exactly "SQP", including null, hides the pick controls and shows the
        // track view. This test checks for equality, while SetData uses Contains on Pp.
        if (string.IsNullOrEmpty(pc) || !"SQP".Equals(pc)) {
            if ((null != sbOddItems.oddItemParGo.pick)) {
                sbOddItems.oddItemParGo.pick.SetActive(false);
            }

            if ((null != sbOddItems.oddItemParGo.track )) {
                sbOddItems.oddItemParGo.track.SetActive(true);
            }
        } 
        else {
            // For "SQP" the pick controls stay visible and only the captions are reset. This
            // branch does not null-check pickAmt or potentialScore.
            sbOddItems.pickAmt.text = Localization.Get("COMMON_LABEL_PICK_AMOUNT");
            sbOddItems.potentialScore.text = Localization.Get("COMMON_LABEL_PAYOUT");
        }
	}

    /// <summary>
    /// Enables the buttons.
    /// </summary>
    public void AllowPick() {

        // Playing the track fade in reverse undoes the PlayForward that NoPick starts on the same
        // TweenAlpha. EnableButtons then turns the four buttons back on and restores the captions.
        TweenAlpha trackTA = sbOddItems.oddItemParGo.track.GetComponent<TweenAlpha>();
        if (null != trackTA) {
            trackTA.PlayReverse();
        }

        EnableButtons(true);
    }

    /// <summary>
    /// Disables the buttons.
    /// </summary>
    public void NoPick(string pc = null) {

        // Only pc equal to exactly "SQP" takes the animated path. Null or any other value zeroes
        // the labels, fades in noPick and disables the buttons.
        if (!string.IsNullOrEmpty(pc) && "SQP".Equals(pc)) {
            // If the coin is active, as after SetPickAmount, the pick group fades while the coin
            // moves and scales; otherwise the track group fades. Each object needs the matching
            // tween component.
            if (sbOddItems.oddItemParGo.pickCoin.activeSelf) {
                TweenAlpha pickTweenAlpha = sbOddItems.oddItemParGo.pick.GetComponent<TweenAlpha>();
                pickTweenAlpha.PlayForward();

                TweenPosition pickCoinTweenPos = sbOddItems.oddItemParGo.pickCoin.GetComponent<TweenPosition>();
                pickCoinTweenPos.PlayForward();

                TweenScale pickCoinTweenScale = sbOddItems.oddItemParGo.pickCoin.GetComponent<TweenScale>();
                pickCoinTweenScale.PlayForward();
            }
            else {
                TweenAlpha TrackTweenAlpha = sbOddItems.oddItemParGo.track.GetComponent<TweenAlpha>();
                TrackTweenAlpha.PlayForward();
            }

            // EnableButtons(false) also replaces the two labels with the localized captions rather
            // than zero.
            EnableButtons(false);
        }
        else { 
            sbOddItems.pickAmt.text = "0";
            sbOddItems.potentialScore.text = "0";

            TweenAlpha noPickTweenAlpha = sbOddItems.oddItemParGo.noPick.GetComponent<TweenAlpha>();
            noPickTweenAlpha.PlayForward();

            // Disables the same four buttons as EnableButtons but keeps the "0" text set above.
            sbOddItems.pickAmountIncrement.isEnabled = false;
            sbOddItems.pickAmountDecrement.isEnabled = false;
            sbOddItems.largePickAmountIncrement1.isEnabled = false;
            sbOddItems.largePickAmountIncrement2.isEnabled = false;
        }
    }

    /// <summary>
    /// Sets all four buttons together and always resets both labels to the localized captions,
    /// whatever argActive is. All six widgets must be assigned.
    /// </summary>
    public void EnableButtons(bool argActive) {
        sbOddItems.pickAmountIncrement.isEnabled = argActive;
        sbOddItems.pickAmountDecrement.isEnabled = argActive;
        sbOddItems.largePickAmountIncrement1.isEnabled = argActive;
        sbOddItems.largePickAmountIncrement2.isEnabled = argActive;

        sbOddItems.pickAmt.text = Localization.Get("COMMON_LABEL_PICK_AMOUNT");
        sbOddItems.potentialScore.text = Localization.Get("COMMON_LABEL_PAYOUT");
    }

    public void ShowWinnerAnimation() {
        // Loads the WinnerAnimation prefab from Resources and adds a new instance under pickCoin
        // on every call, so repeated calls add more copies.
        GameObject winAnimGameObject = (GameObject)Resources.Load("WinnerAnimation", typeof(GameObject));
        NGUITools.AddChild(sbOddItems.oddItemParGo.pickCoin, winAnimGameObject);
    }

    public void ShowLostAnimation() {
        // Each call adds another TweenAlpha that fades pickCoin from 1 to 0 after a 1.2 second
        // delay.
        TweenAlpha PickCoinTweenAlpha = sbOddItems.oddItemParGo.pickCoin.AddComponent<TweenAlpha>();
        PickCoinTweenAlpha.from = 1;
        PickCoinTweenAlpha.to = 0;
        PickCoinTweenAlpha.delay = 1.2f;
        PickCoinTweenAlpha.Play();
    }
}
