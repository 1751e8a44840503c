using System.Collections.Generic;
using Signal;
using UIManager.UIManager.Popup;

namespace UIManager
{
	/// <summary>
	/// Shows and hides registered popups one at a time, so only one popup can be animating at any
	/// moment while the others wait in queues.
	/// </summary>
	public class PopupManager
	{
		/// <summary>
		/// A Dictionary matching the Popup Name to the Popup itself<br/>
		/// This is to alleviate the work of linking logically a popup to its caller and invocates it through its name
		/// </summary>
		Dictionary <int, AbstractPopupView> _popUpNameToPopUp = new ();
		
		/// <summary>
		/// A stack that holds all the active views
		/// You can pop an active popup with PopView()
		/// </summary>
		Stack <int> _popupStack = new ();

		Dictionary <int, PopupGenericBackground> _genericBackground = new ();

		private Signal <int>    _popupAppeared = new ();
		/// <summary>
		/// Fires when a popup becomes active
		/// </summary>
		public Signal <int> popupAppeared
		{
			get => _popupAppeared;
		}

		private Signal <int>    _popupShown = new ();
		/// <summary>
		/// Fires when a popup has finished showing
		/// </summary>
		public Signal <int> popupShown
		{
			get => _popupShown;
		}
		
		private Signal <int>    _popupHidden = new ();
		/// <summary>
		/// Fires when a popup is hidden
		/// </summary>
		public Signal <int> popupHidden
		{
			get => _popupHidden;
		}
		
		private Stack <int>         _displayedPopup = new ();
		        
		Queue <int>         _toDisplayPopup     = new ();       // queue of all the names of popup to display
		Queue <int>         _toHidePopup        = new ();       // queue of all the names of popup to hide
		
		/// <summary>
		/// -1 means nothing is animating; any other value blocks the queues until that popup's show
		/// or hide signal fires.
		/// </summary>
		int                 _currentPopup       = -1;           // name of the popup currently visible on screen / or the one doing his hide od show animation


		#region singleton
		/// <summary>
		/// singleton
		/// </summary>
		private static PopupManager _instance = null;
		
		public static PopupManager instance
		{
			get
			{
				if (_instance == null)
					_instance = new PopupManager();
		
				return _instance;
			}
		}
		#endregion
		
		/// <summary>
		/// Register the generic background of a popup
		/// </summary>
		/// <param name="backgroundId"></param>
		/// <param name="genericBackground"></param>
		public void RegisterBackground(int backgroundId, PopupGenericBackground genericBackground)
		{
			_genericBackground[backgroundId] = genericBackground;
		}
		
		public void RemoveBackground(int backgroundId)
		{
			_genericBackground.Remove(backgroundId);
		}
		
		/// <summary>
		/// Register a view to invocate later
		/// </summary>
		/// <param name="key"></param>
		/// <param name="view"></param>
		public void RegisterView(int key, AbstractPopupView view)
		{
			_popUpNameToPopUp[key] = view;
		}
		
		/// <summary>
		/// Displays a popup
		/// </summary>
		/// <param name="viewId"></param>
		public AbstractPopupView PushView(int viewId)
		{
			// invocate a popup for display
			_toDisplayPopup.Enqueue(viewId);

			// Throws KeyNotFoundException if the id was never registered, and the id is already
			// enqueued by then.
			AbstractPopupView v = _popUpNameToPopUp[viewId];

			v.RegisterContent();
			
			// When another popup is animating, nothing starts now; the handler of that animation
			// triggers the next step.
			ComputePopupQueues();

			return v;
		}

        /// <summary>
        /// Pops the last displayed stacked popup
        /// </summary>
        public AbstractPopupView PopView()
		{
			if(_popupStack.Count == 0) return null;

			// Popped before the hide starts, so the popup is no longer counted as current while it
			// is hiding.
			int currentPopupId = _popupStack.Pop();
			
			AbstractPopupView v = _popUpNameToPopUp[currentPopupId];

			v.DisposeButton();

			_toHidePopup.Enqueue(currentPopupId);
			
			ComputePopupQueues();

			return v;
        }
		
