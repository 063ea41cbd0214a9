/*
 * Unit tests pin down what the game framework helpers are expected to do. They cover collision
 * tests that take movement between frames into account, a clamped meter whose display counts
 * towards its value, and English rank endings. They also cover vector direction and length staying
 * consistent, weighted random picks, and the ranges of the random number helpers. Each test builds
 * its own objects and drives updates with default SdlDotNetUpdateArgs.
 */
using System;
using System.Linq;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using Xunit;
using Random = VelvaLin.GameFramework.Random;

namespace Full_Spectrum_Defence.Tests
{
    public class CollisionTests
    {
        /// <summary>
        /// Builds a collision circle of the given radius centred at (x, y) and runs no update on
        /// it.
        /// </summary>
        static Collision At(float x, float y, float radius)
        {
            Collision collision = new Collision();
            collision.Radius = radius;
            collision.Location = new Point2D(x, y);
            return collision;
        }

        /// <summary>
        /// The update runs before the move, and the hit tests below expect the path from the old
        /// location to the new one to count.
        /// </summary>
        static void MoveTo(Collision collision, float x, float y)
        {
            collision.Update(new SdlDotNetUpdateArgs());
            collision.Location = new Point2D(x, y);
        }

        [Fact]
        public void AFastBulletDoesNotPassThroughAnInvaderBetweenTwoFrames()
        {
            Collision invader = At(0, 0, 5);
            // The invader gets a frame standing at the origin before anything is tested against
            // it.
            invader.Update(new SdlDotNetUpdateArgs());
            Collision bullet = At(-30, 0, 5);
            // The bullet crosses 60 units through the invader's centre in one frame. Both of its
            // ends are 30 away, more than the radii sum of 10, so only the path between them can
            // make the hit.
            MoveTo(bullet, 30, 0);
            Assert.True(bullet.IsHitWith(invader));

            // This is the same jump moved 20 units off the axis. Its nearest approach is 20, more
            // than the radii sum of 10, so there is no hit.
            Collision passing = At(-30, 20, 5);
            MoveTo(passing, 30, 20);
            Assert.False(passing.IsHitWith(invader));
        }

        [Fact]
        public void BeforeItsFirstFrameACollisionIsTestedWhereItStands()
        {
            Collision invader = At(0, 0, 5);
            // With no update yet, only standing positions count: centres 30 apart miss, and
            // centres 9 apart are within the radii sum of 10.
            Assert.False(At(30, 0, 5).IsHitWith(invader));
            Assert.True(At(9, 0, 5).IsHitWith(invader));
        }
    }

    public class IndicatorTests
    {
        class Meter : Indicator
        {
            /// <summary>
            /// The range of -10 to 1000 lets the test reach both clamps.
            /// </summary>
            public Meter() : base(-10, 1000) { }
            public long Shown { get { return DisplayValue; } }
        }

        [Fact]
        public void TheValueIsClampedToItsRange()
        {
            Meter meter = new Meter();
            meter.Value = -11;
            Assert.Equal(-10, meter.Value);
            meter.Value = 1001;
            Assert.Equal(1000, meter.Value);
        }

        [Fact]
        public void TheDisplayCountsTowardsTheValueOrSkipsTheCount()
        {
            Meter meter = new Meter();
            meter.Value = 1000;
            meter.Update(new SdlDotNetUpdateArgs());
            // Each update closes roughly half the remaining gap, giving 501 and then 751, and
            // twenty more updates settle exactly on 1000.
            Assert.Equal(501, meter.Shown);
            meter.Update(new SdlDotNetUpdateArgs());
            Assert.Equal(751, meter.Shown);
            for (int i = 0; i < 20; i++) meter.Update(new SdlDotNetUpdateArgs());
            Assert.Equal(1000, meter.Shown);

            meter.Value = 0;
            // CountSkip jumps the display straight to the value without any updates.
            meter.CountSkip();
            Assert.Equal(0, meter.Shown);
        }
    }

    public class RankingRuleTests
    {
        [Fact]
        public void RankStringsTakeTheirEnglishEndings()
        {
            Assert.Equal(new[] { "1st", "2nd", "3rd", "4th", "10th" },
                new[] { 1, 2, 3, 4, 10 }.Select(Ranking.GetRankString));
        }
    }

    public class VectorTests
    {
        [Fact]
        public void DirectionAndLengthKeepEachOther()
        {
            // The direction is in radians from the positive x axis, so π/2 points along y.
            Vector2D vector = Vector2D.FromDirection((float)Math.PI / 2, 2);
            Assert.Equal(0, vector.X, 5);
            Assert.Equal(2, vector.Y, 5);

            vector.Length = 4;
            Assert.Equal((float)Math.PI / 2, vector.Direction, 5);
            vector.Direction = (float)Math.PI;
            Assert.Equal(-4, vector.X, 5);
            Assert.Equal(4, vector.Length, 5);

            // (1,1) minus (4,5) is (-3,-4), a 3-4-5 triangle, and its direction matches Atan2(y,
            // x).
            Vector2D between = new Point2D(1, 1) - new Point2D(4, 5);
            Assert.Equal(5, between.Length, 5);
            Assert.Equal(Math.Atan2(-4, -3), between.Direction, 5);
        }
    }

    public class ProbabilisticListTests
    {
        [Fact]
        public void ItemsArePickedInProportionToTheirWeights()
        {
            ProbabilisticList<string> list = new ProbabilisticList<string>();
            list["often"] = 3;
            list["seldom"] = 1;
            list["never"] = 0;
            string[] picks = Enumerable.Range(0, 4000).Select(i => list.GetRandomItem()).ToArray();
            Assert.DoesNotContain("never", picks);
            // Weights of 3:1 put "often" near 3000 of 4000 picks, with ±200 allowed for chance,
            // and a zero weight is never picked.
            Assert.InRange(picks.Count(pick => pick == "often"), 2800, 3200);
        }
    }

    public class RandomTests
    {
        [Fact]
        public void EachKindOfNumberStaysInItsRange()
        {
            float[] angles = Enumerable.Range(0, 2000).Select(i => Random.Get()).ToArray();
            Assert.All(angles, angle => Assert.InRange(angle, 0, 2 * Math.PI));
            // Values must come near both ends, which shows they spread across the whole 0 to 2π
            // range.
            Assert.True(angles.Max() > 6 && angles.Min() < 0.3);

            // The upper bound is exclusive, hence 5 + 1 to get -5 through 5, and Get(5) gives 0
            // through 4.
            Assert.Equal(Enumerable.Range(-5, 11), Enumerable.Range(0, 2000).Select(i => Random.Get(-5, 5 + 1)).Distinct().OrderBy(n => n));
            Assert.Equal(Enumerable.Range(0, 5), Enumerable.Range(0, 2000).Select(i => Random.Get(5)).Distinct().OrderBy(n => n));
            Assert.All(Enumerable.Range(0, 2000).Select(i => Random.GetDouble()), value => Assert.InRange(value, 0, 0.9999999999));
        }
    }
}
