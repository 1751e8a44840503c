using System;
using System.Collections.Generic;
using System.Linq;
using UIManager;
using UIManager.InputSystem;
using UIManager.Shape;
using UIManager.UIManager.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The library keeps singletons, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UIManager.Tests
{
    public class TestView : AbstractPopupView
    {
        public int id = 0;
        public int background = -1;

        public override int GetId()
        {
            return id;
        }

        public override int GetAssociateBackground()
        {
            return background;
        }
    }

    public class TestRewardView : AbstractRewardPopupView
    {
        public override int GetId()
        {
            return 9;
        }
    }

    /// <summary>
    /// Builds in code what a scene would hold and plays the engine's part. Each test starts from
    /// the singletons' own Dispose and deletes the input zones it registered.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        private List<int> _zoneIds = new List<int>();

        protected SceneTest()
        {
            PopupManager.instance.Dispose();
            UniqueButtonManager.instance.Dispose();
            UniqueImageManager.instance.Dispose();
            UniqueTextManager.instance.Dispose();
            UniqueUIPartManager.instance.Dispose();
            Input.SetMouse(false, Vector2.zero);
            Input.SetMouse(false, Vector2.zero);
            Input.SetTouches();
        }

        public void Dispose()
        {
            foreach (int id in _zoneIds)
            {
                InputEngine.instance.DeleteInputZone(id);
            }
        }

        protected static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject();
            child.name = name;
            child.transform.SetParent(parent.transform);
            return child;
        }

        protected static List<Transform> Children(Transform parent)
        {
            return parent.Cast<Transform>().ToList();
        }

        /// <summary>
        /// A popup whose inactive root holds a "Title" Text and, with buttons, a validation, a
        /// cancel and a share button; Awake and Start called as the engine does.
        /// </summary>
        protected static TestView View(int id, int background = -1, bool buttons = true)
        {
            TestView view = new GameObject().AddComponent<TestView>();
            view.id = id;
            view.background = background;
            view.root = Child(view.gameObject, "Root");
            view.root.SetActive(false);
            Child(view.root, "Title").AddComponent<Text>();
            if (buttons)
            {
                view.validationButton = Child(view.root, "Validate").AddComponent<Button>();
                view.cancelButton = Child(view.root, "Cancel").AddComponent<Button>();
                view.shareButton = Child(view.root, "Share").AddComponent<Button>();
            }
            view.Awake();
            view.Start();
            return view;
        }

        protected static PopupGenericBackground Background(int id)
        {
            PopupGenericBackground background = new GameObject().AddComponent<PopupGenericBackground>();
            background.backgroundId = id;
            background.root = Child(background.gameObject, "Root");
            background.root.SetActive(false);
            background.Start();
            return background;
        }

        protected InputZone Zone(int id, AbstractShape shape, int priority, bool isLimited = false, int layer = 0)
        {
            _zoneIds.Add(id);
            return InputEngine.instance.RegisterInputZone(id, shape, priority, isLimited, layer);
        }

        /// <summary>
        /// One frame of mouse input, then the engine's call to InputEngine.Update.
        /// </summary>
        protected static void Frame(bool pressed, float x, float y)
        {
            Input.SetMouse(pressed, new Vector2(x, y));
            InputEngine.instance.Update();
        }

        /// <summary>
        /// Records what a zone's signals deliver, one line an event.
        /// </summary>
        protected static List<string> Listen(InputZone zone)
        {
            List<string> events = new List<string>();
            zone.inputPressed.Bind(position => events.Add("pressed " + position));
            zone.inputMoved.Bind(position => events.Add("moved " + position));
            zone.inputReleased.Bind(released => events.Add("released"));
            return events;
        }
    }
}
