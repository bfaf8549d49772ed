/// <summary>
/// One converter queue slot: count items of one recipe ordered, finished of them done, and the
/// progress (0..10) of the one being made.
/// </summary>
public class CompoundBundle
{
	public Compound compound;
	public int count;
	public int finished;
	public int percentage;

	public CompoundBundle(Compound compound)
	{
		this.compound = compound;
	}
}
