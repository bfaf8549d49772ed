/*
 * Moves and turns a map camera rig. Input code sets a movement vector through either GetMove
 * overload, and Update slides Campos along it on the horizontal plane. UpdateRotate turns drag
 * deltas into pitch and yaw for cameraHolder, adjusts the SmoothFollow height and eases the yaw of
 * Campos.
 */
using UnityEngine;


public class MapCon : MonoBehaviour {

    /// <summary>
    /// Set in Start, so it stays null until an instance has started, and the last instance to start
    /// replaces it.
    /// </summary>
    public static MapCon _instance;
    Transform m_transform;
    public Transform Campos;

    public Transform CamRot;

    public int moveSpeed;
    public Vector3 m_move;



    public Transform cameraHolder;
    public bool useInchSensitivity;
    public float rotateSensitivity_X;
    public float rotateSensitivity_Y;

    public float angleUpClamp = 60f;
    public float angleDownClamp = 60f;

    public float distanceH = 7f;
    public float distanceV = 4f;

    public SmoothFollow cam;

    static Vector2 minSensitivity = new Vector2(180, 90);    //angle/per sec
    static Vector2 maxSensitivity = new Vector2(360, 180);
    static Vector2 minSensitivityInch = new Vector2(10, 5);    //angle/per inch/sec
    static Vector2 maxSensitivityInch = new Vector2(50, 25);

	void Start () {
        m_transform = transform;
        _instance = this;

        SetSensitivity(60);
	}
	
	// Update is called once per frame
	void Update () {
        float x = 0f;
        float z = 0f;

        // With m_move.x of 5, the 0.2 factor moves the rig 1 unit per second along world X.
        x += m_move.x * Time.deltaTime*0.2f;
        z += m_move.z * Time.deltaTime*0.2f;
        Vector3 v = Campos.position;

        Campos.position = new Vector3(v.x + x, v.y, v.z + z);
	}

    public void GetMove(Vector2 dir)
    {
        m_move = Vector3.zero;
        m_move = new Vector3(dir.x, 0, dir.y);

    }
    public void GetMove(Vector3 dir, Transform cameraTransform)
    {
        // Normalizing keeps diagonal input from moving faster. In Unity a zero vector stays zero,
        // so it produces no movement.
        dir.Normalize();
        float dirX, dirZ;
        dirX = dir.x;
        dirZ = dir.z;
        dirX *= moveSpeed;
        dirZ *= moveSpeed;

        Vector3 camRight = cameraTransform.right;
        // Flattening drops the camera's pitch, so looking down does not change ground speed. For
        // example, dir (1,0,0) with moveSpeed 10 gives length 5 along the camera's right.
        camRight.y = 0;
        camRight.Normalize();
        camRight = camRight.normalized * dirX;
        camRight = camRight * 0.5f;

        Vector3 camForward = cameraTransform.forward;
        camForward.y = 0;
        camForward.Normalize();
        camForward = camForward.normalized * dirZ;
        camForward = camForward * 0.5f;

        camForward = camForward + camRight;

        m_move = camForward;
    }


    public void UpdateRotate(Vector2 deltaPos)
    {
        // Dividing by screen size makes rotation independent of resolution.
        Vector2 move = new Vector2(deltaPos.x / Screen.width, deltaPos.y / Screen.height);
        float angleH, angleV, offsetAngleH, offsetAngleV;
        angleH = cameraHolder.eulerAngles.x;
        angleV = cameraHolder.eulerAngles.y;
        offsetAngleH = -move.y * rotateSensitivity_Y;
        offsetAngleV = move.x * rotateSensitivity_X;
        if (GlobalData.reverseYAxis) offsetAngleH = -offsetAngleH;
        offsetAngleH = Mathf.Clamp(offsetAngleH, -10, 10);
        offsetAngleV = Mathf.Clamp(offsetAngleV, -10, 10);
        angleH += offsetAngleH;
        angleV += offsetAngleV;

        // eulerAngles.x comes back as 0 to 360, so 350 wraps to -10 before the clamp, which is -60
        // to 60 by default.
        while (angleH > 180)
            angleH -= 360;
        while (angleH < -180)
            angleH += 360;

        angleH = Mathf.Clamp(angleH, -angleUpClamp, angleDownClamp);

        cameraHolder.eulerAngles = new Vector3(angleH, angleV, 0);
        // Dragging up lowers the height and dragging down raises it. The result is kept between 0
        // and half of cam.raduis.
        distanceH = Mathf.Lerp(distanceH, deltaPos.y * -0.2f + distanceH, Time.deltaTime*5f);
        distanceH = Mathf.Clamp(distanceH, 0, cam.raduis/2);
        cam.SetHeight(distanceH);

        Campos.transform.rotation = Quaternion.Euler(0, Mathf.Lerp(Campos.transform.rotation.eulerAngles.y, Campos.transform.rotation.eulerAngles.y + deltaPos.x * 5, Time.deltaTime * 3), 0);
    }

    public void SetSensitivity(float factor)
    {
        Vector2 sens;
        // Vector2.Lerp clamps factor to 0..1, so the 60 from Start selects the maximum, 360 by
        // 180.
        if (useInchSensitivity)
            sens = Vector2.Lerp(minSensitivityInch, maxSensitivityInch, factor);
        else
            sens = Vector2.Lerp(minSensitivity, maxSensitivity, factor);

        rotateSensitivity_X = sens.x;
        rotateSensitivity_Y = sens.y;
    }

}
