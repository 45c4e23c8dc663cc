using System;
using UnityEngine;

public class GarsavikLogoHandler : MonoBehaviour {

	public LogoItem[] _LogoItems;

    void Awake()
    {
		// With zero or one item there is nothing to switch between, so the inspector state is left
		// as is.
		if (_LogoItems == null || _LogoItems.Length <= 1)
		{
			return;
		}
		for(int i=0; i<_LogoItems.Length;i++)
		{
			// Only items whose Mode is LogoGarsavikFitness are shown; all others are hidden.
			if (_LogoItems[i].Mode == IconSet.LogoGarsavikFitness)
			{
				_LogoItems[i].LogoGO.SetActive(true);
			}   
			else
			{
				_LogoItems[i].LogoGO.SetActive(false);
			}
		}
    }

	[System.Serializable]
	public struct LogoItem
	{
		public IconSet Mode;
		public GameObject LogoGO;
	}
}
