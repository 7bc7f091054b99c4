using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ixvoTra.Tests
{
    public class PasswordTests
    {
        [Fact]
        public void StrengthScoresOnePointPerRule()
        {
            Assert.Equal(PasswordStrength.Blank, PasswordStrengthChecker.Evaluate(""));
            Assert.Equal(PasswordStrength.VeryWeak, PasswordStrengthChecker.Evaluate("abc"));
            Assert.Equal(PasswordStrength.VeryWeak, PasswordStrengthChecker.Evaluate("abcd"));
            Assert.Equal(PasswordStrength.Weak, PasswordStrengthChecker.Evaluate("abcdef"));
            // a digit at the start does not count for the two-digit rule
            Assert.Equal(PasswordStrength.Weak, PasswordStrengthChecker.Evaluate("12abcd"));
            Assert.Equal(PasswordStrength.Medium, PasswordStrengthChecker.Evaluate("a1b2cd"));
            Assert.Equal(PasswordStrength.Best, PasswordStrengthChecker.Evaluate("Abc1def2!xyzQ"));
        }

        static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Brings a form's call completions back to its own thread, as Windows does; Mono's context posts
        // them to the thread that made the process's first control, which may be an ended test's.
        class FormContext : SynchronizationContext
        {
            readonly Control c;
            public FormContext(Control C) { c = C; }
            public override void Post(SendOrPostCallback d, object state) { c.BeginInvoke(d, state); }
        }

        [Fact]
        public void FormShowsMatchAndStrengthAndRefusesAMismatch()
        {
            Ui.Run(delegate
            {
                using (ChangePasswordForm f = new ChangePasswordForm())
                {
                    f.Show();
                    Field<TextBox>(f, "checkOldPassword").Text = "old";
                    Field<TextBox>(f, "newPassword").Text = "Abc1def2!xyzQ";
                    Field<TextBox>(f, "confirmPassword").Text = "Abc1";
                    Assert.True(Field<Control>(f, "password_nomatch").Visible);
                    Assert.False(Field<Control>(f, "password_weak").Visible);
                    Assert.Equal(5, Field<ProgressBar>(f, "strengthContainer").Value);

                    int iBoxes = Ui.BoxCount;
                    Field<Button>(f, "okODPassword").PerformClick();
                    Assert.True(iBoxes < Ui.BoxCount, "the mismatch is refused with a message");
                    Assert.True(Field<Button>(f, "okODPassword").Enabled, "no call was started");

                    Field<TextBox>(f, "newPassword").Text = "abc";
                    Field<TextBox>(f, "confirmPassword").Text = "abc";
                    Assert.False(Field<Control>(f, "password_nomatch").Visible);
                    Assert.True(Field<Control>(f, "password_weak").Visible);

                    // matching: the change goes to the service, whose call fails here; the failure is
                    // reported and the inputs come back
                    iBoxes = Ui.BoxCount;
                    SynchronizationContext.SetSynchronizationContext(new FormContext(f));
                    Field<Button>(f, "okODPassword").PerformClick();
                    Assert.True(Ui.PumpUntil(() => iBoxes < Ui.BoxCount && Field<Button>(f, "okODPassword").Enabled, 30), "the failed change is reported");
                }
            });
        }
    }
}
