/*
 * Common view of pointer input, so InputEngine reads mouse and touch through one indexed
 * interface.
 */
using UnityEngine;

namespace UIManager.InputWrapper
{
    public abstract class AbstractInputWrapper
    {
		public abstract int touchCount
		{ 
			get;
		}

		public abstract TouchPhase GetTouchPhase(int i);

		public abstract Vector2 GetPosition(int i);

		public abstract int GetFinderId(int i);
    }
}
