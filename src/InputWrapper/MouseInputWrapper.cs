/*
 * Presents the left mouse button as a single touch with finger id 0, so desktop input drives the
 * same zone logic as touch. Count and phase are read from the button state on the calling frame.
 * GetTouchPhase also stores the cursor position. A press yields Began, holding yields Moved or
 * Stationary, and the release frame yields Ended.
 */
using UnityEngine;

namespace UIManager.InputWrapper
{
    internal class MouseInputWrapper : AbstractInputWrapper
    {
        public override int touchCount
        {
            get
            {
                // Includes the press and release frames so that Began and Ended are reported.
                if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
                {
                    return 1;
                }
                return 0;
            }
        }

        private Vector2 _currentPosition = Vector2.zero;

        public override TouchPhase GetTouchPhase(int i)
        {
            // Checked first, because on the press frame the button also counts as held.
            if (Input.GetMouseButtonDown(0))
            {
                _currentPosition = Input.mousePosition;
                return TouchPhase.Began;
            }

            if (Input.GetMouseButton(0))
            {
                // Moved if > dead zone.
                if ((_currentPosition - (Vector2)Input.mousePosition).sqrMagnitude > 1.0f)
                {
                    _currentPosition = Input.mousePosition;
                    return TouchPhase.Moved;
                }
                else
                {
                    return TouchPhase.Stationary;
                }
            }

            return TouchPhase.Ended;
        }

        public override Vector2 GetPosition(int i)
        {
            if (Input.GetMouseButton(0))
            {
                return Input.mousePosition;
            }

            // On the release frame the button is no longer held, so the position is zero; releases
            // do not use it.
            return Vector2.zero;
        }

        public override int GetFinderId(int i)
        {
            return 0;
        }
    }
}
