/*
 * Union of shapes: a point is inside if any child contains it, checked in insertion order and
 * stopping at the first hit. Add returns this so calls can chain. Remove drops the first matching
 * child. An empty composite contains nothing, and drawing draws each child with the same colour.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UIManager.Shape
{
	public class CompositeShape : AbstractShape
	{
		private List<AbstractShape> _shapeList = new List<AbstractShape>();

		public CompositeShape Add(AbstractShape shape)
		{
			_shapeList.Add(shape);
			return this;
		}

		public void Remove(AbstractShape shape)
		{
			_shapeList.Remove(shape);
		}

        public override bool Contains(Vector2 position)
        {
            for (int i = 0; i < _shapeList.Count; ++i)
            {
                if (_shapeList[i].Contains(position))
                {
                    return true;
                }
            }

            return false;
        }

		public override void Draw(Color color, Transform transform)
		{
			for (int i = 0; i < _shapeList.Count; ++i)
			{
				_shapeList[i].Draw(color, transform);
			}
		}
	}
}
