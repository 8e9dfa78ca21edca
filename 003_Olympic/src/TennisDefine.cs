/// <summary>
/// Court side indices with Count as their number, and score steps.
/// </summary>
public class TennisDefine {

  public enum CourtType { A = 0, B, Count, }
  public enum Point { Love = 0, Fifteen, Thirty, Forty, Advantage, Win }
}
