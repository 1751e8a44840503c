/*
 * Drives the InputEngine one frame at a time through the stubbed mouse or touches and records what
 * each zone hears. The checks cover which zone takes a press, how limited zones filter moves, how
 * shapes test points, enabling, deleting and layer locking, and the debug overlay that Draw
 * builds. Zone, Listen, Frame and Children are helpers of SceneTest.
 */
using System.Collections.Generic;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UIManager.Tests
{
    public class InputTests : SceneTest
    {
        [Fact]
        public void PressMoveAndReleaseReachTheHighestPriorityZoneUnderThePoint()
        {
            // Both low and high contain (10, 10), and high wins on priority 5; outside has the top
            // priority but is not under the point.
            List<string> low = Listen(Zone(1, new RectShape(0, 0, 100, 100), 1));
            List<string> high = Listen(Zone(2, new RectShape(0, 0, 50, 50), 5));
            List<string> outside = Listen(Zone(3, new RectShape(200, 200, 10, 10), 9));

            Frame(true, 10, 10);
            // (80, 80) lies outside high's 50 by 50 rect, yet the move still reaches it, because
            // the zone that took the press keeps the gesture.
            Frame(true, 80, 80);
            Frame(false, 80, 80);

            Assert.Equal(new[] { "pressed (10, 10)", "moved (80, 80)", "released" }, high);
            Assert.Empty(low);
            Assert.Empty(outside);
        }

        [Fact]
        public void LimitedZoneGetsNoMovesOutsideItsShapeNorBelowTheDeadZone()
        {
            List<string> events = Listen(Zone(1, new RectShape(0, 0, 50, 50), 1, isLimited: true));

            Frame(true, 10, 10);
            // Limited zone: (80, 80) is outside its shape, so no move is sent.
            Frame(true, 80, 80);
            Frame(true, 20, 20);
            // One unit from (20, 20) is below the dead zone, so no move is sent; the next frame
            // does not change the position either.
            Frame(true, 20, 21);
            Frame(true, 20, 21);
            Frame(false, 20, 21);

            Assert.Equal(new[] { "pressed (10, 10)", "moved (20, 20)", "released" }, events);
        }

        [Fact]
        public void ShapesContainTheirPoints()
        {
            // Scale(2, 0.5) scales position too: x spans 20 to 220 and y spans 10 to 35, so (219,
            // 34) falls inside and (15, 25) does not.
            RectShape rect = new RectShape(10, 20, 100, 50);
            Assert.True(rect.Contains(new Vector2(15, 25)));
            rect.Scale(2, 0.5f);
            Assert.True(rect.Contains(new Vector2(219, 34)));
            Assert.False(rect.Contains(new Vector2(15, 25)));

            CircleShape circle = new CircleShape(new Vector2(0, 0), 2);
            // A point on the circle's edge counts as inside; (2, 0.1) lies just beyond radius 2.
            Assert.True(circle.Contains(new Vector2(2, 0)));
            Assert.False(circle.Contains(new Vector2(2, 0.1f)));

            CompositeShape composite = new CompositeShape();
            // An empty composite contains nothing; once filled, it is the union of its shapes, and
            // Add returns the composite for chaining.
            Assert.False(composite.Contains(new Vector2(0, 0)));
            composite.Add(circle).Add(new RectShape(100, 100, 10, 10));
            Assert.True(composite.Contains(new Vector2(0, 1)));
            Assert.True(composite.Contains(new Vector2(105, 105)));
            Assert.False(composite.Contains(new Vector2(50, 50)));
        }

        [Fact]
        public void MobileTouchesFollowTheFingerThatPressed()
        {
            // The platform is read when the engine is built, so only this engine uses touches;
            // resetting the flag keeps other engines on the mouse.
            Application.isMobilePlatform = true;
            InputEngine engine = new InputEngine();
            Application.isMobilePlatform = false;
            List<string> events = Listen(engine.RegisterInputZone(1, new RectShape(0, 0, 50, 50), 1, false));

            TouchFrame(engine, 3, TouchPhase.Began, 10, 10);
            // Finger 4 did not press, so its move and its end are ignored.
            TouchFrame(engine, 4, TouchPhase.Moved, 20, 20);
            TouchFrame(engine, 3, TouchPhase.Moved, 30, 30);
            TouchFrame(engine, 4, TouchPhase.Ended, 0, 0);
            // A canceled touch of the pressing finger counts as a release.
            TouchFrame(engine, 3, TouchPhase.Canceled, 0, 0);

            Assert.Equal(new[] { "pressed (10, 10)", "moved (30, 30)", "released" }, events);
        }

        private static void TouchFrame(InputEngine engine, int fingerId, TouchPhase phase, float x, float y)
        {
            Input.SetTouches(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) });
            engine.Update();
        }

        [Fact]
        public void DisabledZonesGetNoInputUntilEnabledAndDeletedOnesNone()
        {
            InputZone zone = Zone(1, new RectShape(0, 0, 50, 50), 1);
            List<string> events = Listen(zone);
            List<InputZone> added = new List<InputZone>();
            InputEngine.instance.inputZoneAdded.Bind(added.Add);

            // A disabled zone gets no input but stays registered, with active false.
            InputEngine.instance.DisableInputZone(1);
            Frame(true, 10, 10);
            Frame(false, 10, 10);
            Assert.Empty(events);
            Assert.Same(zone, InputEngine.instance.GetInputZone(1));
            Assert.False(zone.active);

            InputEngine.instance.EnableInputZone(1);
            // Unbind works with a fresh method-group delegate because delegates with the same
            // target and method are equal.
            InputEngine.instance.inputZoneAdded.Unbind(added.Add);
            Assert.Equal(new[] { zone }, added);
            Frame(true, 10, 10);
            Frame(false, 10, 10);
            Assert.Equal(new[] { "pressed (10, 10)", "released" }, events);

            InputEngine.instance.DeleteInputZone(1);
            Assert.Null(InputEngine.instance.GetInputZone(1));
        }

        [Fact]
        public void UnlockLayerRestoresOnlyTheZonesEnabledBeforeTheLock()
        {
            InputZone enabled = Zone(1, new RectShape(0, 0, 1, 1), 1, layer: 2);
            InputZone disabled = Zone(2, new RectShape(0, 0, 1, 1), 1, layer: 2);
            InputZone pinned = Zone(3, new RectShape(0, 0, 1, 1), 1, layer: 2);
            InputZone otherLayer = Zone(4, new RectShape(0, 0, 1, 1), 1, layer: 0);
            InputEngine.instance.DisableInputZone(2);

            // Locking layer 2 turns off its zones and leaves layer 0 alone.
            InputEngine.instance.LockLayer(2);
            Assert.False(enabled.active);
            Assert.False(pinned.active);
            Assert.True(otherLayer.active);

            // Disabling a zone while its layer is locked keeps it off after the unlock, even
            // though it was enabled before the lock.
            InputEngine.instance.DisableInputZone(3);
            InputEngine.instance.UnlockLayer(2);
            Assert.True(enabled.active);
            Assert.False(disabled.active);
            Assert.False(pinned.active);
        }

        [Fact]
        public void DrawPlacesTheOverlayByPriorityInAPoolColour()
        {
            Transform canvas = new GameObject().transform;
            InputZone low = Zone(1, new RectShape(0, 0, 1, 1), 1);
            InputZone high = Zone(2, new RectShape(0, 0, 1, 1), 9);
            InputZone middle = Zone(3, new RectShape(5, 6, 7, 8), 5);
            List<Color> pool = InputEngine.instance.colorList;

            low.Draw(canvas);
            high.Draw(canvas);
            // Each Draw takes the first pool colour; it is noted before middle draws so the test
            // can check that middle got it.
            Color next = pool[0];
            int poolSize = pool.Count;
            middle.Draw(canvas);

            // Overlays sit by priority (1, 5, 9), not in drawing order.
            Assert.Equal(new[] { low.drawGameObject.transform, middle.drawGameObject.transform, high.drawGameObject.transform },
                Children(canvas));
            Assert.Equal(poolSize - 1, pool.Count);
            Image image = middle.drawGameObject.GetComponentsInChildren<Image>(true)[0];
            Assert.Equal(new Color(next.r, next.g, next.b, 0.5f), image.color);
            RectTransform rect = image.GetComponent<RectTransform>();
            Assert.Equal(new Vector2(5, 6), rect.position);
            Assert.Equal(new Vector2(7, 8), rect.sizeDelta);

            middle.UnDraw();
            // Compared with == because the stub makes a destroyed object equal to null, while
            // Assert.Null would still see the reference.
            Assert.True(middle.drawGameObject == null);
            // UnDraw puts the colour back at the end of the pool, still with alpha 0.5.
            Assert.Equal(new Color(next.r, next.g, next.b, 0.5f), pool[pool.Count - 1]);
            Assert.Equal(2, Children(canvas).Count);

            InputEngine.instance.DeleteInputZone(1);
            // Deleting a drawn zone also frees its colour: poolSize - 1 + 1 (middle) + 1 (low).
            Assert.Equal(poolSize + 1, pool.Count);
            Assert.Equal(new[] { high.drawGameObject.transform }, Children(canvas));
        }
    }
}
