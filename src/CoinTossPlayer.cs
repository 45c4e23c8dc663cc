/*
 * Plays the coinflip clip through the AudioSource on this GameObject.
 */
using UnityEngine;

[System.Serializable]
public partial class CoinTossPlayer : MonoBehaviour {
        public void PlayCoinTossSound() {
                // GetComponent returns null without an AudioSource on this GameObject, so this
                // line would throw.
                this.GetComponent<AudioSource>().clip = coinflip;
                this.GetComponent<AudioSource>().Play();
        }

        public void Main() {
        }
}
