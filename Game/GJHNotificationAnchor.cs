/// <summary>
/// Names six anchor positions, top or bottom, each left, center or right.
/// </summary>
public enum GJHNotificationAnchor
{
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}
