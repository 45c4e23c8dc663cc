using UnityEngine;

/// <summary>
/// Logs _Data _ItemsToLog times to exercise the DataCollectionLog pipeline.
/// </summary>
public class DCTest : MonoBehaviour {

	public string _Data;
	public int _ItemsToLog = 10;

	// Use this for initialization
	void Start () {
		DataCollection.DataCollectionNotifier.Init(new DataCollection.DataCollectionType[]{DataCollection.DataCollectionType.DataCollectionLog});
		for(int i = 0; i < _ItemsToLog; i++) {
			DataCollection.DataCollectionNotifier.LogJSONData(_Data);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
