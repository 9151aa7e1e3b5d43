// Stand-in for Unity's Random (Unity 4 API with the seed property).
namespace UnityEngine
{
	public sealed class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		// Setting the seed restarts the sequence, so a run repeats.
		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// In [0, 1], both ends included.
		public static float value { get { return s_Rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

		// min included, max included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min when max <= min.
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
	}
}
