/* Stand-in for the NativeOperate plugin: gradient (Perlin) noise for chunk generation,
 * computed from the 512-entry permutation table that NoiseGenerator passes in.
 *
 * Layout of noiseArray (one chunk, 16 x 16 columns, 128 blocks high):
 *   GenerateNoise:   256 cells,   index x + z * 16
 *   Generate3DNoise: 32768 cells, index x + z * 16 + y * 256
 * Cell (x, y, z) samples the noise at world block (chunkX * 16 + x, y, chunkZ * 16 + z) divided
 * by the zoom of that axis. octaves adds layers of doubled frequency and halved amplitude; the sum
 * is divided by the total amplitude, so values stay within about -1..1. With sampleRate > 1 the
 * noise is computed every sampleRate cells and linearly interpolated in between.
 */
#include <math.h>
#include <stdlib.h>

#define CHUNK_WIDTH 16
#define CHUNK_HEIGHT 128

static double fade(double t)
{
	return t * t * t * (t * (t * 6.0 - 15.0) + 10.0);
}

static double lerp(double t, double a, double b)
{
	return a + t * (b - a);
}

/* Dot product of the offset with one of 12 edge gradients picked by the hash. */
static double grad(int hash, double x, double y, double z)
{
	int h = hash & 15;
	double u = h < 8 ? x : y;
	double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
	return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
}

static double noise3(const int *p, double x, double y, double z)
{
	double fx = floor(x), fy = floor(y), fz = floor(z);
	int X = (int)fx & 255, Y = (int)fy & 255, Z = (int)fz & 255;
	x -= fx;
	y -= fy;
	z -= fz;
	double u = fade(x), v = fade(y), w = fade(z);
	int A = (p[X] & 255) + Y, AA = (p[A] & 255) + Z, AB = (p[A + 1] & 255) + Z;
	int B = (p[X + 1] & 255) + Y, BA = (p[B] & 255) + Z, BB = (p[B + 1] & 255) + Z;
	return lerp(w,
		lerp(v, lerp(u, grad(p[AA], x, y, z), grad(p[BA], x - 1, y, z)),
			lerp(u, grad(p[AB], x, y - 1, z), grad(p[BB], x - 1, y - 1, z))),
		lerp(v, lerp(u, grad(p[AA + 1], x, y, z - 1), grad(p[BA + 1], x - 1, y, z - 1)),
			lerp(u, grad(p[AB + 1], x, y - 1, z - 1), grad(p[BB + 1], x - 1, y - 1, z - 1))));
}

/* 2D version: 8 gradients of the form (+-1, +-2) and (+-2, +-1), scaled to about -1..1. */
static double grad2(int hash, double x, double y)
{
	int h = hash & 7;
	double u = h < 4 ? x : y;
	double v = h < 4 ? y : x;
	return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? 2.0 * v : -2.0 * v);
}

static double noise2(const int *p, double x, double y)
{
	double fx = floor(x), fy = floor(y);
	int X = (int)fx & 255, Y = (int)fy & 255;
	x -= fx;
	y -= fy;
	double u = fade(x), v = fade(y);
	int A = (p[X] & 255) + Y, B = (p[X + 1] & 255) + Y;
	return 0.507 * lerp(v, lerp(u, grad2(p[A], x, y), grad2(p[B], x - 1, y)),
		lerp(u, grad2(p[A + 1], x, y - 1), grad2(p[B + 1], x - 1, y - 1)));
}

static double octave_noise2(const int *p, int octaves, double x, double y)
{
	double sum = 0.0, amplitude = 1.0, frequency = 1.0, total = 0.0;
	int i;
	if (octaves < 1)
		octaves = 1;
	for (i = 0; i < octaves; i++) {
		sum += noise2(p, x * frequency, y * frequency) * amplitude;
		total += amplitude;
		amplitude *= 0.5;
		frequency *= 2.0;
	}
	return sum / total;
}

static double octave_noise(const int *p, int octaves, double x, double y, double z)
{
	double sum = 0.0, amplitude = 1.0, frequency = 1.0, total = 0.0;
	int i;
	if (octaves < 1)
		octaves = 1;
	for (i = 0; i < octaves; i++) {
		sum += noise3(p, x * frequency, y * frequency, z * frequency) * amplitude;
		total += amplitude;
		amplitude *= 0.5;
		frequency *= 2.0;
	}
	return sum / total;
}

