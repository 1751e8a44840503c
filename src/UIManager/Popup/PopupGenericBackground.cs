/*
 * A MonoBehaviour that registers itself with PopupManager under backgroundId in Start and switches
 * its root object on or off. PopupManager calls Show or Hide on it when a popup that names this
 * background id is shown or hidden.
 */
using UnityEngine;

namespace UIManager.UIManager.Popup
{
    public class PopupGenericBackground : MonoBehaviour
    {
        public GameObject root = null;
        public int backgroundId = 0;

        public int currentAssociatePopup { get; set; }


        public virtual void Start()
        {
            PopupManager.instance.RegisterBackground(backgroundId, this);
        }

        public virtual void Hide()
        {
            root.SetActive(false);
        }

        public virtual void Activate()
        {
            root.SetActive(true);
        }

        public virtual void Deactivate()
        {
            root.SetActive(false);
        }

        public virtual void Show()
        {
            root.SetActive(true);
        } 
    }
}
