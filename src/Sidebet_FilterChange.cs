/*
 * Component that only holds a SideBetMarket_PickType reference.
 */
using UnityEngine;
using GarsaVik;
public class Sidebet_FilterChange : MonoBehaviour {
    public SideBetMarket_PickType mPickType;
}
