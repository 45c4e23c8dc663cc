/*
 * Fills one transaction-history row from a TransactionInfo: reference, local date and time, a type
 * with its color, and amounts shown either as currency or as chips.
 */
using System;
using UnityEngine;
using GarsaVik.Payment;

public class AssetFilling_TransactionHistoryItems : MonoBehaviour
{
    public UILabel _RefId;
    public UILabel _Date;
    public UILabel _Time;
    public UILabel _TransactionType;
    public UILabel _BonusAmount;
    public UILabel _ChipBalance;
    public UILabel _CurrencyBalance;
    public UILabel _CurrencySymbol;
    public GameObject _ChipsType;
    public GameObject _CurrencyType;

    /// <summary>
    /// TxnDate must be a numeric UTC value, because long.Parse throws on anything else. The time is
    /// followed by the standard time-zone name, which StandardName returns even during daylight
    /// saving.
    /// </summary>
    public void SetDate(TransactionInfo info)
    {
        _RefId.text = (info.TxnRefId == null || info.TxnRefId.Length <= 0) ? string.Empty : "#" + info.TxnRefId;
        DateTime localTime = JalvabexUtils.ConvertUTCToLocalTime(long.Parse(info.TxnDate));
        _Date.text = localTime.ToString("dd MMM yyyy");
        _Time.text = localTime.ToShortTimeString() + " " + TimeZone.CurrentTimeZone.StandardName;
        _TransactionType.text = (info.TxnType == null || info.TxnType.Length <= 0) ? string.Empty : info.TxnType;

        // Re-buy, entry fee and withdrawal types share one color, while purchase, refund, deposit,
        // cancelled withdrawal and winnings share another. Any other type leaves both label colors
        // as they were.
        if (info.TxnType != null && (info.TxnType.Equals("RE-BUY") || info.TxnType.Equals("ENTRY FEE") || info.TxnType.Equals("WITHDRAWAL") || info.TxnType.Equals("WITHDRAWAL PENDING")))
        {
            _TransactionType.color = JalvabexUtils.HexToColor("EA0204");
            _BonusAmount.color = JalvabexUtils.HexToColor("EA0204");
        }
        else if (info.TxnType != null && (info.TxnType.Equals("CHIP PURCHASE") || info.TxnType.Equals("REFUNDED") || info.TxnType.Equals("DEPOSIT") || info.TxnType.Equals("WITHDRAWAL CANCELLED") || info.TxnType.Equals("WINNINGS")))
        {
            _TransactionType.color = JalvabexUtils.HexToColor("08C121");
            _BonusAmount.color = JalvabexUtils.HexToColor("08C121");
        }

        // A currency symbol selects the currency group, with two-decimal amounts prefixed by the
        // symbol; without one, the chips group shows plainly formatted amounts. Only the matching
        // group is switched on here.
        if (info.TxnCurrencySymbol != null)
        {
            _CurrencyType.SetActive(true);
            _CurrencyBalance.text = info.TxnCurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal(Convert.ToDouble(info.TxnWalletBalance));
            _CurrencySymbol.text = info.TxnCurrencySymbol;
            _BonusAmount.text = info.TxnCurrencySymbol + JalvabexUtils.ConvertWesternWithTwodigitDecimal(Convert.ToDouble(info.TxnAmount));
        }
        else
        {
            _ChipsType.SetActive(true);
            _BonusAmount.text = JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(info.TxnAmount));
            _ChipBalance.text = JalvabexUtils.ConvertWesternFormat(Convert.ToDouble(info.TxnWalletBalance));
        }
    }
}
