/*
 * Quit dialog that saves game data, notifies the platform and quits the application when
 * confirmed. Before showing, it asks the platform whether a full-screen view is ready. If one is,
 * it shows the full-screen exit view and anchors the title to the top edge and the buttons to the
 * bottom edge, using the Normal offsets. Otherwise it centres both using the NoAd offsets. Hide
 * also closes that full-screen view.
 */
using UnityEngine;

public class UIQuit:NewUIBase{
	public UIWidget titleContainer;
	public UIWidget btContainer;
	public float titlePositionTopNormal;
	public float titlePositionTopNoAd;
	public float titlePositionBottomNormal;
	public float titlePositionBottomNoAd;
	public float btPositionTopNormal;
	public float btPositionTopNoAd;
	public float btPositionBottomNormal;
	public float btPositionBottomNoAd;
	
	public void HandleQuitEvent() {
		// Saving comes first so progress is written before the application is asked to quit.
		GlobalDataFile.SaveData();
		Platform.OnGameFinished();
		Application.Quit();
	}

	public override void Hide (){
		base.Hide();
		Platform.CloseFullScreen();
	}

	public override void Show (){
		if(Platform.IsFullScreenReady()){
			Platform.ShowFullScreenExit();
			titleContainer.topAnchor.Set(1,titlePositionTopNormal);
			titleContainer.bottomAnchor.Set(1,titlePositionBottomNormal);
			btContainer.topAnchor.Set(0,btPositionTopNormal);
			btContainer.bottomAnchor.Set(0,btPositionBottomNormal);
		}
		else{
			titleContainer.topAnchor.Set(0.5f,titlePositionTopNoAd);
			titleContainer.bottomAnchor.Set(0.5f,titlePositionBottomNoAd);
			btContainer.topAnchor.Set(0.5f,btPositionTopNoAd);
			btContainer.bottomAnchor.Set(0.5f,btPositionBottomNoAd);
		}
		base.Show ();
	}
}
