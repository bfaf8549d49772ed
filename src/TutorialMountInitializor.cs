/*
 * Sets up the mount tutorial world when TutorialManager.Initialize picks this initializer.
 * Initialize hides every game panel, brings back only the play UI with its pause button, rebuilds
 * the item package and locks movement, rotation and interaction; later steps unlock what each one
 * needs. It then builds the ordered step list and hands it to TutorialManager. The steps cover
 * reaching, feeding, taming, riding and dismounting a creature, then feeding and summoning from
 * the package. OnQuit resumes the summoned entity's action.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialMountInitializor : ITutorialInitializor
{
    public TutorialMountInitializor()
    {

    }

    public void Initialize()
    {
        MonoInstance<GameSceneController>.instance.uiPackage.Hide();
        MonoInstance<GameSceneController>.instance.uiConverter.Hide();
        MonoInstance<GameSceneController>.instance.uiShop.Hide();
        MonoInstance<GameSceneController>.instance.uiChest.Hide();
        MonoInstance<GameSceneController>.instance.uiPortal.Hide();
        // uiPlaying is hidden first and its object is re-activated right after, with only btPause
        // shown explicitly; other parts of the play UI are left to later steps.
        MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
        MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.btPause.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.InitialItemPackage();

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;

        // Steps run strictly in list order, and each one starts only after the previous one's
        // CheckComplete returns true, so reordering entries changes what the player must do first.
        List<Tutorial> tutorialList = new List<Tutorial>();

        tutorialList.Add(new TutorialShowMount(12));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_mount_target"]));
        tutorialList.Add(new TutorialMoveToMount(GlobalStringManager.dict["tutorial_mount_get_close"]));
        tutorialList.Add(new TutorialShowMount(12));

        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_mount_select_apple"], Item.orange.id));

        tutorialList.Add(new TutorialFeed(GlobalStringManager.dict["tutorial_mount_feed"]));

        tutorialList.Add(new TutorialTame(GlobalStringManager.dict["tutorial_mount_tame"]));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_mount_tame_over"]));

        tutorialList.Add(new TutorialMount(GlobalStringManager.dict["tutorial_mount_mount"]));

        tutorialList.Add(new TutorialMoveAround(GlobalStringManager.dict["tutorial_mount_move"], 30f));
        tutorialList.Add(new TutorialDismount(GlobalStringManager.dict["tutorial_mount_dismount"]));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_message_mount_favor"]));

        tutorialList.Add(new TutorialOpenPackage(GlobalStringManager.dict["tutorial_mount_open_package"]));
        tutorialList.Add(new TutorialOpenMount(GlobalStringManager.dict["tutorial_open_mount"],4));
        tutorialList.Add(new TutorialSelectMount(GlobalStringManager.dict["tutorial_select_mount"],4));


        tutorialList.Add(new TutorialSummoningFavor(GlobalStringManager.dict["tutorial_summoning_favor"]));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_message_favor"], UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center));

        tutorialList.Add(new TutorialUIFeed(GlobalStringManager.dict["tutorial_ui_feed"]));
        tutorialList.Add(new TutorialSelectFeed(GlobalStringManager.dict["tutorial_select_feed"], Item.orange.id));
        tutorialList.Add(new TutorialFeedWait(GlobalStringManager.dict["tutorial_feed_digestion"]));

        tutorialList.Add(new TutorialSelectMount(GlobalStringManager.dict["tutorial_select_unicorn"],7));
        tutorialList.Add(new TutorialSelectSummoning(GlobalStringManager.dict["tutorial_select_summoning"],7));

        tutorialList.Add(new TutorialClosePackage(GlobalStringManager.dict["tutorial_close_package"], UIMessage.MessageSize.Small));
        tutorialList.Add(new TutorialSummon(GlobalStringManager.dict["tutorial_message_summoning"]));
        tutorialList.Add(new TutorialShowSummoned(Vector3.zero));
        tutorialList.Add(new TutorialShowMessage(GlobalStringManager.dict["tutorial_mount_summoned"]));

        // Assigned last, because TutorialManager.Update does nothing while the list is null and
        // enters index 0 as soon as it is set.
        MonoInstance<TutorialManager>.instance.tutorialList = tutorialList;
    }

    public void OnQuit()
    {
        MonoInstance<TutorialManager>.instance.entitySummoned.ResumeAction();
    }
}
