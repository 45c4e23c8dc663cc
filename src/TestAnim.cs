/*
 * Plays sprite animations column by column and unlocks each column's buttons as it plays. Start
 * disables the buttons of Column1 to Column3. The StartAnimation coroutine then walks the columns
 * of the group chosen by Screen, waiting 1.5 seconds before each one, and starts over when the
 * group is done. Each PlayAnimationColumn method plays every object's UISpriteAnimation and
 * enables its UIButton, so every object in a column needs both components.
 */
using UnityEngine;
using System.Collections;
public class TestAnim : MonoBehaviour
{

	/// <summary>
	/// Filled in the Inspector. A null entry, or one lacking either component, throws a
	/// NullReferenceException when its column is played or stopped.
	/// </summary>
	public GameObject[] Column1, Column2, Column3, Column4, Column5, Column6, Column7, Column8, Column9, Column10;
	public GameObject[] Column11, Column12, Column13, Column14, Column15, Column16, Column17, Column18, Column19, Column20;
	public GameObject[] Column21, Column22, Column23, Column24, Column25, Column26;
	/// <summary>
	/// Chooses the column group that StartAnimation plays, from 1 to 5. Inside this class the field
	/// hides UnityEngine.Screen.
	/// </summary>
	public int Screen;


	// Use this for initialization
	void Start ()
	{
		StopAnimation ();
	}
	
	/// <summary>
	/// Undoes StopAnimation for Column1 by re-enabling its buttons as the animation starts.
	/// </summary>
	public void PlayAnimationColumn1() {
		foreach (GameObject ta in Column1) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}		
	}

	public void PlayAnimationColumn2() {
		foreach (GameObject ta in Column2) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}

	/// <summary>
	/// Column3 is played by both screen 1 and screen 2; every other column belongs to one screen.
	/// </summary>
	public void PlayAnimationColumn3() {
		foreach (GameObject ta in Column3) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn4() {
		foreach (GameObject ta in Column4) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn5() {
		foreach (GameObject ta in Column5) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn6() {
		foreach (GameObject ta in Column6) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn7() {
		foreach (GameObject ta in Column7) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn8() {
		foreach (GameObject ta in Column8) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn9() {
		foreach (GameObject ta in Column9) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn10() {
		foreach (GameObject ta in Column10) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	/// <summary>
	/// Column11 and Column12 are played only by screen 3, as its last two steps.
	/// </summary>
	public void PlayAnimationColumn11() {
		foreach (GameObject ta in Column11) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	public void PlayAnimationColumn12() {
		foreach (GameObject ta in Column12) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}

	public void PlayAnimationColumn13() {
		foreach (GameObject ta in Column13) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn14() {
		foreach (GameObject ta in Column14) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn15() {
		foreach (GameObject ta in Column15) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	
	public void PlayAnimationColumn16() {
		foreach (GameObject ta in Column16) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn17() {
		foreach (GameObject ta in Column17) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn18() {
		foreach (GameObject ta in Column18) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn19() {
		foreach (GameObject ta in Column19) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn20() {
		foreach (GameObject ta in Column20) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	/// <summary>
	/// Column21 to Column26 belong to screen 5, which ends with Column26.
	/// </summary>
	public void PlayAnimationColumn21() {
		foreach (GameObject ta in Column21) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	public void PlayAnimationColumn22() {
		foreach (GameObject ta in Column22) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	
	public void PlayAnimationColumn23() {
		foreach (GameObject ta in Column23) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn24() {
		foreach (GameObject ta in Column24) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	public void PlayAnimationColumn25() {
		foreach (GameObject ta in Column25) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}
	
	public void PlayAnimationColumn26() {
		foreach (GameObject ta in Column26) 
		{
			ta.GetComponent<UISpriteAnimation>().Play ();
			ta.GetComponent<UIButton>().isEnabled = true;
		}       
	}

	/// <summary>
	/// Disables the buttons in Column1, Column2 and Column3 without stopping any animation. The
	/// buttons of the other columns keep their current state.
	/// </summary>
	public void StopAnimation() {

		foreach (GameObject ta in Column1) 
		{
			ta.GetComponent<UIButton>().isEnabled = false;
		}

		foreach (GameObject ta in Column2) 
		{
			ta.GetComponent<UIButton>().isEnabled = false;
		}

		foreach (GameObject ta in Column3) 
		{
			ta.GetComponent<UIButton>().isEnabled = false;
		}
		
	}

	/// <summary>
	/// Each pass reads Screen again, so a change to Screen takes effect at the next pass. Per pass,
	/// screen 1 takes 3 × 1.5 = 4.5 seconds, screen 2 takes 3 seconds, and screens 4 and 5 take 7 ×
	/// 1.5 = 10.5 seconds each.
	/// </summary>
	IEnumerator StartAnimation() {
		while(true){

		switch (Screen) {

		// A wait comes before every column, including the first, so each new pass also opens with
		// a 1.5-second pause.
		case 1:
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn1 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn2 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn3 ();
			break;

			
		case 2:
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn3 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn4 ();
			break;

			
		// Eight columns, 5 to 12, at 1.5 seconds each take 8 × 1.5 = 12 seconds per pass.
		case 3:
			
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn5 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn6 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn7 ();
			yield return new WaitForSeconds (1.5f);
			PlayAnimationColumn8 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn9 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn10 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn11 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn12 ();
			break;
			
		// Columns 13 to 19, played in order.
		case 4:
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn13 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn14 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn15 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn16 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn17 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn18 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn19 ();
			break;

		// Columns 20 to 26, played in order.
		case 5:
			
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn20 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn21 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn22 ();
			yield return new WaitForSeconds (1.5f);
			
			
			PlayAnimationColumn23 ();
			yield return new WaitForSeconds (1.5f);
			
			
			PlayAnimationColumn24 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn25 ();
			yield return new WaitForSeconds (1.5f);
			
			PlayAnimationColumn26 ();
			break;

		}
	}	
	}
	// Update is called once per frame
	void Update ()
	{

	}
}
