/*
 * Sets up the portal tutorial. It hides the game panels and leaves a freshly initialized uiPlaying
 * with only its pause button switched on, and it turns off rotation, movement and interaction on
 * the tutorial input handler. It also fills two slabs of the map with AirWall blocks and places
 * three forbid planes. It then builds the list of Tutorial steps that TutorialManager receives:
 * messages and target markers, placing a ring of portal blocks and a core, opening and activating
 * the portal, choosing a destination and transporting, then opening a dungeon and unlocking the
 * portal. OnQuit only clears the player's forbidPortal flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPortalInitializor : ITutorialInitializor
{
    #region ITutorialInitializor implementation

    public void Initialize()
    {
        MonoInstance<GameSceneController>.instance.uiPackage.Hide();
        MonoInstance<GameSceneController>.instance.uiConverter.Hide();
        MonoInstance<GameSceneController>.instance.uiShop.Hide();
        MonoInstance<GameSceneController>.instance.uiChest.Hide();
        MonoInstance<GameSceneController>.instance.uiPortal.Hide();
        // Hide is called first and the GameObject is set active again afterwards, so the panel
        // object ends up enabled with the pause button on; swapping these lines would leave it
        // off.
        MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
        MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.btPause.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.InitialItemPackage();        
        // All three input flags start false, so the player can't turn, move or interact until a
        // later step sets them again.
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        // Collects the eight cells around the core at (70, 33, 80). i runs 69..71 and j runs
        // 79..81, which gives nine pairs, and the condition drops only the pair (70, 80).
        // TutorialPortalComplete checks this list, and its center is the position given to
        // TutorialPortalCoreComplete.
        List<Vector3i> portalRing = new List<Vector3i>();
        for (int i = 69; i < 72; i++)
        {
            for (int j = 79; j < 82; j++)
            {
                if (i != 70 || j != 80)
                    portalRing.Add(new Vector3i(i, 33, j));
            }
        }
        // Writes AirWall where the first coordinate is 41..62 and the second is 33..120, with the
        // third fixed at 58: 22 × 88 = 1936 cells. The next loop does the same for 76..89 (14 × 88
        // = 1232 cells), which leaves 63..75 open between the two slabs.
        for (int i = 41; i <= 62; i++)
        {
            for (int j = 33; j <= 120; j++)
            {
                MonoInstance<World>.instance.map.SetBlockType(i, j, 58, BlockType.AirWall);
            }
        }
        for (int i = 76; i <= 89; i++)
        {
            for (int j = 33; j <= 120; j++)
            {
                MonoInstance<World>.instance.map.SetBlockType(i, j, 58, BlockType.AirWall);
            }
        }
        // The three forbid planes share y 36 and z 58 (17 + 41) and differ only in x: 82.5, 47.5
        // and 54.5.
        Object.Instantiate(MonoInstance<TutorialManager>.instance.forbidPlanePrefab, new UnityEngine.Vector3(41 + 41.5f, 36f, 17 + 41), Quaternion.identity);
        Object.Instantiate(MonoInstance<TutorialManager>.instance.forbidPlanePrefab, new UnityEngine.Vector3(6 + 41.5f, 36f, 17 + 41), Quaternion.identity);
        Object.Instantiate(MonoInstance<TutorialManager>.instance.forbidPlanePrefab, new UnityEngine.Vector3(13 + 41.5f, 36f, 17 + 41), Quaternion.identity);
        // The order of the Add calls is the order of the entries in the list assigned to
        // TutorialManager at the end.
        List<Tutorial> tutorialList = new List<Tutorial>();       
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_portal_introduction"]));
        // The first marker is at (55.5, 34.5, 49.5); the step near the end points back to the same
        // x and z.
        tutorialList.Add(new TutorialShowTarget(new Vector3(14+41.5f, 0 + 34.5f, 8f + 41.5f)));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_show_portal"]));
        tutorialList.Add(new TutorialShowTarget(new Vector3(29 + 41.5f, 0 + 34.5f, 35 + 41.5f)));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_build_portal"]));
        tutorialList.Add(new TutorialMoveToTarget(new Vector3(29 + 41.5f, 0 + 34.5f, 35 + 41.5f)));

        // The marker at (70.5, 33.5, 80.5) is the center of the core cell (70, 33, 80) that the
        // ring and core steps below use.
        tutorialList.Add(new TutorialShowTarget(new Vector3(29+41.5f, 0+33.5f, 39+41.5f)));
        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_portal"], Block.portal.blockID));        
        tutorialList.Add(new TutorialPortalComplete(portalRing));

        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_portal_core"], Block.portalBase.blockID));        
        tutorialList.Add(new TutorialPortalCoreComplete(new Vector3i(70, 33, 80)));

        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_portal_attention"]));        


        tutorialList.Add(new TutorialShowTarget(new Vector3(29 + 41.5f, 0 + 34f, 39f + 41.5f)));
        tutorialList.Add(new TutorialOpenPortal(GlobalStringManager.dict["tutorial_open_portal"]));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_message_portal_active"]));
        tutorialList.Add(new TutorialActivePortal(GlobalStringManager.dict["tutorial_portal_active"]));

        tutorialList.Add(new TutorialPortalSelect(GlobalStringManager.dict["tutorial_portal_select_target"]));                
        // The transport step compares the player against (55, 34, 49), that is 13.5 + 41.5 and 7.5
        // + 41.5.
        tutorialList.Add(new TutorialPortalTransport(GlobalStringManager.dict["tutorial_portal_transport"], new Vector3(13.5f + 41.5f, 0 + 34f, 7.5f + 41.5f)));
        tutorialList.Add(new TutorialShowTarget(new Vector3(30.5f + 41.5f, 0 + 34.5f, 12.5f + 41.5f)));
        tutorialList.Add(new TutorialShowTarget(new Vector3(-2.5f + 41.5f, 0 + 34.5f, 12.5f + 41.5f)));

        tutorialList.Add(new TutorialShowTarget(new Vector3(29 + 41.5f, 0 + 34.5f, 39f + 41.5f)));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_message_old_portal"]));

        tutorialList.Add(new TutorialShowTarget(new Vector3(14 + 41.5f, 0 + 34f, 8f + 41.5f)));
        tutorialList.Add(new TutorialOpenPortal(GlobalStringManager.dict["tutorial_open_portal_again"]));

        tutorialList.Add(new TutorialOpenDungeon(GlobalStringManager.dict["tutorial_open_dungeon"]));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_message_dungeon"], UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center));
        tutorialList.Add(new TutorialUnlockPortal());
       
        // Replaces any list the manager already held with this one.
        MonoInstance<TutorialManager>.instance.tutorialList = tutorialList;
    }

    /// <summary>
    /// Restores only the player's forbidPortal flag; the air walls, forbid planes and input flags
    /// set in Initialize are not touched here.
    /// </summary>
    public void OnQuit()
    {
        MonoInstance<World>.instance.player.forbidPortal = false;
    }

    #endregion
}
