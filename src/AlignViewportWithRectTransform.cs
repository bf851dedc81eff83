/*
 * Each frame, fits this object's camera viewport to the screen area a RectTransform covers as seen
 * by another camera. Its four world corners are projected through that camera, scaled by screen
 * size into 0..1 viewport units, and their bounding box becomes the camera rect.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignViewportWithRectTransform : MonoBehaviour
{
    public RectTransform targetRect;
    public Camera rectCam;

    Camera cam;
    Vector3[] worldCorners = new Vector3[4];

    void Update()
    {
        if (!targetRect || !rectCam)
        {
            return;
        }
        if (!cam)
        {
            cam = GetComponent<Camera>();
        }

        targetRect.GetWorldCorners(worldCorners);

        Vector2 normalizeCoeff = new Vector2(1f / Screen.width, 1f / Screen.height);
        // Seeded inverted so any corner replaces them; corners at x 0.2 and 0.6 give width 0.4.
        float xMin = 1;
        float xMax = 0;
        float yMin = 1;
        float yMax = 0;
        for (int i = 0; i < worldCorners.Length; i++)
        {
            Vector3 screenSpaceCorner = RectTransformUtility.WorldToScreenPoint(rectCam, worldCorners[i]);
            Vector2 coord = Vector2.Scale(screenSpaceCorner, normalizeCoeff);
            if (coord.x < xMin)
            {
                xMin = coord.x;
            }
            if (coord.x > xMax)
            {
                xMax = coord.x;
            }
            if (coord.y < yMin)
            {
                yMin = coord.y;
            }
            if (coord.y > yMax)
            {
                yMax = coord.y;
            }
        }
        cam.rect = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }
}
