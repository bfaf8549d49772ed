using UnityEngine;

/// <summary>
/// An arrow or magic shot flying from sourcePos toward targetRot and hurting what it hits in
/// targetCollideLayer.
/// </summary>
public class EntityProjectile : Entity
{
	public ProjectileType projectileType;
	public float damage;
	public int buffLevel;
	public Quaternion targetRot;
	public Vector3 sourcePos;
	public CollideLayer targetCollideLayer;

	public void OnPostRecycle()
	{
		throw new System.NotImplementedException();
	}

	public override void Reset()
	{
		throw new System.NotImplementedException();
	}
}
