// A package row of the buy chips screen (Buychips.pabkageTemplate): the package's name and price; its button buys it.
using UnityEngine;
using GarsaVik.Asset;

namespace GarsaVik.Payment
{
	public class BuyChipsPackageItem : AssetParser
	{
		public PurchasePackage package;

		/// <summary>
		/// obj1 is the ProductInfo, obj2 the row. The row is named after the product and registered as the package's
		/// instance, so its button reaches Buychips.OnClickedPackage with that name.
		/// </summary>
		public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
		{
			ProductInfo info = obj1 as ProductInfo;
			GameObject row = obj2 as GameObject;
			if (info == null || row == null)
				return;
			row.name = info.ProductId;
			ProductManager.Instance.SetInstanceIdToPackage(info.ProductId, row.name);
			package.PackageName.text = info.DisplayName;
			package.PackagePrice.text = info.CurrencySymbol + info.Price;
			EventDelegate click = new EventDelegate(target, "OnClickedPackage");
			click.parameters[0].value = row.name;
			EventDelegate.Set(package.Button.onClick, click);
		}

		public override void Reset()
		{
		}

		public override void DeInit()
		{
		}
	}
}
