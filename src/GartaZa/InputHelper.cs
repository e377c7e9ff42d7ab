using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 触摸输入
    /// The device's touches; where there are none (the editor, a desktop), the left mouse button
    /// is read as one finger: pressed is Began, held is Moved or Stationary, released is Ended.
    /// </summary>
    public class InputHelper : Singleton<InputHelper>
    {
        private Vector2 lastMousePosition;

        private int lastMouseFrame = -1;

        private Touch mouseTouch;

        public int TouchCount
        {
            get
            {
                if (Input.touchCount > 0)
                {
                    return Input.touchCount;
                }

                return Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0) ? 1 : 0;
            }
        }

        public Touch GetTouch(int index)
        {
            if (Input.touchCount > 0)
            {
                return Input.GetTouch(index);
            }

            return GetMouseTouch();
        }

        /// <summary>
        /// The mouse as a touch, worked out once per frame so every read in a frame agrees.
        /// </summary>
        private Touch GetMouseTouch()
        {
            if (lastMouseFrame == Time.frameCount)
            {
                return mouseTouch;
            }

            lastMouseFrame = Time.frameCount;
            Vector2 position = Input.mousePosition;
            TouchPhase phase;
            Vector2 delta;
            if (Input.GetMouseButtonDown(0))
            {
                phase = TouchPhase.Began;
                delta = Vector2.zero;
            }
            else
            {
                delta = position - lastMousePosition;
                if (Input.GetMouseButtonUp(0))
                {
                    phase = TouchPhase.Ended;
                }
                else
                {
                    phase = delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                }
            }

            lastMousePosition = position;
            mouseTouch = new Touch
            {
                fingerId = 0,
                position = position,
                deltaPosition = delta,
                phase = phase,
                tapCount = 1,
            };
            return mouseTouch;
        }
    }
}
