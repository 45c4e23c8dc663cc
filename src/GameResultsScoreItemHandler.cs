// Script of the "GameResultsScores_Item" row of the game result pages: one player's final rank, name and score.
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.GamePlay;

public class GameResultsScoreItemHandler : AssetParser
{
	public UILabel rankLbl;
	public UILabel nameLbl;
	public UILabel scoreLbl;

	/// <summary>
	/// obj3 is the PlayerRank (GameResultsHandler passes null, null, rank).
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		PlayerRank rank = obj3 as PlayerRank;
		if (rank != null) {
			rankLbl.text = rank.Rank.ToString();
			nameLbl.text = rank.DispName;
			scoreLbl.text = JalvabexUtils.ConvertWesternFormat(rank.Score);
		}
	}

	public override void Reset()
	{
	}

	public override void DeInit()
	{
	}
}
