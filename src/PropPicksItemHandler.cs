// Script of the "PropPicks_Item" row of the prop picks list: one prop pick offered on the drive; a tap asks for its odds.
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.GamePlay;

public class PropPicksItemHandler : AssetParser
{
	public UILabel descLabel;
	public UIButton pickBtn;

	/// <summary>
	/// obj1 is the PickItem and obj2 the GET_PICKS reply it came in; the button calls the target's OnClickPickFields with
	/// the reply's pick category and the item.
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		PickItem pi = obj1 as PickItem;
		PlayFieldResponse pfr = obj2 as PlayFieldResponse;
		if (pi == null || pfr == null) {
			return;
		}
		descLabel.text = pi.Desc;
		AbstractGamePlay.PickPositionDetail ppd = new AbstractGamePlay.PickPositionDetail();
		ppd.Pc = pfr.Pc;
		ppd.Pi = pi;
		EventDelegate ed = new EventDelegate(target, "OnClickPickFields");
		ed.parameters[0].value = ppd;
		ed.AttachTo(pickBtn.onClick);
	}

	public override void Reset()
	{
	}

	public override void DeInit()
	{
	}
}
