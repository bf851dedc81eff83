/*
 * Encodes one camera's settings into a Hashtable with NetworkSettingsCameraEncoder and decodes
 * them onto a second camera. Every encoded entry must come back equal. The test then checks that
 * HasUpdated ignores a change lost to float rounding but reports real changes on either camera.
 * Finally it expects decoding a table without "depth" to throw.
 */
using System;
using System.Collections;
using Ellavex;
using UnityEngine;
using Xunit;

public class CameraEncoderTests
{
    [Fact]
    public void encodedSettingsDecodeOntoAnotherCameraAndChangesAreSeen()
    {
        EngineLoop.Reset();
        var source = new GameObject("SourceCamera");
        var sourceCamera = source.AddComponent<Camera>();
        var sourceEncoder = source.AddComponent<NetworkSettingsCameraEncoder>();
        sourceCamera.fieldOfView = 40f;
        sourceCamera.backgroundColor = new Color(1f, 0.5f, 0f, 1f);
        sourceCamera.clearFlags = CameraClearFlags.SolidColor;
        sourceCamera.cullingMask = 5;
        sourceCamera.orthographic = true;
        sourceCamera.pixelRect = new Rect(10f, 20f, 300f, 200f);
        sourceCamera.transparencySortMode = TransparencySortMode.Orthographic;

        // Encoding is expected to take the current values as the baseline, so HasUpdated is false
        // right after.
        Hashtable settings = sourceEncoder.Encode();
        Assert.False(sourceEncoder.HasUpdated());

        var target = new GameObject("TargetCamera");
        var targetCamera = target.AddComponent<Camera>();
        var targetEncoder = target.AddComponent<NetworkSettingsCameraEncoder>();
        // Decoding likewise leaves no pending update on the target encoder.
        targetEncoder.Decode(settings);
        Assert.False(targetEncoder.HasUpdated());
        var decoded = targetEncoder.Encode();
        foreach (DictionaryEntry entry in settings)
        {
            Assert.Equal(entry.Value, decoded[entry.Key]);
        }
        Assert.Equal(5, targetCamera.cullingMask);

        // 40.000001f rounds to the same float as 40f, because floats near 40 are about 3.8e-6
        // apart, so nothing changed. 40.01f is a real change.
        sourceCamera.fieldOfView = 40.000001f;
        Assert.False(sourceEncoder.HasUpdated());
        sourceCamera.fieldOfView = 40.01f;
        Assert.True(sourceEncoder.HasUpdated());
        // Setting .a in place compiles only because backgroundColor is a field, not a property. An
        // alpha change of about 1e-6 is expected to count as an update.
        targetCamera.backgroundColor.a = 0.999999f;
        Assert.True(targetEncoder.HasUpdated());

        settings.Remove("depth");
        // The decoder is expected to throw NullReferenceException when the "depth" key is missing.
        Assert.Throws<NullReferenceException>(() => targetEncoder.Decode(settings));
    }
}
