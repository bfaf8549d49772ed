using System.Reflection;
using UnityEngine;
using Xunit;

// Base of the tests of tutorials 4 to 6: enters a tutorial from the menu as the host's "call"
// does, and follows its steps.
public abstract class TutorialJobTest : GameTest, System.IDisposable
{
	protected World world;
	// The steps before this one were done or passed.
	int passed;

	protected void EnterTutorial(int id)
	{
		GlobalDataFile.Init();
		GlobalStringManager.Initialize();
		EngineHost.LoadScene(Scenes.Main);
		Run("frames 90", "call MainUI/uiTutorialSelect EnterTutorial " + id);
		world = WaitLoaded();
		Run("wait 2.2");
		Assert.Equal(0, Index);
	}

	protected static TutorialManager Manager
	{
		get { return TutorialManager.instance; }
	}

	protected static int Index
	{
		get { return (int)typeof(TutorialManager).GetField("currentTutorialIndex", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Manager); }
	}

	// The name of the current step's class, without "Tutorial".
	protected static string Step
	{
		get { return Index < Manager.tutorialList.Count ? Manager.tutorialList[Index].GetType().Name.Substring("Tutorial".Length) : "end"; }
	}

	// Runs the commands, then frames until the step after the current one is entered; a step that
	// ended by itself already (a camera turn) is passed.
	protected void Do(string step, params string[] lines)
	{
		for (; Step != step && passed < Index; passed++)
		{
			if (Manager.tutorialList[passed].GetType().Name == "Tutorial" + step)
			{
				passed++;
				return;
			}
		}
		Assert.Equal(step, Step);
		int index = Index;
		passed = index + 1;
		Run(lines);
		for (int i = 0; i < 300 && Index == index; i++)
		{
			Run("frames 1");
		}
		Assert.True(Index > index, "stuck at " + step);
	}

	// A tap a second after the step began, as the message steps wait for.
	protected void Tap(string step)
	{
		Do(step, "wait 1.1", "touch 640 360");
	}

	// Turns the camera to the top of the ground cell at x, z (y 32), as a player aims a tap.
	protected void Aim(int x, int z)
	{
		world.player.SetRotation(Quaternion.LookRotation(new Vector3(x + 0.5f, 33f, z + 0.5f) - world.player.trCamera.position));
	}

	// The quick-bar slot that shows id, held.
	protected string Slot(int id)
	{
		return "hold GameUI/uiPlaying/shortPackage/" + GameSceneController.instance.uiPlaying.GetItemEntry(id).name;
	}

	// The quick-bar choice is kept for the next world: the next test starts from the first slot.
	public new void Dispose()
	{
		ItemPackage.IsSelected = 0;
		base.Dispose();
	}

	protected void AssertNoException()
	{
		Assert.Equal("", string.Join("\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}
}
