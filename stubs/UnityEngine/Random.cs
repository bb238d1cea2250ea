// A stand-in for Unity, written from the game's calls: random numbers. Whole numbers leave out the
// upper end; decimal numbers may reach it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random source = new System.Random();

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            // Ends given the wrong way round give a number above max, up to min.
            if (max < min) return max + 1 + source.Next(min - max);
            return min + source.Next(max - min);
        }

        public static float Range(float min, float max)
        {
            return min + (float)source.NextDouble() * (max - min);
        }
    }
}
