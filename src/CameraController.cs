/*
 * Drives the player camera: it switches between first and third person, opens and closes the
 * overhead map, and turns drags into pitch and yaw. Drag sensitivity is picked from three levels
 * in GlobalData and is measured per inch using dpi, so the same finger movement turns the camera
 * equally on different screens. In third person a drag also changes the follow height and the
 * target's yaw.
 */
using UnityEngine;

public class CameraController : MonoInstance<CameraController>
{
	private const float maxDeltaAngle = 10f;
	/// <summary>
	/// Factors for SetSensitivity, indexed by GlobalData.sensitivityLevel: 0 gives the minimum
	/// range and 1 the maximum.
	/// </summary>
	float[] sensitivityLevel = new float[]{0.0f, 0.5f, 1.0f};
	float dpi;
	public Transform cameraHolder;
	public SmoothFollow cam ;
	public GameObject People;
	public GameObject HandHolder;
	public Transform target;
	public Entity player;
	public Transform mapPos;
	public Transform mapRot;
	public Transform Map;
	
	public float distanceH = 7.0f;
	public float distanceV = 4.0f;
		
	public float angleDownClamp = 60.0f;
	public float angleUpClamp = 60.0f;
	
	public float rotateSensitivity_X;
	public float rotateSensitivity_Y;

	private static Vector2 minSensitivity = new Vector2 (180, 90);
	private static Vector2 maxSensitivity = new Vector2 (360, 180);
	private static bool useInchSensitivity = true;
	private static Vector2 minSensitivityInch = new Vector2 (10, 5);
	private static Vector2 maxSensitivityInch = new Vector2 (50, 25);
	public bool isFirstView = true;
	string FirstLayer = "Default";
	string ThreetLayer = "ThreeView";

	//Switch to the firstPoint, thirdPoint
	public void ChangeViewModel()
	{
		// Third person turns SmoothFollow on, shows People and uses a 60° view. First person puts
		// the camera at local height 1.7 with a 45° view. The hand layer is swapped to match each
		// mode.
		isFirstView = !isFirstView;
		if (!isFirstView) {
			cam.enabled = true;
			People.SetActive (true);
			SetLayerRecursively(this.HandHolder, ThreetLayer);
			cameraHolder.GetComponent<Camera> ().fieldOfView = 60;
		} else{
			cam.enabled = false;
			People.SetActive (false);
			cameraHolder.transform.localPosition = new Vector3(0.0f, 1.7f, 0.0f);
			cameraHolder.GetComponent<Camera> ().fieldOfView = 45;
			SetLayerRecursively(this.HandHolder, FirstLayer);
		}
	}

	public void OpenMap() {
		Map.gameObject.SetActive (true);
		MapCameraInit ();
		RenderSettings.fog = false;
		MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.SetActive(false);
		MonoInstance<GameSceneController>.instance.uiMap.gameObject.SetActive(true);
	}

	public void CloseMap() {
		MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.SetActive(true);
		MonoInstance<GameSceneController>.instance.uiMap.gameObject.SetActive(false);
		Map.gameObject.SetActive (false);
		RenderSettings.fog = true;
	}

	void SetLayerRecursively(GameObject obj, string name) {
		if (null == obj) {
			return ;
		}
		// Children are visited recursively so that the whole hierarchy changes layer.
		obj.layer = LayerMask.NameToLayer(name);
		foreach (Transform child in obj.transform) {
			if (null == child) {
				continue;
			}
			SetLayerRecursively (child.gameObject, name);
		}
	}

	public void Awake(){
		base.Awake ();
		
		sensitivityLevel = new float[]{0.0f, 0.5f, 1.0f};
		dpi = Screen.dpi;
		// Off Android, a fixed 200 dpi is used instead of Screen.dpi.
		if (Application.platform != RuntimePlatform.Android) {
			dpi = 200;
		}
		if (cameraHolder == null) {
			cameraHolder = transform;
		}
		
		// Start repeats this setup, reading dpi and the saved level again.
		SetSensitivity (sensitivityLevel [(int)GlobalData.sensitivityLevel]);
	}
	
