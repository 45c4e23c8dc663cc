/*
 * Serializable UnityEvent carrying a pagination item's busy flag to listeners set in the
 * inspector.
 */
using System;
using UnityEngine;

namespace GarsaVik.Pagination.Internal
{
	[System.Serializable]
	public class PagingItemStateEvent : UnityEngine.Events.UnityEvent<bool>
	{}
}
