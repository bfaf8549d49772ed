/// <summary>
/// Loads, generates and saves the chunks of the map.
/// </summary>
public class ChunkProvider : MonoInstance<ChunkProvider>
{
	public void SaveChunk(Chunk chunk, bool waitForCompletion)
	{
		throw new System.NotImplementedException();
	}
}
