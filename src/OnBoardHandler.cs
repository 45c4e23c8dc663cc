/*
 * Removes its game object on the first primary mouse press or when DestroyOnBoard is called.
 */
using UnityEngine;

public class OnBoardHandler : MonoBehaviour 
{
	public	void OnClickHandler()
	{
	}
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			NGUITools.DestroyImmediate(gameObject);
		}
	}
	
	public	void DestroyOnBoard()
	{
		NGUITools.DestroyImmediate(gameObject);
	}
}
