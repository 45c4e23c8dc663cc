/*
 * Fills one scoreboard row from a PlayerRank, with an optional int row index as the second
 * argument. The current player's row is highlighted with black text. The row at index 0 gets a
 * black highlight with white text, and every other row hides the highlight. The current player's
 * styling wins even at index 0. The rank, wrapped upper-case name, formatted score and accuracy
 * follow, and the avatar loads only when an image URL is given.
 */
using System;
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.GamePlay;

public class PlayerScoreTrack_ItemHandler : GarsaVik.Asset.AssetParser{
	
	public ScoreBoardItem scoreBoardItem;
	
	public override void SetData(MonoBehaviour target, object obj1=null, object obj2=null, object obj3=null){
		
		if(obj1!=null && obj1.GetType().Equals(typeof(PlayerRank))){
			
			PlayerRank playerScore = obj1 as PlayerRank;
			
			// -1 means no index was passed, which never matches the top-row case; only a boxed int
			// is accepted.
			int rankIndex = -1;
			
			if(obj2!=null && obj2.GetType().Equals(typeof(int))){
				rankIndex = (int)obj2;
			}
			
			if(playerScore!=null){
				
				if(playerScore.IsMe){
					// The highlight colour is not set here, so it keeps whatever an earlier call
					// or the prefab left.
					scoreBoardItem.BackgroundHighLight.gameObject.SetActive(true);
				    scoreBoardItem.Score.color = Color.black;
					scoreBoardItem.Name.color = Color.black;
					scoreBoardItem.Accuracy.color = Color.black;
					scoreBoardItem.Rank.color = Color.black;
				}
				else if(rankIndex==0){
					scoreBoardItem.BackgroundHighLight.gameObject.SetActive(true);
					scoreBoardItem.BackgroundHighLight.color = Color.black;
				    scoreBoardItem.Score.color = Color.white;
					scoreBoardItem.Name.color = Color.white;
					scoreBoardItem.Accuracy.color = Color.white;
					scoreBoardItem.Rank.color = Color.white;
				}
				else{
					scoreBoardItem.BackgroundHighLight.gameObject.SetActive(false);
				    scoreBoardItem.Score.color = Color.white;
					scoreBoardItem.Name.color = Color.white;
					scoreBoardItem.Accuracy.color = Color.white;	
					scoreBoardItem.Rank.color = Color.white;
				}
				
				// A rank of zero or less is shown as blank.
				scoreBoardItem.Rank.text = playerScore.Rank<=0?string.Empty:playerScore.Rank.ToString();
				
				scoreBoardItem.Name.text = JalvabexUtils.WrapText(playerScore.DispName.ToUpper(), 8);
				scoreBoardItem.Score.text = JalvabexUtils.ConvertWesternFormat(playerScore.Score);
				scoreBoardItem.Accuracy.text = playerScore.PricePercentage==null||playerScore.PricePercentage.Length<=0?string.Empty:playerScore.PricePercentage;
								
				if(playerScore.ImgUrl!=null && playerScore.ImgUrl.Length>0){
					scoreBoardItem.Avathar.SetData(this,playerScore.ImgUrl);
					
				}
				
			}
		}
		
	}
	
	public override void DeInit(){
		
	}
	
	public override void Reset(){
		
	}
	
	
}
