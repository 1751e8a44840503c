/*
 * Circle hit test by squared distance, which avoids a square root; the boundary counts as inside.
 * Example: centre (0,0), radius 2, point (2,0) gives 4 <= 4, so true. Draw does not create
 * anything.
 */
using UnityEngine;

namespace UIManager.Shape
{
	internal class CircleShape : AbstractShape
    {
        private Vector2 _center = Vector2.zero;
        private float _radius = 0.0f;

        public override bool Contains(Vector2 position)
        {
            if ((position - _center).sqrMagnitude <= _radius * _radius)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public CircleShape(Vector2 center, float radius)
        {
            _center = center;
            _radius = radius;
        }

		public override void Draw(Color color, Transform transform)
		{
		}
    }
}
