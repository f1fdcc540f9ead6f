/// <summary>
/// Lists six screen anchors for an ad: top, bottom and four corners.
/// </summary>
public enum AdsPosition
{
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
