/// <summary>
/// Counts kills per id in a fixed array of 19; ids outside 0 to 18 throw.
/// </summary>
public class KillCounter
{
    public int[] killCount = new int[19];
    
    public KillCounter()
    {
        
    }
    
    public void AddKillCount(int id)
    {
        killCount[id]++;
    }
    
    public int GetKillCount(int id)
    {
        return killCount[id];
    }
}
