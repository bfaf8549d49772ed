/*
 * Runs the tutorial for the current world. Start decides whether it runs at all. Initialize lets
 * the initializer chosen by GlobalData.worldID build a list of Tutorial steps, and Update walks
 * that list one step at a time: Enter, then CheckComplete each frame, then OnComplete. Other game
 * code reports events into it, such as dug or placed block types, chosen compounds and building
 * changes, and the active step reads them back through the Check methods. After the last step it
 * waits TIME_LIMIT seconds, then shows the quit menu and disables itself; Continue and EnterNext
 * leave that menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoInstance<TutorialManager>
{
    /// <summary>
    /// Used twice in Update: no step starts until sceneTime reaches 2 seconds, and the quit menu
    /// appears 2 seconds after the last step finished.
    /// </summary>
    private const float TIME_LIMIT = 2f;

    public bool EnableUpdate { get; set; }
    private float _lastTutorialChangeTime;
    /// <summary>
    /// Dug and placed block types, each kept free of duplicates by InsertBlock and
    /// InsertPlacedBlock. Both lists are created in Initialize, so the Check and Clear methods need
    /// Initialize to have run first.
    /// </summary>
    private List<BlockType> _diggedBlocks;
    private List<BlockType> _placedBlocks;
    /// <summary>
    /// Each call to SelectCompound or AddCompoundToQueue replaces the stored compound, so only the
    /// latest one is compared by CheckCompound and CheckConverterCompound.
    /// </summary>
    private Compound _selectedCompound;
    private Compound _addedCompound;

    public InputHandler inputHandler;
    public Transform trTutorialPanel;
    public UISprite arrowUp;
    public UISprite arrowRight;
    public GameObject objBlackMask;
    public GameObject objCutoutMask;
    public Transform trCutoutMask;
    public GameObject imgFinger;
    public GameObject imgCircle;
    public GameObject imgArrow;
    public GameObject objPressWave;
    public GameObject indicateLight;
    public GameObject objIndicateArrow;
    public Transform trIndicateArrow;
    public Animation tutorialAnimation;
    public MockInput mockInput = new MockInput();

    private List<Tutorial> _tutorialList;
    public List<Tutorial> tutorialList
    {
        get { return _tutorialList; }
        set
        {
            _tutorialList = value;
        }
    }
    /// <summary>
    /// Index of the active step in _tutorialList. It is -1 before the first step is entered and
    /// equal to Count once all steps are done, so methods that look at the current step check the
    /// range first.
    /// </summary>
    private int currentTutorialIndex;

    //InSight
    public GameObject forbidPlanePrefab;
    public List<GameObject> forbidPlaneList;

    //Battle
    public EntityLiving entityEnemy;

    //Mount
    public EntityLiving entityToBeTamed;
    public EntityLiving entitySummoned;

    public bool IsPloughed { get; set; }
    public bool IsEated { get; set; }
    public Vector3i WheatPos { get; set; }

    public Vector3i OvenPos { get; set; }
    public bool IsFuelOK { get; set; }
    public bool IsFeedOK { get; set; }
    public bool IsConverterFinished { get; set; }

    public GameObject quitMenu;
    public GameObject btSkip;
    public bool IsTamed { get; set; }
    public bool IsFeeded { get; set; }

    public bool IsSummoned { get; set; }

    /// <summary>
    /// Filled in Start only for a tutorial world, with one initializer for each worldID from 0 to
    /// 5; Initialize and QuitTutorial index it by GlobalData.worldID.
    /// </summary>
    private List<ITutorialInitializor> tutorialInitializorList;
    public bool fullDropProbability;
    public bool unlockPortal;
    public bool forbidFurnance;

    public void AddCompoundToQueue(Compound c)
    {
        _addedCompound = c;
    }

    public void ChangeAfterDark()
    {
        // Only acts when a step is active and that step is a TutorialWheatGrowth; otherwise the
        // call does nothing.
        if (currentTutorialIndex >= 0 && currentTutorialIndex < _tutorialList.Count)
        {
            TutorialWheatGrowth wheatTutorial = _tutorialList[currentTutorialIndex] as TutorialWheatGrowth;
            if (wheatTutorial != null)
            {
                wheatTutorial.GrowUp();
            }
        }
    }

    public void CheckAndRevert(Vector3i position)
    {
        // Each cast is tested separately, so the position goes only to the building step type that
        // matches the active step.
        if (currentTutorialIndex >= 0 && currentTutorialIndex < _tutorialList.Count)
        {
            TutorialCompleteBuilding builtTutorial = _tutorialList[currentTutorialIndex] as TutorialCompleteBuilding;
            TutorialPortalComplete builtPortalTutorial = _tutorialList[currentTutorialIndex] as TutorialPortalComplete;
            TutorialPortalCoreComplete builtPortalCoreTutorial = _tutorialList[currentTutorialIndex] as TutorialPortalCoreComplete;
            if (builtTutorial != null)
            {
                builtTutorial.CheckAndRevert(position);
            }
            if (builtPortalTutorial != null)
            {
                builtPortalTutorial.CheckAndRevert(position);
            }
            if (builtPortalCoreTutorial != null)
            {
                builtPortalCoreTutorial.CheckAndRevert(position);
            }
        }
    }

    public bool CheckBlock(BlockType type)
    {
        for (int i = 0; i < _diggedBlocks.Count; i++)
        {
            if (_diggedBlocks[i] == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true whenever no step is active or the active step is none of the three building
    /// types. A TutorialCompleteBuilding is told about the block but the result is still true; the
    /// two portal steps pass their own result back.
    /// </summary>
    public bool CheckBuildingComplete(BlockType blockType, Vector3i position)
    {
        if (currentTutorialIndex >= 0 && currentTutorialIndex < _tutorialList.Count)
        {
            TutorialCompleteBuilding builtTutorial = _tutorialList[currentTutorialIndex] as TutorialCompleteBuilding;
            if (builtTutorial != null)
            {
                builtTutorial.CheckBuildingComplete(blockType, position);
                return true;
            }
            TutorialPortalComplete builtPortalTutorial = _tutorialList[currentTutorialIndex] as TutorialPortalComplete;
            if (builtPortalTutorial != null)
            {
                return builtPortalTutorial.CheckBuildingComplete(blockType, position);
            }
            TutorialPortalCoreComplete builtPortalCoreTutorial = _tutorialList[currentTutorialIndex] as TutorialPortalCoreComplete;
            if (builtPortalCoreTutorial != null)
            {
                return builtPortalCoreTutorial.CheckBuildingComplete(blockType, position);
            }
        }
        return true;
    }

    public bool CheckCompound(int id)
    {
        // False when nothing has been selected; otherwise true only if the selected compound
        // produces the given item id.
        return _selectedCompound != null && _selectedCompound.itemTo == id;
    }

    public bool CheckConverterCompound(int id)
    {
        return _addedCompound != null && _addedCompound.itemTo == id;
    }

    public bool CheckPlacedBlock(BlockType type)
    {
        for (int i = 0; i < _placedBlocks.Count; i++)
        {
            if (_placedBlocks[i] == type)
            {
                return true;
            }
        }
        return false;
    }

    public void ClearBlockList()
    {
        _diggedBlocks.Clear();
    }

    public void ClearPlacedBlockList()
    {
        _placedBlocks.Clear();
    }

    /// <summary>
    /// Leaves the quit menu and returns to play: time resumes and the skip button and play UI come
    /// back. The player may move and rotate again, while interaction and digging stay off.
    /// </summary>
    public void Continue()
    {
        MonoInstance<TimeManager>.instance.Resume();
        NGUITools.SetActive(quitMenu, false);
        NGUITools.SetActive(MonoInstance<TutorialManager>.instance.btSkip, true);
        ShowUIPlaying();

        Platform.FlurryTutorialStay(GlobalData.worldID);

        this.inputHandler.isMovable = true;
        this.inputHandler.isRotatable = true;
        this.inputHandler.isInteractable = false;
        this.inputHandler.isDiggable = false;
        btSkip.GetComponent<TweenScale>().enabled = true;
    }

    public void EnterNext()
    {
        MonoInstance<TimeManager>.instance.Resume();
        // Start registers six initializers (worldID 0 to 5), so an id of 6 or more has none and
        // the game returns to the title. Example: from worldID 5, nextTutorialID is 6 and
        // BackToTitle runs.
        int nextTutorialID = GlobalData.worldID + 1;
        Platform.FlurryTutorialNext(nextTutorialID);
        if (nextTutorialID >= 6)
        {
            MonoInstance<GameSceneController>.instance.BackToTitle();
            return;
        }

        // worldID must be set before the "interlude" scene loads, so the next Initialize picks the
        // matching initializer.
        GlobalData.worldID = nextTutorialID;
        GlobalData.interludeType = GlobalData.InterludeType.ToGame;
        GlobalData.isTutorial = true;
        Application.LoadLevel("interlude");
    }

    public void HidePressFinger()
    {
        MonoInstance<TutorialManager>.instance.imgFinger.active = false;
        MonoInstance<TutorialManager>.instance.StopAnimation();
    }

    public void Initialize()
    {
        int id = GlobalData.worldID;
        // An out-of-range worldID falls back to the first initializer; the id reported to Platform
        // is still the raw one.
        if (id >= 0 && id < tutorialInitializorList.Count)
        {
            tutorialInitializorList[id].Initialize();
        }
        else
        {
            tutorialInitializorList[0].Initialize();
        }
        Platform.FlurryTutorialEnter(id);

        // Reset after the initializer has set tutorialList, so the first eligible Update moves to
        // index 0 and enters that step.
        currentTutorialIndex = -1;
        _diggedBlocks = new List<BlockType>();
        _placedBlocks = new List<BlockType>();
    }

    public void InsertBlock(BlockType type)
    {
        if (!CheckBlock(type))
            _diggedBlocks.Add(type);
    }

    public void InsertPlacedBlock(BlockType type)
    {
        if (!CheckPlacedBlock(type))
            _placedBlocks.Add(type);
    }

    public void PlayAnimation(string animName)
    {
        tutorialAnimation.Play(animName);
    }

    /// <summary>
    /// Stops time, swaps the play UI for the quit menu and lets the world's initializer undo its
    /// setup through OnQuit. Unlike Initialize, an out-of-range worldID gets no OnQuit call.
    /// </summary>
    void QuitTutorial()
    {
        MonoInstance<TimeManager>.instance.Stop();
        NGUITools.SetActive(quitMenu, true);
        NGUITools.SetActive(MonoInstance<TutorialManager>.instance.btSkip, false);
        MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
        int id = GlobalData.worldID;
        if (id >= 0 && id < tutorialInitializorList.Count)
        {
            tutorialInitializorList[id].OnQuit();
        }
    }

    public void RecordTutorialQuit()
    {
        Platform.FlurryTutorialQuit(GlobalData.worldID);
    }

    public void SelectCompound(Compound c)
    {
        _selectedCompound = c;
    }

    public void ShowPressFinger(Vector3 position)
    {
        MonoInstance<TutorialManager>.instance.imgFinger.active = true;
        MonoInstance<TutorialManager>.instance.imgFinger.transform.localPosition = position;
        MonoInstance<TutorialManager>.instance.PlayAnimation("fingerPress");
    }

    /// <summary>
    /// Joystick and portal handling only happen once all steps are done. _tutorialList must already
    /// be set here.
    /// </summary>
    public void ShowUIPlaying()
    {
        NGUITools.SetActive(MonoInstance<TutorialManager>.instance.btSkip, true);
        MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.btPause.gameObject.active = true;
        if (currentTutorialIndex >= _tutorialList.Count)
        {
            MonoInstance<GameSceneController>.instance.uiPlaying.joyStick.Show();
            MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
            MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
            if (MonoInstance<GameSceneController>.instance.uiPortal.gameObject.active)
            {
                MonoInstance<GameSceneController>.instance.HidePortalInterface();
            }
        }
    }

    private void Start()
    {
        // Outside a tutorial world the component disables itself, so Update never runs and the
        // initializer list stays null.
        if (MonoInstance<World>.instance.isTutorial)
        {
            tutorialInitializorList = new List<ITutorialInitializor>();
            tutorialInitializorList.Add(new TutorialBasicInitializor());
            tutorialInitializorList.Add(new TutorialBuildInitializor());
            tutorialInitializorList.Add(new TutorialCombatInitializor());
            tutorialInitializorList.Add(new TutorialPlantAndFoodInitializor());
            tutorialInitializorList.Add(new TutorialPortalInitializor());
            tutorialInitializorList.Add(new TutorialMountInitializor());

            Initialize();
        }
        else
        {
            this.enabled = false;
        }
    }

    public void StopAnimation()
    {
        tutorialAnimation.Stop();
    }

    private void Update()
    {
        if (MonoInstance<TimeManager>.instance.sceneTime < TIME_LIMIT || !MonoInstance<World>.instance.isLoaded)
        {
            return;
        }
        if (_tutorialList == null)
        {
            return;
        }

        // All steps are done. Once TIME_LIMIT seconds have passed since the last change, the quit
        // menu is shown and the component disables itself, so this runs only once. An empty list
        // reaches this branch on the frame after -1 becomes 0.
        if (currentTutorialIndex >= _tutorialList.Count)
        {
            if (MonoInstance<TimeManager>.instance.time - _lastTutorialChangeTime >= TIME_LIMIT)
            {
                QuitTutorial();
                this.enabled = false;
            }
            return;
        }
        else if (currentTutorialIndex < 0)
        {
            currentTutorialIndex++;
            if (currentTutorialIndex < _tutorialList.Count)
            {
                _tutorialList[currentTutorialIndex].Enter();
            }
            _lastTutorialChangeTime = MonoInstance<TimeManager>.instance.time;
            return;
        }

        // OnComplete runs before the index moves and the next Enter, so a step can tidy up shared
        // UI before the next step sets it again. At most one step advances per frame.
        if (_tutorialList[currentTutorialIndex].CheckComplete())
        {
            _tutorialList[currentTutorialIndex].OnComplete();
            currentTutorialIndex++;
            if (currentTutorialIndex < _tutorialList.Count)
            {
                _tutorialList[currentTutorialIndex].Enter();
            }
            _lastTutorialChangeTime = MonoInstance<TimeManager>.instance.time;
        }
    }
}
