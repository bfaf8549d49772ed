/*
 * Moves a dot sprite along a quadratic Bezier curve from start to end over about one second of
 * TimeManager realtime. It scales the dot from startScale to unit size, then triggers the mission
 * hint on the playing UI.
 */
using UnityEngine;

public class UIHintDot : MonoBehaviour
{

    public UISprite sprite;
    private Transform tr;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 controlPos;
    private Vector3 curvePos;
    private float startTime;
    public Vector3 startScale;
    private Vector3 endScale = Vector3.one;

    public bool IsEnabled { get; private set; }


    // Use this for initialization
    void Start ()
    {
        tr = transform;
        IsEnabled =false;
    }

    public void StartBezier(Vector3 startPos, Vector3 endPos)
    {
        // Relies on tr, which Start assigns, so the dot must have started before this is called.
        IsEnabled = true;
        this.startPos = startPos;
        this.endPos = endPos;
        tr.localPosition = startPos;
        tr.localScale = startScale;
        sprite.enabled = true;

        // The control point sits at the horizontal midpoint, and its height is the vertical
        // midpoint plus a random offset; for example, start y 0 and end y 100 put it between 0 and
        // 120.
        controlPos.x =(startPos.x + endPos.x)/2;
        float yDelta = Mathf.Abs(endPos.y - startPos.y);
        controlPos.y =(startPos.y + endPos.y)/2 + Random.Range(-yDelta* 0.5f, yDelta *0.7f);

        startTime = MonoInstance<TimeManager>.instance.realtime;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(IsEnabled)
	    {
	        // Squaring the elapsed time eases the motion in, so 0.5 s gives t 0.25; the flight
	        // ends once the elapsed time passes one second.
	        float t =MonoInstance<TimeManager>.instance.realtime - startTime;
	        t *= t;
	        curvePos.x = (1 - t) *(1 - t)*startPos.x + 2*t*(1 - t)*controlPos.x + t*t*endPos.x;
            curvePos.y = (1 - t) * (1 - t) * startPos.y + 2 * t * (1 - t) * controlPos.y + t * t * endPos.y;

            tr.localPosition = curvePos;
	        tr.localScale = Vector3.Lerp(startScale, endScale, t);

            if( t > 1)
            {
                IsEnabled = false;
                sprite.enabled = false;
                MonoInstance<GameSceneController>.instance.uiPlaying.ShowMissionHint();
            }
	    }
	}
}
