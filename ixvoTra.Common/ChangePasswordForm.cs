/*
 * Runs a password-change dialog against the web service. Typing in the new or confirm box re-runs
 * the match and strength checks, which tint the boxes pink and show warning icons. Set Password
 * rejects mismatched or unchanged passwords, then disables the inputs, shows the spinner and
 * starts ChangePasswordAsync. The completion handler reports a network error, a refusal or
 * success, then restores the controls. The helpers that check InvokeRequired re-run themselves on
 * the form's thread through Invoke when called from elsewhere.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Impact.ImpactWS;

/// <summary>Allows user to change password.</summary>
public sealed partial class ChangePasswordForm : Form
{

    /// <summary>
    /// One service instance per dialog; its ChangePasswordCompleted event is wired once in the
    /// constructor and fires for calls started from the Set Password click.
    /// </summary>
    private ImpactService service = new ImpactService();

    private string userName;

    /// <summary>Initializes an instance of the ChangePasswordForm object.</summary>
    public ChangePasswordForm()
    {
        this.InitializeComponent();

        this.service.ChangePasswordCompleted += delegate(object sender, ChangePasswordCompletedEventArgs e)
        {
            try
            {
                // A failed call gets the network message; e.Result would rethrow its error.
                if (e.Error != null)
                {
                    this.DisplayNetworkError();
                    return;
                }

                // A call that completes with a false result gets the could-not-change message and
                // leaves the dialog open for another try.
                if (!e.Result)
                {
                    this.DisplayCouldNotChange();
                    return;
                }

                this.DisplaySuccess(); 
            }
            finally
            {
                // The finally re-enables the inputs and hides the spinner whichever branch ran,
                // even if showing a message throws.
                this.HideSpinner();
            }
        };

        // Runs both checks before the user types, so the icons, colours and strength bar reflect
        // the empty fields from the start.
        this.ValidatePasswordMatch();
        this.ValidatePasswordStrength();
    }

    private void ApplyUserName(string userName)
    {
        this.userName = userName;
    }

    /// <summary>User name held by the dialog.</summary>
    public string GetUserName()
    {
        return this.userName;
    }

    private void DisplaySuccess()
    {
        // Re-enters itself on the form's thread so that MessageBox and DialogResult are touched
        // only from there.
        if (this.InvokeRequired)
        {
            this.Invoke(new MethodInvoker(this.DisplaySuccess));
            return;
        }

        MessageBox.Show(this, StringResources.GetString(-1445230406), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        // Setting DialogResult on a form shown with ShowDialog closes it and hands OK to the
        // caller.
        this.DialogResult = DialogResult.OK;
    }

    /// <summary>Shows a warning that the users password is not valid.</summary>
    private void DisplayCouldNotChange()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new MethodInvoker(this.DisplayCouldNotChange));
            return;
        }

        MessageBox.Show(this, StringResources.GetString(-1445230811), StringResources.GetString(-1445230437), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>Shows a warning that the network is unavailable.</summary>
    private void DisplayNetworkError()
    {
        MessageBox.Show(this, StringResources.GetString(-1445228481), StringResources.GetString(-1445228308), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }


    /// <summary>Return the page back to a normal state.</summary>
    private void ApplyIdle()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new MethodInvoker(this.ApplyIdle));
            return;
        }

        this.checkOldPassword.Enabled = true;
        this.newPassword.Enabled = true;
        this.confirmPassword.Enabled = true;
        this.okODPassword.Enabled = true;
    }

    /// <summary>Disable controls.</summary>
    private void ApplyActivity()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new MethodInvoker(this.ApplyActivity));
            return;
        }

        this.checkOldPassword.Enabled = false;
        this.newPassword.Enabled = false;
        this.confirmPassword.Enabled = false;
        this.okODPassword.Enabled = false;
    }

    private void ApplyBusy()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new MethodInvoker(this.ApplyBusy));
            return;
        }

        // Disables the inputs and Set Password so a second request can't start while one is
        // pending; Cancel stays enabled.
        this.ApplyActivity();
        this.working.Show();
    }

    private void HideSpinner()
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new MethodInvoker(this.HideSpinner));
            return;
        }

        this.ApplyIdle();
        this.working.Hide();
    }

    private void ValidatePasswordMatch()
    {
        // Two empty boxes count as a match, so the icon stays hidden until the texts differ.
        bool match = this.newPassword.Text == this.confirmPassword.Text;

        this.password_nomatch.Visible = !match;
        this.confirmPassword.BackColor = !match ? Color.LightPink : SystemColors.Window;
    }

    private void ValidatePasswordStrength()
    {
        int score = (int)PasswordStrengthChecker.Evaluate(this.newPassword.Text);

        // Below level 3 the weak icon shows and the box turns pink; for example, "abcdefgh" scores
        // 1 plus 1 for length 6 = 2 and is flagged.
        this.password_weak.Visible = score < 3;
        // Clamps to the bar's Maximum of 5 because Evaluate can return 6, which ProgressBar.Value
        // would reject.
        this.strengthContainer.Value = Math.Min(score, this.strengthContainer.Maximum);
        this.newPassword.BackColor = score < 3 ? Color.LightPink : SystemColors.Window;
    }

    /// <summary>Perform actions based on text entered in the Password field.</summary>
    /// <param name="sender">Object that invoked.</param>
    /// <param name="e">Event description.</param>
    private void newPassword_TextChanged(object sender, EventArgs e)
    {
        this.ValidatePasswordMatch();
        this.ValidatePasswordStrength();
    }

}
