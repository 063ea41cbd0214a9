/*
 * Object whose location and direction are stored relative to an optional parent, so it follows the
 * parent's movement and turning. With no parent, both act as plain absolute values.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	internal abstract class ChildObject : ExistingObject
	{
		public ChildObject() : this(null) { }
		public ChildObject(ExistingObject parent)
		{
			this.Parent = parent;
		}

		public virtual ExistingObject Parent { get; set; }

		public override Point2D Location
		{
			get
			{
				if (this.Parent != null)
				{
					// Rotates the stored offset by the parent's direction, then adds the parent's
					// location. For example, direction π/2 and offset (1, 0) give parent location
					// + (0, 1).
					return this.Parent.Location + new Point2D(
						(float)(Math.Cos(this.Parent.Direction) * base.Location.X - Math.Sin(this.Parent.Direction) * base.Location.Y),
						(float)(Math.Sin(this.Parent.Direction) * base.Location.X + Math.Cos(this.Parent.Direction) * base.Location.Y));
				}
				else
				{
					return base.Location;
				}
			}
			set
			{
				// When a parent is set, this stores a local offset rather than a world position.
				base.Location = value;
			}
		}
		public override float Direction
		{
			get
			{
				if (this.Parent != null)
				{
					return this.Parent.Direction + base.Direction;
				}
				else
				{
					return base.Direction;
				}
			}
			set
			{
				base.Direction = value;
			}
		}
	}
}
