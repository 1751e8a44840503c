/*
 * Checks the PopupManager stack and the view behaviour it drives. The checks cover push and pop
 * with the backdrop, the order of signals, clearing in reverse order, unknown ids, the signals
 * buttons send and the close source they record, texts found by name with placeholders, and reward
 * layouts rebuilt from a template. View, Background, Child and Children are helpers of SceneTest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIManager.Tests
{
    public class PopupTests : SceneTest
    {
        [Fact]
        public void PushViewShowsViewAndBackdropAndPopViewHidesThem()
        {
            TestView view = View(1, background: 7);
            GameObject backdrop = Background(7).root;
            List<string> fired = new List<string>();
            PopupManager.instance.popupAppeared.Bind(id => fired.Add("appeared " + id));
            PopupManager.instance.popupShown.Bind(id => fired.Add("shown " + id));
            PopupManager.instance.popupHidden.Bind(id => fired.Add("hidden " + id));

            // PushView returns the view and shows its root and the backdrop whose id matches the
            // view's background, 7.
            Assert.Same(view, PopupManager.instance.PushView(1));
            Assert.True(view.root.activeSelf);
            Assert.True(backdrop.activeSelf);
            Assert.Same(view, PopupManager.instance.GetCurrentView());

            Assert.Same(view, PopupManager.instance.PopView());
            Assert.False(view.root.activeSelf);
            Assert.False(backdrop.activeSelf);
            Assert.Null(PopupManager.instance.GetCurrentView());
            // A push fires appeared, then shown; a pop fires hidden.
            Assert.Equal(new[] { "appeared 1", "shown 1", "hidden 1" }, fired);
            // Popping an empty stack gives null and does not throw.
            Assert.Null(PopupManager.instance.PopView());
        }

        [Fact]
        public void ClearStackClosesInReverseOrderOfOpening()
        {
            View(1);
            View(2);
            View(3);
            PopupManager.instance.PushView(1);
            PopupManager.instance.PushView(2);
            PopupManager.instance.PushView(3);
            Assert.Equal(3, PopupManager.instance.GetCurrentView().GetId());
            List<int> hidden = new List<int>();
            PopupManager.instance.popupHidden.Bind(hidden.Add);

            PopupManager.instance.ClearStack();

            // The top of the stack closes first.
            Assert.Equal(new[] { 3, 2, 1 }, hidden);
            Assert.Null(PopupManager.instance.GetCurrentView());
        }

        [Fact]
        public void UnknownIdIsNullForGetViewAndThrowsForPushView()
        {
            // GetView gives null for an unknown id, while PushView throws.
            Assert.Null(PopupManager.instance.GetView(42));
            Assert.Throws<KeyNotFoundException>(() => PopupManager.instance.PushView(42));
        }

        [Fact]
        public void ButtonsSendTheViewIdAndRecordTheCloseSource()
        {
            TestView view = View(4);
            PopupManager.instance.PushView(4);
            List<string> sent = new List<string>();
            view.validateSignal.Bind(id => sent.Add("validate " + id));
            view.cancelSignal.Bind(id => sent.Add("cancel " + id));
            view.shareSignal.Bind(id => sent.Add("share " + id));

            // Share records no close source, so the value stays EXTERNAL, which a push sets.
            view.shareButton.onClick.Invoke();
            Assert.Equal(CloseSourceEnum.EXTERNAL, view.lastCloseSource);
            view.validationButton.onClick.Invoke();
            Assert.Equal(CloseSourceEnum.VALIDATE, view.lastCloseSource);
            view.shareButton.onClick.Invoke();
            // A later share leaves the earlier VALIDATE in place.
            Assert.Equal(CloseSourceEnum.VALIDATE, view.lastCloseSource);
            view.cancelButton.onClick.Invoke();
            Assert.Equal(CloseSourceEnum.CANCEL, view.lastCloseSource);
            Assert.Equal(new[] { "share 4", "validate 4", "share 4", "cancel 4" }, sent);
            Assert.True(view.hasCancel);
            // A view built without buttons has no cancel.
            Assert.False(View(5, buttons: false).hasCancel);

            PopupManager.instance.PopView();
            // Once the view is popped, its buttons send nothing, so the count stays at 4.
            view.validationButton.onClick.Invoke();
            Assert.Equal(4, sent.Count);

            PopupManager.instance.PushView(4);
            // Pushing again resets the close source to EXTERNAL.
            Assert.Equal(CloseSourceEnum.EXTERNAL, view.lastCloseSource);
        }

        [Fact]
        public void TextsRegisterByNameAndFillPlaceholders()
        {
            TestView view = View(6);
            // The Hint is added after the view is built and is left inactive, yet GetText still
            // finds it.
            GameObject hint = Child(view.root, "Hint");
            hint.AddComponent<Text>();
            hint.SetActive(false);
            PopupManager.instance.PushView(6);

            Assert.Same(hint.GetComponent<Text>(), view.GetText("Hint"));
            Assert.Equal("Hello", view.UpdateText("Title", "Hello").text);
            // An unknown text name gives null.
            Assert.Null(view.UpdateText("Missing", "Hello"));

            // Each {:key} is replaced wherever it occurs; {:bonus}, which has no value in the
            // dictionary, becomes empty.
            view.UpdateText("Title", "{:name} won {:gold} gold{:bonus}, {:name}!",
                new Dictionary<string, string> { { "name", "Ann" }, { "gold", "30" } });
            Assert.Equal("Ann won 30 gold, Ann!", view.GetText("Title").text);
        }

        [Fact]
        public void RewardLayoutHasOneElementPerRewardGiven()
        {
            TestRewardView view = new GameObject().AddComponent<TestRewardView>();
            Sprite gold = new Sprite();
            Sprite gems = new Sprite();
            // With no layout group or element template set, the call throws an Exception of
            // exactly that type.
            Assert.Throws<Exception>(() => view.UpdateRewardLayout(new[] { gold }, new[] { 1 }));

            view.rewardLayoutGroup = Child(view.gameObject, "Rewards").AddComponent<VerticalLayoutGroup>();
            view.rewardLayoutElement = new GameObject();
            Child(view.rewardLayoutElement, "Quantity").AddComponent<Text>();
            Child(view.rewardLayoutElement, "Icon").AddComponent<Image>();

            // The zero quantity for gems is skipped, which leaves two elements: 5 gold and 2 gold.
            view.UpdateRewardLayout(new[] { gold, gems, gold }, new[] { 5, 0, 2 });
            List<Transform> elements = Children(view.rewardLayoutGroup.transform);
            Assert.Equal(2, elements.Count);
            Assert.Equal("5", elements[0].GetComponentsInChildren<Text>(true)[0].text);
            Assert.Same(gold, elements[0].GetComponentsInChildren<Image>(true)[0].sprite);
            Assert.Equal("2", elements[1].GetComponentsInChildren<Text>(true)[0].text);

            // A second call replaces the earlier elements rather than adding to them.
            view.UpdateRewardLayout(new[] { gems }, new[] { 3 });
            elements = Children(view.rewardLayoutGroup.transform);
            Assert.Single(elements);
            Assert.Equal("3", elements[0].GetComponentsInChildren<Text>(true)[0].text);
            Assert.Same(gems, elements[0].GetComponentsInChildren<Image>(true)[0].sprite);
            // The template itself stays unfilled, since the elements are copies of it.
            Assert.Null(view.rewardLayoutElement.GetComponentsInChildren<Text>(true)[0].text);
        }
    }
}
