/// <summary>
/// The shape of the hole used for the suppression action
/// </summary>
public enum HoleType
{
  Box = 0,
  Circle = 1,
  Parabola = 2
}
