using UnityEngine;

/// <summary>
/// Enemy AI settings, on a child object named "AIController".
/// </summary>
public class AIController : MonoBehaviour {

	public bool enable;
	public bool canCallForHelp;
	public float minHealthForHelp;
	public int batchId;
	/// <summary>
	/// When set, help comes from batchIdForHelp instead of the unit's own batch.
	/// </summary>
	public bool helperIsDifferentBatch;
	public int batchIdForHelp;
	public bool canGoForHelp;
}
