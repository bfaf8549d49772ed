/*
 * Every updateInterval seconds, shows the average of the per-frame rates since the last update on
 * the attached UILabel, colored by threshold.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

	public float updateInterval = 0.5f;
    private float accum;
    private int frames;
    private float timeleft;
	private UILabel label;
	
	private void setFpsText( float fps )
	{
		label.text = "FPS:" + string.Format("{0:F2}", fps);
	}

    void Start()
    {
		label = GetComponent<UILabel>();
		
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Dividing timeScale by the scaled deltaTime gives the real rate: at timeScale 0.5 and 60
        // real frames per second, 0.5 / (0.5/60) = 60.
        accum += Time.timeScale / Time.deltaTime;

        ++frames;
        if (timeleft <= 0.0)
        {
            float fps = accum / frames;

			setFpsText( fps );
			
			if (fps < 20)
			{
				label.color = Color.red;
			}
			else if (fps < 30)
			{
				label.color = Color.yellow;
			}
			else
			{
				label.color = Color.green;
			}
			
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
