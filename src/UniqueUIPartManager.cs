/*
 * Lazily created singleton that keeps RectTransforms by uint id with a visibility flag and
 * switches them through their GameObject's active state. Registering hides the object at once, and
 * there is no signal or animator. Show, Hide, Get and GetVisibility index the maps without
 * checking, so an unknown id throws KeyNotFoundException. Only Remove checks the id first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UIManager
{
    public class UniqueUIPartManager
    {
        private static UniqueUIPartManager _instance = null;
        private Dictionary<uint, RectTransform> _idToRectTransform = new Dictionary<uint, RectTransform>();
        private Dictionary<uint, bool> _idToVisibility = new Dictionary<uint, bool>();

        public static UniqueUIPartManager instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UniqueUIPartManager();

                return _instance;
            }
        }

        public void RegisterUniqueRectTransform(uint id, RectTransform i)
        {
            _idToRectTransform[id] = i;
            _idToVisibility[id] = false;

            i.gameObject.SetActive(false);
        }

        public void RemoveUniqueRectTransform(uint id)
        {
            if (_idToRectTransform.ContainsKey(id))
            {
                _idToRectTransform.Remove(id);
                _idToVisibility.Remove(id);
            }
        }
        /// <summary>
        /// The object is only activated on a change from hidden to visible, but the transform is
        /// returned either way.
        /// </summary>
        public RectTransform ShowUniqueRectTransform(uint id)
        {
            if (_idToVisibility[id] == false)
            {
                _idToVisibility[id] = true;

                _idToRectTransform[id].gameObject.SetActive(true);
            }

            return _idToRectTransform[id];
        }

        /// <summary>
        /// The flag guards the change, so hiding an already hidden part does nothing.
        /// </summary>
        public void HideUniqueRectTransform(uint id)
        {
            if (_idToVisibility[id] == true)
            {
                _idToVisibility[id] = false;

                _idToRectTransform[id].gameObject.SetActive(false);
            }
        }

        public RectTransform GetUniqueRectTransform(uint id)
        {
            return _idToRectTransform[id];
        }

        public bool GetUniqueRectTransformVisibility(uint id)
        {
            return _idToVisibility[id];
        }

        public void Dispose()
        {
            _idToVisibility.Clear();
            _idToRectTransform.Clear();
        }
    }
}
