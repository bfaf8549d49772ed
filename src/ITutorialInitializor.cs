// Sets up one tutorial world: Initialize fills TutorialManager.tutorialList, OnQuit undoes what it
// changed.
public interface ITutorialInitializor
{
	void Initialize();

	void OnQuit();
}
