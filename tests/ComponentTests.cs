/*
 * Builds bare objects with Make, adds the component under test with With and wires its fields by
 * hand. It then advances the engine with Host.Frame and checks positions, rotations, colours,
 * materials and whether objects survive. Mouse state, frame time and prefabs are set through Host,
 * so each test fixes the input a component reads before the frame that reads it.
 */
using UnityEngine;
using Xunit;

/// <summary>The smaller components a scene can carry, each on objects of its own, under the engine's frame loop.</summary>
public class ComponentTests : Fresh
{
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static T With<T>(GameObject go) where T : Component => go.AddComponent<T>();

	[Fact]
	public void FollowersFollowTheirTargetsWithinTheirLimits()
	{
		var target = Make("Target", 5, 7, 3).transform;
		var x = With<AttachToTargetX>(Make("X", 1, 1, 1));
		var xy = With<AttachToTargetXY>(Make("XY", 1, 1, 1));
		var y = With<AttachToTargetY>(Make("Y", 1, 1, 1));
		x.target = xy.target = y.target = target;
		xy.posX = 2;
		xy.posY = 3;
		var z = With<CronstrainZ>(Make("Z", 1, 1, 4));
		var look = With<LookAt>(Make("Look"));
		look.targetToAim = Make("Aim", 0.5f, 0, 5).transform;
		var firefly = Make("Firefly", 0, 1);
		var hider = With<DestroyIsNotVisible>(Make("Hider"));
		hider.fireFly = firefly;
		hider.highPoint = 2;
		Host.Frame();
		Assert.Equal(new Vector3(5, 1, 1), x.transform.position);
		// XY sits at the target less its offsets: 5 - 2 = 3 and 7 - 3 = 4, and it keeps its own z
		// of 1.
		Assert.Equal(new Vector3(3, 4, 1), xy.transform.position);
		Assert.Equal(new Vector3(5, 7, 1), y.transform.position);
		Assert.Equal(0, z.transform.position.z);
		// The aim lies at y 0, level with Look, so only the yaw about y turns and the x and z
		// parts stay 0.
		Assert.NotEqual(0, look.transform.rotation.y);
		Assert.Equal((0f, 0f), (look.transform.rotation.x, look.transform.rotation.z));
		Assert.True(hider.gameObject);

		look.transform.rotation = Quaternion.identity;
		look.targetToAim.position = new Vector3(3, 0, 5);
		firefly.transform.position = new Vector3(0, 3, 0);
		Host.Frame();
		Assert.Equal(0, look.transform.rotation.y);
		// With highPoint 2, the firefly at y 1 leaves the hider alone, but at y 3 it is above that
		// point and the hider is destroyed.
		Assert.False(hider.gameObject);
	}

	[Fact]
	public void TextureAnimationsStepThroughTheirFrames()
	{
		var offset = With<AnimOffsetTexture>(Make("Offset"));
		With<Renderer>(offset.gameObject);
		var uv = With<AnimatedTextureUV>(Make("UV"));
		With<Renderer>(uv.gameObject);
		uv.uvAnimationTileY = 2;
		Host.frameTime = 2.5f;
		Host.Frame();
		Host.frameTime = 1 / 30f;
		Assert.Equal(new Vector2(-1f / 24, 0), offset.renderer.material.mainTextureOffset);
		Assert.Equal(new Vector2(1f / 24, 0), uv.renderer.material.mainTextureOffset);
	}

	[Fact]
	public void FadesClampAtTheirEndsAndHitTestsFollowTheMouse()
	{
		var picture = With<GUITexture>(Make("Picture"));
		picture.color = new Color(1, 1, 1, 0);
		picture.pixelInset = new Rect(10, 10, 100, 50);
		var fade = With<FadeTexture>(picture.gameObject);
		var text = With<GUIText>(Make("Text", 0.5f, 0.5f));
		text.text = "Hello";
		text.material.color = new Color(1, 1, 1, 1);
		var fadeText = With<FadeGUIText>(text.gameObject);
		Host.Frame();
		// A hundred steps each are more than the fades need, so the flags show the fades stop at
		// their ends rather than overshoot.
		for (int i = 0; i < 100; i++) { fade.FadeOn(); fadeText.FadeOff(); }
		Assert.True(fade.IsFadeOnCompleted());
		Assert.True(fadeText.IsFadeOffCompleted());
		fade.SetColorOff();
		for (int i = 0; i < 30; i++) fade.AlphaColorOn();
		// Thirty steps up from off give an alpha between 0.4 and 0.45, about 0.014 a step.
		Assert.InRange(picture.color.a, 0.4f, 0.45f);

		Host.mouseHeld = true;
		Host.mousePosition = new Vector3(50, 30, 0);
		Host.Frame();
		// The inset spans x 10 to 110 and y 10 to 60, so (50, 30) falls inside it and not on the
		// centred text.
		Assert.True(fade.CheckHitTexture());
		Assert.False(fadeText.CheckHitText());
		Host.mousePosition = new Vector3(410, 230, 0);
		Assert.False(fade.CheckHitTexture());
		Assert.True(fadeText.CheckHitText());
	}

