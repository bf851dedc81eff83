/*
 * Copies a set of properties from the Camera on the same GameObject into a flat Hashtable, and
 * writes such a table back onto that camera. Encode reads the live camera into the private fields
 * and then into the table. Decode reads the table into the same fields and then sets them on the
 * camera. HasUpdated compares those fields with the live camera, so it reports changes made since
 * the last Encode or Decode.
 */
using UnityEngine;
using System.Collections;

namespace Ellavex
{
    /// <summary>
    /// Each member reads the camera through GetComponent&lt;Camera&gt;(), so the GameObject needs a
    /// Camera, or the first property access throws.
    /// </summary>
    public class NetworkSettingsCameraEncoder : NetworkSettingsNode
    {
        /// <summary>
        /// These fields hold the values from the last Encode or Decode. Until either runs they are
        /// zero or false, so HasUpdated then reports true for a camera with, say, a nonzero
        /// farClipPlane.
        /// </summary>
        float aspect;
        Color backgroundColor;
        CameraClearFlags clearFlags;
        int cullingMask;
        float depth;
        DepthTextureMode depthTextureMode;
        float farClipPlane;
        float fieldOfView;
        bool hdr;
        float nearClipPlane;
        bool orthographic;
        float orthographicSize;
        Rect pixelRect;
        TransparencySortMode transparencySortMode;
        bool useOcclusionCulling;

        /// <summary>
        /// The snapshot fields are refreshed before the table is built, so the table and the fields
        /// always hold the same values when this returns.
        /// </summary>
        public override Hashtable Encode()
        {
            // update encoded properties
            aspect = GetComponent<Camera>().aspect;
            backgroundColor = GetComponent<Camera>().backgroundColor;
            clearFlags = GetComponent<Camera>().clearFlags;
            cullingMask = GetComponent<Camera>().cullingMask;
            depth = GetComponent<Camera>().depth;
            depthTextureMode = GetComponent<Camera>().depthTextureMode;
            farClipPlane = GetComponent<Camera>().farClipPlane;
            fieldOfView = GetComponent<Camera>().fieldOfView;
            hdr = GetComponent<Camera>().allowHDR;
            nearClipPlane = GetComponent<Camera>().nearClipPlane;
            orthographic = GetComponent<Camera>().orthographic;
            orthographicSize = GetComponent<Camera>().orthographicSize;
            pixelRect = GetComponent<Camera>().pixelRect;
            transparencySortMode = GetComponent<Camera>().transparencySortMode;
            useOcclusionCulling = GetComponent<Camera>().useOcclusionCulling;

            // return encoded properties
            Hashtable settings = new Hashtable();
       
            // Keys must match the ones Decode reads; Hashtable.Add throws on a repeated key, so
            // each key appears once.
            settings.Add("aspect", aspect);
            // Color is stored as four separate float entries, which Decode reads back by the same
            // keys.
            settings.Add("backgroundColor.r", backgroundColor.r);
            settings.Add("backgroundColor.g", backgroundColor.g);
            settings.Add("backgroundColor.b", backgroundColor.b);
            settings.Add("backgroundColor.a", backgroundColor.a);
            settings.Add("clearFlags", clearFlags);
            settings.Add("cullingMask", cullingMask);
            settings.Add("depth", depth);
            settings.Add("depthTextureMode", depthTextureMode);
            settings.Add("farClipPlane", farClipPlane);
            settings.Add("fieldOfView", fieldOfView);
            settings.Add("hdr", hdr);
            settings.Add("nearClipPlane", nearClipPlane);
            settings.Add("orthographic", orthographic);
            settings.Add("orthographicSize", orthographicSize);
            // Rect is flattened to x, y, width and height floats in the same way.
            settings.Add("pixelRect.x", pixelRect.x);
            settings.Add("pixelRect.y", pixelRect.y);
            settings.Add("pixelRect.width", pixelRect.width);
            settings.Add("pixelRect.height", pixelRect.height);
            settings.Add("transparencySortMode", transparencySortMode);
            settings.Add("useOcclusionCulling", useOcclusionCulling);

            return settings;
        }

