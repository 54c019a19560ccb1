/*
 * Measures frames per second in real time, unaffected by timeScale, averaging over windows of at
 * least half a second.
 */
using UnityEngine;

[AddComponentMenu("WelroTro/WelrotroFPS")]
public class WelrotroFPS: MonoBehaviour
{
	public bool showFPS;
	public int fontSize;
	public TextAnchor anchor;  // the on-screen positioning of the FPS readout
	
	float f_UpdateInterval = 0.5F;  // How often should the number update?
	
	private float f_LastInterval; // Last interval end time
	private int i_Frames = 0; // Frames over current interval
	private float f_Fps; // Current FPS
	void Start()
	{
		f_LastInterval = Time.realtimeSinceStartup;
		i_Frames = 0;
	}
	
	void Update()
	{
		++i_Frames;
		if( Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval ) {
			// Frames divided by the actual elapsed span; for example, 30 frames over 0.52 s gives
			// about 57.7.
			f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
			i_Frames = 0;
			f_LastInterval = Time.realtimeSinceStartup;
		}
	}
}
