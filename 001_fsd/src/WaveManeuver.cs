/*
 * Moves an invader toward the Earth along a wavy path. Each update sets the parent's velocity to
 * the step from its current offset from Earth to a target that is reachSpeed closer and swung
 * sideways by the change in a sine of an advancing phase.
 */
using System;
using VelvaLin.GameFramework.SdlDotNet;
using VelvaLin.GameFramework;

namespace Full_Spectrum_Defence
{
    class WaveManeuver : Maneuver
    {
        private float waveRange;
        private float waveSpeed;
        private float currentRadian;
        private float reachSpeed;
        public WaveManeuver(Invader parent, float waveRange, float waveSpeed, float reachSpeed)
            : base(parent)
        {
            this.waveRange = waveRange;
            currentRadian = 0;
            this.waveSpeed = waveSpeed;
            this.reachSpeed = reachSpeed;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
            Vector2D from = Parent.Location - Core.Earth.Location;
            Vector2D position = from;
            // 左に行って -> 右に行って -> 左，くいくい
            position.Direction -= (float)Math.Sin(currentRadian) * waveRange * 0.5f;
            currentRadian += waveSpeed;
            position.Direction += (float)Math.Sin(currentRadian) * waveRange * 0.5f;
            // 地球へ向かってくる
            position.Length -= reachSpeed;
            // Velocity is the difference between the target and current offsets, so the invader
            // reaches the target after one move.
            Parent.Velocity = position - from;
            Parent.Direction = position.Direction;
        }
    }
}
