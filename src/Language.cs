/*
 * A component whose Start method performs no work at all.
 */
using UnityEngine;

public class Language : MonoBehaviour {

	void Start () {
	
	}
					 	
}
