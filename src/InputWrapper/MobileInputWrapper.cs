/*
 * Passes Unity's touch data straight through; index i is the touch's position in Input.GetTouch,
 * which is not the same as its fingerId.
 */
using UnityEngine;

namespace UIManager.InputWrapper
{
	internal class MobileInputWrapper : AbstractInputWrapper
    {
		public override int touchCount
		{ 
			get
			{
				return Input.touchCount;
			}
		}

		public override TouchPhase GetTouchPhase(int i)
		{
			return Input.GetTouch(i).phase;
		}

		public override Vector2 GetPosition(int i)
		{
			return Input.GetTouch(i).position;
		}

		public override int GetFinderId(int i)
		{
			return Input.GetTouch(i).fingerId;
		}
    }
}
