/*
 * Interface for hit-testing a screen point and drawing a debug view under a transform.
 */
using UnityEngine;

namespace UIManager.Shape
{
	public abstract class AbstractShape
	{
        public abstract bool Contains(Vector2 position);

        public abstract void Draw(Color color, Transform transform);
    }
}
