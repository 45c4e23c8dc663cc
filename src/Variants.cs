/*
 * Holds variant message texts and key input values as static strings for the whole program.
 */
using UnityEngine;
using SimpleJSON;

public class Variants
{
	
	//Variant Messages 
	public static string variantMessageA;
	public static string variantMessageB;
	public static string variantMessageC;
	
	//Variant Keys
	public static string variantInputValues;
}
