/*
 * Grid node for a path search. It holds integer coordinates, the g, h and f costs, a parent link,
 * a close-table flag and an index where -1 means unassigned. Equality and hashing use a packed
 * hash of the coordinates, which lets points work as dictionary keys. DistanceTo gives the
 * Euclidean distance and SqureDistanceTo the squared one.
 */
using UnityEngine;


public class PathPoint {
    public readonly int xCoord;
    public readonly int yCoord;
    public readonly int zCoord;
    private int hash;
    public int index = -1;

    public float g_totalPathDistance;

    public float h_distanceToNext;
    public float f_distanceToTarget;
    public PathPoint parent;
    public bool isInCloseTable;

    public PathPoint(int x, int y, int z) {
        this.xCoord = x;
        this.yCoord = y;
        this.zCoord = z;
        this.hash = MakeHash(x, y, z);
    }

    public float DistanceTo(PathPoint pointTo)
    {
        float dx = (float)pointTo.xCoord - (float)this.xCoord;
        float dy = (float)pointTo.yCoord - (float)this.yCoord;
        float dz = (float)pointTo.zCoord - (float)this.zCoord;
        return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    public override bool Equals(object obj) {
        PathPoint pointTo = obj as PathPoint;
        // The stored hash is compared first as a quick filter, then all three coordinates.
        return pointTo != null && hash == pointTo.hash && 
            xCoord == pointTo.xCoord && yCoord == pointTo.yCoord && zCoord == pointTo.zCoord;
    }

    public override int GetHashCode() {
        return this.hash;
    }

    public bool IsAssigned()
    {
        return this.index >= 0;
    }

    public static int MakeHash(int x, int y, int z) {
        // Bits 0–7 hold y's low 8 bits and bits 8–22 hold x's low 15 bits. Shifting z by 24 keeps
        // only its low 8 bits, and the signs of x and z are ORed into bits 31 and 15. Distinct
        // points can share a hash, which is why Equals also compares coordinates.
        return (y & 255) | ((x & 32767) << 8) | ((z & 32767) << 24) | (x < 0 ? -2147483648 : 0) | (z < 0 ? 32768 : 0);
    }

    public float SqureDistanceTo(PathPoint pointTo)
    {
        float dx = (float)pointTo.xCoord - (float)this.xCoord;
        float dy = (float)pointTo.yCoord - (float)this.yCoord;
        float dz = (float)pointTo.zCoord - (float)this.zCoord;
        return dx * dx + dy * dy + dz * dz;
    }

    public override string ToString() {
        return xCoord + ", " + yCoord + ", " + zCoord;
    }
}
