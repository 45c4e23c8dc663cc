// A row of the side-bet market list (PaginationManager rows): one pick, its teams and odds; a touch opens its bets.
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.SideBet;

public class SideBetMarketItem : AssetParser
{
	public UILabel _PickDesc;
	public UILabel _PickVal;
	public UIButton _RowBtn;

	/// <summary>
	/// target is the SideBetMarket, obj1 the SideBetPicks of the row.
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		SideBetPicks pick = obj1 as SideBetPicks;
		if (pick == null || pick.Odd == null)
		{
			return;
		}
		_PickDesc.text = pick.Ht + " " + Localization.Get("COMMON_LABEL_LOWERCASE_VS") + " " + pick.At + "\n" + pick.Desc;
		_PickVal.text = pick.Ot.Equals("O") ? pick.Odd.Pvn + "/" + pick.Odd.Pvd : pick.Odd.Pvn + "X";
		EventDelegate ed = new EventDelegate(target, "OnClickPickFields");
		ed.parameters[0].value = pick.Sbid;
		EventDelegate.Set(_RowBtn.onClick, ed);
	}

	public override void Reset()
	{
	}

	public override void DeInit()
	{
	}
}
