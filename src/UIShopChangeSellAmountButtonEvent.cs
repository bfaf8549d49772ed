using UnityEngine;

public class UIShopChangeSellAmountButtonEvent : MonoBehaviour
{

    public enum ChangeType
    {
        Plus = 0,
        Minus = 1,
    }

    private const float PRESS_TIME_DURATION = 0.5f;

    public UIShop uiShop;

    public ChangeType changeType;

    private bool isContinousChange;

    private float timeFlag;

    private void ButtonClick(GameObject go)
    {
        // The click comes after the release, so a click that ends a hold longer than
        // PRESS_TIME_DURATION is ignored: a short tap counts once and a hold adds no step.
        if (MonoInstance<TimeManager>.instance.time - timeFlag <= PRESS_TIME_DURATION)
        {
            SendEvent();
        }
    }

    private void ButtonPress(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            isContinousChange = true;
            // The press time is stored so that repeating starts only after a hold longer than
            // PRESS_TIME_DURATION.
            timeFlag = MonoInstance<TimeManager>.instance.time;
        }
        else
        {
            isContinousChange = false;
        }
    }

    private void DragOut(GameObject go1, GameObject go2)
    {
        // Dragging off the button stops the repeat even if the press was never released.
        isContinousChange = false;
    }

    private void OnEnable()
    {
        // Repeating is reset on re-enable, so a press left open when the panel closed does not
        // resume.
        isContinousChange = false;
    }

    private void SendEvent()
    {
        if (changeType == ChangeType.Plus)
        {
            uiShop.PlusSellAmount();
        }
        else if (changeType == ChangeType.Minus)
        {
            uiShop.MinusSellAmount();
        }
    }

    // Use this for initialization
    private void Start()
    {
        UIEventListener uiEventListener = GetComponent<UIEventListener>();
        uiEventListener.onClick = ButtonClick;
        uiEventListener.onDragOut = DragOut;
        uiEventListener.onPress = ButtonPress;
        isContinousChange = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (isContinousChange)
        {
            // After the 0.5-second delay the amount changes once every frame until release, and
            // Plus and Minus bounds stop it at the limits.
            if (MonoInstance<TimeManager>.instance.time - timeFlag > PRESS_TIME_DURATION)
            {
                SendEvent();
            }
        }
    }
}
