/*
 * Keeps a static table of A/B test variant settings keyed by component type. parseVariants reads a
 * JSON array, builds a VariantInfo for each entry and stores it. tryGetVariantInfo looks an entry
 * up later and returns false when no entry is stored.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AB_Testing
{
	public static Dictionary<VariantComponentType, VariantInfo> variantInfosubSet = new Dictionary<VariantComponentType,VariantInfo>();

	public static void parseVariants(SimpleJSON.JSONNode jsonData){
		
		if(jsonData!=null)
		{
			JSONArray variantList=jsonData.AsArray;
			VariantInfo variantInformation=null;
			
			if(variantList!=null)
			{
				if(variantInfosubSet == null)
					variantInfosubSet = new Dictionary<VariantComponentType, VariantInfo>();
				
				foreach(JSONNode obj in variantList){	
					if(obj["component"].Value!=null)
					{
						variantInformation = new VariantInfo(obj);	
						// Removing the old entry first lets a later entry for the same component
						// replace an earlier one, instead of making Add throw on a duplicate key.
						if(variantInfosubSet.ContainsKey(variantInformation.VariantInput))
						{
							variantInfosubSet.Remove(variantInformation.VariantInput);
						}
						variantInfosubSet.Add(variantInformation.VariantInput,variantInformation);
					}
				}
			}
		}
	}
	
	public static bool tryGetVariantInfo(VariantComponentType componnentType, out VariantInfo vInfo ){
		
		vInfo = null;
		
		if(variantInfosubSet != null && variantInfosubSet.TryGetValue (componnentType, out vInfo))
			return true;
		else
			return false;
	}
}
