/*
 * Sets up one entry in the country list, binding its click to the target's OnclickCountry and
 * highlighting the entry that matches SelectedCountryName.
 */
using System;
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.Funds;

public class StateAndCountryItem_Handler : GarsaVik.Asset.AssetParser
{
    
	
    public StateCountryItem _StateCountryItem;
	public String SelectedCountryName;
    /// <summary>
    /// Anything but an exact Countries object is ignored. The background is hidden first, so only a
    /// name equal to SelectedCountryName shows it.
    /// </summary>
    public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
    {
        
		if (obj1 == null || obj1.GetType() != typeof(Countries))
            return;


        Countries cnty = obj1 as Countries;
		if (cnty.CountryName != null) {
			_StateCountryItem._countryBG.enabled=false ;
			_StateCountryItem._Name.text = cnty.CountryName;
			EventDelegate evt = new EventDelegate (target, "OnclickCountry");
			evt.parameters [0].value = cnty;
			MonoBehaviorExt.AttachTo (evt, _StateCountryItem._OnClick.onClick);
			if(_StateCountryItem._Name.text == SelectedCountryName)
			{
				_StateCountryItem._countryBG.enabled=true ;
			}
        }
    }
	
    public override void DeInit()
    {
    }
	public override void Reset ()
	{
	}
}
