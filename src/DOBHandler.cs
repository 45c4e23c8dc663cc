/*
 * Shows obj1 in the dob label and wires the click button to call the target's OnclickDOB with obj1
 * and obj2.
 */
using UnityEngine;
using GarsaVik.Asset;

public class DOBHandler : AssetParser
{
	public UILabel dob;
	public UIButton click;
	public override void SetData (MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		string signValue = obj1 != null ? obj1.ToString () : null;
		string dayname = obj2 != null ? obj2.ToString () : null;
		// Both values must be non-null, and the target's OnclickDOB must take at least two
		// parameters, since two are filled.
		if (signValue != null && dayname != null) {
			dob.text = signValue;
			EventDelegate onClick = new EventDelegate (target, "OnclickDOB");
			onClick.parameters [0].value = signValue;
			onClick.parameters [1].value = dayname;
			onClick.AttachTo (click.onClick);
		}
	}

	public override void DeInit ()
	{

	}
	public override void Reset ()
	{

	}
}
