/*
 * Holds one touch target: a shape, a priority, a layer, and press, move and release signals that
 * InputEngine fires. Active zones can be drawn for debugging. Draw takes a colour from the
 * engine's shared pool, and UnDraw returns it. The engine calls Clean on deletion to dispose the
 * signals.
 */
using UnityEngine;

using UIManager.Shape;
using Signal;

namespace UIManager.InputSystem
{
    public class InputZone
    {
        public int id{ get{ return _id; } }

        public AbstractShape shape{ get{ return _shape; } }

		public int priority { get { return _priority; } }

		public bool isLimited { get { return _isLimited; } }

		public Signal<Vector2> inputPressed { get { return _inputPressed; } }
		public Signal<bool> inputReleased { get { return _inputReleased; } }
		public Signal<Vector2> inputMoved { get { return _inputMoved; } }

		// Debug purpose.
		public GameObject drawGameObject{ get{ return _drawGameObject; } }
		public int layer { get { return _layer; } }

		/// <summary>
		/// Set by InputEngine when it moves the zone between its active and disabled dictionaries.
		/// </summary>
		public bool active { get { return _active; } set { _active = value; } }

		private int _id = 0;
        private AbstractShape _shape = null;
		private bool _active = true;
		private int _priority = 0;
		private bool _isLimited = false;
		private Signal<Vector2> _inputPressed = null;
		private Signal<bool> _inputReleased = null;
		private int _layer = 0;
		private Signal<Vector2> _inputMoved = null;
		private Color _color = Color.black;

		private GameObject _drawGameObject = null;
        
        public InputZone(int id, AbstractShape shape, int priority, bool isLimited, int layer = 0)
        {
            _id = id;
            _shape = shape;
			_priority = priority;
			_isLimited = isLimited;
			_layer = layer;

			_inputPressed = new Signal<Vector2>();
			_inputMoved = new Signal<Vector2>();
			_inputReleased = new Signal<bool>();
        }

		public void Draw(Transform transform)
		{
			// Get a color.
			if (InputEngine.instance.colorList.Count > 0)
			{
				// Takes the pool's first colour so that two drawn zones do not share one; the pool
				// is refilled by UnDraw.
				_color = InputEngine.instance.colorList[0];
				_color = new Color(_color.r, _color.g, _color.b, 0.5f);
				InputEngine.instance.colorList.RemoveAt(0);
			}
			else
			{
				// Once the pool is empty, every further zone is drawn in half-transparent magenta.
				_color = Color.magenta;
				_color = new Color(_color.r, _color.g, _color.b, 0.5f);
			}

			// Must run before this zone's object is created, because it counts the engine's active
			// zones.
			int siblingIndex = GetSiblingIndexForPriority(_priority);

			// Create the gameobject.
			_drawGameObject = new GameObject();
			_drawGameObject.name = "InputZone";
			_drawGameObject.transform.SetParent(transform);
			_drawGameObject.transform.SetSiblingIndex(siblingIndex);

			// Call draw on shape.
			_shape.Draw(_color, _drawGameObject.transform);
		}

		public void UnDraw()
		{
			GameObject.Destroy(_drawGameObject);
			// Returns the colour to the end of the pool, so the pool order changes after draw
			// cycles.
			InputEngine.instance.colorList.Add(_color);
		}

		private int GetSiblingIndexForPriority(int priority)
		{
			// Counts active zones with lower priority, so higher priorities sit later among
			// siblings and are drawn on top. Example: active priorities 1, 3, 5 and a new priority
			// 4 give index 2.
			int siblingIndex = 0;
			foreach (InputZone inputZone in InputEngine.instance.inputZoneIdToInputZone.Values)
			{
				if (inputZone.priority < priority)
				{
					++siblingIndex;
				}
			}
			return siblingIndex;
		}

		public void Clean()
		{
			_inputMoved.Dispose();
			_inputPressed.Dispose();
			_inputReleased.Dispose();
		}
    }
}