	public void SetSensitivity(float factor){
		Vector2 res;
		
		if (useInchSensitivity) {
			// With inch sensitivity, factor 0.5 gives (30, 15).
			res = Vector2.Lerp (minSensitivityInch, maxSensitivityInch, factor);
		} else {
			res = Vector2.Lerp (minSensitivity, maxSensitivity, factor);
		}
		
		rotateSensitivity_X = res.x;
		rotateSensitivity_Y = res.y;
	}

	// Use this for initialization
	void Start () {
		dpi = Screen.dpi;
		if (Application.platform != RuntimePlatform.Android) {
			dpi = 200;
		}
		if (cameraHolder == null) {
			cameraHolder = transform;
		}

		SetSensitivity (sensitivityLevel [(int)GlobalData.sensitivityLevel]);
	}
	
	public void UpdateRotate (Vector2 deltaPos) {
		Vector2 deltaInch;
		
		if (useInchSensitivity) {
			// Pixels divided by dpi give inches. For example, a 100-pixel drag at 200 dpi is 0.5
			// inch, which at X sensitivity 30 is 15° of yaw before the clamp cuts it to 10.
			deltaInch = new Vector2 (deltaPos.x / dpi, deltaPos.y / dpi);
		} else {
			deltaInch = new Vector2 (deltaPos.x / Screen.width, deltaPos.y / Screen.height);
		}
		
		float pitch = cameraHolder.eulerAngles.x;
		float yaw = cameraHolder.eulerAngles.y;

		//playerの上下
		float dPitch = -deltaInch.y * rotateSensitivity_Y;
		//playerの左右
		float dYaw = deltaInch.x * rotateSensitivity_X;

		if (GlobalData.reverseYAxis) {
			dPitch = -dPitch;
		}
		
		// Each call turns at most maxDeltaAngle degrees per axis.
		dPitch = Mathf.Clamp(dPitch, -maxDeltaAngle, maxDeltaAngle);
		dYaw = Mathf.Clamp(dYaw, -maxDeltaAngle, maxDeltaAngle);
		
		//上下左右を制限する
		pitch += dPitch;
		yaw += dYaw;
		
		// eulerAngles.x is reported in 0 to 360, so it is wrapped into -180 to 180 before
		// clamping; for example, 350 becomes -10.
		for (; pitch > 180.0f; pitch -= 360.0f) {
		}
		for (; pitch < -180.0f; pitch += 360.0f) {
		}
		pitch = Mathf.Clamp(pitch, -angleUpClamp, angleDownClamp);
		
		cameraHolder.eulerAngles = new Vector3 (pitch, yaw, 0.0f);
		if (People.activeSelf) {
			// Only while People is shown: vertical drag eases the follow height toward a
			// 0.2-per-pixel offset, clamped to between 0 and half the follow radius. Horizontal
			// drag eases the target's yaw.
			distanceH = Mathf.Lerp(distanceH, deltaPos.y * -0.2f + distanceH, Time.deltaTime * 5);
			distanceH = Mathf.Clamp(distanceH, 0f, cam.raduis / 2);
			cam.SetHeight(distanceH);
			target.transform.rotation = Quaternion.Euler(0, Mathf.Lerp(target.transform.rotation.eulerAngles.y, target.transform.rotation.eulerAngles.y + deltaPos.x * 5, Time.deltaTime * 3), 0f);
		}
	}
	
	public void MapCameraInit() {
		// The map camera sits 100 units up over the player's x and z, and mapRot is moved to the
		// same point.
		Vector3 pos = player.transform.position;
		pos = new Vector3 (pos.x, 100f, player.transform.position.z);
		mapPos.position = pos;
		mapRot.position = mapPos.position ;
	}
}
