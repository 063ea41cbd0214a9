/*
 * Static helpers over one shared System.Random. Get() returns an angle in radians in [0, 2π), and
 * the int overloads keep Next's exclusive upper bound.
 */
using System;

namespace VelvaLin.GameFramework {
    public static class Random {

        private static System.Random random = new System.Random();

        public static float Get() {
            return (float)(Random.random.NextDouble() * 2 * Math.PI);
        }

        public static int Get(int max) {
            return Random.random.Next(max);
        }

        public static int Get(int min, int max) {
            return Random.random.Next(min, max);
        }

        public static double GetDouble() {
            return Random.random.NextDouble();
        }

    }

}
