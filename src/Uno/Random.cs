namespace Uno
{
    /// The same seed gives the same numbers.
    public class Random
    {
        readonly global::System.Random _random;

        public Random(int seed)
        {
            _random = new global::System.Random(seed);
        }

        /// From 0 up to, but not including, 1.
        public float NextFloat()
        {
            return (float)_random.NextDouble();
        }

        public float NextFloat(float min, float max)
        {
            return min + NextFloat() * (max - min);
        }

        public Float3 NextFloat3()
        {
            return new Float3(NextFloat(), NextFloat(), NextFloat());
        }

        /// From 0 up to, but not including, n.
        public int NextInt(int n)
        {
            return _random.Next(n);
        }
    }
}