static double safe_zoom(float zoom)
{
	return zoom == 0.0f ? 1.0 : (double)zoom;
}

/* Number of lattice points along an axis of size cells when sampling every step cells. */
static int lattice_count(int size, int step)
{
	return (size + step - 1) / step + 1;
}

void GenerateNoise(int chunkX, int chunkZ, int octaves, float zoomX, float zoomZ,
	int sampleRate, float *noiseArray, const int *noisePermutations)
{
	int step = sampleRate < 1 ? 1 : sampleRate;
	int nx = lattice_count(CHUNK_WIDTH, step), nz = nx;
	double zx = safe_zoom(zoomX), zz = safe_zoom(zoomZ);
	double *lattice;
	int x, z;

	if (noiseArray == NULL || noisePermutations == NULL)
		return;
	lattice = (double *)malloc(sizeof(double) * nx * nz);
	if (lattice == NULL)
		return;
	for (z = 0; z < nz; z++)
		for (x = 0; x < nx; x++)
			lattice[x + z * nx] = octave_noise2(noisePermutations, octaves,
				(chunkX * CHUNK_WIDTH + x * step) / zx,
				(chunkZ * CHUNK_WIDTH + z * step) / zz);

	for (z = 0; z < CHUNK_WIDTH; z++) {
		int z0 = z / step;
		double tz = (double)(z % step) / step;
		for (x = 0; x < CHUNK_WIDTH; x++) {
			int x0 = x / step;
			double tx = (double)(x % step) / step;
			double a = lerp(tx, lattice[x0 + z0 * nx], lattice[x0 + 1 + z0 * nx]);
			double b = lerp(tx, lattice[x0 + (z0 + 1) * nx], lattice[x0 + 1 + (z0 + 1) * nx]);
			noiseArray[x + z * CHUNK_WIDTH] = (float)lerp(tz, a, b);
		}
	}
	free(lattice);
}

void Generate3DNoise(int chunkX, int chunkZ, int octaves, float zoomX, float zoomY,
	float zoomZ, int sampleRate, float *noiseArray, const int *noisePermutations)
{
	int step = sampleRate < 1 ? 1 : sampleRate;
	int nx = lattice_count(CHUNK_WIDTH, step), nz = nx, ny = lattice_count(CHUNK_HEIGHT, step);
	double zx = safe_zoom(zoomX), zy = safe_zoom(zoomY), zz = safe_zoom(zoomZ);
	double *lattice;
	int x, y, z;

	if (noiseArray == NULL || noisePermutations == NULL)
		return;
	lattice = (double *)malloc(sizeof(double) * nx * ny * nz);
	if (lattice == NULL)
		return;
	for (y = 0; y < ny; y++)
		for (z = 0; z < nz; z++)
			for (x = 0; x < nx; x++)
				lattice[x + z * nx + y * nx * nz] = octave_noise(noisePermutations, octaves,
					(chunkX * CHUNK_WIDTH + x * step) / zx,
					(y * step) / zy,
					(chunkZ * CHUNK_WIDTH + z * step) / zz);

	for (y = 0; y < CHUNK_HEIGHT; y++) {
		int y0 = y / step;
		double ty = (double)(y % step) / step;
		for (z = 0; z < CHUNK_WIDTH; z++) {
			int z0 = z / step;
			double tz = (double)(z % step) / step;
			for (x = 0; x < CHUNK_WIDTH; x++) {
				int x0 = x / step;
				double tx = (double)(x % step) / step;
#define L(i, j, k) lattice[(x0 + (i)) + (z0 + (k)) * nx + (y0 + (j)) * nx * nz]
				double c00 = lerp(tx, L(0, 0, 0), L(1, 0, 0));
				double c01 = lerp(tx, L(0, 0, 1), L(1, 0, 1));
				double c10 = lerp(tx, L(0, 1, 0), L(1, 1, 0));
				double c11 = lerp(tx, L(0, 1, 1), L(1, 1, 1));
#undef L
				double lower = lerp(tz, c00, c01);
				double upper = lerp(tz, c10, c11);
				noiseArray[x + z * CHUNK_WIDTH + y * CHUNK_WIDTH * CHUNK_WIDTH] = (float)lerp(ty, lower, upper);
			}
		}
	}
	free(lattice);
}