		/// <summary>
		/// Computes popup animations (show, hide) and opening/closing background
		/// <br/>
		/// A popup animation is queued (show / hide) and executed one after the other<br/>
		/// A popup can only hide / display when the preceding popup has finished its show / hide animation
		/// </summary>
		private void ComputePopupQueues ()
		{
			// Hides are handled before shows, so a popup waiting to close finishes closing before
			// the next one opens.
			if ( _toHidePopup.Count > 0 && _currentPopup == -1 )
			{
				// hide the commands
				int hideCommand = _toHidePopup.Dequeue(); // get the first one to hide
				
				AbstractPopupView hideView = _popUpNameToPopUp[hideCommand];
				
				// hide the associated generic backgrounds
				int backgroundId = hideView.GetAssociateBackground();
				// -1 marks a popup with no backdrop; any other id must already be registered, or
				// the lookup throws.
				if ( backgroundId != -1 )
					_genericBackground[backgroundId].Hide();
				
				_currentPopup = hideCommand;
				
				// register the event to know when the popup has finished hiding
				hideView.hideSignal.Bind(CurrentViewHiddenHandler);
				
				hideView.Hide();
			}
			
			// When a hide has just started, _currentPopup is no longer -1, so the show waits until
			// the hidden handler runs.
			if ( _toDisplayPopup.Count > 0 && _currentPopup == -1 )
			{
				// display the command
				int displayCommand = _toDisplayPopup.Dequeue(); // get the first one to display
				
				AbstractPopupView displayView = _popUpNameToPopUp[displayCommand];
				
				// show the associated generic backgrounds
				int backgroundId = displayView.GetAssociateBackground();
				if ( backgroundId != -1 ) _genericBackground[backgroundId].Show();
				
				_currentPopup = displayCommand;
				
				// Alert for the popup appear
				_popupAppeared.Execute(displayCommand);
				
				// register the event to know when the popup has finished showing
				displayView.showSignal.Bind(CurrentViewShowedHandler);

				displayView.Show();
			}
		}
		
		/// <summary>
		/// get called when the current popup animation is finished
		/// </summary>
		/// <param name="viewId">the id of the popup removed</param>
		private void CurrentViewHiddenHandler (int viewId)
		{
			AbstractPopupView v = _popUpNameToPopUp[viewId];

			// Unbinding happens before the queues are computed again, so a later hide of the same
			// view binds the handler only once.
			if(v.hideSignal.HasCallback(CurrentViewHiddenHandler))
				v.hideSignal.Unbind(CurrentViewHiddenHandler); // unbind the event
			
			// Alert for the popup was hidden
			_popupHidden.Execute(viewId);
			
			_currentPopup = -1;
			
			// computes another popup to animate
			ComputePopupQueues();
		}
		
		/// <summary>
		/// get called when the current popup animation is finished
		/// </summary>
		/// <param name="viewId">the id of the popup displayed</param>
		private void CurrentViewShowedHandler (int viewId)
		{
			AbstractPopupView v = _popUpNameToPopUp[viewId];
			v.showSignal.Unbind(CurrentViewShowedHandler); // unbind the event
			
			// Alert for the popup was shown
			_popupShown.Execute(viewId);
			
			// Pushed only after the show has finished, so PopView and GetCurrentView ignore a
			// popup that is still opening.
			_popupStack.Push(viewId);
			
			_currentPopup = -1;
			
			// check if another popup has to be shown
			ComputePopupQueues();
		}

		/// <summary>
		/// Force pop all the views from the stack
		/// </summary>
		public void ClearStack()
        {
			while (_popupStack.Count > 0)
			{
				// The newest popup is enqueued first, so the popups close in reverse order of
				// opening, one after another.
				_toHidePopup.Enqueue(_popupStack.Pop());
			}
            ComputePopupQueues();
        }
		
		/// <summary>
		/// Returns the current stacked popup
		/// </summary>
		public AbstractPopupView GetCurrentView()
		{
			if (_popupStack.Count > 0)
				return _popUpNameToPopUp[_popupStack.Peek()];
			else
				return null;
		}
		
		/// <summary>
		/// Returns the popup corresponding to the id
		/// </summary>
		public AbstractPopupView GetView(int viewId)
		{
			// Unlike PushView, an unknown id returns null here instead of throwing.
			if (_popUpNameToPopUp.ContainsKey(viewId))
				return _popUpNameToPopUp[viewId];
			else
				return null;
		}

		/// <summary>
		/// Clears all queues and stack popups registered
		/// </summary>
		public void Dispose()
		{
			_popupStack.Clear();
			// The signals are disposed but their fields are kept, so the singleton goes on using
			// them after Dispose.
			_popupShown.Dispose();
			_popupAppeared.Dispose();
			_popupHidden.Dispose();
			_popUpNameToPopUp.Clear();
			_toDisplayPopup.Clear();
			_toHidePopup.Clear();
			_genericBackground.Clear();
			_displayedPopup.Clear();
			_currentPopup = -1;
		}
	}
}
