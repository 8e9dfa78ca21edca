/// <summary>
/// The target face shown in fever mode, on a collider tagged "soccer_target2". It scores by ring
/// exactly as the normal target does.
/// </summary>
public class ArcheryFeverTarget : ArcheryTarget
{
}
