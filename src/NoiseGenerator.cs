/*
 * Fills chunk noise by passing a seeded permutation table and the stored settings to a native
 * library. The constructor shuffles 0–255 with System.Random(seed) into a 512-entry table, so the
 * same seed always gives the same table. Noise picks the 2D or 3D native entry point according to
 * the constructor used, and native code writes into the caller's noiseArray.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using UnityEngine;

public class NoiseGenerator
{
	private int[] noisePermutations;
	private int octaves = 1, sampleRate = 1;
	private NoiseType type;
	private Vector3 zoom = Vector3.one;

	[DllImport("NativeOperate", EntryPoint="Generate3DNoise")]
	private static extern void Generate3DNoise (
		int chunkX, int chunkZ, int octaves, float zoomX, float zoomY,
		float zoomZ, int sampleRate, float[] noiseArray, int[] noisePermutations);

	[DllImport("NativeOperate", EntryPoint="GenerateNoise")]
	private static extern void GenerateNoise (
		int chunkX, int chunkZ, int octaves, float zoomX, float zoomZ,
		int sampleRate, float[] noiseArray, int[] noisePermutations);

	/// <summary>
	/// Chains to the 3D constructor, which sets ThreeD and builds the table, and only then sets
	/// TwoD, so this order matters. The Vector2 zoom becomes a Vector3 with z = 0, and Noise passes
	/// zoom.y as the second horizontal axis.
	/// </summary>
	public NoiseGenerator (int seed, int octaves, Vector2 zoom, int sampleRate) : this(seed, octaves, (Vector3)zoom, sampleRate)
	{
		type = NoiseType.TwoD;
	}

	public NoiseGenerator (int seed, int octaves, Vector3 zoom, int sampleRate)
	{
		this.octaves = octaves;
		this.zoom = zoom;
		this.sampleRate = sampleRate;
		type = NoiseType.ThreeD;
		InitializePermutations (seed);
	}

	private void InitializePermutations (int seed)
	{

		System.Random rand = new System.Random (seed);
		noisePermutations = new int[512];
		int[] source = new int[256];
		for (int i = 0; i < 256; i++) source [i] = i;
		for (int i = 255; i >= 0; --i) {

			// Random.Next(i) returns a value from 0 to i - 1, and Next(0) returns 0.
			int j = rand.Next (i);
			int k = source [i];
			source [i] = source [j];
			source [j] = k;
		}

		// Entries 256–511 repeat entries 0–255, so index i + 256 reads the same value as index i.
		for (int i = 0; i < 256; ++i) {

			noisePermutations [i] = source [i];
			noisePermutations [i + 256] = source [i];
		}
	}

	private Byte[] GetArrayBytes (float[] noiseArray)
	{
		List<Byte> bytes = new List<byte> ();
		for (int i = 0; i < noiseArray.Length; ++i) {

			// Each float is widened to a double and written as one length byte followed by its
			// BitConverter bytes in platform byte order, so n values produce 9n bytes.
			double d = noiseArray [i];
			byte[] tmpBytes = BitConverter.GetBytes (d);
			Byte byteLen = (Byte)tmpBytes.Length;
			bytes.Add (byteLen);
			for (int j = 0; j < tmpBytes.Length; j++)
				bytes.Add (tmpBytes [j]);
		}
		
		return bytes.ToArray();
	}

	[DebuggerHidden]
	public void Noise (int chunkX, int chunkZ, float[] noiseArray)
	{
		// Call native optimized function
		if (type == NoiseType.TwoD) {
			GenerateNoise (chunkX, chunkZ, octaves, zoom.x, zoom.y, sampleRate, noiseArray, noisePermutations);
		} else {
			Generate3DNoise (chunkX, chunkZ, octaves, zoom.x, zoom.y, zoom.z, sampleRate, noiseArray, noisePermutations);
		}
	}

	private enum NoiseType
	{
		TwoD,
		ThreeD
	}
}
