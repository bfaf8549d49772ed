/*
 * Holds one portal's display name, the centre block position that serves as its lookup key, and
 * whether it is active.
 */
using System.Text;

public class PortalInfo
{
    public StringBuilder name;
    public Vector3i key;
    public bool isActive;

    public PortalInfo(StringBuilder name, Vector3i key)
    {
        this.name = name;
        this.key = key;
        isActive = false;
    }

    public PortalInfo(StringBuilder name, Vector3i key, bool isActive)
    {
        this.name = name;
        this.key = key;
        this.isActive = isActive;
    }
}
