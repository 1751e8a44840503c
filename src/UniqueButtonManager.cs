/*
 * Lazily created singleton that keeps Buttons by uint id, each with a visibility flag and, if
 * present, its Animator. Registering hides the button and fires uniqueButtonAdded. Show activates
 * the button and fires the "Play" trigger only when it goes from hidden to visible, and Hide also
 * strips its click listeners. Show, GetUniqueButton and GetUniqueButtonVisibility index the maps
 * directly, so an unknown id throws, while Has, Remove, Hide and ChangeColor check the id first.
 */
using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
    public class UniqueButtonManager
    {
        private static UniqueButtonManager _instance = null;
        private Signal<uint> _uniqueButtonAdded = new Signal<uint>();
        private Dictionary<uint, Button> _idToButton = new Dictionary<uint, Button>();
        private Dictionary<uint, bool> _idToVisibility = new Dictionary<uint, bool>();
        private Dictionary<uint, Animator> _idToAnimator = new Dictionary<uint, Animator>();

        public static UniqueButtonManager instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UniqueButtonManager();

                return _instance;
            }
        }

        public Signal<uint> uniqueButtonAdded
        {
            get
            {
                return _uniqueButtonAdded;
            }
        }

        /// <summary>
        /// Registering an id again replaces the stored button and resets its flag to hidden.
        /// </summary>
        public void RegisterUniqueButton(uint id, Button i)
        {
            _idToButton[id] = i;
            _idToVisibility[id] = false;
            i.gameObject.SetActive(false);

            Animator animator = i.GetComponent<Animator>();

            if (null != animator)
                _idToAnimator[id] = animator;

            // The signal fires after the button is stored and hidden, so a handler can already
            // show it.
            _uniqueButtonAdded.Execute(id);
        }

        public bool HasUniqueButton(uint id)
        {
            return _idToButton.ContainsKey(id);
        }

        public void RemoveUniqueButton(uint id)
        {
            if (_idToButton.ContainsKey(id))
            {
                _idToButton.Remove(id);
                _idToVisibility.Remove(id);

                if (_idToAnimator.ContainsKey(id))
                    _idToAnimator.Remove(id);
            }
        }

        /// <summary>
        /// With keepListeners false, every onClick listener is removed even if the button was
        /// already visible, which lets the caller attach fresh ones to the returned button.
        /// </summary>
        public Button ShowUniqueButton(uint id, bool keepListeners = true)
        {
            if (_idToVisibility[id] == false)
            {
                _idToVisibility[id] = true;
                _idToButton[id].gameObject.SetActive(true);

                if (_idToAnimator.ContainsKey(id))
                    _idToAnimator[id].SetTrigger("Play");
            }

            if (!keepListeners)
            {
                _idToButton[id].onClick.RemoveAllListeners();
            }

            return _idToButton[id];
        }

        /// <summary>
        /// Because hiding clears the onClick listeners, callers must add listeners again after the
        /// next Show.
        /// </summary>
        public void HideUniqueButton(uint id)
        {
            if (_idToVisibility.ContainsKey(id) && _idToVisibility[id])
            {
                _idToButton[id].onClick.RemoveAllListeners();
                _idToVisibility[id] = false;
                _idToButton[id].gameObject.SetActive(false);
            }
        }

        public Button GetUniqueButton(uint id)
        {
            return _idToButton[id];
        }

        public bool GetUniqueButtonVisibility(uint id)
        {
            return _idToVisibility[id];
        }

        public void ChangeColorUniqueButton(uint id, Color color)
        {
            if (!_idToButton.ContainsKey(id))
                return;

            _idToButton[id].GetComponent<Image>().color = color;
        }

        /// <summary>
        /// The singleton object is kept, so instance returns this same emptied manager afterwards.
        /// </summary>
        public void Dispose()
        {
            _idToButton.Clear();
            _idToVisibility.Clear();
            _idToAnimator.Clear();
            _uniqueButtonAdded.Dispose();
        }
    }
}
