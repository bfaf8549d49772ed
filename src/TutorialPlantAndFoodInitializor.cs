/*
 * Builds the plant-and-food tutorial. It first resets the scene UI: it hides every panel, then
 * turns the playing screen back on with only its pause button and initial item package. Next it
 * locks rotation, movement and interaction. Finally it hands TutorialManager the ordered list of
 * steps: dig grass, collect seeds, plough, sow wheat, harvest it, place and run an oven to bake
 * bread, then eat the bread.
 */
using UnityEngine;

public class TutorialPlantAndFoodInitializor : ITutorialInitializor {

    public TutorialPlantAndFoodInitializor(){
    }

    public void Initialize(){

        MonoInstance<GameSceneController>.instance.uiPackage.Hide();
        MonoInstance<GameSceneController>.instance.uiConverter.Hide();
        MonoInstance<GameSceneController>.instance.uiShop.Hide();
        MonoInstance<GameSceneController>.instance.uiChest.Hide();
        MonoInstance<GameSceneController>.instance.uiPortal.Hide();
        MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
        // Hide is followed by re-activating the playing screen's object, so the screen stays
        // present with only the pause button switched on.
        MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.btPause.gameObject.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.InitialItemPackage();

        // Input starts fully locked, and the steps below each turn on only what they need.
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;

        // The list's order is the order in which the steps are played. Later steps depend on state
        // left by earlier ones.
        System.Collections.Generic.List<Tutorial> tutorialList = new System.Collections.Generic.List<Tutorial>();

        tutorialList.Add(new TutorialShowTarget(new Vector3(69.5f, 33.5f, 74.5f)));
        tutorialList.Add(new TutorialDigging(GlobalStringManager.dict["tutorial_digging_grass"], BlockType.Grass));
        // 12 is the same item id that the seed-selection step below selects, and 6 is passed with
        // it.
        tutorialList.Add(new TutorialCollect(GlobalStringManager.dict["tutorial_collect_seed"], 12, 6));
        tutorialList.Add(new TutorialSetInputState(false, false, false, false, false, false, false, false));
        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_woodhoe"], Item.woodHoe.id));
        tutorialList.Add(new TutorialPlough(GlobalStringManager.dict["tutorial_plough"]));
        // The only difference from the earlier TutorialSetInputState call is the seventh flag,
        // which is true here.
        tutorialList.Add(new TutorialSetInputState(false, false, false, false, false, false, true, false));
        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_seed"], 12));
        tutorialList.Add(new TutorialPlaceBlock(GlobalStringManager.dict["tutorial_sow"], BlockType.Wheat));
        tutorialList.Add(new TutorialWheatGrowth(GlobalStringManager.dict["tutorial_wheat_growth"]));
        tutorialList.Add(new TutorialShowTargetWheat(Vector3.zero));
        tutorialList.Add(new TutorialDigging(GlobalStringManager.dict["tutorial_digging_wheat"], BlockType.Wheat));
        tutorialList.Add(new TutorialCollect(GlobalStringManager.dict["tutorial_collect_wheat"], Item.ripeWheat.id, 4));
        tutorialList.Add(new TutorialSetInputState(false, false, false, false, false, false, false, false));
        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_oven"], Block.oven.blockID));
        tutorialList.Add(new TutorialPlaceBlock(GlobalStringManager.dict["tutorial_place_oven"], BlockType.Oven));
        tutorialList.Add(new TutorialShowTargetOven(Vector3.zero));
        // TutorialOpenOven blocks converter fuel and TutorialOpenFuelDialog lifts the block, so
        // the two must keep this relative order.
        tutorialList.Add(new TutorialOpenOven(GlobalStringManager.dict["tutorial_open_oven"]));
        tutorialList.Add(new TutorialSelectInOven(GlobalStringManager.dict["tutorial_select_oven_bread"], Item.bread.id));
        tutorialList.Add(new TutorialAddMaterialInOven(GlobalStringManager.dict["tutorial_add_bread"], Item.bread.id));
        tutorialList.Add(new TutorialOpenFuelDialog(GlobalStringManager.dict["tutorial_open_fuel"]));
        tutorialList.Add(new TutorialSelectFuel(GlobalStringManager.dict["tutorial_select_fuel_woodplank"], Block.woodPlank.blockID));
        tutorialList.Add(new TutorialOvenWait(GlobalStringManager.dict["tutorial_oven_wait_bread"]));
        // The bread id is passed together with the value 1.
        tutorialList.Add(new TutorialSelectConverterProduct(GlobalStringManager.dict["tutorial_oven_get_bread"], Item.bread.id, 1));
        tutorialList.Add(new TutorialCloseOven(GlobalStringManager.dict["tutorial_close_oven"]));
        tutorialList.Add(new TutorialShowFoodLevel());
        tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_bread"], Item.bread.id));
        tutorialList.Add(new TutorialEat(GlobalStringManager.dict["Tutorial_eat_bread"], Item.bread.id));

        // Replaces the manager's whole step list with this one.
        MonoInstance<TutorialManager>.instance.tutorialList = tutorialList;
    }

    /// <summary>
    /// Nothing is undone when quitting.
    /// </summary>
    public void OnQuit(){
    }

}
