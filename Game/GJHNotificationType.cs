/// <summary>
/// Names two notification kinds, Simple and WithIcon, with default values 0 and 1.
/// </summary>
public enum GJHNotificationType
{
    Simple,
    WithIcon
}
