/*
 * Builds one variant entry from a JSON object with the keys component, msg and variantKey. The
 * component must name a VariantComponentType value, because Enum.Parse throws otherwise, while an
 * unknown variantKey falls back to VariantKeys.NONE.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class VariantInfo
{
	public VariantComponentType VariantInput;
	public VariantKeys variantKey;
	public string variantMessage;
	public VariantInfo (SimpleJSON.JSONNode jsonData)
	{
		if(jsonData!=null && jsonData.Count > 0)
		{
			if(jsonData["component"]!=null)
			{
				VariantInput=(VariantComponentType)Enum.Parse(typeof(VariantComponentType), jsonData["component"].Value);
			}
			if(jsonData["msg"]!=null)
			{
				variantMessage=jsonData["msg"].Value;
			}
			if(jsonData["variantKey"]!=null)
			{
				if(Enum.IsDefined(typeof(VariantKeys), jsonData["variantKey"].Value))
				{
					variantKey = (VariantKeys)Enum.Parse(typeof(VariantKeys), jsonData["variantKey"].Value);
				}
				else
				{
					variantKey = VariantKeys.NONE;
				}
			}
		}
	}
}
