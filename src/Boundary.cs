/*
 * Holds a rectangular range as min and max corners, both starting at zero.
 */
using UnityEngine;

public class Boundary{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
	
}
