/*
 * Holds the GameObject name "UI Root" as a compile-time constant.
 */
using UnityEngine;

public class GameObjectName {
	public const string UI_ROOT = "UI Root";
}
