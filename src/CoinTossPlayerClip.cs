// The other half of the partial class CoinTossPlayer: the coin flip clip it plays.
using UnityEngine;

public partial class CoinTossPlayer
{
    public AudioClip coinflip;
}
