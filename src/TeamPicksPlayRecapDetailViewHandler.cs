using UnityEngine;
using System.Collections;

public class TeamPicksPlayRecapDetailViewHandler : MonoBehaviour{
	
	void Start()
	{
	}
	
	private IEnumerator activateClones()
	{
		int childCount = this.gameObject.transform.childCount;
		int i = 0;
		
		if(childCount > 1)			
		{
			while(i < childCount)//iterate through the no of children
			{
				Transform child = this.gameObject.transform.GetChild(i);
				child.gameObject.SetActive(true);//making child active
				
				yield return new WaitForSeconds(1);//holding for a delay time before making it inactive
				child.gameObject.SetActive(false);//making child inactive
				
				i++;
				
				childCount = this.gameObject.transform.childCount; 
				if(childCount == 1)//update the child count. if it is one setting child count out of while loop to the coroutines to happen with no of children remaining as one
				break;//breaking out while loop to update the child count
				
				if(i>=childCount)//restarting the iteration from child 0
					i=0;					
			}						
		}
		
		if(childCount == 1)						
		{
			Transform child = this.gameObject.transform.GetChild(0);
			child.gameObject.SetActive(true);	//activating the last remaining one child after the no of children became one
		}
	}
		
	public void ShowClones()
	{
		
		if(this.gameObject.transform.childCount > 1)
			StartCoroutine(activateClones());//coroutine activation
		
		else if(this.gameObject.transform.childCount == 1)
		{
			Transform child = this.gameObject.transform.GetChild(0);
			child.gameObject.SetActive(true);
		}
	}
	
	/**
	 * When Detail Item destroys,prefabs created clone should also be destroyed.
	 */
	public void cleanClones() {
	
		StopAllCoroutines();
		int childCount = this.gameObject.transform.childCount;
		
		for(int i=0;i<childCount;i++)
		{
			Transform child = this.gameObject.transform.GetChild(0);	
#if !UNITY_3_5
			Object.DestroyImmediate(child.gameObject);
#else
			Object.Destroy(child.gameObject);
#endif
		}
	}
}
