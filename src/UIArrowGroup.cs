/*
 * Animates a row of arrow sprites by moving a single highlight along them, one step each time the
 * Regulator built from shiftSpeed reports ready. Direction chooses left or right. Show and Hide
 * only toggle the sprites' visibility; the highlight keeps cycling either way.
 */
using UnityEngine;

public class UIArrowGroup : MonoBehaviour {
	public enum ArrowDirection {
		Left,
		Right
	}
	
	public UISprite[] imgArrowGroup;
	
	public string highLightArrowSpriteName;
	public string normalArrowSpriteName;
	
	public ArrowDirection direction;
	public float shiftSpeed;
	
	private Regulator regulator;
	private int currentHighLightIndex;
	
	// Use this for initialization
	void Start () {
		regulator = new Regulator(shiftSpeed);
	}
	
	public void Hide() {
		for(int i = 0; i < imgArrowGroup.Length; ++i) {
			imgArrowGroup[i].enabled = false;
		}
	}
	
	public void Show() {
		for(int i = 0; i < imgArrowGroup.Length; ++i) {
			imgArrowGroup[i].enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(regulator.IsReady(Time.deltaTime)) {
			currentHighLightIndex += (direction==ArrowDirection.Left)?(-1):(1);
			
			// The index wraps within 0 to 3, so only the first four arrows ever get highlighted.
			// For example, Left from 0 goes to 3 and Right from 3 goes to 0.
			if(currentHighLightIndex < 0) currentHighLightIndex = 3;
			else if(currentHighLightIndex > 3) currentHighLightIndex = 0;
				
			for(int i = 0; i < imgArrowGroup.Length; ++i) {
				imgArrowGroup[i].spriteName = (i == currentHighLightIndex)?(highLightArrowSpriteName):(normalArrowSpriteName);
			}
		}
	}
}