        /// <summary>
        /// Every key written by Encode must be present. A missing key gives null, and unboxing null
        /// to a value type throws. Each value must also be boxed as the exact type it is cast to,
        /// so a double under "aspect" fails the float cast.
        /// </summary>
        public override void Decode(Hashtable data)
        {
            aspect = (float) data["aspect"];
            // The channels are set on the field, which keeps any channel not overwritten from the
            // previous snapshot.
            backgroundColor.r = (float) data["backgroundColor.r"];
            backgroundColor.g = (float) data["backgroundColor.g"];
            backgroundColor.b = (float) data["backgroundColor.b"];
            backgroundColor.a = (float) data["backgroundColor.a"];
            clearFlags = (CameraClearFlags) data["clearFlags"];
            cullingMask = (int) data["cullingMask"];
            depth = (float) data["depth"];
            depthTextureMode = (DepthTextureMode) data["depthTextureMode"];
            farClipPlane = (float) data["farClipPlane"];
            fieldOfView = (float) data["fieldOfView"];
            hdr = (bool) data["hdr"];
            nearClipPlane = (float) data["nearClipPlane"];
            orthographic = (bool) data["orthographic"];
            orthographicSize = (float) data["orthographicSize"];
            pixelRect.x = (float) data["pixelRect.x"];
            pixelRect.y = (float) data["pixelRect.y"];
            pixelRect.width = (float) data["pixelRect.width"];
            pixelRect.height = (float) data["pixelRect.height"];
            transparencySortMode = (TransparencySortMode) data["transparencySortMode"];
            useOcclusionCulling = (bool) data["useOcclusionCulling"];

            // apply decoded values to the camera
            GetComponent<Camera>().aspect = aspect;
            GetComponent<Camera>().backgroundColor = backgroundColor;
            GetComponent<Camera>().clearFlags = clearFlags;
            GetComponent<Camera>().cullingMask = cullingMask;
            GetComponent<Camera>().depth = depth;
            GetComponent<Camera>().depthTextureMode = depthTextureMode;
            GetComponent<Camera>().farClipPlane = farClipPlane;
            GetComponent<Camera>().fieldOfView = fieldOfView;
            GetComponent<Camera>().allowHDR = hdr;
            GetComponent<Camera>().nearClipPlane = nearClipPlane;
            GetComponent<Camera>().orthographic = orthographic;
            GetComponent<Camera>().orthographicSize = orthographicSize;
            GetComponent<Camera>().pixelRect = pixelRect;
            GetComponent<Camera>().transparencySortMode = transparencySortMode;
            GetComponent<Camera>().useOcclusionCulling = useOcclusionCulling;
        }

        /// <summary>
        /// Float properties use Mathf.Approximately, so tiny rounding differences do not count as a
        /// change. Color and Rect use Equals.
        /// </summary>
        public override bool HasUpdated()
        {
            // The || chain stops at the first differing property.
            return 
                    // encoded values
                    !Mathf.Approximately(aspect, GetComponent<Camera>().aspect) ||
                    !backgroundColor.Equals(GetComponent<Camera>().backgroundColor) ||
                    clearFlags != GetComponent<Camera>().clearFlags ||
                    cullingMask != GetComponent<Camera>().cullingMask ||
                    !Mathf.Approximately(depth, GetComponent<Camera>().depth) ||
                    depthTextureMode != GetComponent<Camera>().depthTextureMode ||
                    !Mathf.Approximately(farClipPlane, GetComponent<Camera>().farClipPlane) ||
                    !Mathf.Approximately(fieldOfView, GetComponent<Camera>().fieldOfView) ||
                    hdr != GetComponent<Camera>().allowHDR ||
                    !Mathf.Approximately(nearClipPlane, GetComponent<Camera>().nearClipPlane) ||
                    orthographic != GetComponent<Camera>().orthographic ||
                    !Mathf.Approximately(orthographicSize, GetComponent<Camera>().orthographicSize) ||
                    !pixelRect.Equals(GetComponent<Camera>().pixelRect) ||
                    transparencySortMode != GetComponent<Camera>().transparencySortMode ||
                    useOcclusionCulling != GetComponent<Camera>().useOcclusionCulling;
        }

        /// <summary>
        /// Identifies this encoder with the fixed string "Camera".
        /// </summary>
        public override string EncoderType => "Camera";
    }
}
