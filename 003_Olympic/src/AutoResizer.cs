/*
 * Once, on Awake, rescales and shifts a transform laid out for a 640x960 portrait screen to fit
 * the current screen's aspect. The scale factor is the current height/width ratio divided by 1.5.
 * The position is then moved by half of the cell's size change toward the anchor side; Center gets
 * no shift.
 */
using UnityEngine;

public class AutoResizer : MonoBehaviourObject
{
    public enum Anchor : int
    {
        Top,
        Bottom,
        Left,
        Right,
        Center,
    }

    public const float DEFAULT_SCREEN_WIDTH = 640.0F;
    public const float DEFAULT_SCREEN_HEIGHT = 960.0F;

    public Anchor anchor = Anchor.Center;
    public float cellWidth = 100;
    public float cellHeight = 100;

    void Awake()
    {
        UpdateSize();
    }

    void UpdateSize()
    {
        float width = Screen.width;
        float height = Screen.height;

        float currentRatio = height / width;
        float resolution = DEFAULT_SCREEN_HEIGHT / DEFAULT_SCREEN_WIDTH;

        // This is an exact float comparison. Any other ratio is scaled, with a factor below 1 for
        // screens wider than 2:3.
        if (resolution == currentRatio)
        {
            return;
        }

        // Example: a 1080x1920 screen gives 1.778/1.5 ≈ 1.185, so x and y scale by that factor and
        // z is unchanged.
        float differenceRatio = currentRatio / resolution;
        Vector3 scale = _transform.localScale;
        scale.x *= differenceRatio;
        scale.y *= differenceRatio;
        _transform.localScale = scale;

        // With cellHeight 100 and a factor of 1.185, height_offset is about 9.26; Top moves down
        // by that amount and Bottom moves up.
        float width_offset = cellWidth * (differenceRatio - 1.0F) / 2.0F;
        float height_offset = cellHeight * (differenceRatio - 1.0F) / 2.0F;

        Vector3 pos = _transform.localPosition;

        switch (anchor)
        {
            case Anchor.Top: pos.y -= height_offset; break;
            case Anchor.Bottom: pos.y += height_offset; break;
            case Anchor.Left: pos.x += width_offset; break;
            case Anchor.Right: pos.x -= width_offset; break;
        }

        _transform.localPosition = pos;
    }
}
