/*
 * Singleton that turns raw touches into signals on registered input zones. A host calls Update
 * each frame; the engine reads touches through a mouse or touch wrapper chosen by platform. Began
 * selects the highest-priority active zone that contains the point, Moved forwards positions to
 * that zone, and Ended or Canceled releases it. Only one zone and one finger are tracked at a
 * time. Zones move between an active and a disabled dictionary. Layer locking disables a layer's
 * zones and later restores only those that were active before the lock. The colour pool is shared
 * with InputZone's debug drawing.
 */
using UnityEngine;
using System.Collections.Generic;

using UIManager.InputWrapper;
using UIManager.Shape;
using Signal;

namespace UIManager.InputSystem
{
	public class InputEngine
	{
		public static InputEngine instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new InputEngine();
				}

				return _instance;
			}
		}

		private Dictionary<int, InputZone> _inputZoneIdToInputZone = null;
		private Dictionary<int, InputZone> _inputZoneIdToDisabledInputZone = null;

		/// <summary>
		/// -1 means no zone is held; CleanInputZone resets it, so a non-negative value always names
		/// a key in the active dictionary.
		/// </summary>
		private int _currentInputZoneId = -1;
		private int _currentFingerId = -1;
		private Signal<InputZone> _inputZoneAdded = null;
		public Signal<InputZone> inputZoneAdded{ get { return _inputZoneAdded; } }

		private AbstractInputWrapper _inputWrapper = null;

		public Dictionary<int, InputZone> inputZoneIdToInputZone { get { return _inputZoneIdToInputZone; } }

		/// <summary>
		/// Ids that must stay disabled on UnlockLayer: zones that were already disabled at lock
		/// time, or that were disabled again while locked.
		/// </summary>
		private HashSet<int> _keepAsLocked = null;

		/// <summary>
		/// Active state of each zone just before LockLayer disabled it; UnlockLayer only re-enables
		/// entries that hold true.
		/// </summary>
		private Dictionary<int, bool> _lockState = null;

		private List<Color> _colorList = null;
		public List<Color> colorList { get { return _colorList; } }

		public void LockLayer(int layer)
		{
			// Each lock replaces the previous lock record, so only the most recent LockLayer can
			// be undone.
			_lockState.Clear();
			_keepAsLocked.Clear();

			// Keep disabled input zone the same state.
			List<int> keys = new List<int>(_inputZoneIdToDisabledInputZone.Keys);
			foreach (int id in keys)
			{
				_keepAsLocked.Add(id);
			}

			keys = new List<int>(_inputZoneIdToInputZone.Keys);
			foreach (int id in keys)
			{
				if (_inputZoneIdToInputZone[id].layer == layer)
				{
					// Example: layer 1 holds active A and disabled B. After LockLayer(1),
					// keepAsLocked is {B} and lockState[A] is true; UnlockLayer(1) enables A and
					// leaves B disabled.
					_lockState[id] = _inputZoneIdToInputZone[id].active;
					DisableInputZone(id);
				}
			}
		}

		/// <summary>
		/// Only zones on the given layer in the disabled dictionary are considered, and each one
		/// needs a true lockState entry from the last LockLayer.
		/// </summary>
		public void UnlockLayer(int layer)
		{
			List<int> keys = new List<int>(_inputZoneIdToDisabledInputZone.Keys);
			foreach (int id in keys)
			{
				if (_inputZoneIdToDisabledInputZone[id].layer == layer && !_keepAsLocked.Contains(id))
				{
					if (_lockState.ContainsKey(id) && _lockState[id])
						EnableInputZone(id);
				}
			}
		}

		public InputEngine()
		{
			_inputZoneIdToInputZone = new Dictionary<int, InputZone>();
			_inputZoneIdToDisabledInputZone = new Dictionary<int, InputZone>();
			_currentInputZoneId = -1;
			_currentFingerId = -1;
			_inputZoneAdded = new Signal<InputZone>();
			_inputWrapper = null;

			_keepAsLocked = new HashSet<int>();

			_lockState = new Dictionary<int, bool>();

			_colorList = new List<Color>();
			_colorList.Add(Color.red);
			_colorList.Add(Color.yellow);
			_colorList.Add(Color.blue);
			_colorList.Add(Color.cyan);
			_colorList.Add(Color.gray);

			if (Application.isMobilePlatform)
			{
				_inputWrapper = new MobileInputWrapper();
			}
			else
			{
				_inputWrapper = new MouseInputWrapper();
			}
		}

		public void Update()
		{
			// Stationary touches fall through the switch and are ignored.
			if (_inputWrapper.touchCount > 0)
			{
				for (int i = 0; i < _inputWrapper.touchCount; ++i)
				{
					TouchPhase phase = _inputWrapper.GetTouchPhase(i);
					Vector2 position = _inputWrapper.GetPosition(i);
					int fingerId = _inputWrapper.GetFinderId(i);

					switch (phase)
					{
						case TouchPhase.Began:
							SelectInputZone(position, fingerId);
							break;
						case TouchPhase.Moved:
							UpdateInputZone(position, fingerId);
							break;
						case TouchPhase.Ended:
						case TouchPhase.Canceled:
							UnselectInputZone(fingerId);
							break;
					}
				}
			}
		}

		public InputZone RegisterInputZone(int id, AbstractShape shape, int priority, bool isLimited, int layer = 0)
		{
			InputZone inputZone = new InputZone(id, shape, priority, isLimited, layer);
			// Dictionary.Add throws if the id is already active.
			inputZoneIdToInputZone.Add(id, inputZone);
			inputZoneAdded.Execute(inputZone);
			return inputZone;
		}

		public void DisableInputZone(int id)
		{
			if (_inputZoneIdToInputZone.ContainsKey(id))
			{
				// Check if not already disabled.
				CleanInputZone(id);

				// Moves the zone rather than copying it, so an id is in at most one of the two
				// dictionaries.
				_inputZoneIdToDisabledInputZone.Add(id, _inputZoneIdToInputZone[id]);
				_inputZoneIdToInputZone.Remove(id);
				_inputZoneIdToDisabledInputZone[id].active = false;
			}
			else if (_inputZoneIdToDisabledInputZone.ContainsKey(id) && !_keepAsLocked.Contains(id))
			{
				_keepAsLocked.Add(id);
				_lockState[id] = _inputZoneIdToDisabledInputZone[id].active;
			}
		}

		public void EnableInputZone(int id)
		{
			if (_inputZoneIdToDisabledInputZone.ContainsKey(id))
			{
				_inputZoneIdToInputZone.Add(id, _inputZoneIdToDisabledInputZone[id]);
				_inputZoneIdToDisabledInputZone.Remove(id);
				_inputZoneIdToInputZone[id].active = true;
				// Fires the same signal as registration, so listeners handle a re-enabled zone as
				// newly added.
				inputZoneAdded.Execute(_inputZoneIdToInputZone[id]);
			}
		}

		public void DeleteInputZone(int id)
		{
			InputZone inputZone;

			if (_inputZoneIdToInputZone.ContainsKey(id))
			{
				inputZone = _inputZoneIdToInputZone[id];
				// Runs while the zone is still in the dictionary, so GetInputZone finds it and its
				// debug drawing is removed.
				CleanInputZone(id);
				inputZoneIdToInputZone.Remove(id);

				// Disposes the zone's signals; the zone should not be reused after this.
				inputZone.Clean();
			}
			else if (_inputZoneIdToDisabledInputZone.ContainsKey(id))
			{
				// Inputzone is not active. Not in input loop.
				// We can remove it and destroy it.
				inputZone = _inputZoneIdToDisabledInputZone[id];
				_inputZoneIdToDisabledInputZone.Remove(id);
				CleanInputZone(id);
				inputZone.Clean();
			}
		}

		private void CleanInputZone(int id)
		{
			if (_currentInputZoneId == id)
			{
				_currentInputZoneId = -1;
			}

			InputZone inputZone = GetInputZone(id);
			if (inputZone != null)
			{
				if (inputZone.drawGameObject != null)
					inputZone.UnDraw();
			}
		}

		private void SelectInputZone(Vector2 position, int fingerId)
		{
			// A second finger touching while a zone is held is ignored.
			if (_currentInputZoneId == -1)
			{
				// If we have no current IZ id, get one.
				int priority = -1;

				foreach (KeyValuePair<int, InputZone> kpValue in _inputZoneIdToInputZone)
				{
					InputZone kpCurrentZone = kpValue.Value;
					// Point is contained..
					if (kpCurrentZone.shape.Contains(position))
					{
						// .. check the priority.
						if (kpCurrentZone.priority > priority)
						{
							priority = kpCurrentZone.priority;
							_currentInputZoneId = kpValue.Key;
						}

					}
				}

                // Only execute on currentId based stuff.
				if (_currentInputZoneId != -1)
                {
                    // The finger is only recorded when a zone is hit, and only this finger can
                    // move or release it.
                    _currentFingerId = fingerId;
                    if (_inputZoneIdToInputZone[_currentInputZoneId].inputPressed != null)
                    {
                        _inputZoneIdToInputZone[_currentInputZoneId].inputPressed.Execute(position);
                    }
                }
			}
		}

		private void UnselectInputZone(int fingerId)
		{
			if (_currentInputZoneId != -1 && _currentFingerId == fingerId)
			{
				if (_inputZoneIdToInputZone.ContainsKey(_currentInputZoneId))
				{
					_inputZoneIdToInputZone[_currentInputZoneId].inputReleased.Execute(true);
				}

				_currentInputZoneId = -1;
			}
		}

		private void UpdateInputZone(Vector2 position, int fingerId)
		{
			if (_currentInputZoneId != -1 && _currentFingerId == fingerId)
			{
				InputZone inputZone = _inputZoneIdToInputZone[_currentInputZoneId];

				// No Freeze.
				if (!inputZone.isLimited)
				{
					_inputZoneIdToInputZone[_currentInputZoneId].inputMoved.Execute(position);
				}
				else
				{
					if (_inputZoneIdToInputZone[_currentInputZoneId].shape.Contains(position))
					{
						_inputZoneIdToInputZone[_currentInputZoneId].inputMoved.Execute(position);
					}
				}
			}
		}

		public InputZone GetInputZone(int id)
		{
			// Looks in the active zones first, then the disabled ones, so both states can be
			// queried; returns null for unknown ids.
			if (_inputZoneIdToInputZone.ContainsKey(id))
			{
				return _inputZoneIdToInputZone[id];
			}
			else if (_inputZoneIdToDisabledInputZone.ContainsKey(id))
			{
				return _inputZoneIdToDisabledInputZone[id];
			}
			return null;
		}

		private static InputEngine _instance = null;
	}
}
