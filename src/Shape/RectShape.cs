/*
 * Axis-aligned rectangle in screen coordinates, using Unity's Rect, which includes the min edges
 * and excludes the max edges.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIManager.Shape
{
    public class RectShape : AbstractShape
    {
        private Rect _rect = new Rect();

        public RectShape(float left, float top, float width, float height)
        {
            // The second argument is stored as the rect's y.
            _rect.Set(left, top, width, height);
        }

        public RectShape(Rect rect)
        {
            _rect = rect;
        }

        public void Set(float left, float top, float width, float height)
        {
            _rect.Set(left, top, width, height);
        }

        public void Scale(float xScale, float yScale)
        {
            // Scales both origin and size. Example: (10,20,100,50) with scale (2,0.5) becomes
            // (20,10,200,25).
            _rect.Set(_rect.x * xScale, _rect.y * yScale, _rect.width * xScale, _rect.height * yScale);
        }

        public override bool Contains(Vector2 position)
        {
            return _rect.Contains(position);
        }

		public override void Draw(Color color, Transform transform)
		{
			GameObject image = new GameObject();
			// Adding Image also adds a RectTransform, which is read back below.
			image.AddComponent<Image>();
			image.name = "Rect";
			image.transform.SetParent(transform);

			RectTransform rt = image.GetComponent<RectTransform>();
			// A zero pivot places the rect's x,y at the object's bottom-left corner.
			rt.pivot = Vector2.zero;
			rt.position = new Vector2(_rect.x, _rect.y);
			rt.sizeDelta = new Vector2(_rect.width, _rect.height);

			image.GetComponent<Image>().color = color;
		}
    }
}
