// Stand-in for the NGUI UI library: UISlider, a progress bar the player can drag.
public class UISlider : UIProgressBar
{
}
