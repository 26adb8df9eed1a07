using System;
using System.Linq;
using Xunit;
using UnityEngine;

// Panning, zooming, parallax layers and the mobile camera.
public class CameraTests {
	public CameraTests() { Host.Reset(); }

	/// <summary>
	/// The second vector is the movement this frame, so the pinch checks below get each finger's
	/// previous spot by subtracting it.
	/// </summary>
	static Touch Moved(float x, float y, float dx, float dy) => new Touch(new Vector2(x, y), new Vector2(dx, dy), TouchPhase.Moved);

	[Fact]
	public void CameraPansZoomsScrollsItsLayersAndFitsTheScreen() {
		// PanCamera and the parallax layers.
		Transform cam = null, scroll = null;
		Host.Scene(() => {
			var c = new GameObject("Main") { tag = "MainCamera" };
			c.AddComponent<Camera>();
			var pan = c.AddComponent<PanCamera>(); pan.levelXLimit = 50; pan.levelYLimit = 30; pan.panSpeed = 1;
			var layer = Host.Prefab(() => {
				var g = new GameObject("Stars"); var s = g.AddComponent<PackedSprite>(); s.width = 64; s.height = 32;
				g.AddComponent<ParallaxLayer>(); return g; });
			var p = new GameObject("Parallax").AddComponent<ParallaxScroll>();
			p.parallaxScrollLayers = new[] {
				new ScrollLayer { parallaxLayerPrefab = layer, position = new Vector2(10, 20), layerDepth = 50, layerScrollSpeed = 3, isTile = true, tileCountX = 2, tileCountY = 3 },
				new ScrollLayer { parallaxLayerPrefab = layer, nonParallaxLayer = true, layerScrollSpeed = 3, range = 5, count = 2 } };
			cam = c.transform; scroll = p.transform;
		});
		Host.Step(); Host.Step();
		var layers = scroll.Cast<Transform>().ToArray();
		// Tiles are spaced by the sprite's 64 by 32 size, column by column: tile (1, 1) sits at x
		// 10 + 64 = 74 and y 20 + 32 = 52.
		Assert.Equal("(10.0, 20.0, 50.0) (10.0, 52.0, 50.0) (10.0, 84.0, 50.0) (74.0, 20.0, 50.0) (74.0, 52.0, 50.0) (74.0, 84.0, 50.0)",
			string.Join(" ", layers.Take(6).Select(l => l.position)));
		// The two non-parallax copies get speed 0 even though their entry asks for 3.
		Assert.Equal(new[] { 3f, 3, 3, 3, 3, 3, 0, 0 }, layers.Select(l => l.GetComponent<ParallaxLayer>().scrollSpeed));
		Assert.All(layers.Skip(6), l => Assert.True(Math.Abs(l.position.x) <= 5 && Math.Abs(l.position.y) <= 5));
		var still = layers[7].position;

		Vector3 Pan(Action input) { input(); Host.Step(); return cam.position; }
		Assert.Equal(new Vector3(0, 0, 0), Pan(() => Host.Axis("Mouse X", 2)));
		Host.MouseButton(true);
		// With the button held, each axis unit moves the camera 10 units, and the next pan adds X
		// 2 and Y -2 as (20, -20).
		Assert.Equal(new Vector3(20, 0, 0), Pan(() => Host.Axis("Mouse X", 2)));
		// While dragging the layers drift 3 units a second against the camera; the fixed ones stay.
		Assert.Equal(10 - 3 * Host.FrameLength, layers[0].position.x, 4);
		Assert.Equal((20f, 50f), (layers[0].position.y, layers[0].position.z));
		Assert.Equal(still, layers[7].position);
		Assert.Equal(new Vector3(40, -20, 0), Pan(() => { Host.Axis("Mouse X", 2); Host.Axis("Mouse Y", -2); }));
		// The whole step is refused rather than clamped to 50, so x stays at 40.
		Assert.Equal(new Vector3(40, -20, 0), Pan(() => Host.Axis("Mouse X", 2))); // 60 is past the limit
		Host.MouseButton(false);
		// A touch moves the camera against the finger one to one: a (10, -20) drag takes (40, -20)
		// to (30, 0).
		Assert.Equal(new Vector3(30, 0, 0), Pan(() => Host.Touches(Moved(0, 0, 10, -20))));
		Assert.Equal(new Vector3(30, 0, 0), Pan(() => Host.Touches(Moved(0, 0, 0, -40))));
		Assert.Equal(new Vector3(30, 0, 0), Pan(() => Host.Touches(new Touch(new Vector2(0, 0), new Vector2(5, 5), TouchPhase.Stationary))));

		// ZoomCamera.
		Host.Reset();
		Camera zoom = null;
		Host.Scene(() => {
			zoom = new GameObject("Main").AddComponent<Camera>();
			zoom.orthographicSize = 100;
			var z = zoom.gameObject.AddComponent<ZoomCamera>();
			z.thisCamera = zoom; z.zoomAmount = 2; z.zoomMagnitude = 0.5f; z.zoomMin = 50; z.zoomMax = 150;
		});
		float Zoom(Action input) { input(); Host.Step(); return zoom.orthographicSize; }
		// Each wheel unit shrinks the size by one here: 100 - 20 = 80, then 80 - 40 is held at
		// zoomMin 50 and 50 + 200 at zoomMax 150.
		Assert.Equal(80, Zoom(() => Host.Axis("Mouse ScrollWheel", 20)));
		Assert.Equal(50, Zoom(() => Host.Axis("Mouse ScrollWheel", 40)));
		Assert.Equal(150, Zoom(() => Host.Axis("Mouse ScrollWheel", -200)));
		// Pinching apart (80 to 100 pixels) zooms in, pinching together zooms out.
		Assert.Equal(130, Zoom(() => Host.Touches(Moved(100, 0, -10, 0), Moved(200, 0, 10, 0))));
		// Both fingers end at 150, coming from 100 and 200, so 100 pixels of spread are lost and
		// 130 + 100 = 230 is held at zoomMax 150.
		Assert.Equal(150, Zoom(() => Host.Touches(Moved(150, 0, 50, 0), Moved(150, 0, -50, 0))));
		Assert.Equal(60, Zoom(() => Host.Touches(Moved(0, 0, 0, 0), Moved(0, 90, 0, 90))));
		// Two touches that don't both move do nothing, and the wheel is ignored meanwhile.
		Assert.Equal(60, Zoom(() => { Host.Axis("Mouse ScrollWheel", 5); Host.Touches(Moved(0, 0, 0, 0), new Touch(new Vector2(0, 300), new Vector2(0, 0), TouchPhase.Stationary)); }));

		// MobileDeviceCamera.
		foreach (var (w, h, size) in new[] { (768, 1024, 112f), (800, 480, 100f) }) {
			Host.Reset();
			Host.SetScreen(w, h);
			Host.Scene(() => { zoom = new GameObject().AddComponent<Camera>(); zoom.gameObject.AddComponent<MobileDeviceCamera>(); });
			Assert.Equal(size, zoom.orthographicSize);
		}
		// The landscape scene stays loaded: a frame without input requests no quit, and a frame
		// with Escape held does.
		Host.Step();
		Assert.False(Host.QuitRequested);
		Host.Key(KeyCode.Escape, true);
		Host.Step();
		Assert.True(Host.QuitRequested);
	}
}
