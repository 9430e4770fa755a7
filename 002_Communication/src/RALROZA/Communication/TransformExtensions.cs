namespace RALROZA.Communication;

/// <summary>
/// Lets a decoded response call Transform() on itself; the work is Utils.Transform.
/// </summary>
public static class TransformExtensions
{
    public static T Transform<T>(this T target) => Utils.Transform(target);
}
