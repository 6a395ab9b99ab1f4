using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A road junction marker (tag "carpoint"; the city gives it a BoxCollider for the cars' rays): the
/// exits a car may take here (at least one), and the pitch given to cars leaving it.
/// </summary>
public class CarPoint : MonoBehaviour {

	public enum Direction { North, South, East, West }

	public bool north, south, east, west;
	public float pitch;

	// One allowed exit at random.
	public Direction GetTurn() {
		List<Direction> d = new List<Direction>();
		if (north) d.Add(Direction.North);
		if (south) d.Add(Direction.South);
		if (east) d.Add(Direction.East);
		if (west) d.Add(Direction.West);
		return d[RXRandom.Range(0, d.Count)];
	}

	// The way a car leaving by dir travels (cars face away from it: see Car.Update).
	public Vector3 vectorFromDir(Direction dir) {
		switch (dir) {
			case Direction.North: return Vector3.forward;
			case Direction.South: return Vector3.back;
			case Direction.East: return Vector3.right;
			default: return Vector3.left;
		}
	}
}
