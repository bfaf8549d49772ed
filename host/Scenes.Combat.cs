using UnityEngine;

// Combat in the game scene: the gain and hurt screen effects, the HUD's magic and gain buttons and
// mana bar, and the hand's clips with the arrow shown while the bow is drawn.
public static partial class Scenes
{
	static UIGainMagic Combat(GameObject ui, NewUIPlaying playing, HandHolder hand)
	{
		UIGainMagic gain = Child<UIGainMagic>(ui, "uiGainMagic", true);
		gain.animHeal = "heal";
		gain.animDefence = "defence";
		gain.animHypnosis = "hypnosis";
		gain.animPoison = "poison";
		gain.animHemophagia = "hemophagia";
		gain.animHagMagic = "hagMagic";

		Button(playing.gameObject, "btMagic", hand.OnShootMagic);
		Button(playing.gameObject, "btGain", hand.OnStartGainMagic);
		UISprite back;
		Bar(playing.gameObject, "imgManaContainer", out back, out playing.imgMana);

		PlayerAnimationController anim = Child<PlayerAnimationController>(hand.gameObject, "animationController", true);
		hand.animationController = anim;
		anim.animRightHand = Child<Animation>(anim.gameObject, "animRightHand", true);
		// The draw clip stays at its end while the bow is held drawn.
		anim.animRightHand["handHolderDraw"].wrapMode = WrapMode.ClampForever;
		MeshRenderer arrow = Child<MeshRenderer>(hand.gameObject, "arrow", true);
		arrow.enabled = false;
		anim.arrowRenderer = new Renderer[] { arrow };
		// The hand sits at the eye, and shots leave a little ahead of it.
		hand.transform.localPosition = Vector3.zero;
		hand.arrowSpawnPos = new GameObject("arrowSpawnPos").transform;
		hand.magicSpawnPos = new GameObject("magicSpawnPos").transform;
		hand.arrowSpawnPos.parent = hand.magicSpawnPos.parent = hand.transform;
		hand.arrowSpawnPos.localPosition = hand.magicSpawnPos.localPosition = new Vector3(0, 0, 0.5f);
		return gain;
	}
}
