/*
 * Turns JSON pick payloads into plain objects with SimpleJSON, and keeps some runtime state and
 * wire-code constants for the picks screens. A popup response goes through
 * JSONToPopupPicksResponse, which sends each "odds" entry to OddPopupPicks.JSONToOddPopupPicks.
 * That parses its "odd" object with PickItem.JSONToPickItem and its players with
 * PlayersDet.JSONToPlayers. JSONToPickItem ends by asking a lookup for the sprite name and
 * localized label that match the item's pp and pt codes. No parser keeps static state; each call
 * builds new objects from the string it is given, and every nested object is written back to a
 * string and parsed again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GamePlay
{
#region New_Pick_Item_START

#region PickItemClasses
    /// <summary>
    /// A single pickable outcome. Sn, Ptn, PtnExt and Bg are not read from JSON; they come from the
    /// text-and-sprite lookup.
    /// </summary>
    public class PickItem
    {
        /// <summary>
        /// Contract that JSONToPickItem calls after it has read pp and pt. The argument order is pp
        /// first, then pt. A null return means the item's display fields keep their null defaults.
        /// </summary>
        public interface IPickTextAndSprite
        {
            PickItem.PickSpriteAndTextDetail GetPickTextAndSprite(string pp, string pt);
        }

        /// <summary>
        /// Assigned only in the constructor, and the property below has no setter, so code outside
        /// this class cannot swap the lookup.
        /// </summary>
        private IPickTextAndSprite pickTextAndSprite;

        public IPickTextAndSprite PickTextAndSprite
        {
            get
            {
                return pickTextAndSprite;
            }
        }

        /// <summary>
        /// Plain carrier from the lookup to the item. JSONToPickItem copies its four fields one by
        /// one, so any field the lookup leaves null is null on the item too.
        /// </summary>
        public class PickSpriteAndTextDetail
        {
            public string sn;
            public string bg;
            public string ptn;
            public string ptnExt;
        }

        /// <summary>
        /// Filled from the JSON keys of the same name, except "plyrs" for plList; iv is not read by
        /// JSONToPickItem.
        /// </summary>
        string pt;
        string pp;
        string pd;
        string plp;
        string pv;
        double pa;
        double ps;
        int pvn;
        int pvd;
        string desc;
        string pn;
        double iv;

        List<PlayersDet> plList;


        /// <summary>
        /// sn, ptn, ptnExt and bg come from the lookup result, while ot, siv1 and siv2 are not set
        /// by any parser in this file.
        /// </summary>
        string sn;
        string ptn;
        string ptnExt;
        string bg;
        string ot;
        string siv1;
        string siv2;

        /// <summary>
        /// Each instance gets its own lookup, so PickTextAndSprite is never null after
        /// construction.
        /// </summary>
        public PickItem()
        {
                // The lookup has no fields, so making one per item adds only an allocation, and
                // JSONToPickItem can call it without a null check failing.
                pickTextAndSprite = new NFLPickTextAndSprite();
        }

        /// <summary>
        /// One of the two lookup keys. Sn and Ptn are worked out once, inside JSONToPickItem, so
        /// setting Pt later does not refresh them.
        /// </summary>
        public string Pt
        {
            get
            {
                return pt;
            }

            set
            {
                pt = value;
            }
        }

        /// <summary>
        /// The other lookup key, compared with exact, case-sensitive string equality, so "op1"
        /// matches no rule while "OP1" does.
        /// </summary>
        public string Pp
        {
            get
            {
                return pp;
            }

            set
            {
                pp = value;
            }
        }

        public string Pd
        {
            get
            {
                return pd;
            }

            set
            {
                pd = value;
            }
        }

        public string Plp
        {
            get
            {
                return plp;
            }

            set
            {
                plp = value;
            }
        }

        public string Pv
        {
            get
            {
                return pv;
            }

            set
            {
                pv = value;
            }
        }

        public double Pa
        {
            get
            {
                return pa;
            }

            set
            {
                pa = value;
            }
        }

        public double Ps
        {
            get
            {
                return ps;
            }

            set
            {
                ps = value;
            }
        }

        /// <summary>
        /// Read by JSONToPickItem with AsInt, written straight into the field.
        /// </summary>
        public int Pvn
        {
            get
            {
                return pvn;
            }

            set
            {
                pvn = value;
            }
        }

        public int Pvd
        {
            get
            {
                return pvd;
            }

            set
            {
                pvd = value;
            }
        }

        public string Desc
        {
            get
            {
                return desc;
            }

            set
            {
                desc = value;
            }
        }

        public string Pn
        {
            get
            {
                return pn;
            }

            set
            {
                pn = value;
            }
        }

        /// <summary>
        /// JSONToPickItem never sets this, so it stays 0 unless a caller assigns it;
        /// PopupPicksResponse.Iv is a separate value.
        /// </summary>
        public double Iv
        {
            get
            {
                return iv;
            }

            set
            {
                iv = value;
            }
        }

        /// <summary>
        /// Null means the payload had no players, so callers must check for null before they
        /// iterate. OddPopupPicks may replace this list after parsing.
        /// </summary>
        public List<PlayersDet> PlList
        {
            get
            {
                return plList;
            }

            set
            {
                plList = value;
            }
        }

        /// <summary>
        /// Sprite name from the lookup, such as "PicksIcon_RUN". It is null when no rule matches.
        /// </summary>
        public string Sn
        {
            get
            {
                return sn;
            }

            set
            {
                sn = value;
            }
        }

        public string Ptn
        {
            get
            {
                return ptn;
            }

            set
            {
                ptn = value;
            }
        }

        public string PtnExt
        {
            get
            {
                return ptnExt;
            }

            set
            {
                ptnExt = value;
            }
        }

        public string Bg
        {
            get
            {
                return bg;
            }

            set
            {
                bg = value;
            }
        }

        /// <summary>
        /// OddPopupPicks.JSONToOddPopupPicks stores its own "ot" on the popup object and does not
        /// copy it here.
        /// </summary>
        public string Ot
        {
            get
            {
                return ot;
            }

            set
            {
                ot = value;
            }
        }

        /// <summary>
        /// Neither this nor Siv2 is written by any parser in this file.
        /// </summary>
        public string Siv1
        {
            get
            {
                return siv1;
            }

            set
            {
                siv1 = value;
            }
        }

        public string Siv2
        {
            get
            {
                return siv2;
            }

            set
            {
                siv2 = value;
            }
        }

        /// <summary>
        /// Returns null for null input or an empty parsed object. A missing key reads as an empty
        /// string or 0 through SimpleJSON's Value/AsInt/AsDouble.
        /// </summary>
        public static PickItem JSONToPickItem(string jsonData)
        {
            // Stays null on every path that returns early or finds no keys.
            PickItem pickItem = null;
            if (jsonData == null)
            {
                return pickItem;
            }
            // The Count check means an empty object "{}" also returns null, not an item with empty
            // fields.
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null && node.Count > 0)
            {
                pickItem = new PickItem();
                // Example: {"pp":"TMP","pt":"PAS"} gives Pp "TMP" and Pt "PAS". The lookup below
                // then sets Sn to "PicksIcon_PASS" and Ptn to the pass and attempted labels.
                pickItem.Pt = node["pt"].Value;
                pickItem.Pp = node["pp"].Value;
                pickItem.Pd = node["pd"].Value;
                pickItem.Plp = node["plp"].Value;
                pickItem.Pv = node["pv"].Value;
                pickItem.Pa = node["pa"].AsDouble;
                pickItem.Ps = node["ps"].AsDouble;
                // These two set the fields directly instead of going through the Pvn/Pvd
                // properties; the result is the same.
                pickItem.pvn = node["pvn"].AsInt;
                pickItem.pvd = node["pvd"].AsInt;
                pickItem.Desc = node["desc"].Value;
                pickItem.Pn = node["pn"].Value;

                // PlList stays null when "plyrs" is absent or empty; an empty list is never
                // created.
                if (node["plyrs"] != null)
                {
                    JSONArray array = node["plyrs"].AsArray;

                    if (array != null && array.Count > 0)
                    {
                        pickItem.PlList = new List<PlayersDet>();

                        // Each element is written back to JSON text and parsed again by
                        // PlayersDet.JSONToPlayers. The list keeps the array's order and has the
                        // same count, because nothing is skipped.
                        foreach (var playerDetJSON in array)
                        {
                            // A null player entry is added here as is, unlike OddPopupPicks, which
                            // skips nulls.
                            PlayersDet playerDetails = PlayersDet.JSONToPlayers(playerDetJSON.ToString());
                            
                            pickItem.PlList.Add(playerDetails);
                        }
                    }
                }

                // Pp and Pt must be set before this call, because the lookup keys on them.
                if (pickItem.PickTextAndSprite != null)
                {
                    // The arguments go pp first, as the interface declares. Swapping them would
                    // match no rule for most codes.
                    PickSpriteAndTextDetail pickTextAndsprite = pickItem.PickTextAndSprite.GetPickTextAndSprite(pickItem.Pp, pickItem.Pt);
                    // A null result leaves Sn, Ptn, Bg and PtnExt at their null defaults.
                    if (pickTextAndsprite != null)
                    {
                        pickItem.Sn = pickTextAndsprite.sn;
                        pickItem.Ptn = pickTextAndsprite.ptn;
                        pickItem.Bg = pickTextAndsprite.bg;
                        pickItem.PtnExt = pickTextAndsprite.ptnExt;
                    }
                }
                
            }
            // Null, or an item whose display fields depend on whether the lookup matched.
            return pickItem;
        }

    /// <summary>
    /// This maps a pick's pp code and pt outcome code to an icon sprite name and a localized label.
    /// Bg is never set here, so PickItem.Bg stays null.
    /// </summary>
    private sealed class NFLPickTextAndSprite : IPickTextAndSprite
    {
        /// <summary>
        /// Rules are tested from top to bottom. Most return on their first match; the rules that
        /// only assign let later rules run, so the result is the last object assigned, or null.
        /// Example: pp "OP1", pt "RUN" fails the INT, PAS, SQP2 and CAT rules, then matches the RUN
        /// list and returns "PicksIcon_RUN" with GAMEPLAY_LABEL_RUN.
        /// </summary>
        public PickItem.PickSpriteAndTextDetail GetPickTextAndSprite(string pp, string pt)
        {
            PickItem.PickSpriteAndTextDetail pickSpriteAndTextDetail = null;

            if (pp == null || pt == null)
            {
                return pickSpriteAndTextDetail;
            }

            // For "OP1" and "QP9" the "INT" rule is tested before "PAS"; each rule needs both the
            // pp and the pt code to match.
            if ("OP1".Equals(pp) || "QP9".Equals(pp))
            {
                // Localization.Get runs at lookup time, so the label is in the language active
                // when the item is parsed. A stored PickItem keeps that text.
                if ("INT".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_PASSINTERCEPTED";
                    // The label joins two localized strings with a single space.
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_PASS") + " " + Localization.Get("GAMEPLAY_LABEL_INTERCEPTION");
                    return pickSpriteAndTextDetail;
                }
            }
            // This uses the same pp pair as the rule above; with "INT" already returned, only
            // "PAS" can match here.
            if ("OP1".Equals(pp) || "QP9".Equals(pp))
            {
                if ("PAS".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_PASSCOMPLETE_CATCH";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_PASS") + " " + Localization.Get("GAMEPLAY_LABEL_COMPLETED");
                    return pickSpriteAndTextDetail;
                }
            }

            // Same icon as the SQP2 rule below but with the attempted label added, and this rule
            // returns at once.
            if ("TMP".Equals(pp) || "QP2".Equals(pp))
            {
                if ("PAS".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_PASS";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_PASS") + " " + Localization.Get("GAMEPLAY_LABEL_ATTEMPTED");
                    return pickSpriteAndTextDetail;
                }
            }
            // This rule does not return, so later rules run too; for "SQP2" with "PAS" none of
            // them match, and this object is what the method returns.
            if ("SQP2".Equals(pp))
            {
                if ("PAS".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_PASS";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_PASS");
                }
            }
            // Matched only against the codes written here. Any other pp, OP1 included, goes past
            // this rule even when pt is "CAT".
            if ("OP2".Equals(pp) || "OP3".Equals(pp) || "OP4".Equals(pp) || "OP5".Equals(pp) || "OP6".Equals(pp) || "OP7".Equals(pp) || "OP8".Equals(pp) || "OP9".Equals(pp) || "OP10".Equals(pp) || "OP11".Equals(pp) || "OP12".Equals(pp)
               || "OC1".Equals(pp) || "OC2".Equals(pp) || "OC3".Equals(pp) || "OC5".Equals(pp) || "OC6".Equals(pp) || "OC7".Equals(pp) || "QP5".Equals(pp) || "QP6".Equals(pp))
            {
                if ("CAT".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_PASSCOMPLETE_CATCH";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_CATCH");
                    return pickSpriteAndTextDetail;
                }
            }

            // The widest pp list. It includes OP1, TMR and SQP1, which the CAT and FUM rules do
            // not.
            if ("OP1".Equals(pp) || "OP2".Equals(pp) || "OP3".Equals(pp) || "OP4".Equals(pp) || "OP5".Equals(pp) || "OP6".Equals(pp) || "OP7".Equals(pp) || "OP8".Equals(pp) || "OP9".Equals(pp) || "OP10".Equals(pp) || "OP11".Equals(pp) || "OP12".Equals(pp)
               || "OC1".Equals(pp) || "OC2".Equals(pp) || "OC3".Equals(pp) || "OC5".Equals(pp) || "OC6".Equals(pp) || "OC7".Equals(pp) || "TMR".Equals(pp) || "QP1".Equals(pp) || "QP3".Equals(pp) || "QP4".Equals(pp) || "QP9".Equals(pp) || "SQP1".Equals(pp))
            {
                if ("RUN".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_RUN";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_RUN");
                    return pickSpriteAndTextDetail;
                }
            }
            // Offensive-side TD. Example: pp "QP9", pt "TD" returns here with "PicksIcon_TD" and
            // GAMEPLAY_LABEL_TD before the defensive TD rules are reached.
            if ("OP1".Equals(pp) || "OP2".Equals(pp) || "OP3".Equals(pp) || "OP4".Equals(pp) || "OP5".Equals(pp) || "OP6".Equals(pp) || "OP7".Equals(pp) || "OP8".Equals(pp) || "OP9".Equals(pp) || "OP10".Equals(pp) || "OP11".Equals(pp) || "OP12".Equals(pp)
               || "OC1".Equals(pp) || "OC2".Equals(pp) || "OC3".Equals(pp) || "OC5".Equals(pp) || "OC6".Equals(pp) || "OC7".Equals(pp) || "QP9".Equals(pp) || "SQP4".Equals(pp))
            {
                if ("TD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TD";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TD");
                    return pickSpriteAndTextDetail;
                }
            }


            // The same OP and OC codes as the CAT rule, without any QP code.
            if ("OP2".Equals(pp) || "OP3".Equals(pp) || "OP4".Equals(pp) || "OP5".Equals(pp) || "OP6".Equals(pp) || "OP7".Equals(pp) || "OP8".Equals(pp) || "OP9".Equals(pp) || "OP10".Equals(pp) || "OP11".Equals(pp) || "OP12".Equals(pp)
               || "OC1".Equals(pp) || "OC2".Equals(pp) || "OC3".Equals(pp) || "OC5".Equals(pp) || "OC6".Equals(pp) || "OC7".Equals(pp))
            {
                if ("FUM".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_FUMBLE";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_FUMBLE");
                    return pickSpriteAndTextDetail;
                }
            }

            // Besides the DP and DC codes, TSAC, QP11 and SQP5 also map "SAC" to the sack icon.
            if ("DP1".Equals(pp) || "DP2".Equals(pp) || "DP3".Equals(pp) || "DP4".Equals(pp) || "DP5".Equals(pp) || "DP6".Equals(pp) || "DP7".Equals(pp) || "DP8".Equals(pp) || "DP9".Equals(pp) || "DP10".Equals(pp) || "DP11".Equals(pp) || "DP12".Equals(pp)
               || "DC1".Equals(pp) || "DC2".Equals(pp) || "DC3".Equals(pp) || "DC5".Equals(pp) || "DC6".Equals(pp) || "DC7".Equals(pp) || "TSAC".Equals(pp) || "QP11".Equals(pp) || "SQP5".Equals(pp))
            {
                if ("SAC".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_SACK";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_SACK");
                    return pickSpriteAndTextDetail;
                }
            }
            // Only DP and DC codes can give a tackle; TSAC and the QP codes cannot.
            if ("DP1".Equals(pp) || "DP2".Equals(pp) || "DP3".Equals(pp) || "DP4".Equals(pp) || "DP5".Equals(pp) || "DP6".Equals(pp) || "DP7".Equals(pp) || "DP8".Equals(pp) || "DP9".Equals(pp) || "DP10".Equals(pp) || "DP11".Equals(pp) || "DP12".Equals(pp)
               || "DC1".Equals(pp) || "DC2".Equals(pp) || "DC3".Equals(pp) || "DC5".Equals(pp) || "DC6".Equals(pp) || "DC7".Equals(pp))
            {
                if ("TAC".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TACKLE";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TACKLE");
                    return pickSpriteAndTextDetail;
                }
            }
            // Example: pp "DP3", pt "TO" returns GAMEPLAY_LABEL_TURNOVER here. pp "TTO", pt "TO"
            // misses this list and reaches the later rule with GAMEPLAY_LABEL_TURNOVERDEFENSE.
            if ("DP1".Equals(pp) || "DP2".Equals(pp) || "DP3".Equals(pp) || "DP4".Equals(pp) || "DP5".Equals(pp) || "DP6".Equals(pp) || "DP7".Equals(pp) || "DP8".Equals(pp) || "DP9".Equals(pp) || "DP10".Equals(pp) || "DP11".Equals(pp) || "DP12".Equals(pp)
               || "DC1".Equals(pp) || "DC2".Equals(pp) || "DC3".Equals(pp) || "DC5".Equals(pp) || "DC6".Equals(pp) || "DC7".Equals(pp))
            {
                if ("TO".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TURNOVER";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TURNOVER");
                    return pickSpriteAndTextDetail;
                }
            }

            // Defensive-side TD, which also covers TPR and TKR. It gives the same icon and label
            // as the offensive TD rule.
            if ("DP1".Equals(pp) || "DP2".Equals(pp) || "DP3".Equals(pp) || "DP4".Equals(pp) || "DP5".Equals(pp) || "DP6".Equals(pp) || "DP7".Equals(pp) || "DP8".Equals(pp) || "DP9".Equals(pp) || "DP10".Equals(pp) || "DP11".Equals(pp) || "DP12".Equals(pp)
               || "DC1".Equals(pp) || "DC2".Equals(pp) || "DC3".Equals(pp) || "DC5".Equals(pp) || "DC6".Equals(pp) || "DC7".Equals(pp) || "TPR".Equals(pp) || "TKR".Equals(pp))
            {
                if ("TD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TD";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TD");
                    return pickSpriteAndTextDetail;
                }
            }

            // This rule does not return either. A "TSTD" with "TD" pair falls through to the end
            // and returns this object with the defense label, because no later rule matches
            // "TSTD".
            if ("TSTD".Equals(pp))
            {
                if ("TD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TD";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TDDEFENSE");
                }
            }
            // Same TD icon as the rules above, but with the offense label key.
            if ("TOTD".Equals(pp) || "QP7".Equals(pp))
            {
                if ("TD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TD";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TDOFFENSE");
                    return pickSpriteAndTextDetail;
                }
            }

            // Returns GAMEPLAY_LABEL_FDGAINED, while SQP3 with "FD" below uses the different key
            // GAMEPLAY_LABEL_FIRST_DOWN.
            if ("TFD".Equals(pp) || "QP10".Equals(pp))
            {
                if ("FD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_FIRSTDOWN";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_FDGAINED");
                    return pickSpriteAndTextDetail;
                }
            }
            // This rule does not return. For "SQP3" with "FD" the later "TFD"/"QP10" checks fail,
            // so this object with the first down label is the result.
            if ("SQP3".Equals(pp))
            {
                if ("FD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_FIRSTDOWN";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_FIRST_DOWN");
                }
            }
            // "PicksIcon_NOTGAINED" is shared by the NFD, NFG and NGD outcomes, which differ only
            // in their labels.
            if ("TFD".Equals(pp) || "QP10".Equals(pp))
            {
                if ("NFD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_NOTGAINED";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_NFDGAINED");
                    return pickSpriteAndTextDetail;
                }
            }
            // TFG and OP13 share both the made and the missed rule.
            if ("TFG".Equals(pp) || "OP13".Equals(pp))
            {
                if ("FG".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_FIELDGOAL";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_FGGOOD");
                    return pickSpriteAndTextDetail;
                }
            }
            if ("TFG".Equals(pp) || "OP13".Equals(pp))
            {
                if ("NFG".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_NOTGAINED";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_NFGGOOD");
                    return pickSpriteAndTextDetail;
                }
            }
            // This uses "PicksIcon_TOUCHDOWN", not the "PicksIcon_TD" sprite used by the TD rules.
            if ("TPA".Equals(pp))
            {
                if ("GD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TOUCHDOWN";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_GOOD");
                    return pickSpriteAndTextDetail;
                }
            }
            if ("TPA".Equals(pp))
            {
                if ("NGD".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_NOTGAINED";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_NOGOOD");
                    return pickSpriteAndTextDetail;
                }
            }

            // No rule matches "TSTD" with "SAF" earlier, so reaching here without a return still
            // gives this result.
            if ("TSTD".Equals(pp))
            {
                if ("SAF".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_DEFSCORE";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_SAFETYDEFENCE");
                }
            }
            // Returns at once, so the non-returning rules after it never run for these codes.
            if ("TTO".Equals(pp) || "QP8".Equals(pp))
            {
                if ("TO".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_TURNOVER";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TURNOVERDEFENSE");
                    return pickSpriteAndTextDetail;
                }
            }
            // The yard, hash, punt and kick rules below do not return. They are safe to leave that
            // way only while every pp/pt pair matches at most one rule; a second match would
            // replace the result.
            if ("T3Y".Equals(pp))
            {
                // Each yard rule pairs exactly one pp with one pt. All of them share
                // "PicksIcon_YARDS" and differ only by label.
                if ("TEY".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_YARDS";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_THREE_YARDS");
                }
            }
            if ("T8Y".Equals(pp))
            {
                if ("ETY".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_YARDS";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_EIGHT_YARDS");
                }
            }
            if ("T35Y".Equals(pp))
            {
                if ("TFY".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_YARDS";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_THIRTYFIVE_YARDS");
                }
            }
            if ("THY".Equals(pp))
            {
                if ("HY".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_YARDS";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_HUNDRED_YARDS");
                }
            }
            // Unlike the yard rules, each hash rule has its own sprite.
            if ("TLH".Equals(pp))
            {
                if ("LH".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_LEFTHASH";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_LEFTHASH");
                }
            }
            if ("TRH".Equals(pp))
            {
                if ("RH".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_RIGHTHASH";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_RIGHTHASH");
                }
            }
            if ("TMH".Equals(pp))
            {
                if ("MH".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_MIDDLEHASH";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_MIDDLEHASH");
                }
            }
            // TPR has three outcomes in this lookup: FC and BLK only assign, while RET returns.
            if ("TPR".Equals(pp))
            {
                if ("FC".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_FAIRCATCH";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_FAIRCATCH");
                }
            }
            // A blocked punt is the only result that sets ptnExt as well. Every other result
            // leaves it null.
            if ("TPR".Equals(pp))
            {
                if ("BLK".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_BLOCKED";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_BLOCKED");
                    pickSpriteAndTextDetail.ptnExt = Localization.Get("GAMEPLAY_LABEL_BLOCKED_PUNT");
                }
            }
            // "TPR" and "TKR" with "TD" are already caught by the defensive TD rule above, so only
            // "RET" gets here for those codes.
            if ("TPR".Equals(pp) || "TKR".Equals(pp))
            {
                // Shared by both codes, and unlike the fair catch and blocked rules it returns at
                // once.
                if ("RET".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_RETURNALT";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_RETURN");
                    return pickSpriteAndTextDetail;
                }
            }
            // This is the last rule, so nothing after it can replace what it assigns.
            if ("TKR".Equals(pp))
            {
                if ("TB".Equals(pt))
                {
                    pickSpriteAndTextDetail = new PickItem.PickSpriteAndTextDetail();
                    pickSpriteAndTextDetail.sn = "PicksIcon_FAIRCATCH_TOUCHBACK";
                    pickSpriteAndTextDetail.ptn = Localization.Get("GAMEPLAY_LABEL_TOUCHBACK");
                }
            }
            // When nothing matches, this is null; pp or pt null also returns null at the top.
            return pickSpriteAndTextDetail;
            
        }
    }

    }
#endregion PickItemClasses


#region OddPopupPicks

    /// <summary>
    /// One offer in a popup: a code, an ot value and the PickItem parsed from the "odd" object.
    /// </summary>
    public class OddPopupPicks
{
        /// <summary>
        /// Fields are filled from "pc", "ot" and "odd"; pi is written directly, not through the Pi
        /// setter.
        /// </summary>
        string pc;
        string ot;
        PickItem pi;

        public string Pc
        {
            get
            {
                return pc;
            }

            set
            {
                pc = value;
            }
        }

        public string Ot
        {
            get
            {
                return ot;
            }

            set
            {
                ot = value;
            }
        }

        public PickItem Pi
        {
            get
            {
                return pi;
            }

            set
            {
                pi = value;
            }
        }
        /// <summary>
        /// Builds the popup object, parses the nested "odd" into pi, and then attaches any
        /// top-level "plyrs" to that pick item.
        /// </summary>
        public static OddPopupPicks JSONToOddPopupPicks(string jsonData)
        {
            OddPopupPicks oddPopupPicks = null;
            // Both null and zero-length input return null.
            if (jsonData == null || jsonData.Length <= 0)
            {
                return oddPopupPicks;
            }
            // As in JSONToPickItem, the Count check makes "{}" return null.
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null && node.Count > 0)
            {
                oddPopupPicks = new OddPopupPicks();
                oddPopupPicks.Pc = node["pc"].Value;
                oddPopupPicks.Ot = node["ot"].Value;

                // The node is written back to text and parsed again by JSONToPickItem; pc and ot
                // are not passed on to it.
                JSONNode odds = node["odd"];
                if (odds != null)
                {
                    oddPopupPicks.pi = PickItem.JSONToPickItem(odds.ToString());
                }
                // The players are written into pi, which is null if "odd" was missing or parsed to
                // nothing; then the players are skipped. Otherwise they attach to the pick item,
                // not to this object.
                if (node["plyrs"] != null)
                {
                    JSONArray array = node["plyrs"].AsArray;

                    // This must run after pi is built, since the players are written into it.
                    if (array != null && array.Count > 0 && oddPopupPicks.pi != null)
                    {
                        // This replaces any list PickItem.JSONToPickItem built from the odd's own
                        // "plyrs".
                        oddPopupPicks.pi.PlList = new List<PlayersDet>();

                        foreach (var playerDetJSON in array)
                        {
                            PlayersDet playerDetails = PlayersDet.JSONToPlayers(playerDetJSON.ToString());
                            // Null entries are skipped, so the list can be shorter than the array.
                            // If every entry is null, PlList ends up as an empty list rather than
                            // null, unlike in JSONToPickItem.
                            if (playerDetails != null)
                            {
                                oddPopupPicks.pi.PlList.Add(playerDetails);
                            }
                        }
                    }
                }
            }
            // Null only for empty input or an empty object; a missing "odd" still returns an
            // object with a null Pi.
            return oddPopupPicks;
        }
    }

#endregion OddPopupPicks

#region PopupPicksResponse

    /// <summary>
    /// Parsed popup pick offer, with its header, text and list of odds.
    /// </summary>
    public class PopupPicksResponse
    {
        /// <summary>
        /// All fields are set by JSONToPopupPicksResponse; there is no other initialisation, so
        /// odds stays null until it is parsed.
        /// </summary>
        string garsaVikToken;
        string hdr;
        string txt;
        double iv;
        List<OddPopupPicks> odds;
        string pUri;
        public string GarsaVikToken
        {
            get
            {
                return garsaVikToken;
            }

            set
            {
                garsaVikToken = value;
            }
        }

        public string Hdr
        {
            get
            {
                return hdr;
            }

            set
            {
                hdr = value;
            }
        }

        public string Txt
        {
            get
            {
                return txt;
            }

            set
            {
                txt = value;
            }
        }

        public double Iv
        {
            get
            {
                return iv;
            }

            set
            {
                iv = value;
            }
        }

        public List<OddPopupPicks> Odds
        {
            get
            {
                return odds;
            }

            set
            {
                odds = value;
            }
        }

        public string PUri
        {
            get
            {
                return pUri;
            }

            set
            {
                pUri = value;
            }
        }

        public static PopupPicksResponse JSONToPopupPicksResponse(string jsonData)
        {
            // Reads the scalar fields first, then parses each odds entry through
            // OddPopupPicks.JSONToOddPopupPicks.
            PopupPicksResponse popupPicksResponse = null;
            if (jsonData == null || jsonData.Length <= 0)
            {
                return popupPicksResponse;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null && node.Count > 0)
            {
                // A payload of type "message" holds no picks, so it gives null, the same result as
                // empty input.
                if (node["type"] != null && node["type"].Value == "message")
                {
                    // The "type" check runs before any object is made, so no partly filled
                    // response is returned for messages.
                    return null;
                }
                popupPicksResponse = new PopupPicksResponse();
                // String fields read through Value, so a missing key gives an empty string rather
                // than null.
                popupPicksResponse.GarsaVikToken = node["garsaVikToken"].Value;
                popupPicksResponse.Hdr = node["hdr"].Value;
                popupPicksResponse.Txt = node["txt"].Value;
                // Written directly to the field with AsDouble, skipping the Iv setter.
                popupPicksResponse.iv = node["iv"].AsDouble;
                popupPicksResponse.PUri = node["pUri"].Value;
                if (node["odds"] != null)
                {
                    JSONArray array = node["odds"].AsArray;

                    if (array != null && array.Count > 0)
                    {
                        // Odds stays null when "odds" is missing or empty. Entries that parse to
                        // null are left out, so the list may be shorter than the JSON array.
                        popupPicksResponse.Odds = new List<OddPopupPicks>();

                        foreach (var oddsJSON in array)
                        {
                            // Each entry goes through three parsing steps: popup odd, then pick
                            // item, then players, and each step writes its node back to text.
                            OddPopupPicks oddPopupPicks = OddPopupPicks.JSONToOddPopupPicks(oddsJSON.ToString());
                            if (oddPopupPicks != null)
                            {
                                popupPicksResponse.Odds.Add(oddPopupPicks);
                            }
                        }
                    }
                }
            }

            // Null for empty input, an empty object or a message payload; otherwise the filled
            // response.
            return popupPicksResponse;
        }
    }

#endregion PopupPicksResponse


#region DrivePicksInfo
    /// <summary>
    /// Runtime state for the drive picks UI. It is not parsed from JSON; the caller fills it in,
    /// including the running bet totals per key.
    /// </summary>
    public class DrivePicksInfo
    {
        /// <summary>
        /// No arguments and no result. Nothing in this class invokes it; the callback held below is
        /// for whoever owns this object to call.
        /// </summary>
        public delegate void PicksCounterExpiredDelegate();
        string pc;
        bool isDrivePicksShowing;
        bool isBetAllowed;
        GameNotifications gn;
        GameObject drivePicksGo;
        /// <summary>
        /// Neither dictionary is created by this class, so a caller must assign one before adding
        /// totals to it.
        /// </summary>
        Dictionary<string, double> teamPicksBetAmtAccumulation;
        Dictionary<string, double> playerDrivePicksAccumulation;
        /// <summary>
        /// May be null; callers must check it before invoking.
        /// </summary>
        PicksCounterExpiredDelegate drivePicksExpiredOrCloseCB;

        public string Pc
        {
            get
            {
                return pc;
            }

            set
            {
                pc = value;
            }
        }

        /// <summary>
        /// Plain flags with no checks. This class does not link IsDrivePicksShowing to
        /// DrivePicksGo.
        /// </summary>
        public bool IsDrivePicksShowing
        {
            get
            {
                return isDrivePicksShowing;
            }

            set
            {
                isDrivePicksShowing = value;
            }
        }

        public bool IsBetAllowed
        {
            get
            {
                return isBetAllowed;
            }

            set
            {
                isBetAllowed = value;
            }
        }

        public GameNotifications Gn
        {
            get
            {
                return gn;
            }

            set
            {
                gn = value;
            }
        }

        /// <summary>
        /// Holds a Unity GameObject reference; this class neither creates nor destroys it.
        /// </summary>
        public GameObject DrivePicksGo
        {
            get
            {
                return drivePicksGo;
            }

            set
            {
                drivePicksGo = value;
            }
        }

        public Dictionary<string, double> TeamPicksBetAmtAccumulation
        {
            get
            {
                return teamPicksBetAmtAccumulation;
            }

            set
            {
                teamPicksBetAmtAccumulation = value;
            }
        }

        public Dictionary<string, double> PlayerDrivePicksAccumulation
        {
            get
            {
                return playerDrivePicksAccumulation;
            }

            set
            {
                playerDrivePicksAccumulation = value;
            }
        }

        public PicksCounterExpiredDelegate DrivePicksExpiredOrCloseCB
        {
            get
            {
                return drivePicksExpiredOrCloseCB;
            }

            set
            {
                drivePicksExpiredOrCloseCB = value;
            }
        }
    }
#endregion DrivePicksInfo
#endregion New_Pick_Item_START

    /// <summary>
    /// Wire codes for pick types. Each string must match the server's value exactly.
    /// </summary>
    public sealed class UserPickType
    {
        /// <summary>
        /// Compared as exact strings, so casing and spelling must match the payloads.
        /// </summary>
        public const string REGULAR_PICKS = "REG";
        public const string DRIVE_PICKS = "DP";
        public const string KICK_RETURN_PICKS = "KRP";
        public const string PUNT_RETURN_PICKS = "PRP";
        public const string POPUP_PICKS = "POPUP";
        public const string PAT_PICKS = "OPT";
    }

    /// <summary>
    /// Wire codes for pick categories. "PP", "QP" and "SQP" share prefixes with the pp codes in the
    /// lookup table.
    /// </summary>
    public sealed class PickCategory
    {
        /// <summary>
        /// These are exact codes. A prefix test for "P" would also match "PP", so comparisons need
        /// full equality.
        /// </summary>
        public const string TEAM_PICKS = "T";
        public const string PLAYER_PICKS = "P";
        public const string PROP_PICKS = "PP";
        public const string QUICK_PICKS = "QP";
        public const string SHORT_QUICK_PICKS = "SQP";
        public const string SIDE_BET = "SB";
    }
}
