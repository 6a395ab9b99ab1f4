// Stands in for the public utility library's RXRandom and RXColor (own code, from the callers).
using System;
using UnityEngine;

public static class RXRandom {
	static System.Random rnd = new System.Random();

	// max is exclusive
	public static int Range(int min, int max) {
		return max <= min ? min : rnd.Next(min, max);
	}

	public static float Range(float min, float max) {
		return min + (float)rnd.NextDouble() * (max - min);
	}

	// A non-negative int.
	public static int Int() {
		return rnd.Next();
	}

	public static void Seed(int seed) {
		rnd = new System.Random(seed);
	}

	public static void RandomizeSeed() {
		rnd = new System.Random();
	}
}

public static class RXColor {
	// 0xRRGGBB
	public static Color GetColorFromHex(int hex) {
		return new Color((hex >> 16 & 255) / 255f, (hex >> 8 & 255) / 255f, (hex & 255) / 255f, 1);
	}
}
