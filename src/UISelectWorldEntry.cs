/*
 * One row of the world selection list. It shows a world's name in an editable input along with its
 * save date and size, and forwards clicks and delete requests to its UISelect. SetInfo binds the
 * row to a WorldInfo and sets its mode. In Normal mode its buttons are enabled and the input is
 * locked. In Edit mode the delete icon, boundary and input are active and the buttons are
 * disabled. Each input change writes the text into the world's name, PlayerPrefs and the saved
 * world data.
 */
using UnityEngine;

public class UISelectWorldEntry : MonoBehaviour
{

    public UILabel nameLabel;
    public UISelect uiSelect;
    public UISprite imgDelete;
    public UILabel txtTime;
    public UILabel txtSize;
    //Store Village Name Here
    public UIInput inputField;
    public BoxCollider inputBoxCollider;
    public UISprite outBoundary;
    public UIButton[] buttonArray;

    /// <summary>
    /// Null until SetInfo runs, so OnInputFinished does nothing before then.
    /// </summary>
    private WorldInfo worldInfo;

    private void ButtonClick(GameObject go)
    {
        uiSelect.SelectWorld(this);
    }

    public void Delete()
    {
        uiSelect.DeleteWorld(this);
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void OnInputFinished()
    {
        if (worldInfo != null)
        {
            // Setting Length to 0 and appending replaces the name's text in place.
            worldInfo.name.Length = 0;
            worldInfo.name.Append(inputField.value);
            PlayerPrefs.SetString("VILLAGE_G" + worldInfo.id, inputField.value);
            WorldInfoManager.SaveWorldData();
        }
    }

    public void SetInfo(WorldInfo worldInfo, UISelect.SelectMode mode)
    {
        Debug.Log("info name is ========" + worldInfo.name.ToString());
        this.worldInfo = worldInfo;

        // Worlds with no saved name show the world's own name (the placeholder prompt for a new
        // world), so the change handler that this fires after Start saves no other name.
        inputField.value = PlayerPrefs.GetString("VILLAGE_G" + worldInfo.id, worldInfo.name.ToString());


        imgDelete.enabled = !(mode == UISelect.SelectMode.Normal);

        {
            foreach (UIButton button in buttonArray)
            {
                button.isEnabled = (mode == UISelect.SelectMode.Normal);
            }

        }

        bool isEdit = (mode == UISelect.SelectMode.Edit);
        outBoundary.enabled = isEdit;
        // The chained assignment gives the collider and the input the same value, so the name can
        // only be typed in Edit mode.
        inputBoxCollider.enabled = inputField.isEnabled = isEdit;

        {
            string date = SaveHelper.GetWorldDate(worldInfo.id);
            // A null or empty date means no save exists for this world, so the size is left blank.
            if (string.IsNullOrEmpty(date))
            {
                txtTime.text = "NOT CREATED";
                txtSize.text = string.Empty;
            }
            else
            {
                txtTime.text = date;
                txtSize.text = SaveHelper.GetWorldSize(worldInfo.id);
            }
        }
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
    }

    // Use this for initialization
    private void Start()
    {
        GetComponent<UIEventListener>().onClick = ButtonClick;
        // Start replaces any buttonArray set in the Inspector with this object's own UIButton
        // components.
        buttonArray = this.GetComponents<UIButton>();
        // Registered on onChange, so the name is saved on every edit, not only when typing ends.
        inputField.onChange.Add(new EventDelegate(OnInputFinished));
    }
}
