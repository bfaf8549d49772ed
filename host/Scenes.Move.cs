/*
 * Builds the gameplay camera rig and the map at scene setup. Look hangs an inactive People node
 * under the camera's parent as the follow target and adds a disabled SmoothFollow that tracks it.
 * It then builds a hidden Map root with a downward-facing camera child, and hands the same map
 * transforms to both the camera controller and the joystick. The HUD jump, view, map and close
 * buttons are wired last, after every field they call into has been set.
 */
using UnityEngine;

// The game scene's look and move wiring: the third-person follow and player model, the map with
// its camera, the jump, view and map buttons.
public static partial class Scenes
{
	static void Look(CameraController camera, InputHandler input, NewUIPlaying playing, UIPanel uiMap)
	{
		// The camera's parent stands for the player, and People becomes a sibling of the camera
		// under it; a camera with no parent leaves People at the scene root.
		Transform player = camera.transform.parent;
		camera.People = new GameObject("People");
		camera.People.transform.parent = player;
		camera.People.SetActive(false);
		camera.target = camera.People.transform;
		camera.cam = camera.gameObject.AddComponent<SmoothFollow>();
		// The SmoothFollow tracks the People node rather than the player transform, and both start
		// disabled.
		camera.cam.target = camera.target;
		camera.cam.enabled = false;

		GameObject map = Root("Map");
		MapCon mapCon = map.AddComponent<MapCon>();
		mapCon.moveSpeed = 10;
		mapCon.Campos = new GameObject("mapPos").transform;
		mapCon.Campos.parent = map.transform;
		mapCon.CamRot = Child<Camera>(mapCon.Campos.gameObject, "mapRot", true).transform;
		// Turning 90 degrees about X points the map camera straight down at the ground.
		mapCon.CamRot.localEulerAngles = new Vector3(90, 0, 0);
		mapCon.cameraHolder = mapCon.CamRot;
		mapCon.cam = mapCon.CamRot.gameObject.AddComponent<SmoothFollow>();
		mapCon.cam.enabled = false;
		map.SetActive(false);
		camera.Map = map.transform;
		camera.mapPos = mapCon.Campos;
		camera.mapRot = mapCon.CamRot;
		playing.joyStick = playing.transform.Find("joyStick").GetComponent<JoyStick>();
		// The joystick and the camera controller are given the same Map object, so both act on one
		// shared map.
		playing.joyStick.Map = map;

		Child<UIEventListener>(playing.gameObject, "btJump", true).gameObject.AddComponent<UIPlayingJumpButtonEvent>().inputHandler = input;
		Button(playing.gameObject, "btView", camera.ChangeViewModel);
		Button(playing.gameObject, "btMap", camera.OpenMap);
		Button(uiMap.gameObject, "btClose", camera.CloseMap);
	}

	static void Button(GameObject parent, string name, EventDelegate.Callback onClick)
	{
		// This appends a new delegate to the button's onClick list, so wiring the same button
		// twice runs the callback twice.
		Child<UIButton>(parent, name, true).onClick.Add(new EventDelegate(onClick));
	}
}
