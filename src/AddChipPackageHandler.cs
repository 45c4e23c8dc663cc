// Script of the "AddChipPackage" row of the in-game add chips popup: one package (chips and price); a tap adds it.
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.AddChips;

public class AddChipPackageHandler : AssetParser
{
	public UILabel chipsLbl;
	public UILabel costLbl;
	public UIButton addBtn;

	/// <summary>
	/// obj1 is the GET_CHIPS reply and obj2 the index of the package in it; the button calls the target's
	/// OnClickAddChipsPackage with the package's chip count and the popup the row is in (tag AddChipsPopUp).
	/// </summary>
	public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		AddChipsResponse acr = obj1 as AddChipsResponse;
		if (acr == null || !(obj2 is int)) {
			return;
		}
		AddChipsPackages package = acr.addChipList[(int)obj2];
		chipsLbl.text = JalvabexUtils.ConvertWesternFormat(double.Parse(package.AddChipCount)) + " " + Localization.Get("CHIPS");
		costLbl.text = JalvabexUtils.ConvertWesternFormat(package.ChipValue);
		EventDelegate ed = new EventDelegate(target, "OnClickAddChipsPackage");
		ed.parameters[0].value = package.AddChipCount;
		ed.parameters[1].value = JalvabexUtils.GoWithTag("AddChipsPopUp");
		ed.AttachTo(addBtn.onClick);
	}

	public override void Reset()
	{
	}

	public override void DeInit()
	{
	}
}
