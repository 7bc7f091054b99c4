/*
 * Scores a password: empty or under-four-character input returns a fixed level; longer input
 * starts at 1 and gains a point each for length 6, length 12, digits, mixed case and a symbol.
 */
using System.Text.RegularExpressions;

public sealed class PasswordStrengthChecker {

    public static PasswordStrength Evaluate(string password) {
        int score = 1;

        if (password.Length < 1) {
            return PasswordStrength.Blank;
        }

        if (password.Length < 4) {
            return PasswordStrength.VeryWeak;
        }

        if (password.Length >= 6) {
            score++;
        }

        if (password.Length >= 12) {
            score++;
        }

        // Needs two digits, the first not at position 0.
        if (Regex.IsMatch(password, @".[0-9].*[0-9]")) {
            score++;
        }

        if (Regex.IsMatch(password, @"(?=.*[a-z])(?=.*[A-Z])")) {
            score++;
        }

        if (Regex.IsMatch(password, @"([^a-zA-Z0-9]|.[^a-zA-Z0-9].)")) {
            score++;
        }

        return (PasswordStrength)score;
    }
}