	[Fact]
	public void CustomButtonSlidesInAndOutAndFlashesWhenPressed()
	{
		var button = With<ButtonCustomized>(With<GUITexture>(Make("Button")).gameObject);
		button.Initialize(new Texture("button"), new Vector2(-0.1f, 20), new Vector2(300, 40));
		// Before entering, the button waits off to the side at x 700.
		Assert.Equal(700, button.guiTexture.pixelInset.x);
		button.ButtonEnter();
		for (int i = 0; i < 20; i++) Host.Frame();
		Assert.True(button.IsOnTarget());
		// Twenty frames bring the button to the position passed third, (300, 40).
		Assert.Equal((300f, 40f), (button.guiTexture.pixelInset.x, button.guiTexture.pixelInset.y));
		button.ButtonExit();
		for (int i = 0; i < 20; i++) Host.Frame();
		Assert.Equal(700, button.guiTexture.pixelInset.x);

		button.SetDimension(100, 50);
		Host.mouseHeld = true;
		Host.mousePosition = new Vector3(750, 30, 0);
		// At 100 wide from x 700, the inset covers 700 to 800, so x 750 hits it. The highlight
		// shows at once, and the normal colour returns within four frames of release.
		Assert.True(button.CheckHitTexture());
		Assert.Equal(button.hilightedColor, button.guiTexture.color);
		Host.mouseHeld = false;
		for (int i = 0; i < 4; i++) Host.Frame();
		Assert.Equal(button.normalColor, button.guiTexture.color);
	}

	[Fact]
	public void LevelChangeSwitchesItsChildren()
	{
		var parent = With<LevelChange>(Make("Parent"));
		Make("A").transform.parent = parent.transform;
		Make("B").transform.parent = parent.transform;
		parent.DesactiveChildrenDouble();
		Assert.False(parent.transform.GetChild(0).gameObject.active || parent.transform.GetChild(1).gameObject.active);
		parent.ActiveChildrenDouble();
		Assert.True(parent.transform.GetChild(0).gameObject.active && parent.transform.GetChild(1).gameObject.active);
	}

	[Fact]
	public void SpiderStartsWithoutGravityAndJoinsItsHinge()
	{
		var spider = Make("Spider");
		var body = With<Rigidbody>(spider);
		var slide = With<PlatformVSlide>(spider);
		slide.enabled = false;
		With<HingeJoint>(spider);
		var joint = With<SpiderJoint>(spider);
		joint.jointTarget = body;
		With<SpiderScript>(spider).joint = joint;
		// One frame turns the body's gravity off and enables the slide; AddRigidBody then joins
		// the hinge to jointTarget.
		Host.Frame();
		Assert.False(body.useGravity);
		Assert.True(slide.enabled);
		joint.AddRigidBody();
		Assert.Same(body, spider.GetComponent<HingeJoint>().connectedBody);
	}

	[Fact]
	public void ImpactFlashesOnHitsAndExplodesOnTheLast()
	{
		var target = Make("Target");
		var look = With<Renderer>(target);
		var impact = With<ImpactManager>(target);
		impact.impactMaterial = new Material("flash");
		impact.effectExplosion = Host.Prefab(Make("Explosion"));
		Host.Frame();
		// The first impact swaps in the flash material, which wears off within four frames.
		impact.ReceivingImpact();
		Assert.Equal("flash", look.material.name);
		for (int i = 0; i < 4; i++) Host.Frame();
		Assert.NotEqual("flash", look.material.name);
		// Four more impacts make five in all, and the next frame destroys the target and leaves a
		// clone of the explosion prefab.
		for (int i = 0; i < 4; i++) impact.ReceivingImpact();
		Host.Frame();
		Assert.False(target);
		Assert.Contains(Host.objects, o => o.name == "Explosion(Clone)");
	}

	[Fact]
	public void StopAfterCollisionStopsItsBodyTwoSecondsAfterACollision()
	{
		var ball = Make("Ball");
		var body = With<Rigidbody>(ball);
		body.useGravity = false;
		body.velocity = new Vector3(1, 0, 0);
		With<BoxCollider>(ball);
		With<StopAfterCollision>(ball);
		With<BoxCollider>(Make("Wall", 1.2f));
		// With frames of 1/30 s, 50 frames come to about 1.7 s, short of two seconds even from the
		// start, so the body still moves; 70 frames come to about 2.3 s.
		for (int i = 0; i < 50; i++) Host.Frame();
		Assert.NotEqual(Vector3.zero, body.velocity);
		for (int i = 0; i < 20; i++) Host.Frame();
		Assert.Equal(Vector3.zero, body.velocity);
	}

	[Fact]
	public void CustomToolsAndMath()
	{
		var parent = Make("Parent");
		var child = Make("Child");
		child.transform.parent = parent.transform;
		var look = With<Renderer>(child);
		CustomTools.SetShaderForComplex(parent.transform, CustomTools.SHADER_FX_FLARE);
		Assert.Equal("FX/Flare", look.material.shader.name);
		Assert.Equal(10, CustomTools.ClampAngle(370));
		Assert.Equal(330, CustomTools.ClampAngle(-30));
		Assert.Equal(360, CustomTools.ClampAngle(360));
		Assert.Equal("07", CustomTools.GetTimerDigit(7));
		Assert.Equal(12, CustomTools.GetTimerDigit(12));
		Assert.Equal(new Vector2(5, 10), Math.Vector2Lerp(new Vector2(0, 0), new Vector2(10, 20), 0.5f));
		// Vector2Lerp clamps t, so a t of 3 gives the end point, just as 1 would.
		Assert.Equal(new Vector2(10, 20), Math.Vector2Lerp(new Vector2(0, 0), new Vector2(10, 20), 3));
	}
}
