// A row of a pick's open side bets (AvailableSideBets_Item): who made it, its stake and payout; Accept goes to CreateSideBet.OnClickAccept.
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.SideBet;

public class AvailableSideBetItem : AssetParser
{
	public UILabel _BetName;
	public UILabel _Maker;
	public UILabel _Mode;
	public UILabel _Stake;
	public UILabel _Pays;
	public UIButton _AcceptBtn;

	/// <summary>
	/// target is the SideBetMarket, obj1 the SBInfo of one bet.
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		SideBetMarket sbm = target as SideBetMarket;
		SBInfo info = obj1 as SBInfo;
		if (sbm == null || info == null || info.bet == null)
		{
			return;
		}
		_BetName.text = info.bet.Bn;
		_Maker.text = info.bet.Disname;
		_Mode.text = Localization.Get("PRI".Equals(info.bet.Gm) ? "COMMON_LABEL_PRIVATE" : "COMMON_LABEL_PUBLIC");
		_Stake.text = JalvabexUtils.ConvertLargeNumberToMetrics(info.bet.Pa);
		_Pays.text = JalvabexUtils.ConvertLargeNumberToMetrics(info.bet.Pw);
		EventDelegate ed = new EventDelegate(sbm._createSidebetGO.GetComponent<CreateSideBet>(), "OnClickAccept");
		ed.parameters[0].value = info;
		EventDelegate.Set(_AcceptBtn.onClick, ed);
	}

	public override void Reset()
	{
	}

	public override void DeInit()
	{
	}
}
