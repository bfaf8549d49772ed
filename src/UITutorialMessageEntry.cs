/*
 * Tutorial pop-up that zooms in when shown, waits until ShowOver is called, then zooms out and
 * deactivates itself. Update moves through these stages using zoomInFlag, isShowOver and
 * zoomOutFlag. zoomAnimation.Update returns true when a zoom has finished.
 */
using UnityEngine;

public class UITutorialMessageEntry : MonoBehaviour
{
    public UILabel description;
    public UIAnimationZoom zoomAnimation;
    // 图片，在大半不是都加了图片
    public UISprite imgIcon;

    bool zoomInFlag = false;
    bool zoomOutFlag = false;
    bool isShowOver = false;

    public void Hide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// True while the object is inactive, which marks the entry as free to be shown again.
    /// </summary>
    public bool IsValid()
    {
        return !gameObject.active;
    }

    public void Show(string message, Vector3 position)
    {
        description.text = message;
        transform.localPosition = position;
        NGUITools.SetActive(this.gameObject, true);
        // Resets every flag and restarts the zoom-in, so a reused entry starts fresh even if it
        // was in the middle of zooming out.
        zoomInFlag = true;
        zoomOutFlag = false;
        zoomAnimation.direction = UIAnimationZoom.ZoomDirection.In;
        zoomAnimation.Reset();
        isShowOver = false;
    }

    public void ShowOver()
    {
        isShowOver = true;
    }

    void Update()
    {
        if (zoomInFlag)
        {
            if (zoomAnimation.Update())
            {
                zoomInFlag = false;
            }
        }
        else
        {
            // ShowOver is acted on only after the zoom-in ends. If it was called earlier, the
            // zoom-out starts on the first frame after the zoom-in completes.
            if (!zoomInFlag && !zoomOutFlag && isShowOver)
            {
                zoomOutFlag = true;
                zoomAnimation.direction = UIAnimationZoom.ZoomDirection.Out;
                zoomAnimation.Reset();
            }

            if (zoomOutFlag)
            {
                if (zoomAnimation.Update())
                {
                    zoomOutFlag = false;
                    Hide();
                }
            }
        }
    }


}
