using System;
using System.Collections.Generic;
using UIManager;
using UIManager.InputSystem;
using UIManager.Shape;
using UIManager.UIManager.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// A game's popup: its id, and the backdrop it shows under.
    /// </summary>
    public class WelcomePopupView : AbstractPopupView
    {
        public override int GetId()
        {
            return 1;
        }

        public override int GetAssociateBackground()
        {
            return 10;
        }
    }

    /// <summary>
    /// Plays the engine's part: builds in code what a scene would hold, calls Awake and Start,
    /// clicks, sets each frame's mouse and calls InputEngine.Update once a frame.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // What the scene would hold: a popup with a title and two buttons, and a backdrop.
            WelcomePopupView view = new GameObject().AddComponent<WelcomePopupView>();
            view.root = Child(view.gameObject, "Root");
            view.root.SetActive(false);
            Child(view.root, "Title").AddComponent<Text>();
            view.validationButton = Child(view.root, "Ok").AddComponent<Button>();
            view.cancelButton = Child(view.root, "Cancel").AddComponent<Button>();

            PopupGenericBackground backdrop = new GameObject().AddComponent<PopupGenericBackground>();
            backdrop.backgroundId = 10;
            backdrop.root = Child(backdrop.gameObject, "Root");
            backdrop.root.SetActive(false);

            view.Awake();
            view.Start();
            backdrop.Start();

            PopupManager popups = PopupManager.instance;
            popups.popupAppeared.Bind(id => Console.WriteLine("popupAppeared " + id));
            popups.popupShown.Bind(id => Console.WriteLine("popupShown " + id));
            popups.popupHidden.Bind(id => Console.WriteLine("popupHidden " + id));

            popups.PushView(1);
            view.validateSignal.Bind(id => Console.WriteLine("validateSignal " + id));
            view.UpdateText("Title", "Welcome back, {:name}!", new Dictionary<string, string> { { "name", "Ann" } });
            Console.WriteLine("text shown: " + view.GetText("Title").text);
            Console.WriteLine("root active: " + view.root.activeSelf + ", backdrop active: " + backdrop.root.activeSelf);

            view.validationButton.onClick.Invoke();
            popups.PopView();
            Console.WriteLine("lastCloseSource: " + view.lastCloseSource);
            Console.WriteLine("root active: " + view.root.activeSelf + ", backdrop active: " + backdrop.root.activeSelf);

            // A hit zone, then a press, a move and a release over three frames.
            InputZone zone = InputEngine.instance.RegisterInputZone(InputZoneIdProvider.GetNextInputZoneId(), new RectShape(0, 0, 200, 100), 1, false);
            zone.inputPressed.Bind(position => Console.WriteLine("inputPressed " + position));
            zone.inputMoved.Bind(position => Console.WriteLine("inputMoved " + position));
            zone.inputReleased.Bind(released => Console.WriteLine("inputReleased"));

            Frame(true, new Vector2(20, 30));
            Frame(true, new Vector2(60, 40));
            Frame(false, new Vector2(60, 40));

            Console.WriteLine("price " + StringFormatter.FormatPrice(1250000) + ", time " + StringFormatter.GetHMSFormatedTime(7486));
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject();
            child.name = name;
            child.transform.SetParent(parent.transform);
            return child;
        }

        private static void Frame(bool pressed, Vector2 mouse)
        {
            Input.SetMouse(pressed, mouse);
            InputEngine.instance.Update();
        }
    }
}
