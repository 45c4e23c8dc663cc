/*
 * Parses one pick-result JSON object into Picks: scalar totals and codes, a PickItem list from pi,
 * a PlayersDet list from plyrs, and paging info. JSONToPlayField uses it for the pr array, the
 * picks object and each pickInfo entry. Item parsing is handed to PickItem.JSONToPickItem and
 * PlayersDet.JSONToPlayers, each fed the element re-serialised as a string.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.GamePlay {
    public class Picks {
        private string ot;
        private int pid;
        private double tpa;
        private int tpc;
        private double tps;
        private List<PickItem> pickItems;
        private List<PlayersDet> plyr;
        private string pp;
        private string pc;
        private Paging pageInfo;
        private string type;

		public Picks(){}

        public string Ot {
            get { return ot; }
            set { ot = value; }
        }

        public int Pid {
            get { return pid; }
            set { pid = value; }
        }

        public double Tpa {
            get { return tpa; }
            set { tpa = value; }
        }

        public int Tpc {
            get { return tpc; }
            set { tpc = value; }
        }

        public double Tps {
            get { return tps; }
            set { tps = value; }
        }

        public List<PickItem> PickItems {
            get { return pickItems; }
            set { pickItems = value; }
        }

        public List<PlayersDet> Players {
            get { return plyr; }
            set { plyr = value; }
        }

        public string Pp {
            get { return pp; }
            set { pp = value; }
        }

        public string Pc {
            get { return pc; }
            set { pc = value; }
        }

        public string Type {
            get { return type;}
            set { type = value;}
        }

        public Paging PageInfo {
            get { return pageInfo; }
            set { pageInfo = value; }
        }

        /// <summary>
        /// Returns null for null input and for JSON that parses to nothing or to an empty object.
        /// </summary>
        public static Picks JSONToPickResult(string jsonData) {
            Picks pci = null;
			if(jsonData == null){
				return pci;
			}
            JSONNode node = JSONNode.Parse(jsonData);
            if(node != null && node.Count > 0) {
                pci = new Picks();
                // Pp is read from the key ppos, not pp.
                pci.Pp = node["ppos"].Value;
                pci.Ot = node["ot"].Value;
                pci.Pid = node["pid"].AsInt;
                pci.Tpa = node["tpa"].AsDouble;
                pci.Tpc = node["tpc"].AsInt;
                pci.Tps = node["tps"].AsDouble;
                pci.Pc = node["pc"].Value;
                pci.Type = node["type"].Value;
                // PickItems stays null when pi is missing or empty, so callers must test for null
                // rather than for an empty list.
                JSONArray pickItemNode = node["pi"].AsArray;
                if(pickItemNode != null && pickItemNode.Count > 0) {
                    pci.PickItems = new List<PickItem>();
                    foreach(var pi in pickItemNode) {
                        // Re-parsing the element's text gives a separate node, so the pp added
                        // below goes into that copy and the parsed source array is left as it was.
                        JSONNode tempNode = JSONNode.Parse(pi.ToString());
                        // An item without its own pp inherits the parent's ppos when that is
                        // non-empty. For example, ppos "X" and an item lacking pp makes PickItem
                        // parse with pp "X".
                        if(tempNode["pp"] == null && pci.pp != null && pci.pp.Length > 0) {
                            tempNode.Add("pp", pci.Pp);
                        }
                        pci.PickItems.Add(PickItem.JSONToPickItem(tempNode.ToString()));
                    }
                }
                JSONArray playerDetNode = node["plyrs"].AsArray;
                if(playerDetNode != null && playerDetNode.Count > 0) {
                    // The field is set directly; the Players getter then returns this same list
                    // for the adds.
                    pci.plyr = new List<PlayersDet>();
                    foreach(var pd in playerDetNode) {
                        pci.Players.Add(PlayersDet.JSONToPlayers(pd.ToString()));
                    }
                }
                // Paging is parsed from the whole input text, not from a subnode.
                pci.PageInfo = Paging.JSONToPaging(jsonData);
            }
            return pci;
        }
    }
}
