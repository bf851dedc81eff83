/*
 * Four engine-driven tests each reset the engine loop, build GameObjects and step one frame before
 * asserting on a component. The components checked are a camera viewport that follows a rect, the
 * aim of a forward-firing control, models hidden under a player ship but not elsewhere, and a
 * transform reset to its activation pose. Components are added to inactive objects so their fields
 * are set before the objects activate.
 */
using System;
using UnityEngine;
using Xunit;

public class EngineDrivenTests
{
    [Fact]
    public void viewportFollowsTheTargetRectOnScreen()
    {
        EngineLoop.Reset();
        var interfaceCamera = new GameObject("InterfaceCamera").AddComponent<Camera>();
        interfaceCamera.orthographic = true;
        interfaceCamera.transform.position = new Vector3(0f, 0f, -10f);
        // The orthographic view is 10 high and 10 * 16 / 9 wide: this rect covers the middle half.
        var targetRect = new GameObject("Target").AddComponent<RectTransform>();
        targetRect.sizeDelta = new Vector2(5f * 16f / 9f, 5f);

        var gameView = new GameObject("GameCamera");
        // Kept inactive until targetRect and rectCam are assigned, so the component never runs
        // with them unset.
        gameView.SetActive(false);
        var camera = gameView.AddComponent<Camera>();
        var align = gameView.AddComponent<AlignViewportWithRectTransform>();
        align.targetRect = targetRect;
        align.rectCam = interfaceCamera;
        gameView.SetActive(true);
        EngineLoop.Step(0.1f);

        // The default orthographic size of 5 gives a view 10 high. A 5-high rect centred on it
        // spans 2.5 to 7.5, which is 0.25 to 0.75 in viewport units, so the offset is 0.25 and the
        // size is 0.5. The same holds across the width.
        Assert.Equal(0.25f, camera.rect.x, 4);
        Assert.Equal(0.25f, camera.rect.y, 4);
        Assert.Equal(0.5f, camera.rect.width, 4);
        Assert.Equal(0.5f, camera.rect.height, 4);

        // With no target, the full-screen rect set by hand is still there after a frame, so the
        // component leaves the camera alone.
        align.targetRect = null;
        camera.rect = new Rect(0f, 0f, 1f, 1f);
        EngineLoop.Step(0.1f);
        Assert.Equal(new Rect(0f, 0f, 1f, 1f), camera.rect);
    }

    [Fact]
    public void forwardFiringAimsUnderTheTopEdgeOfTheView()
    {
        EngineLoop.Reset();
        // Untouched, the main camera sits at the origin and looks along +z with a 60 degree
        // vertical field of view.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var playerInput = new GameObject("PlayerInput") { layer = LayerMask.NameToLayer("playerInput") };
        playerInput.transform.position = new Vector3(0f, 0f, 20f);
        // A box 1 deep centred at z = 20 presents its front face at z = 19.5, which is where the
        // aim point sits.
        playerInput.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);

        // At a quarter of the view's width, ten units ahead of the camera (60 degrees, 16:9).
        float tan = MathF.Tan(MathF.PI / 6f), aspect = 16f / 9f;
        var gun = new GameObject("Gun");
        // At depth 10 the half-width is 10 * tan * aspect, so x = -5 * tan * aspect is viewport x
        // 0.25.
        gun.transform.position = new Vector3(-5f * tan * aspect, 0f, 10f);
        var control = gun.AddComponent<ForwardFiringTargetControl>();
        EngineLoop.Step(0.1f);

        // Viewport (0.25, 1) projected onto the box face at depth 19.5: x is half the half-width
        // to the left, and y is the top edge, 19.5 * tan.
        var aimPoint = new Vector3(-0.5f * 19.5f * tan * aspect, 19.5f * tan, 19.5f);
        var expected = (aimPoint - gun.transform.position).normalized;
        Assert.Equal(expected.x, gun.transform.forward.x, 4);
        Assert.Equal(expected.y, gun.transform.forward.y, 4);
        Assert.Equal(expected.z, gun.transform.forward.z, 4);

        playerInput.SetActive(false);
        // With the collider inactive the ray hits nothing, and the gun's own position comes back.
        Assert.Equal(gun.transform.position, control.worldFromViewport(new Vector2(0f, 1f)));
    }

    [Fact]
    public void modelsFollowFitoutUnderThePlayerAndCarouselElsewhere()
    {
        EngineLoop.Reset();
        var ship = new GameObject("Ship");
        ship.AddComponent<PlayerController>();
        var holder = new GameObject("Holder");
        holder.transform.parent = ship.transform;

        // Mounted under the ship's holder, this model falls under the player rule, so hideInFitout
        // applies.
        var shipModel = mountedModel(holder.transform, hideInFitout: true, hideInCarousel: false);
        var carouselModel = mountedModel(null, hideInFitout: true, hideInCarousel: false);
        // The model is still shown until a frame has run.
        Assert.True(shipModel.activeSelf);
        EngineLoop.Step(0.1f);
        Assert.False(shipModel.activeSelf);
        Assert.True(carouselModel.activeSelf);

        var mount = shipModel.transform.parent.gameObject;
        // Reactivating the mount hides the model again without a frame step, so the hiding is
        // reapplied on enable.
        mount.SetActive(false);
        shipModel.SetActive(true);
        mount.SetActive(true);
        Assert.False(shipModel.activeSelf);
    }

    /// <summary>
    /// The mount stays inactive while the hide settings are filled in and only activates at the
    /// end. A null parent leaves it at the scene root.
    /// </summary>
    static GameObject mountedModel(Transform parent, bool hideInFitout, bool hideInCarousel)
    {
        var mount = new GameObject("Mount");
        mount.SetActive(false);
        mount.transform.parent = parent;
        var model = new GameObject("Model");
        model.transform.parent = mount.transform;
        var hide = mount.AddComponent<SpecialCharacterHideModel>();
        hide.modelsToHide = new[] { model };
        hide.hideInFitout = hideInFitout;
        hide.hideInCarousel = hideInCarousel;
        mount.SetActive(true);
        return model;
    }

    [Fact]
    public void resetTransformReturnsToTheAwakePose()
    {
        EngineLoop.Reset();
        var part = new GameObject("Part");
        part.SetActive(false);
        var pose = new Vector3(1f, 2f, 3f);
        var turn = Quaternion.LookRotation(new Vector3(1f, 0f, 0f));
        part.transform.localPosition = pose;
        part.transform.localRotation = turn;
        var resetter = part.AddComponent<TransformResetter>();
        // Turned off before activation, so the first reset restores the pose exactly.
        resetter.randomTweakage = false;
        part.SetActive(true);

        part.transform.localPosition = Vector3.zero;
        part.transform.localRotation = Quaternion.identity;
        part.SendMessage("resetTransform");
        Assert.Equal(pose, part.transform.localPosition);
        Assert.Equal(turn, part.transform.localRotation);

        resetter.randomTweakage = true;
        part.SendMessage("resetTransform");
        // Tweaking moves the position by at most 0.01 but always changes the rotation away from
        // the stored one.
        Assert.InRange((part.transform.localPosition - pose).magnitude, 0f, 0.01f);
        Assert.NotEqual(turn, part.transform.localRotation);
    }
}
