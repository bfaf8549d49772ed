using UnityEngine;
using Xunit;

// Job 1 (move and look) and the view and map of job 7, through the host's commands; then the
// collision and ray rules they rest on.
public class PlayMoveTests : MenuTest
{
	World world;
	int x0, y0, z0;

	// Enters a world on the smallest map and clears a corridor along +x from the player's feet:
	// flat floor, a one-block step at +3 and a two-block wall at +7.
	World Enter()
	{
		world = EnterWorld(1);
		Vector3 feet = world.player.pos;
		x0 = Mathf.FloorToInt(feet.x);
		y0 = Mathf.FloorToInt(feet.y);
		z0 = Mathf.FloorToInt(feet.z);
		for (int dx = -2; dx <= 10; dx++)
		{
			for (int dz = -2; dz <= 2; dz++)
			{
				for (int y = y0 - 1; y <= y0 + 4; y++)
				{
					bool solid = y == y0 - 1 || (dx >= 3 && y == y0) || (dx == 7 && y <= y0 + 2);
					world.map.SetBlockType(x0 + dx, y, z0 + dz, solid ? BlockType.Stone : BlockType.Air);
				}
			}
		}
		Run("frames 5");
		return world;
	}

	void Face(float pitch, float yaw)
	{
		world.player.SetRotation(Quaternion.Euler(pitch, yaw, 0));
	}

	[Fact]
	public void TheJoystickWalksTheJumpClimbsAWallStopsAndADragTurns()
	{
		GlobalData.sensitivityLevel = GlobalData.SensitivityLevel.High;
		GlobalData.reverseYAxis = false;
		Enter();
		EntityPlayer player = world.player;
		Face(0, 90);

		Run("stick 0 100", "frames 45");
		Assert.Equal(x0 + 2.7f, player.pos.x, 2);
		Assert.Equal(y0, player.pos.y, 2);
		Assert.Equal(z0 + 0.5f, player.pos.z, 2);

		Run("hold GameUI/uiPlaying/btJump", "frames 15", "release", "frames 45");
		Assert.Equal(y0 + 1, player.pos.y, 2);
		Assert.Equal(x0 + 6.7f, player.pos.x, 2);
		Run("stick 0 0", "frames 5");
		Vector3 stopped = player.pos;
		Run("frames 10");
		Assert.Equal(stopped, player.pos);

		// 64 pixels at 320 dpi is a fifth of an inch: 10 degrees of yaw at the high sensitivity
		// (50 an inch), and 5 of pitch (25 an inch), down for an upward drag unless reversed.
		Run("hold 640 360", "hold 704 360", "hold 704 424");
		Vector3 angles = player.GetRotation().eulerAngles;
		Assert.Equal(100f, angles.y, 1);
		Assert.Equal(355f, angles.x, 1);
		GlobalData.reverseYAxis = true;
		Run("hold 704 488", "release");
		Assert.Equal(0f, Mathf.Repeat(player.GetRotation().eulerAngles.x + 180f, 360f) - 180f, 1);
		Assert.Equal(100f, player.GetRotation().eulerAngles.y, 1);
		Assert.Equal(stopped, player.pos);
	}

	[Fact]
	public void TheViewSwitchesAndTheMapOpensAndCloses()
	{
		Enter();
		CameraController camera = CameraController.instance;
		Run("click GameUI/uiPlaying/btView", "frames 2");
		Assert.False(camera.isFirstView);
		Assert.True(camera.People.activeSelf);
		Assert.True(camera.cam.enabled);
		Assert.True(Vector3.Distance(camera.transform.position, world.player.pos) > 5f);
		Run("click GameUI/uiPlaying/btView", "frames 2");
		Assert.True(camera.isFirstView);
		Assert.False(camera.People.activeSelf);
		Assert.Equal(new Vector3(0, 1.7f, 0), camera.transform.localPosition);

		Run("click GameUI/uiPlaying/btMap");
		Assert.True(camera.Map.gameObject.activeSelf);
		Assert.False(GameSceneController.instance.uiPlaying.gameObject.activeSelf);
		Assert.Equal(100f, camera.mapPos.position.y);
		Run("click GameUI/uiMap/btClose");
		Assert.False(camera.Map.gameObject.activeSelf);
		Assert.True(GameSceneController.instance.uiPlaying.gameObject.activeSelf);
	}

	[Fact]
	public void MovesStopAtBlockFacesAndRaysHitTheFirstSolidFace()
	{
		Enter();
		EntityPlayer player = world.player;
		Face(0, 90);
		// A box moved into the step stops at its face; a fall stops on the floor, grounded.
		player.RefreshAABB();
		player.MoveEntity(5f, 0f, 0f);
		Assert.Equal(x0 + 2.7f, player.nextPosition.x, 3);
		Assert.True(player.isCollidedHorizontally);
		player.RefreshAABB();
		player.MoveEntity(0f, -3f, 0f);
		Assert.Equal(y0, player.nextPosition.y, 3);
		Assert.True(player.isGrounded);
		// Sideways, a box touching the floor is not held by it.
		player.RefreshAABB();
		player.MoveEntity(0f, 0f, 1f);
		Assert.False(player.isCollidedHorizontally);

		// From the eye along +x the ray meets the step's west face; straight down, the floor's top.
		PhysicsHelper.RayHitInfo hit;
		Vector3 eye = new Vector3(x0 + 0.5f, y0 + 1.2f, z0 + 0.5f);
		Assert.False(PhysicsHelper.RayCast(new Ray(eye, Vector3.right), out hit, 1f, true));
		Assert.True(PhysicsHelper.RayCast(new Ray(eye + new Vector3(0, -1, 0), Vector3.right), out hit, 8f, true));
		Assert.True(hit.blockEntityUnion.IsBlock());
		Assert.Equal((int)BlockType.Stone, hit.blockEntityUnion.id);
		Assert.Equal(x0 + 3f, hit.point.x, 3);
		Assert.Equal(x0 + 3f, hit.hitAABB.minX, 3);
		Assert.True(PhysicsHelper.RayCast(new Ray(eye, new Vector3(0, -1, 0)), out hit, 8f, true));
		Assert.Equal(y0, hit.point.y, 3);
		Assert.True(PhysicsHelper.RayCast(new Ray(eye, new Vector3(1, -0.2f, 0)), out hit, 8f, true));
		Assert.Equal(x0 + 3f, hit.point.x, 3);

		// A fall of eight blocks costs the five past the first three; a step down costs nothing.
		world.TransportPlayer(new Vector3(x0 + 0.5f, y0 + 8, z0 + 0.5f));
		Run("frames 40");
		Assert.Equal(y0, player.pos.y, 3);
		Assert.Equal(player.maxHealth - 5f, player.GetHealth());
		world.TransportPlayer(new Vector3(x0 + 4.5f, y0 + 1, z0 + 0.5f));
		Run("stick 0 -100", "frames 20", "stick 0 0");
		Assert.Equal(y0, player.pos.y, 3);
		Assert.Equal(player.maxHealth - 5f, player.GetHealth());

		// Water is passed through unless the ray looks for liquids.
		world.map.SetBlockType(x0 + 1, y0, z0, BlockType.Water);
		Ray low = new Ray(new Vector3(x0 + 0.5f, y0 + 0.5f, z0 + 0.5f), Vector3.right);
		Assert.True(PhysicsHelper.RayCast(low, out hit, 8f, true));
		Assert.Equal(x0 + 3f, hit.point.x, 3);
		Assert.True(PhysicsHelper.RayCast(low, out hit, 8f, false));
		Assert.Equal(x0 + 1f, hit.point.x, 3);
	}
}
