/*
 * The constructor fixes one spectral weight per octave and a permutation table shuffled from seed
 * 0, so every instance gives the same field. HybridMultifractal then sums Noise at frequencies
 * multiplied by lacunarity each octave. Each octave is scaled by a running weight, so where lower
 * octaves come out high, more detail gets through.
 */
using UnityEngine;

// Hybrid multifractal over 2D Perlin noise (Musgrave): the noise behind SmoothRandom.
public class FractalNoise
{
	private float[] exponents;
	private float lacunarity;
	private float octaves;
	private int[] perm;

	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		lacunarity = inLacunarity;
		octaves = inOctaves;
		// The table has one slot beyond the whole octaves: with 3.5 octaves it holds four weights,
		// and the last one serves the half octave.
		exponents = new float[(int)octaves + 1];
		float frequency = 1.0f;
		for (int i = 0; i <= (int)octaves; i++)
		{
			exponents[i] = Mathf.Pow(frequency, -inH);
			frequency *= lacunarity;
		}
		perm = new int[512];
		System.Random random = new System.Random(0);
		for (int i = 0; i < 256; i++)
		{
			perm[i] = i;
		}
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int t = perm[i];
			perm[i] = perm[j];
			perm[j] = t;
		}
		for (int i = 0; i < 256; i++)
		{
			// Doubling the table lets perm[a + 1] and perm[b + 1] reach index 511 without
			// wrapping.
			perm[i + 256] = perm[i];
		}
	}

	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity;
		y *= lacunarity;
		int i;
		for (i = 1; i < (int)octaves; i++)
		{
			// Capping the weight at 1 keeps the running product of signals from growing without
			// bound.
			if (weight > 1.0f)
			{
				weight = 1.0f;
			}
			float signal = (Noise(x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity;
			y *= lacunarity;
		}
		float remainder = octaves - (int)octaves;
		if (remainder > 0.0f)
		{
			result += remainder * Noise(x, y) * exponents[i];
		}
		return result;
	}

	private float Noise(float x, float y)
	{
		// Masking wraps the lattice, so the field repeats every 256 units; for -0.5 the floor is
		// -1 and the mask gives 255.
		int xi = Mathf.FloorToInt(x) & 255;
		int yi = Mathf.FloorToInt(y) & 255;
		x -= Mathf.Floor(x);
		y -= Mathf.Floor(y);
		float u = Fade(x);
		float v = Fade(y);
		int a = perm[xi] + yi;
		int b = perm[xi + 1] + yi;
		float bottom = Lerp(u, Grad(perm[a], x, y), Grad(perm[b], x - 1, y));
		float top = Lerp(u, Grad(perm[a + 1], x, y - 1), Grad(perm[b + 1], x - 1, y - 1));
		return Lerp(v, bottom, top);
	}

	private static float Fade(float t)
	{
		return t * t * t * (t * (t * 6 - 15) + 10);
	}

	private static float Lerp(float t, float a, float b)
	{
		return a + t * (b - a);
	}

	private static float Grad(int hash, float x, float y)
	{
		int h = hash & 3;
		return ((h & 1) == 0 ? x : -x) + ((h & 2) == 0 ? y : -y);
	}
}
