/*
 * Sets skyColor as the skybox tint and lightColor as the ambient light and the colour of the
 * object named Directional light, once at start. It repeats this every frame while editorTestMode
 * is set, so colour edits show live.
 */
using UnityEngine;

public class Sniper3DDayNightCycle : MonoBehaviour
{
	public bool editorTestMode = false;

	public Color skyColor = Color.white;
	public Color lightColor = Color.white;
	// Use this for initialization
	void Start ()
	{
		RenderSettings.skybox.SetColor("_Tint", skyColor);
		RenderSettings.ambientLight = lightColor;
		GameObject.Find("Directional light").light.color = lightColor;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (editorTestMode)
		{
			RenderSettings.skybox.SetColor("_Tint", skyColor);
			RenderSettings.ambientLight = lightColor;
			GameObject.Find("Directional light").light.color = lightColor;
		}
	}
}
