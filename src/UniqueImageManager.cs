/*
 * Lazily created singleton that keeps Images by uint id, each with a visibility flag and, if
 * present, its Animator. Registering hides the image's GameObject and fires uniqueImageAdded. Show
 * activates it and fires the "Play" trigger only on a change from hidden to visible. Unlike the
 * button manager, hiding touches nothing but the active state, and the getters return null or
 * false for an unknown id instead of throwing.
 */
using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
    public class UniqueImageManager
    {
        private static UniqueImageManager _instance = null;
        private Signal<uint> _uniqueImageAdded = new Signal<uint>();
        private Dictionary<uint, Image> _idToImage = new Dictionary<uint, Image>();
        private Dictionary<uint, Animator> _idToAnimator = new Dictionary<uint, Animator>();
        private Dictionary<uint, bool> _idToVisibility = new Dictionary<uint, bool>();

        public static UniqueImageManager instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UniqueImageManager();

                return _instance;
            }
        }

        public Signal<uint> uniqueImageAdded
        {
            get
            {
                return _uniqueImageAdded;
            }
        }

        public void RegisterUniqueImage(uint id, Image i)
        {
            _idToImage[id] = i;
            _idToVisibility[id] = false;
            i.gameObject.SetActive(false);

            Animator animator = i.GetComponent<Animator>();

            if (null != animator)
                _idToAnimator[id] = animator;

            _uniqueImageAdded.Execute(id);
        }

        public bool HasUniqueImage(uint id)
        {
            return _idToImage.ContainsKey(id);
        }

        public void RemoveUniqueImage(uint id)
        {
            if (_idToImage.ContainsKey(id))
            {
                _idToImage.Remove(id);
                _idToVisibility.Remove(id);
                if (_idToAnimator.ContainsKey(id))
                    _idToAnimator.Remove(id);
            }
        }
        /// <summary>
        /// For an unknown id the visibility check skips the branch, but the final lookup still
        /// throws KeyNotFoundException.
        /// </summary>
        public Image ShowUniqueImage(uint id)
        {
            if (_idToVisibility.ContainsKey(id) && _idToVisibility[id] == false)
            {
                _idToVisibility[id] = true;
                _idToImage[id].gameObject.SetActive(true);

                if (_idToAnimator.ContainsKey(id))
                    _idToAnimator[id].SetTrigger("Play");
            }

            return _idToImage[id];
        }

        public void HideUniqueImage(uint id)
        {
            if (_idToVisibility.ContainsKey(id) && _idToVisibility[id])
            {
                _idToVisibility[id] = false;
                _idToImage[id].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Existence is checked in the visibility map. That is enough because Register, Remove and
        /// Dispose keep both maps with the same ids.
        /// </summary>
        public Image GetUniqueImage(uint id)
        {
            if (_idToVisibility.ContainsKey(id))
                return _idToImage[id];

            return null;
        }

        /// <summary>
        /// An unregistered id reads as hidden.
        /// </summary>
        public bool GetUniqueImageVisibility(uint id)
        {
            if(_idToVisibility.ContainsKey(id))
            return _idToVisibility[id];

            return false;
        }

        public void ChangeColorUniqueImage(uint id, Color color)
        {
            if (!_idToImage.ContainsKey(id))
                return;

            _idToImage[id].color = color;
        }

        public void Dispose()
        {
            _idToImage.Clear();
            _idToVisibility.Clear();
            _idToAnimator.Clear();
            _uniqueImageAdded.Dispose();
        }
    }
}
