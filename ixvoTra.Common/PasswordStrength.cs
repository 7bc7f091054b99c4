/// <summary>
/// The score PasswordStrengthChecker.Evaluate gives: Blank for no text, then one step for each rule met.
/// </summary>
public enum PasswordStrength
{
    Blank = 0,
    VeryWeak = 1,
    Weak = 2,
    Medium = 3,
    Strong = 4,
    VeryStrong = 5,
    Best = 6
}
