/*
 * Serializable per-channel settings for collected data. LogDirectory is still serialized but is
 * hidden in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DataCollection.Internal {
	[System.Serializable]
	public class DataCollectionItemConfig{

		public DataCollectionType Type;
		public string ServerURI;
		public List<string> SensetiveKeys;
		public int FileSize;
		public string FileExtension;
		[HideInInspector]
		public string LogDirectory;

	}
}
