/*
 * Fills one projected payout row from a ProjectedPayout.Payout, with an optional PayoutSchedule as
 * the second argument that supplies the currency symbol. Any field it does not fill keeps its
 * prefab text.
 */
using System;
using UnityEngine;
using GarsaVik;
using GarsaVik.Asset;

public class ProjectedPayoutsItem : AssetParser
{
	public ProjectedPayoutsItems _projectedPayoutsItems;
    public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
    {
		if(obj1 is ProjectedPayout.Payout)
		{
            ProjectedPayout.Payout _payout = obj1 as ProjectedPayout.Payout;
			if(_payout != null)
			{
                if(_payout.Pl != null)
                {
                    int result = 0;
                    // Pl must parse as an integer above zero; "0", negative numbers or non-numeric
                    // text leave the rank label unchanged.
                    if(int.TryParse(_payout.Pl, out result))
                    {
                        if(result > 0)
                            _projectedPayoutsItems.rankTxt.text = result.ToString();
                    }
                }
				_projectedPayoutsItems.currencyValueTxt.text = JalvabexUtils.ConvertLargeNumberToMetrics(_payout.Ca); 
                _projectedPayoutsItems.percentTxt.text = _payout.Percent.ToString();

                if(obj2 is ProjectedPayout.PayoutSchedule)
                {
                    ProjectedPayout.PayoutSchedule _payoutSchedule = obj2 as ProjectedPayout.PayoutSchedule;
                    // The symbol is shown only when the amount Ca is positive, so a zero payout
                    // displays its value without a symbol.
                    if(_payoutSchedule.CurrencySymbol != null && _payout.Ca > 0)
                        _projectedPayoutsItems.currencySymbolTxt.text = _payoutSchedule.CurrencySymbol;
				}
			}
		}
	}
	
    public override void DeInit()
    {
	}
	
    public override void Reset()
    {
	}
	
	[Serializable]
	public class ProjectedPayoutsItems
	{
		public UILabel rankTxt, currencySymbolTxt, currencyValueTxt, percentTxt;
	}
	
}
