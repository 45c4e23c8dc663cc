/*
 * Fills one row of the transaction history list from a TransactionInfo: reference id, local date
 * and time, type, amount and balance. Types in two fixed lists get a red or green color on the
 * type and amount labels. Whether a currency symbol is present decides if the currency widgets or
 * the chip widgets are shown.
 */
using UnityEngine;
using System;
using GarsaVik.Payment;
using GarsaVik.Asset;


public class TranactionHistory_Handler : AssetParser
{
	public TransactionHistoryItem transactionHistoryItem;

	public TranactionHistory_Handler()
	{
	}
	
	public override void SetData(MonoBehaviour target ,object obj1= null, object obj2 = null, object obj3 = null)
	{
		// The exact type is compared, so a subclass of TransactionInfo is ignored, as is null.
		if (obj1 == null || obj1.GetType() != typeof(TransactionInfo)) {
			return;
		}
		
		TransactionInfo txnInfo = obj1 as TransactionInfo;
		
		transactionHistoryItem._RefId.text = ((txnInfo.TxnRefId == null || txnInfo.TxnRefId.Length <= 0) ? string.Empty : "#" + txnInfo.TxnRefId);
		
		// TxnDate holds a number as a string, and long.Parse throws if it is null or not numeric.
		DateTime dgteg = JalvabexUtils.ConvertUTCToLocalTime(long.Parse(txnInfo.TxnDate));

		transactionHistoryItem._Date.text = dgteg.ToString("dd MMM yyyy");

		// The standard zone name is appended even when daylight time is in effect.
		transactionHistoryItem._Time.text = dgteg.ToShortTimeString() + " " + TimeZone.CurrentTimeZone.StandardName;

		transactionHistoryItem._TransactionType.text = ((txnInfo.TxnType == null || txnInfo.TxnType.Length <= 0) ? string.Empty : txnInfo.TxnType);

		if(txnInfo.TxnType != null)
		{
			if(txnInfo.TxnType.Equals("RE-BUY") || txnInfo.TxnType.Equals("ENTRY FEE") || txnInfo.TxnType.Equals("WITHDRAWAL")
			   || txnInfo.TxnType.Equals("WITHDRAWAL PENDING"))
			{
				transactionHistoryItem._TransactionType.color = JalvabexUtils.HexToColor("EA0204");
				transactionHistoryItem._BonusAmount.color = JalvabexUtils.HexToColor("EA0204");
			}
		}

		// A type found in neither list keeps whatever colors the labels already had.
		if(txnInfo.TxnType != null)
		{
			if(txnInfo.TxnType.Equals("CHIP PURCHASE") || txnInfo.TxnType.Equals("REFUNDED") || txnInfo.TxnType.Equals("DEPOSIT")
			   || txnInfo.TxnType.Equals("WITHDRAWAL CANCELLED") || txnInfo.TxnType.Equals("WINNINGS"))
			{
				transactionHistoryItem._TransactionType.color = JalvabexUtils.HexToColor("08C121");
				transactionHistoryItem._BonusAmount.color = JalvabexUtils.HexToColor("08C121");
			}
		}
	




		if (txnInfo.TxnCurrencySymbol != null) {
			transactionHistoryItem._CurrencyType.SetActive(true);
			transactionHistoryItem._ChipsType.SetActive(false);

			transactionHistoryItem._CurrencyBalance.text = txnInfo.TxnCurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal(Convert.ToDouble(txnInfo.TxnWalletBalance));
			transactionHistoryItem._CurrencySymbol.text = txnInfo.TxnCurrencySymbol;
			transactionHistoryItem._BonusAmount.text = txnInfo.TxnCurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal(Convert.ToDouble(txnInfo.TxnAmount));
		} else {
			transactionHistoryItem._ChipsType.SetActive(true);
			transactionHistoryItem._CurrencyType.SetActive(false);
			
			// The symbol is always null in this branch, so the first alternative, with no prefix,
			// is the one used.
			transactionHistoryItem._BonusAmount.text = (txnInfo.TxnCurrencySymbol == null) ? JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(txnInfo.TxnAmount)) : txnInfo.TxnCurrencySymbol + JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(txnInfo.TxnAmount));
			transactionHistoryItem._ChipBalance.text = JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(txnInfo.TxnWalletBalance));
		}




	}
	
	public override void DeInit()
	{
		
	}

	public override void Reset()
	{
		
	}
}
