/*
 * Serializable UnityEvent that hands a PageData request range to listeners set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GarsaVik.Pagination
{
	[System.Serializable]
	public class PaginationEvent : UnityEvent<PageData>{}
}
