/*
 * Tests the four singleton managers for buttons, images, texts and rect transforms by registering
 * one component under id 1 and taking it through show, hide, color change and removal. The
 * SceneTest base constructor disposes every manager first, so id 1 starts unregistered in each
 * test. Registering hides the component. Showing activates its game object, or for texts sets the
 * Text's enabled flag, and fires a "Play" trigger on an Animator where one is attached. Once an id
 * is removed, the managers report it differently: null, false, or a KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIManager.Tests
{
    public class UniqueManagerTests : SceneTest
    {
        [Fact]
        public void ButtonsShowWithPlayAndLoseTheirListenersOnHide()
        {
            GameObject gameObject = new GameObject();
            Button button = gameObject.AddComponent<Button>();
            Animator animator = gameObject.AddComponent<Animator>();
            Image image = gameObject.AddComponent<Image>();
            UniqueButtonManager manager = UniqueButtonManager.instance;
            int clicks = 0;

            manager.RegisterUniqueButton(1, button);
            Assert.False(gameObject.activeSelf);
            Assert.Same(button, manager.ShowUniqueButton(1));
            // A second show on a button that is already visible adds no trigger, so the list below
            // still holds exactly one "Play".
            manager.ShowUniqueButton(1);
            Assert.True(gameObject.activeSelf);
            Assert.True(manager.GetUniqueButtonVisibility(1));
            Assert.Equal(new[] { "Play" }, animator.triggers);

            button.onClick.AddListener(() => ++clicks);
            // With keepListeners false, showing clears the counting listener added just before, so
            // the Invoke on the next line leaves clicks at 0.
            manager.ShowUniqueButton(1, keepListeners: false);
            button.onClick.Invoke();
            button.onClick.AddListener(() => ++clicks);
            manager.ChangeColorUniqueButton(1, Color.cyan);
            Assert.Equal(Color.cyan, image.color);

            // Hiding drops the listener added after the color change, so clicks stays 0 through
            // both Invoke calls.
            manager.HideUniqueButton(1);
            button.onClick.Invoke();
            Assert.Equal(0, clicks);
            Assert.False(gameObject.activeSelf);
            Assert.False(manager.GetUniqueButtonVisibility(1));

            manager.RemoveUniqueButton(1);
            Assert.False(manager.HasUniqueButton(1));
        }

        [Fact]
        public void ImagesShowWithPlayAndForgetUnknownIds()
        {
            GameObject gameObject = new GameObject();
            Image image = gameObject.AddComponent<Image>();
            Animator animator = gameObject.AddComponent<Animator>();
            UniqueImageManager manager = UniqueImageManager.instance;

            manager.RegisterUniqueImage(1, image);
            Assert.False(gameObject.activeSelf);
            manager.ShowUniqueImage(1);
            manager.HideUniqueImage(1);
            Assert.False(gameObject.activeSelf);
            Assert.Same(image, manager.ShowUniqueImage(1));
            Assert.True(gameObject.activeSelf);
            // Show, hide, show gives two "Play" triggers, one for each show from the hidden state.
            Assert.Equal(new[] { "Play", "Play" }, animator.triggers);
            manager.ChangeColorUniqueImage(1, Color.blue);
            Assert.Equal(Color.blue, image.color);

            manager.RemoveUniqueImage(1);
            Assert.Null(manager.GetUniqueImage(1));
            Assert.False(manager.GetUniqueImageVisibility(1));
        }

        [Fact]
        public void TextsShowThroughEnabledAndFillPlaceholders()
        {
            GameObject gameObject = new GameObject();
            Text text = gameObject.AddComponent<Text>();
            UniqueTextManager manager = UniqueTextManager.instance;

            manager.RegisterUniqueText(1, text);
            Assert.False(text.enabled);
            Assert.Same(text, manager.ShowUniqueText(1));
            Assert.True(text.enabled);
            Assert.True(gameObject.activeSelf);

            // Placeholders take the form {:key}. A key missing from the dictionary, as "none"
            // here, becomes empty, so the result is "Bo has 3 keys".
            manager.UpdateUniqueText(1, "{:who} has {:count} keys{:none}",
                new Dictionary<string, string> { { "who", "Bo" }, { "count", "3" } });
            Assert.Equal("Bo has 3 keys", text.text);
            manager.ChangeColorUniqueText(1, Color.gray);
            Assert.Equal(Color.gray, text.color);

            manager.HideUniqueText(1);
            Assert.False(text.enabled);
            Assert.False(manager.GetUniqueTextVisibility(1));

            // Once the Text's object is destroyed, UpdateUniqueText leaves the text unchanged, so
            // the earlier string is still there.
            Object.Destroy(gameObject);
            manager.UpdateUniqueText(1, "gone");
            Assert.Equal("Bo has 3 keys", text.text);

            manager.RemoveUniqueText(1);
            // After removal, ShowUniqueText returns null rather than throwing.
            Assert.Null(manager.ShowUniqueText(1));
        }

        [Fact]
        public void PanelsStartHiddenAndToggleTheirGameObject()
        {
            RectTransform panel = new GameObject().GetComponent<RectTransform>();
            UniqueUIPartManager manager = UniqueUIPartManager.instance;

            manager.RegisterUniqueRectTransform(1, panel);
            Assert.False(panel.gameObject.activeSelf);
            Assert.Same(panel, manager.ShowUniqueRectTransform(1));
            Assert.True(panel.gameObject.activeSelf);
            Assert.True(manager.GetUniqueRectTransformVisibility(1));
            manager.HideUniqueRectTransform(1);
            Assert.False(panel.gameObject.activeSelf);

            manager.RemoveUniqueRectTransform(1);
            // Unlike the image manager, which returns null and false for a removed id,
            // GetUniqueRectTransform throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => manager.GetUniqueRectTransform(1));
        }
    }
}
