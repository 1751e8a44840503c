/*
 * Manages a popup's lifetime: it registers with PopupManager on Awake, wires its optional buttons
 * on Start, and shows or hides its root object. Each state change or click is reported through an
 * int signal that carries the view's GetId(). Text children are indexed by GameObject name so
 * callers can update labels by key, including templates with {:name} placeholders. Callers can
 * read lastCloseSource while the validate or cancel signal runs, because the click handlers set it
 * before firing. The reward subclass rebuilds a layout of icon and quantity rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Signal;
using UnityEngine.UI;

using System.Text.RegularExpressions;

using System.Linq;

namespace UIManager
{
    public abstract class AbstractPopupView : MonoBehaviour
    {
        private Signal<int> _showSignal = new Signal<int>();
        private Signal<int> _validateSignal = new Signal<int>();
        private Signal<int> _cancelSignal = new Signal<int>();
        private Signal<int> _hideSignal = new Signal<int>();
        private Signal<int> _shareSignal = new Signal<int>();

        /// <summary>
        /// EXTERNAL until a validate or cancel click changes it; Show resets it so each opening
        /// starts as EXTERNAL.
        /// </summary>
        private CloseSourceEnum _closeSource = CloseSourceEnum.EXTERNAL;

        public UnityEngine.UI.Button validationButton = null;
        public UnityEngine.UI.Button cancelButton = null;
        public UnityEngine.UI.Button shareButton = null;

        public GameObject root = null;

		private bool _hasCancel = false;

        private Dictionary<string, Text> _keyToText = new Dictionary<string, Text>();

        /// <summary>
        /// Start sets this to true only when a cancel button is assigned; otherwise it keeps any
        /// value set from outside.
        /// </summary>
        public bool hasCancel { get { return _hasCancel; } set { _hasCancel = value; } }

		public abstract int GetId();

        public Signal<int> showSignal
        {
            get
            {
                return _showSignal;
            }
        }

        public Signal<int> hideSignal
        {
            get
            {
                return _hideSignal;
            }
        }

        public Signal<int> validateSignal
        {
            get
            {
                return _validateSignal;
            }
        }

        public Signal<int> cancelSignal
        {
            get
            {
                return _cancelSignal;
            }
        }

        public Signal<int> shareSignal
        {
            get
            {
                return _shareSignal;
            }
        }

        public CloseSourceEnum lastCloseSource
        {
            get
            {
                return _closeSource;
            }
        }

		private bool _hasContent = false;

        public void Awake()
        {
            // Runs during Awake, so GetId() must already return the final id before Start or any
            // later setup.
            PopupManager.instance.RegisterView(GetId(), this);
        }

        // Used to do view specific actions.
        public virtual void Start()
        {
            if (validationButton != null)
                validationButton.onClick.AddListener(ValidateClickHandler);
            
            if (cancelButton != null)
            {
                // A popup counts as having a cancel action only if a cancel button exists.
                hasCancel = true;
                cancelButton.onClick.AddListener(CancelClickHandler);
            }

            if (shareButton != null)
            {
                shareButton.onClick.AddListener(ShareClickHandler);
            }
		}

		// Used only at start to register UI element;
		public virtual int GetAssociateBackground()
		{
			return -1;
		}

        public void RegisterText(string key, Text text)
        {
            // Overwrites any Text already stored under the same key.
            _keyToText[key] = text;
        }

        public Text UpdateText(string key, string newText)
        {
            // Returns the updated Text so the caller can adjust it further, or null when the key
            // was never registered.
            if (_keyToText.ContainsKey(key))
            {
                _keyToText[key].text = newText;
                return _keyToText[key];
            }
            return null;
        }

        public Text GetText(string key)
        {
            if (_keyToText.ContainsKey(key))
                return _keyToText[key];

            return null;
        }

        /// <summary>
        /// Replaces each {:name} placeholder with args[name], or with empty text if the key is
        /// absent.
        /// </summary>
        public void UpdateText(string key, string newText, Dictionary<string, string> args)
        {
            // Matches "{:" followed by any run of non-brace characters and then "}", capturing the
            // inner name.
            MatchCollection mc = Regex.Matches(newText, @"{:([^{}]*)}");

            foreach (Match m in mc)
            {
                // Remove brackets.
                string capture = m.Groups[1].Value;

                if (args.ContainsKey(capture))
                {
                    // Replace changes every occurrence, so a placeholder that appears twice is
                    // filled once; its later match finds nothing left. Example: "Hi {:name}{:x}"
                    // with name=Bob gives "Hi Bob".
                    newText = newText.Replace("{:" + capture + "}", args[capture]);
                }
                else
                {
                    newText = newText.Replace("{:" + capture + "}", "");
                }
            }

            // When the key is unknown, the text is built but thrown away.
            if (_keyToText.ContainsKey(key))
            {
                _keyToText[key].text = newText;
            }
        }

        private void ValidateClickHandler()
        {
            // Set before the signal fires so listeners see VALIDATE as the close source.
            _closeSource = CloseSourceEnum.VALIDATE;
            _validateSignal.Execute(GetId());
        }

        private void CancelClickHandler()
        {
            _closeSource = CloseSourceEnum.CANCEL;
            _cancelSignal.Execute(GetId());
        }

        private void ShareClickHandler()
        {
            _shareSignal.Execute(GetId());
        }

		public virtual void RegisterContent()
		{
			// We must be sure that the content is registered.
			if (!_hasContent)
			{
				// Passing true includes inactive children, so hidden labels can also be updated by
				// key.
				Text[] texts = GetComponentsInChildren<Text>(true);
				for (int i = 0; i < texts.Length; ++i)
				{
					Text text = texts[i];
					// Keyed by GameObject name; when two labels share a name, the one found later
					// replaces the earlier one.
					RegisterText(text.name, text);
				}

				// Set after the scan so later calls do no work and new children are not picked up.
				_hasContent = true;
			}
        }

		public virtual void Show()
		{
			_closeSource = CloseSourceEnum.EXTERNAL;
			Activate();
		}

		public virtual void Hide()
		{
			// Deactivate fires the hide signal before Dispose runs, so hide listeners are still
			// called.
			Deactivate();
			Dispose();
		}

        internal void Deactivate()
        {
            root.SetActive(false);
			_hideSignal.Execute(GetId());
        }

		internal void Activate()
        {
			root.SetActive(true);
			_showSignal.Execute(GetId());
        }

		public void DisposeButton()
		{
			// Disposes only the button signals; show and hide stay usable.
			_validateSignal.Dispose();
			_shareSignal.Dispose();
			_cancelSignal.Dispose();
		}

		public void Dispose()
		{
			_hideSignal.Dispose();
			_cancelSignal.Dispose();
			_validateSignal.Dispose();
			_shareSignal.Dispose();
			_showSignal.Dispose();
			_hideSignal.Dispose();
		}
    }

	public abstract class AbstractRewardPopupView : AbstractPopupView
	{
		public UnityEngine.UI.VerticalLayoutGroup rewardLayoutGroup = null;
        public GameObject rewardLayoutElement = null;

		public void UpdateRewardLayout(Sprite[] rewards, int[] quantities)
        {
            // Both the layout group and the element prefab must be assigned before any rows are
            // built.
            if (rewardLayoutGroup == null || rewardLayoutElement == null)
            {
                // Client pb.
                throw new Exception(string.Format("View {0} doesn't embed a proper reward layout.", this.GetId()));
            }

            foreach (Transform child in rewardLayoutGroup.transform)
            {
                // Destroy is deferred to the end of the frame, so the old children stay under the
                // group until then.
                Destroy(child.gameObject);
            }

            // quantities must be at least as long as rewards, because it is indexed in step with
            // rewards.
            for (int i = 0; i < rewards.Length; ++i)
            {
                // Rewards with zero or negative quantity get no row. Example: quantities [2,0,5]
                // build two rows, "2" and "5".
                if (quantities[i] > 0)
                {
                    GameObject layoutElement = Instantiate(rewardLayoutElement);
                    layoutElement.transform.SetParent(rewardLayoutGroup.transform, false);

                    // Uses the first Text and the first Image found in the element's hierarchy,
                    // including inactive ones.
                    layoutElement.GetComponentsInChildren<Text>(true).First().text = quantities[i].ToString();
                    layoutElement.GetComponentsInChildren<Image>(true).First().sprite = rewards[i];
                }
            }
        }
	}
}
