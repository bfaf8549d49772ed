/*
 * Holds every argument of one deferred projectile spawn, so the spawn can be queued and later
 * replayed through ProjectileFactory.Create.
 */
using UnityEngine;

public class ProjectileCreateRequest
{
    public ProjectileType type;
    public Vector3 position;
    public Quaternion rotation;
    public float speed;
    public float damage;
    public int buffLevel;
    public Entity.CollideLayer targetCollideLayer;
    public Vector3 sourcePos;

    /// <summary>
    /// Used only when checkAxis is set. Create then shifts the positions by the x and z difference
    /// between this axis and the world's current one.
    /// </summary>
    public Vector3i centerAxis;
    public bool checkAxis;

    public ProjectileCreateRequest(ProjectileType type, Vector3 pos, Quaternion rot, float speed, float damage,
                                   Entity.CollideLayer targetCollideLayer, Vector3 sourcePos, int buffLevel = 0)
    {
        this.type = type;
        this.position = pos;
        this.rotation = rot;
        this.speed = speed;
        this.damage = damage;
        this.targetCollideLayer = targetCollideLayer;
        this.sourcePos = sourcePos;
        this.buffLevel = buffLevel;
        // This constructor takes no axis, so centerAxis keeps its default value and the shift is
        // skipped.
        checkAxis = false;
    }

    public ProjectileCreateRequest(ProjectileType type, Vector3 pos, Quaternion rot, float speed, float damage,
                                   Entity.CollideLayer targetCollideLayer, Vector3 sourcePos, Vector3i centerAxis, int buffLevel = 0)
    {
        this.type = type;
        this.position = pos;
        this.rotation = rot;
        this.speed = speed;
        this.damage = damage;
        this.targetCollideLayer = targetCollideLayer;
        this.sourcePos = sourcePos;
        this.buffLevel = buffLevel;
        this.centerAxis = centerAxis;
        checkAxis = true;
    }
}
