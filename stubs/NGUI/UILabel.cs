// Stand-in for the NGUI UI library: UILabel, a text widget.
public class UILabel : UIWidget
{
	public string text = "";
}
