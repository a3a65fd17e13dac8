/*
 * Pairs a touched collider with the reporting helper's layer.
 */
using UnityEngine;

public class CollisionData
{	
	public CollisionData(Collider col, CollisionHelper.CollisionLayer lay)
	{
		other = col;
		layer = lay;
	}
	
	public Collider other;
	public CollisionHelper.CollisionLayer layer;
}
