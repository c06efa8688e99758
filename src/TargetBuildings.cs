using UnityEngine;

/// <summary>
/// Counts the buildings tagged Target_Building when the scene starts; buildings added later are not
/// counted.
/// </summary>
public class TargetBuildings : MonoBehaviour {
	
	public int TargetBuildingsCount;
	private GameObject[] buildings;
	// Use this for initialization
	void Start () 
	{
		buildings = GameObject.FindGameObjectsWithTag("Target_Building");
		TargetBuildingsCount = buildings.Length;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
