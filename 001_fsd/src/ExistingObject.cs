/*
 * Base for objects with a world Location and Direction that are drawn relative to a reference. The
 * static StandardObject, StandardPoint and StandardDirection are shared by all instances and act
 * as a camera. Together they map world coordinates to screen coordinates unless AbsolutePlacement
 * is set or no StandardObject exists. Render can rotate the Surface to ScreenDirection and copy
 * its alpha and colour-key settings onto the copy. It then blits the image centred on
 * ScreenLocation and disposes the temporary copy. IsInRange tests the screen position against a
 * circle around the screen centre.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
    abstract class ExistingObject : BaseObject
    {
        public static ExistingObject StandardObject { get; set; }
        public static VelvaLin.GameFramework.Point2D StandardPoint { get; set; }
        public static float StandardDirection { get; set; }

        public ExistingObject()
        {
            // By default objects follow the camera and are drawn rotated.
            this.RotatedRendering = true;
            this.AbsolutePlacement = false;
        }

        virtual protected Surface Surface { get; set; }
        public virtual VelvaLin.GameFramework.Point2D Location { get; set; }
        public virtual float Direction { get; set; }
        public VelvaLin.GameFramework.Point2D ScreenLocation
        {
            get
            {
                if (AbsolutePlacement || StandardObject == null)
                    return this.Location;
                
                // Position relative to the reference object, rotated by the reference-to-screen
                // angle, then moved to StandardPoint. E.g. reference at (100,0), both directions
                // 0, StandardPoint (400,300): an object at (110,0) maps to (410,300).
                VelvaLin.GameFramework.Point2D relativeLocation = this.Location - StandardObject.Location;
                float angle = StandardDirection - StandardObject.Direction;
                VelvaLin.GameFramework.Point2D rotatedLocation = new VelvaLin.GameFramework.Point2D(
                   (float)(Math.Cos(angle) * relativeLocation.X - Math.Sin(angle) * relativeLocation.Y),
                   (float)(Math.Sin(angle) * relativeLocation.X + Math.Cos(angle) * relativeLocation.Y));

                return rotatedLocation + StandardPoint;
            }
        }

        public float ScreenDirection
        {
            get
            {
                if (AbsolutePlacement || StandardObject == null)
                    return this.Direction;

                // Same mapping as ScreenLocation for the angle: direction relative to the
                // reference, plus the screen's direction.
                return this.Direction - StandardObject.Direction + StandardDirection;
            }
        }

        public virtual bool RotatedRendering { get; set; }
        public virtual bool AbsolutePlacement { get; set; }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            if (Surface != null)
            {
                Surface displaySurface;
                if (RotatedRendering)
                {
                    // Converts radians to whole degrees and negates them; e.g. a ScreenDirection
                    // of π/2 gives -90.
                    displaySurface = Surface.CreateRotatedSurface((int)(-ScreenDirection * 180 / Math.PI), true);
                    // Alpha and transparency are copied onto the rotated surface explicitly, and
                    // only when the source has them enabled.
                    if (Surface.AlphaBlending == true)
                    {
                        displaySurface.AlphaBlending = Surface.AlphaBlending;
                        displaySurface.Alpha = Surface.Alpha;
                    }
                    if (Surface.Transparent == true)
                    {
                        displaySurface.TransparentColor = Surface.TransparentColor;
                        displaySurface.Transparent = Surface.Transparent;
                    }
                }
                else
                {
                    displaySurface = Surface;
                }

                PointF renderlocation;

                // Subtracting half the size of the drawn surface centres it on the location; the
                // rotated copy's own size is used, not the source's.
                renderlocation = new PointF(
                    ScreenLocation.X - displaySurface.Width / 2,
                    ScreenLocation.Y - displaySurface.Height / 2);

                args.Screen.Blit(displaySurface, Point.Round(renderlocation));

                // Only the temporary rotated copy is disposed; when unrotated, displaySurface is
                // the object's own Surface and must be kept.
                if (RotatedRendering)
                {
                    displaySurface.Dispose();
                }
            }
        }

        public bool IsInRange()
        {
            VelvaLin.GameFramework.Point2D screenLocation = ScreenLocation;
            // Compares squared distances, so no square root is needed. E.g. at 800x600: 480² +
            // 360² = 360000, a radius of 600, while the centre-to-corner distance is 500.
            return
                Math.Pow(screenLocation.X - VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2, 2) +
                Math.Pow(screenLocation.Y - VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height / 2, 2) <
                Math.Pow(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width * 3 / 5, 2) +
                Math.Pow(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 3 / 5, 2);
        }
    }
}
